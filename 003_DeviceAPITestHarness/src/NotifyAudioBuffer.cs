/*
 * Collects written bytes and, once at least AmountRequired are held, raises BufferReady with
 * consecutive chunks of exactly that size, keeping any shorter tail for the next Write. Write and
 * Flush lock on the instance.
 */
using System;
using System.IO;

namespace DeviceAPITestHarness
{
    public class NotifyAudioBuffer : IDisposable
    {
        public event BufferReadyEvent BufferReady;

        public MemoryStream Buffer { get; private set; }
        public int AmountRequired { get; set; }

        public NotifyAudioBuffer(int amountRequired)
        {
            Buffer = new MemoryStream();
            AmountRequired = amountRequired;
        }

        public void Write(byte[] data)
        {
            lock (this)
            {
                Buffer.Write(data, 0, data.Length);
                // Below the threshold nothing is raised and the bytes stay appended at the
                // stream's end.
                if (Buffer.Length < AmountRequired) return;
                long len = Buffer.Length;
                Buffer.Seek(0, SeekOrigin.Begin);
                // Example: with AmountRequired 100 and 250 bytes held, two 100-byte chunks are
                // raised and len ends at 50.
                while (len >= AmountRequired)
                {
                    byte[] buffer = new byte[AmountRequired];
                    int amountRead = Buffer.Read(buffer, 0, buffer.Length);
                    len -= amountRead;
                    // Each chunk is a new array, and handlers run while the lock is held.
                    if (BufferReady != null) BufferReady(buffer);
                }
                if (len == 0)
                {
                    Buffer.Seek(0, SeekOrigin.Begin);
                    Buffer.SetLength(0);
                    return;
                }
                // The leftover tail is copied to the front and the stream truncated, so the next
                // Write appends after it.
                byte[] remainder = new byte[len];
                Buffer.Read(remainder, 0, remainder.Length);
                Buffer.Seek(0, SeekOrigin.Begin);
                Buffer.Write(remainder, 0, remainder.Length);
                Buffer.SetLength(remainder.Length);
            }
        }

        /// <summary>
        /// Drops unsent bytes without raising BufferReady; it takes the same lock as Write.
        /// </summary>
        public void Flush()
        {
            lock (this)
            {
                Buffer.Dispose();
                Buffer = new MemoryStream();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Buffer.Dispose();
        }

        #endregion
    }
}
