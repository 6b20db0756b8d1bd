using System;
using System.Collections.Generic;
using System.Linq;

public class RGBDecoder: IDecoderDataInputDimensionsRequired, IDecoderMultipleStreams, IDisposable
{
    public virtual event DecodedFrameEventHandler DecodedFrameAvailable;
    public virtual event RGBFrameEventHandler RGBFrameAvailable;

    unsafe private AVFrame* yuvFrame;
    private List<int> streams;

    /// <summary>
    /// Gets or sets a sorted list of stream IDs associated with this decoder.
    /// </summary>
    public virtual List<int> Streams { get { return this.streams; } set { this.streams = value; } }

    public unsafe RGBDecoder(int[] streams)
    {
        LanguageSupport.av_register_all();
        // One frame is allocated for the life of the decoder and is freed only in DisposeManaged.
        this.yuvFrame = LanguageSupport.avcodec_alloc_frame();
        // The array is copied into a new list, so later changes to it do not affect the decoder.
        this.Streams = new List<int>(streams);
    }

    public unsafe RGBDecoder()
    {
        LanguageSupport.av_register_all();
        this.yuvFrame = LanguageSupport.avcodec_alloc_frame();
        this.Streams = new List<int>();
    }

    /// <summary>
    /// Sets the streams which this decoder will decode.
    /// </summary>
    /// <param name="streams">Array of stream IDs</param>
    public virtual void SetStreams(int[] streams)
    {
        // Unlike the other decoders, this swaps the list without a lock and without tearing down
        // native stream state.
        this.Streams = new List<int>(streams);
    }

    public virtual void raise_DecodedFrameAvailable(object sender, DecodedFrameEventArgs e)
    {
        this.DecodedFrameAvailable?.Invoke(sender, e);
    }

    public virtual void raise_RGBFrameAvailable(object sender, FrameEventArgs e)
    {
        this.RGBFrameAvailable?.Invoke(sender, e);
    }

    public virtual void AddData(byte[] data, int streamId)
    {
        throw new InvalidOperationException("Current decoder type requires the frame width and height to be passed as an argument.");
    }

    /// <summary>
    /// Raises one frame of 24-bit rows, blue first as in a Format24bppRgb bitmap, top row first,
    /// for a stream this decoder handles; other streams are dropped.
    /// </summary>
    public virtual unsafe void AddData(byte[] data, int streamId, int width, int height)
    {
        if (this.Streams.Contains(streamId))
        {
            LanguageSupport.raise_raw_picture(this, this.yuvFrame, data, PixelFormat.PIX_FMT_BGR24, false, width, height, streamId, this.DecodedFrameAvailable, this.RGBFrameAvailable);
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

    unsafe private void DisposeManaged()
    {
        // Dispose the last video frame
        if (this.yuvFrame != null)
        {
            // The frame is released with av_free, and the field is set to null so a second Dispose
            // does not free it again.
            LanguageSupport.av_free(this.yuvFrame);
            this.yuvFrame = null;
        }

        // This throws if Streams was set to null from outside.
        this.Streams.Clear();
    }
}
