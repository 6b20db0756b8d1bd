/*
 * Collects incoming bytes in a MemoryStream and cuts them into chunks of exactly AmountRequired
 * bytes, raising BufferReady once per full chunk and keeping any shorter remainder at the front of
 * the stream for the next Write. Write and Flush take the instance lock, and BufferReady handlers
 * run while that lock is held.
 */
using System;
using System.IO;

namespace DevDwVmaxP
{
    public class AudioBuffer : IDisposable
    {
        public MemoryStream Buffer { get; private set; }
        public int AmountRequired { get; set; }
        public event BufferReadyEvent BufferReady;

        public AudioBuffer(int amountRequired)
        {
            Buffer = new MemoryStream();
            AmountRequired = amountRequired;
        }

        public void Write(byte[] data, int length)
        {
            lock (this)
            {
                Buffer.Write(data, 0, length);
                if (Buffer.Length < AmountRequired) return;

                // With AmountRequired 2048, 1500 bytes already held plus a 3000-byte write gives
                // 4500, so two 2048-byte chunks go out and the last 404 bytes are copied back to
                // offset 0.
                long lengthNotSentOut = Buffer.Length;
                Buffer.Seek(0, SeekOrigin.Begin);

                while (lengthNotSentOut >= AmountRequired)
                {
                    byte[] currentData = new byte[AmountRequired];
                    int amountRead = Buffer.Read(currentData, 0, currentData.Length);
                    lengthNotSentOut -= amountRead;

                    if (BufferReady != null)
                        BufferReady(currentData);
                }

                if (lengthNotSentOut == 0)
                {
                    Buffer.Seek(0, SeekOrigin.Begin);
                    Buffer.SetLength(0);
                }
                else
                {
                    byte[] leftOverData = new byte[lengthNotSentOut];
                    Buffer.Read(leftOverData, 0, leftOverData.Length);
                    Buffer.Seek(0, SeekOrigin.Begin);

                    // Writing the remainder over the front leaves the position just past it, so
                    // the next Write appends after it; SetLength then cuts off the old tail.
                    Buffer.Write(leftOverData, 0, leftOverData.Length);
                    Buffer.SetLength(leftOverData.Length);
                }
            }
        }

        /// <summary>
        /// Throws away any partial chunk. This takes the lock that Write takes.
        /// </summary>
        public void Flush()
        {
            lock (this)
            {
                Buffer.Seek(0, SeekOrigin.Begin);
                Buffer.SetLength(0);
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
