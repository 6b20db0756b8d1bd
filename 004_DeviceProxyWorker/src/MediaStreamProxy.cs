using MidaDex.Devices;
using DeviceProxyWorker.RalroRo;

namespace DeviceProxyWorker
{
    /// <summary>
    /// To be registered as a video event handler on the device.
    /// </summary>
    class MediaStreamVideo : MediaStream
    {
        public MediaStreamVideo(ProxyChannelClient client)
            : base(client)
        {

        }

        /// <summary>
        /// Tags every write from the device as video before handing it to the base stream.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            Write(buffer, offset, count, DataType.Video);
        }
    }

    /// <summary>
    /// To be registered as an audio event handler on the device.
    /// </summary>
    class MediaStreamAudio : MediaStream
    {
        public MediaStreamAudio(ProxyChannelClient client)
            : base(client)
        {

        }

        /// <summary>
        /// Tags every write from the device as audio before handing it to the base stream.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            Write(buffer, offset, count, DataType.Audio);
        }
    }
}
