using System;
using System.Linq;
using System.Threading;


public partial class BufferDecoder : IDecoder, IDecoderDataInput, IDecoderCallbackYUV, IDisposable
{
    private Thread readThread;
    private AutoResetEvent bufferCreated;
    private int probeSize;
    private CircularStream circularBuffer;

    public event EventHandler DecoderInitialized;

    protected void raise_DecoderInitialized(object sender, EventArgs e)
    {
        EventHandler handler = this.DecoderInitialized;
        if (handler != null)
        {
            handler(sender, e);
        }
    }

    /// <summary>
    /// Adds data to the decoder's circular buffer.
    /// </summary>
    /// <param name="data">Buffer of raw data.</param>
    /// <param name="streamId">ID of the associated stream</param>
    public virtual void AddData(byte[] data, int streamId)
    {
        // While circularBuffer is null, data is dropped without an error.
        if (this.circularBuffer != null)
        {
            int spaceAvailable = (int)(this.circularBuffer.Capacity - this.circularBuffer.Length);
            // A chunk is written whole or not at all; a partial write would leave a broken packet
            // for the reader.
            if (spaceAvailable < data.Length)
            {
                throw new InvalidOperationException("Not enough space in the circular buffer.");
            }

            this.circularBuffer.Write(data, 0, data.Length);
        }
    }

    public virtual event RGBFrameEventHandler RGBFrameAvailable;

    public virtual void raise_RGBFrameAvailable(object sender, FrameEventArgs e)
    {
        this.RGBFrameAvailable?.Invoke(sender, e);
    }

    public virtual event YUVFrameEventHandler YUVFrameAvailable;

    public virtual void raise_YUVFrameAvailable(object sender, FrameEventArgs e)
    {
        this.YUVFrameAvailable?.Invoke(sender, e);
    }

    public virtual event DecodedFrameEventHandler DecodedFrameAvailable;

    public virtual void raise_DecodedFrameAvailable(object sender, DecodedFrameEventArgs e)
    {
        this.DecodedFrameAvailable?.Invoke(sender, e);
    }

    public BufferDecoder(int probeSize)
	{
        // The event starts unsignalled, so the constructor blocks until the read thread signals
        // it.
        bufferCreated = new AutoResetEvent(false);
		LanguageSupport.av_register_all();
        this.probeSize = probeSize;

        // Start the read/decode thread. Wait until initialization is complete.
        readThread = new Thread(new ThreadStart(ReadThread));
        // As a background thread, it will not keep the process alive if Dispose is never called.
        readThread.IsBackground = true;
        readThread.Start();

        // Blocks until the read thread signals; if that thread never signals, construction never
        // returns.
        bufferCreated.WaitOne();
	}

    /// <summary>
    /// Close the decoder's buffer stream causing an exception if data is
    /// currently being read/decoded.
    /// </summary>
    private void DisposeManaged()
    {
        // Closing the stream wakes up a blocked read on the worker so the thread can exit.
        this.circularBuffer.CloseStream();

        // Wait for the read thread to exit.
        if (this.readThread != null)
        {
            TimeSpan span = TimeSpan.FromSeconds(5);
            // The wait is limited to five seconds, and Dispose returns even if the thread is still
            // running.
            this.readThread.Join(span);
        }
    }

    /// <summary>
    /// Free any resources used by this class.
    /// </summary>
    /// <param name="disposing">true if being called from managed code (Dispose)</param>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Dispose managed resources.
            this.DisposeManaged();
        }
    }

    /// <summary>
    /// Dispose of any resources used by this instance.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);

        // Tell the GC that the Finalize process no longer needs
        // to be run for this object.
        GC.SuppressFinalize(this);
    }
}
