using MidaDex.MediaServer.Rtmp;

namespace MidaDex.Proxy {
    /// <summary>
    /// Media contract that also exposes the RTMP stream sources, so video and audio are read from
    /// separate sources.
    /// </summary>
    public interface IDeviceMediaRTMP : IDeviceMedia {
        /// <summary>
        /// Read-only property to get the RTMPImmixDeviceProxyStreamSource for video
        /// </summary>
        RTMPImmixDeviceProxyStreamSource RTMPVideoSource { get; }

        /// <summary>
        /// Read-only property to get the RTMPImmixDeviceProxyStreamSource for audio
        /// </summary>
        RTMPImmixDeviceProxyStreamSource RTMPAudioSource { get; }
    }
}
