/*
 * Wraps an FLV tag as an AMF0 data message. The tag's content bytes are the whole body, so
 * MessageSize is their length, and Write copies them at offset and advances it by the same count.
 */
using System;

namespace MidaDex.MediaServer.Rtmp
{
    public class RTMPMessageData : RTMPMessage
    {

        public FLVTag Tag { get; set; }
        
        public RTMPMessageData(FLVTag tag)
            : base(RTMPMessageType.MESSAGE_AMF0_DATA)
        {
            this.Tag = tag;
        }

        public override int MessageSize
        {
            get
            {
                return this.Tag.TagContent.Data.Length;
            }
        }

        public override void Write(ref byte[] data, ref int offset)
        {
            Buffer.BlockCopy(this.Tag.TagContent.Data, 0, data, offset, this.Tag.TagContent.Data.Length);
            offset += this.Tag.TagContent.Data.Length;
        }
    }
}
