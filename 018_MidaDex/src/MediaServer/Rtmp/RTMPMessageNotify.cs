/*
 * An AMF0 data message whose body is the given values written back to back. MessageSize sums each
 * value's Size, and Write emits the values in the same array order, advancing the shared offset.
 * An empty argument list gives a zero-length body.
 */
using System.Net.Sockets;

namespace MidaDex.MediaServer.Rtmp
{
    public class RTMPMessageNotify : RTMPMessage
    {

        public AMF0Value[] Args {get;
            set;
        }

        public RTMPMessageNotify(params AMF0Value[] args)
            : base(RTMPMessageType.MESSAGE_AMF0_DATA)
        {
            this.Args = args;
        }

        public override int MessageSize
        {
            get
            {
                int size = 0;
                foreach (AMF0Value value in this.Args)
                {
                    size += value.Size;
                }

                return size;
            }
        }

        public override void Write(ref byte[] data, ref int offset)
        {
            foreach (AMF0Value value in this.Args)
            {
                value.Write(ref data, ref offset);
            }
        }
    }
}
