namespace MidaDex.MediaServer.Rtmp
{
    /// <summary>
    /// A message body of one RTMP message type; the writer puts it into chunks.
    /// </summary>
    public abstract class RTMPMessage
    {
        public RTMPMessageType Type { get; private set; }

        protected RTMPMessage(RTMPMessageType type)
        {
            this.Type = type;
        }

        public abstract int MessageSize { get; }

        public abstract void Write(ref byte[] data, ref int offset);
    }
}
