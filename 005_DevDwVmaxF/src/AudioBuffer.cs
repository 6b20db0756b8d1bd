using System;
using System.IO;
using System.Windows.Forms;

namespace DevDwVmaxF
{
    /// <summary>
    /// Collects audio written in arbitrary sizes and raises BufferReady with chunks of exactly
    /// AmountRequired bytes. Bytes left over are kept for the next Write.
    /// </summary>
    public class AudioBuffer : IDisposable
    {
        public event BufferReadyEvent BufferReady;

        public MemoryStream Buffer { get; private set; }
        public int AmountRequired { get; set; }

        public AudioBuffer(int amountRequired)
        {
            Buffer = new MemoryStream();
            AmountRequired = amountRequired;
        }
        
        public void Write(byte[] data, int length)
        {
            // Write runs under a lock on this instance. BufferReady is raised while that lock is
            // held.
            lock (this)
            {
                Buffer.Write(data, 0, length);

                // Under one chunk's worth, the data just accumulates. The stream position stays at
                // the end, ready for the next append.
                if (Buffer.Length < AmountRequired)
                {
                    return;
                }

                // This counts the bytes still unsent. With AmountRequired 2048 and 5000 bytes
                // stored, two chunks go out and 904 bytes are left.
                long originalBufferSize = Buffer.Length;

                Buffer.Seek(0, SeekOrigin.Begin);
                //Do while all the data is separated into lots of the required size.
                while (originalBufferSize >= AmountRequired)
                {
                    //Make a buffer of the size required
                    byte[] outputDataBuffer = new byte[AmountRequired];

                    //Put the outgoing data into its own buffer.
                    int dataRead = Buffer.Read(outputDataBuffer, 0, outputDataBuffer.Length);
                    // Every chunk is a fresh array, so handlers may keep it after the event
                    // returns.
                    originalBufferSize -= dataRead;

                    //Trigger the buffer ready event
                    if (BufferReady != null)
                    {
                        BufferReady(outputDataBuffer);
                    }
                }

                //We have now written all the audio we can to the buffer.  Now all we have left is to clean up the
                //Buffer memory stream a little

                //if the original data expected was a whole number, we just wipt it out
                if (originalBufferSize == 0)
                {
                    // With no remainder the stream is reset to empty, so the next Write starts at
                    // offset 0.
                    Buffer.Seek(0, SeekOrigin.Begin);
                    Buffer.SetLength(0);
                }
                else //We need to keep the data left in the buffer for the next time data is received.
                {
                    //Read this data into a temporary buffer
                    byte[] tempBuffer = new byte[originalBufferSize];
                    // The read starts where the chunk loop stopped, so it picks up exactly the
                    // unsent tail.
                    Buffer.Read(tempBuffer, 0, tempBuffer.Length);

                    //Seek back to the start of the buffer, then write this data back in.
                    Buffer.Seek(0, SeekOrigin.Begin);
                    Buffer.Write(tempBuffer, 0, tempBuffer.Length);
                    // The stream is cut to the tail's length so the old chunk bytes beyond it are
                    // dropped. The position stays at the end of the tail for the next append.
                    Buffer.SetLength(tempBuffer.Length);
                    
                }
            } //end locking the buffer
        }

        /// <summary>
        /// Drops any partial chunk. Like Write, this takes the lock on this instance.
        /// </summary>
        public void Flush()
        {
            lock (this)
            {
                //Clear the buffer
                Buffer.Seek(0, SeekOrigin.Begin);
                Buffer.SetLength(0);
            }
        }

        public void Dispose()
        {
            Buffer.Dispose();
        }

    }

}
