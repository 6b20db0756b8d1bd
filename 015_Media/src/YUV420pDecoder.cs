/*
 * Keeps decoder state: the accepted stream ids, one native frame, and subscriber lists for
 * decoded-frame and RGB-frame events. Each constructor registers the codec library and allocates
 * the frame before setting Streams. Dispose frees the frame and empties the stream list. The
 * raise_ methods call subscribers synchronously and do nothing when none are attached.
 */
using System;
using System.Collections.Generic;

public partial class YUV420pDecoder : IDecoderDataInputDimensionsRequired, IDecoderMultipleStreams, IDisposable
{

    #region Properties (1) 

    /// <summary>
    /// The setter stores the given list object itself, unlike the constructors and SetStreams,
    /// which copy an array into a new list.
    /// </summary>
    public virtual List<int> Streams
    {
        get { return m_Streams; }
        set { m_Streams = value; }
    }

    #endregion Properties 

    #region Private Members (3) 

    private List<int> m_Streams;

    private DecodedFrameEventHandler decodedFrameHandler;
    private RGBFrameEventHandler rgbFrameHandler;

    unsafe private AVFrame* yuvFrame;


    #endregion Private Members 

    #region Constructors (2) 

    unsafe public YUV420pDecoder(int[] streams)
    {
        LanguageSupport.av_register_all();
        yuvFrame = LanguageSupport.avcodec_alloc_frame();

        // Copying means later changes to the caller's array do not affect the accepted streams.
        Streams = new List<int>(streams);
    }

    unsafe public YUV420pDecoder()
    {
        LanguageSupport.av_register_all();
        yuvFrame = LanguageSupport.avcodec_alloc_frame();

        Streams = new List<int>();
    }

    #endregion Constructors 

    #region Methods (6) 

    // Public Methods (4) 

    public virtual event DecodedFrameEventHandler DecodedFrameAvailable
    {
        // Adding the same handler twice makes it run twice per event; removing one that was never
        // added changes nothing.
        add { decodedFrameHandler += value; }
        remove { decodedFrameHandler -= value; }
    }

    public virtual void raise_DecodedFrameAvailable(object sender, DecodedFrameEventArgs e)
    {
        if (decodedFrameHandler != null)
        {
            // Subscribers run in subscription order on the caller's thread.
            decodedFrameHandler(sender, e);
        }
    }

    public virtual void SetStreams(int[] streams)
    {
        Streams = new List<int>(streams);
    }

    public virtual event RGBFrameEventHandler RGBFrameAvailable
    {
        add { rgbFrameHandler += value; }
        remove { rgbFrameHandler -= value; }
    }

    public virtual void raise_RGBFrameAvailable(object sender, FrameEventArgs e)
    {
        if (rgbFrameHandler != null)
        {
            rgbFrameHandler(sender, e);
        }
    }

    // Protected Methods (1) 

    protected virtual void Dispose(bool e)
    {
        if (e)
        {
            DoDispose();
        }
    }

    // Private Methods (1) 

    unsafe private void DoDispose()
    {
        // The frame is freed with av_free. Nulling yuvFrame makes a repeated Dispose skip a second
        // free.
        if (yuvFrame != null)
        {
            LanguageSupport.av_free(yuvFrame);
            yuvFrame = null;
        }

        // Clear empties the current list object, so a caller still holding it through the Streams
        // property sees it empty too.
        Streams.Clear();
    } 

    #endregion Methods 
    #region IDisposable Members

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion
}
