/*
 * Keeps the raw type number and bytes of a message filed under the unknown message type. It cannot
 * be written back out, because MessageSize and Write both throw NotSupportedException.
 */
using System;
using System.Net.Sockets;

namespace MidaDex.MediaServer.Rtmp
{
    public class RTMPMessageUnknown : RTMPMessage
    {
        public int MessageType { get; set; }
        public byte[] Data { get; set; }
        public RTMPMessageUnknown(int messageType, byte[] data)
            : base(RTMPMessageType.MESSAGE_UNKNOWN)
        {
            this.MessageType = messageType;
            this.Data = data;
        }

        public override int MessageSize
        {
            get { throw new NotSupportedException(); }
        }

        public override void Write(ref byte[] data, ref int offset)
        {
            throw new NotSupportedException();
        }
    }
}
