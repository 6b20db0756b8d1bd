/*
 * An RTMP acknowledgement message whose body is the four-byte sequence number, written big endian
 * at the offset, which then moves on by four.
 */
namespace MidaDex.MediaServer.Rtmp
{
    public class RTMPMessageAck : RTMPMessage
    {
        public int SequenceNumber { get; set; }

        public RTMPMessageAck(int sequenceNumber)
            : base(RTMPMessageType.MESSAGE_ACK)
        {
            this.SequenceNumber = sequenceNumber;
        }

        public override int MessageSize
        {
            get { return 4; }
        }

        public override void Write(ref byte[] data, ref int offset)
        {
            RTMPStreamWriter.WriteInt32BigEndian(this.SequenceNumber, ref data, ref offset);
        }
    }
}
