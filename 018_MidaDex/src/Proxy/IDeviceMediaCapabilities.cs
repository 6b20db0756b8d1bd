/*
 * Reports whether a device media source can supply video and audio.
 */
namespace MidaDex.Proxy {
    public interface IDeviceMediaCapabilities {
        bool CanDoVideo { get; }
        bool CanDoAudio { get; }
    }
}
