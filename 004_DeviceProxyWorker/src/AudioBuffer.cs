using System;
using System.IO;

namespace DeviceProxyWorker
{
    public delegate void BufferReadyEvent(byte[] data);

    public delegate void ResolutionChanged(System.Drawing.Size newResolution);



    public class AudioBuffer : IDisposable
    {
        /// <summary>
        /// Event to be fired when there is AmountRequired or more bytes in the buffer.
        /// This will contain only the first AmountRequired bytes, other data will be buffered.
        /// </summary>
        public event BufferReadyEvent BufferReady;
        /// <summary>
        /// The actual buffer 
        /// </summary>
        public MemoryStream Buffer
        {
            get;
            private set;
        }
        public int AmountRequired
        {
            get;
            set;
        }



        public AudioBuffer(int amountRequired)
        {
            this.Buffer = new MemoryStream();
            this.AmountRequired = amountRequired;
        }
        public void Write(byte[] data)
        {
            lock (this)
            {
                // This appends at the end because every earlier Write leaves the position at the
                // end of the kept data.
                this.Buffer.Write(data, 0, data.Length);
                //if there is AmountRequired or more bytes in the buffer it is ready to send
                if (Buffer.Length >= AmountRequired)
                {
                    //the amount of bytes in the buffer
                    long amount = Buffer.Length;
                    //seek back to the beginning so that we can read
                    this.Buffer.Seek(0, SeekOrigin.Begin);
                    // Whole chunks are cut while at least AmountRequired bytes remain. For
                    // example, with AmountRequired 100 and 250 bytes buffered, two chunks go out
                    // and 50 bytes stay behind.
                    while (amount >= AmountRequired)
                    {
                        // A fresh array is made for each chunk, so a handler may keep the one it
                        // gets.
                        byte[] chunk = new byte[AmountRequired];
                        int amountRead = Buffer.Read(chunk, 0, chunk.Length);
                        amount -= amountRead;
                        //pass the chunk to the handler
                        if (BufferReady != null)
                            BufferReady(chunk);
                    }
                    //if all of the bytes have been read there is nothing left over
                    if (amount == 0)
                    {
                        //reset the buffer
                        this.Buffer.Seek(0, SeekOrigin.Begin);
                        this.Buffer.SetLength(0);
                    }
                    else
                    {
                        //the overflow bytes must go back into the buffer      
                        byte[] overflow = new byte[amount];
                        // The stream position is just past the last full chunk here, so this reads
                        // exactly the leftover bytes.
                        this.Buffer.Read(overflow, 0, overflow.Length);
                        //need to reset the buffer as we have read all of it
                        this.Buffer.Seek(0, SeekOrigin.Begin);
                        this.Buffer.Write(overflow, 0, overflow.Length);
                        // Writing the overflow at the start leaves stale bytes after it, so the
                        // length is cut back to just the overflow.
                        this.Buffer.SetLength(overflow.Length);
                    }
                }
            }
        }

        /// <summary>
        /// Quicker for both than destroying one and creating a new one
        /// </summary>
        public void Flush()
        {
            lock (this)
            {
                // This drops any partial chunk that was still waiting.
                this.Buffer.Dispose();
                this.Buffer = new MemoryStream();
            }
        }
        public void Dispose()
        {
            this.Buffer.Dispose();
        }
    }
}
