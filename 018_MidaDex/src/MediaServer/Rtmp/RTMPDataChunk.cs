/*
 * Builds one RTMP message body from pieces read off a stream. The constructor sizes ChunkData to
 * the header's MessageSize, and each Read appends at the running offset, so AmountRemaining
 * shrinks toward zero.
 */
using System.IO;
using System.Net.Sockets;

namespace MidaDex.MediaServer.Rtmp
{
    public class RTMPDataChunk
    {
        private int offset;
        public RTMPHeader Header { get; set; }
        public int AmountRemaining
        {
            get
            {
                return this.Header.MessageSize - this.offset;
            }
        }
        public byte[] ChunkData { get; set; }

        public RTMPDataChunk(RTMPHeader header)
        {
            this.Header = header;
            this.ChunkData = new byte[(int)header.MessageSize];
            this.offset = 0;
        }
        /// <summary>
        /// amount must not exceed AmountRemaining, because BlockCopy throws when the copy would run
        /// past the end of the buffer.
        /// </summary>
        public void Read(Stream stream, int amount)
        {
            byte[] data = RTMPStreamReader.ReadBytes(stream, amount);
            System.Buffer.BlockCopy(data, 0, this.ChunkData, this.offset, amount);
            this.offset += amount;
        }
    }
}
