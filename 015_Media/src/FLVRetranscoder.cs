/*
 * Sets up FFmpeg objects: the constructor registers libav components, AllocPicture builds a sized
 * frame with pixel buffers, and AddJpegStream adds a stream to a format context and opens a codec
 * for it.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

public class FLVRetranscoder
{
    private bool reading;
    private object syncLock;
    private FileStream outputFs;
    private GCHandle handleToOutputWrapper;
    private unsafe AVFormatContext *formatContext;
    private unsafe AVCodecContext *jpegContext;
    private unsafe AVPacket *encPkt;
    private int iWidth;
    private int iHeight;
    private int iGop;
    private int iQmin;
    private int iQmax;

    public FLVRetranscoder()
    {
        // Runs first so that later codec lookups find registered codecs.
        LanguageSupport.av_register_all();
    }

    private unsafe AVFrame* AllocPicture(PixelFormat pix_fmt, int width, int height)
    {
        AVFrame *picture = (AVFrame*)LanguageSupport.av_malloc(384);
        // The picture buffers are sized from pix_fmt, width and height.
        LanguageSupport.avpicture_alloc((AVPicture *) picture, pix_fmt, width, height);
        picture->width = width;
        picture->height = height;
        return picture;
    }

    private unsafe void AddJpegStream(AVFormatContext *context, CodecID codec)
    {
        // A null context skips the whole setup silently, without throwing.
        if(context != null) {
            AVCodec *has_codec = LanguageSupport.avcodec_find_decoder(codec);
            // Throws before any codec context or stream is allocated.
            if(has_codec == null) {
                throw new InvalidOperationException("Could not load MJPEG codec.");
            }
            AVStream *pjStream;
            AVCodecContext *pjContext = LanguageSupport.avcodec_alloc_context3(has_codec);
            pjStream = LanguageSupport.avformat_new_stream(context, has_codec);
            LanguageSupport.avcodec_open2(pjContext, has_codec, null);
        }
    }
}
