namespace MidaDex.Proxy
{
    /// <summary>
    /// The first byte of each packet on the proxy's raw audio/video stream (after its 0x80 0x80
    /// welcome): a client request naming the session, or a sample.
    /// </summary>
    public static class AudioStreamHeader
    {
        public enum TYPE
        {
            /// <summary>
            /// The stream ended (ReadByte gave -1).
            /// </summary>
            UNKNOWN = -1,
            AUDIO_CONTROL = 1,
            AUDIO_SAMPLE = 2,
        }
    }

    /// <summary>
    /// Packet types beside the request (1) and the sample (2).
    /// </summary>
    public enum FrameTypes : byte
    {
        StopSession = 3,
    }

    /// <summary>
    /// A client's request packet: its data is the session id, as text.
    /// </summary>
    public class AudioStreamClientRequest : AudioStreamPacket
    {
        public AudioStreamClientRequest()
            : base()
        {
            _type = (byte)AudioStreamHeader.TYPE.AUDIO_CONTROL;
        }

        public string Data { get; private set; }

        public override void Read(System.Net.Sockets.NetworkStream stream)
        {
            base.Read(stream);
            byte[] data = TCPAudioStream.ReadData(stream, _size);
            _rawData.AddRange(data);
            Data = System.Text.Encoding.ASCII.GetString(data);
        }
    }

    /// <summary>
    /// A video packet of the raw stream: its data is passed on as the worker's FLV data.
    /// </summary>
    public class VideoStreamSample : AudioStreamPacket
    {
        public VideoStreamSample()
            : base()
        {
            _type = 3;
        }

        public byte[] Data { get; private set; }

        public override void Read(System.Net.Sockets.NetworkStream stream)
        {
            base.Read(stream);
            Data = TCPAudioStream.ReadData(stream, _size);
            _rawData.AddRange(Data);
        }
    }
}
