using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;

/// <summary>
/// Chunk decoder generates a new format context for each received buffer.
/// </summary>
public partial class ChunkDecoder : IDecoderCallbackYUV, IDecoderMultipleStreams, IDisposable
{
    private List<int> streams;

    /// <summary>
    /// Gets or sets a sorted list of stream IDs associated with this decoder.
    /// </summary>
    public virtual List<int> Streams { get { return this.streams; } set { this.streams = value; } }
    public virtual event RGBFrameEventHandler RGBFrameAvailable;
    public virtual event YUVFrameEventHandler YUVFrameAvailable;
    public virtual event DecodedFrameEventHandler DecodedFrameAvailable;

    private string fmt;
    private object syncLock;
    unsafe private AVFormatContext* formatContext;

    public unsafe ChunkDecoder(string format)
    {
        // Registration runs before the format context is allocated, so the codecs and formats are
        // available when streams are added.
        LanguageSupport.av_register_all();
        this.formatContext = LanguageSupport.avformat_alloc_context();
        this.Streams = new List<int>();
        this.syncLock = new object();
        this.fmt = format;
    }

    /// <summary>
    /// Sets the streams which this decoder will decode.
    /// </summary>
    /// <param name="streams">Array of stream IDs</param>
    public virtual unsafe void SetStreams(int[] streams)
    {
        // Exit is in a finally, so an exception from AddStream does not leave the lock held.
        Monitor.Enter(this.syncLock);
        try
        {
            // Existing streams are removed first, so the passed array replaces the set entirely
            // and does not add to it.
            this.DeleteStreams();

            // Add streams.
            foreach (int streamId in streams)
            {
                // The format string is marshalled again on every pass so that each AddStream gets
                // its own native copy, which is freed right after.
                IntPtr format = Marshal.StringToHGlobalAnsi(fmt);
                sbyte* fmtPtr = (sbyte*)format.ToPointer();
                this.AddStream(this.formatContext, fmtPtr, streamId);
                Marshal.FreeHGlobal(format);
            }
        }
        finally
        {
            Monitor.Exit(this.syncLock);
        }
    }

    public virtual void raise_RGBFrameAvailable(object sender, FrameEventArgs e)
    {
        this.RGBFrameAvailable?.Invoke(sender, e);
    }

    public virtual void raise_YUVFrameAvailable(object sender, FrameEventArgs e)
    {
        this.YUVFrameAvailable?.Invoke(sender, e);
    }

    public virtual void raise_DecodedFrameAvailable(object sender, DecodedFrameEventArgs e)
    {
        this.DecodedFrameAvailable?.Invoke(sender, e);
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

    private unsafe void DisposeManaged()
    {
        // Streams are removed before the context they belong to is freed.
        this.DeleteStreams();
        if (this.formatContext != null)
        {
            LanguageSupport.avformat_free_context(this.formatContext);
            // Setting the field to null makes a second Dispose call skip the free.
            this.formatContext = null;
        }
    }
}
