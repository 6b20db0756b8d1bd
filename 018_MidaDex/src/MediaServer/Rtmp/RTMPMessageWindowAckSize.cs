/*
 * Serializes a window acknowledgement size message whose body is exactly four bytes: AckSize
 * written as a big-endian 32-bit integer.
 */
namespace MidaDex.MediaServer.Rtmp
{
    public class RTMPMessageWindowAckSize : RTMPMessage
    {
        public int AckSize { get; set; }

        public RTMPMessageWindowAckSize(int ackSize)
            : base(RTMPMessageType.MESSAGE_WINDOW_ACK_SIZE)
        {
            this.AckSize = ackSize;
        }

        public override int MessageSize
        {
            get { return 4; }
        }

        public override void Write(ref byte[] data, ref int offset)
        {
            RTMPStreamWriter.WriteInt32BigEndian(this.AckSize, ref data, ref offset);
        }
    }
}
