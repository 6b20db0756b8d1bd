/*
 * Keeps native video encoding state (a format context, working frames, a packet, the source
 * decoder and its config) and provides frame helpers. FreeFrame undoes AllocFrame.
 */
using System;
using System.Runtime.InteropServices;

public unsafe partial class FLVVideoEncoder: IDisposable
{

    #region Public Methods (3) 

    #region IDisposable Members
    protected virtual void Dispose(bool e)
    {
        if (e)
        {
            DoDispose();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
    #endregion

    #endregion Public Methods 

    private OutputWrapper wrapper;
    GCHandle handleToOutputWrapper;

    private AVFormatContext *formatContext;

    private AVFrame* split_frame;

    private AVFrame* scale_frame;
    private int previousNbStreams;
    private int _firstFrameTimeStamp;
    private AVPacket* encPkt;
    private IDecoder dec;
    private VideoCodecConfig encoderConfig;

    /// <summary>
    /// Allocates the frame struct, then picture buffers for pix_fmt at width by height, and records
    /// the size and format on the frame itself.
    /// </summary>
    unsafe private AVFrame* AllocFrame(PixelFormat pix_fmt, int width, int height)
    {
        AVFrame *frame = LanguageSupport.avcodec_alloc_frame();
        LanguageSupport.avpicture_alloc((AVPicture *)frame, pix_fmt, width, height);

        frame->width = width;
        frame->height = height;
        frame->format = (int)pix_fmt;

        {
            AVFrame* rturnPtrVariable = frame;
            return rturnPtrVariable;
        }
    }

    /// <summary>
    /// Frees the picture buffers before the frame struct, because the buffer pointers live inside
    /// the frame; a null frame is ignored.
    /// </summary>
    unsafe private void FreeFrame(AVFrame* frame)
    {
        if (frame != null)
        {
            LanguageSupport.avpicture_free((AVPicture*)frame);
            LanguageSupport.av_free((void*)frame);
        }
    }
}
