using System.Net.Sockets;

namespace MidaDex.MediaServer.Rtmp
{
    public class RTMPMessagePeerBandwidth : RTMPMessage
    {
        /// <summary>
        /// Written as a 32-bit big-endian value, so it uses the full int range, negative values
        /// included.
        /// </summary>
        public int WindowAckSize { get; set; }
        public byte LimitType { get; set; }

        public RTMPMessagePeerBandwidth(int windowAckSize, byte limitType)
            : base(RTMPMessageType.MESSAGE_PEER_BANDWIDTH)
        {
            this.WindowAckSize = windowAckSize;

            // From the spec:
            //  The Limit type is 1 byte field and has one of the following three values - 
            //  1 - Dynamic - The bandwidth is either the same as indicated in the 
            //      Acknowledgment Window Size message that was last received, or 
            //      the two bytes, as specified in the Acknowledgment Window Size message, 
            //      whichever is smaller, and only that long as the peer doesn't send an 
            //      Acknowledgment Window Size message.
            //  2 - Soft - The bandwidth is either the same as indicated in the 
            //      Acknowledgment Window Size message that was last received, or the two 
            //      bytes, as specified in the Acknowledgment Window Size message, whichever 
            //      is smaller.
            //  3 - Hard - The bandwidth is that which is indicated in the Acknowledgment 
            //      Window Size message.
            this.LimitType = limitType;
        }

        public override int MessageSize
        {
            // 4 bytes for the window size plus 1 byte for the limit type, matching the two writes
            // below. Changing either one means changing the other.
            get { return 5; }
        }

        public override void Write(ref byte[] data, ref int offset)
        {
            // The order is fixed: the big-endian window size first, then the limit-type byte.
            RTMPStreamWriter.WriteInt32BigEndian(this.WindowAckSize, ref data, ref offset);
            data[offset++] = this.LimitType;
        }
    }
}
