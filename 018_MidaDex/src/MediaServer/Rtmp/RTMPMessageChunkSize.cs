/*
 * An RTMP set chunk size message whose four-byte body is the new chunk size, written big endian at
 * the offset, which then moves on by four.
 */
namespace MidaDex.MediaServer.Rtmp
{
    public class RTMPMessageChunkSize : RTMPMessage
    {
        public int ChunkSize { get; set; }

        public RTMPMessageChunkSize(int chunkSize)
            : base(RTMPMessageType.MESSAGE_CHUNK_SIZE)
        {
            this.ChunkSize = chunkSize;
        }

        public override int MessageSize
        {
            get { return 4; }
        }

        public override void Write(ref byte[] data, ref int offset)
        {
            RTMPStreamWriter.WriteInt32BigEndian(this.ChunkSize, ref data, ref offset);
        }
    }
}
