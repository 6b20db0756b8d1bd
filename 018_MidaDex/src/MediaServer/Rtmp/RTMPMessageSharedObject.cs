/*
 * Holds a shared-object payload under the shared-object message type but cannot be serialized.
 * MessageSize and Write both throw NotSupportedException, so any attempt to size or send one
 * fails.
 */
using System;

namespace MidaDex.MediaServer.Rtmp
{
    public class RTMPMessageSharedObject : RTMPMessage
    {
        public class SharedObjectMsg
        {

        }

        public RTMPMessageSharedObject.SharedObjectMsg Data { get; set; }

        public RTMPMessageSharedObject(RTMPMessageSharedObject.SharedObjectMsg data)
            : base(RTMPMessageType.MESSAGE_SHARED_OBJECT)
        {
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
