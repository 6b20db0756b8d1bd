using System;
using System.IO;
using DeviceProxyWorker.RalroRo;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("MidaDex.Tests")]

namespace DeviceProxyWorker
{
    /// <summary>
    /// Write-only stream that hands every write to the proxy through the channel's DataAvailable,
    /// tagged with its data type. The subclasses pick the type for the encoders' plain writes.
    /// </summary>
    abstract class MediaStream : Stream
    {
        private ProxyChannelClient client;

        protected MediaStream(ProxyChannelClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// The bytes are copied, so the caller may reuse its buffer once this returns.
        /// </summary>
        public void Write(byte[] buffer, int offset, int count, DataType dataType)
        {
            byte[] data = new byte[count];
            Buffer.BlockCopy(buffer, offset, data, 0, count);
            client.DataAvailable(data, dataType);
        }

        public override bool CanRead { get { return false; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override void Flush() { }
        public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
