/*
 * A bounded in-memory byte pipe: one side calls Write, another calls Read, and both block on a
 * shared monitor instead of polling. Writers wait while the ring is full and readers wait while it
 * is empty. Every put or get pulses the monitor so the other side checks again. Dispose sets a
 * flag and wakes all waiters; from then on reads return 0 and writes throw
 * ObjectDisposedException.
 */
using System;
using System.IO;
using System.Threading;

namespace System.IO
{
    public class CircularStream : Stream
    {
        private const int DEFAULT_BUFER_SIZE = 1048576 * 1; // 1MB

        private CircularBuffer<byte> buffer;
        private readonly object syncLock;
        private volatile bool disposing;
        /// <summary>
        /// When set, each Write returns only after readers have emptied the whole buffer.
        /// </summary>
        private bool blockUntilBufferEmpty;

        public CircularStream()
            : this(DEFAULT_BUFER_SIZE, false)
        {
        }

        public CircularStream(int capacity, bool blockUntilBufferEmpty)
        {
            // A zero or negative capacity falls back to the 1 MB default.
            if (capacity < 1)
                capacity = DEFAULT_BUFER_SIZE;
            this.buffer = new CircularBuffer<byte>(capacity);
            this.syncLock = new object();
            this.blockUntilBufferEmpty = blockUntilBufferEmpty;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer", "Buffer cannot be null");
            }

            if (buffer.Length < count)
            {
                throw new IndexOutOfRangeException("The provided buffer length is smaller than count.");
            }

            if (count < 0)
            {
                throw new ArgumentException("Count cannot be negative.");
            }

            if (offset < 0)
            {
                throw new ArgumentException("Offset cannot be negative.");
            }

            lock (syncLock)
            {
                // Data larger than the free space goes in pieces: fill what is free, wake readers,
                // wait, repeat. For example, with capacity 10, 8 bytes held and count 5, 2 bytes
                // go in, count drops to 3, and the writer waits until at least 3 bytes are free.
                while (this.buffer.Size + count > this.Capacity && !disposing)
                {
                    int remaining = this.buffer.Capacity - this.buffer.Size;
                    if (remaining > 0)
                    {
                        this.buffer.Put(buffer, offset, remaining);
                        offset += remaining;
                        count -= remaining;
                        Monitor.PulseAll(syncLock);
                    }

                    // Wait releases syncLock so readers can get in; it wakes on any pulse, and the
                    // loop condition is checked again.
                    Monitor.Wait(syncLock);
                }

                // Reached when the stream was closed before or during the wait; bytes already put
                // by a partial fill stay in the buffer.
                if (disposing)
                {
                    throw new ObjectDisposedException(this.GetType().FullName);
                }

                this.buffer.Put(buffer, offset, count);
                Monitor.PulseAll(syncLock);

                // Waits until Length reaches 0 or the stream closes.
                if (this.blockUntilBufferEmpty)
                {
                    while (this.Length > 0 && !disposing)
                    {
                        Monitor.Wait(syncLock);
                    }
                }
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer", "Buffer cannot be null");
            }

            if (buffer.Length < count)
            {
                throw new IndexOutOfRangeException("The provided buffer length is smaller than count.");
            }

            if (count < 0)
            {
                throw new ArgumentException("Count cannot be negative.");
            }

            if (offset < 0)
            {
                throw new ArgumentException("Offset cannot be negative.");
            }

            // Rejects requests above capacity, since the buffer can never hold that many bytes at
            // once.
            if (count > Capacity)
            {
                throw new IndexOutOfRangeException("The count is larger than the buffer length.");
            }

            lock (syncLock)
            {
                // Blocks until at least one byte is buffered; the value returned is the count that
                // Get reports.
                while (this.Length == 0 && !disposing)
                {
                    Monitor.Wait(syncLock);
                }

                // Once closed, reads return 0 even if bytes remain buffered.
                if (disposing)
                {
                    return 0;
                }

                int read = this.buffer.Get(buffer, offset, count);
                // Wakes writers waiting for space, and any writer waiting for the buffer to empty.
                Monitor.PulseAll(syncLock);
                return read;
            }
        }

        /// <summary>
        /// True once the stream is closed: reads return nothing and writes throw.
        /// </summary>
        public bool IsClosed
        {
            get { return this.disposing; }
        }

        public void CloseStream()
        {
            this.Close();
        }

        public int Capacity
        {
            get { return this.buffer.Capacity; }
        }

        /// <summary>
        /// The number of bytes currently buffered, not the total ever written.
        /// </summary>
        public override long Length
        {
            get { return this.buffer.Size; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        public override long Position
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotImplementedException();
        }

        public override void SetLength(long value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Nothing to flush, because written bytes are visible to readers as soon as Write puts
        /// them.
        /// </summary>
        public override void Flush()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Setting the flag under the lock and then pulsing ensures no waiter misses it between
            // its check and its Wait.
            lock (syncLock)
            {
                this.disposing = true;
                Monitor.PulseAll(syncLock);
            }

            base.Dispose(disposing);
        }
    }
}
