using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

/// <summary>
/// Decoder for Mjpeg chunk decoding with a timestamp.
/// </summary>
public partial class JpegDecoder : IDecoderCallbackYUV, IDecoderDataInputWithTimeStamp, IDecoderMultipleStreams, IDisposable
{
    public virtual event RGBFrameEventHandler RGBFrameAvailable;
    public virtual event YUVFrameEventHandler YUVFrameAvailable;
    public virtual event DecodedFrameEventHandler DecodedFrameAvailable;

    unsafe private AVFormatContext* formatContext;
    private object syncLock;
    private List<int> streams;

    /// <summary>
    /// Gets or sets a sorted list of stream IDs associated with this decoder.
    /// </summary>
    public virtual List<int> Streams { get { return this.streams; } set { this.streams = value; } }

    public unsafe JpegDecoder(int[] streams)
    {
        LanguageSupport.av_register_all();

        this.formatContext = LanguageSupport.avformat_alloc_context();
        this.syncLock = new object();
        this.Streams = new List<int>();

        foreach (int streamId in streams)
        {
            // Each stream is bound to the MJPEG codec, so input that is not JPEG will not decode.
            this.AddStream(this.formatContext, CodecID.CODEC_ID_MJPEG, streamId);
        }
    }

    /// <summary>
    /// With no streams given, SetStreams must be called before data can be decoded.
    /// </summary>
    public unsafe JpegDecoder()
    {
        LanguageSupport.av_register_all();
        this.formatContext = LanguageSupport.avformat_alloc_context();
        this.syncLock = new object();
        this.Streams = new List<int>();
    }

    /// <summary>
    /// Sets the streams which this decoder will decode.
    /// </summary>
    /// <param name="streams">Array of stream IDs</param>
    public virtual unsafe void SetStreams(int[] streams)
    {
        // The lock keeps stream replacement from overlapping DisposeManaged, which takes the same
        // lock.
        Monitor.Enter(this.syncLock);

        this.DeleteStreams();

        // Add streams.
        foreach (int streamId in streams)
        {
            // The passed array replaces the previous set completely.
            this.AddStream(this.formatContext, CodecID.CODEC_ID_MJPEG, streamId);
        }

        Monitor.Exit(this.syncLock);
    }

    public virtual void AddData(byte[] data, int streamId)
    {
        // A timestamp of -1 marks the data as having no timestamp.
        this.AddData(data, streamId, -1);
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
        // The lock keeps the context from being freed while SetStreams is using it.
        Monitor.Enter(this.syncLock);
        this.DeleteStreams();
        if (this.formatContext != null)
        {
            LanguageSupport.avformat_free_context(this.formatContext);
            // Setting the field to null keeps a repeat Dispose from freeing the context twice.
            this.formatContext = null;
        }
        Monitor.Exit(this.syncLock);
    }
}
