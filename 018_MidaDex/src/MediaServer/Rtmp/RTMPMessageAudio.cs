/*
 * An RTMP audio message whose body is the content bytes of an FLV tag, copied unchanged.
 * MessageSize and Write both use that array's length, so the buffer needs that many bytes free
 * from the offset.
 */
using System;
using System.Net.Sockets;

namespace MidaDex.MediaServer.Rtmp
{
    public class RTMPMessageAudio : RTMPMessage
    {
        public FLVTag Tag { get; set; }

        public RTMPMessageAudio(FLVTag tag)
            : base(RTMPMessageType.MESSAGE_AUDIO)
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
            // Copy in the tag content here.
            Buffer.BlockCopy(this.Tag.TagContent.Data, 0, data, offset, this.Tag.TagContent.Data.Length);
            offset += this.Tag.TagContent.Data.Length;
        }
    }
}
