/*
 * Encodes decoded YUV420P frames as H.264 into an FLV stream, and can tile several streams into
 * one picture. The constructor opens the FLV output over an OutputWrapper held by a GCHandle. It
 * sets up the encoder at the configured size rounded down to even numbers, allocates a black
 * composite picture and subscribes to the decoder. Each decoded frame is scaled into a tile
 * buffer, copied into its slot in the composite, and the whole composite is then encoded with a
 * millisecond pts. The handler and DoDispose both lock the wrapper, and a null formatContext means
 * disposed, so a frame that arrives after disposal is dropped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

public unsafe partial class FLVVideoEncoder
{
    private AVCodecContext* codecContext;
    /// <summary>
    /// Starts below any real pts, so the first frame takes the clock value.
    /// </summary>
    private long lastPts = -1;

    /// <summary>
    /// Encodes the decoder's frames as H.264 into FLV video tags written to the output streams. The
    /// picture has the configured size; the frames of a multi-stream decoder share it as tiles, one
    /// per stream, in the order of its Streams.
    /// </summary>
    public FLVVideoEncoder(IDecoder dec, IEnumerable<Stream> outputStreams, VideoCodecConfig encoderConfig)
    {
        this.dec = dec;
        this.encoderConfig = encoderConfig;
        this.wrapper = new OutputWrapper(outputStreams);
        this.handleToOutputWrapper = GCHandle.Alloc(this.wrapper);
        this.formatContext = LanguageSupport.open_flv_output(this.handleToOutputWrapper);

        AVCodec* codec = LanguageSupport.avcodec_find_encoder(CodecID.CODEC_ID_H264);
        if (codec == null)
        {
            throw new InvalidOperationException("Encoder not found");
        }
        // YUV420P halves the chroma in both directions, so odd sizes are rounded down: 641 x 481
        // becomes 640 x 480.
        int width = encoderConfig.width & ~1;
        int height = encoderConfig.height & ~1;
        this.codecContext = LanguageSupport.avcodec_alloc_context3(codec);
        this.codecContext->width = width;
        this.codecContext->height = height;
        this.codecContext->pix_fmt = PixelFormat.PIX_FMT_YUV420P;
        // The time base is 1/1000 s, so the pts set in the frame handler are in milliseconds.
        this.codecContext->time_base = new AVRational { num = 1, den = 1000 };
        this.codecContext->gop_size = encoderConfig.gopSize;
        // With no B-frames, no frame waits for a later one, so packets come out in input order.
        this.codecContext->max_b_frames = 0;
        // A qMin or qMax of zero or less leaves the codec's own limit in place.
        if (encoderConfig.qMin > 0)
        {
            this.codecContext->qmin = encoderConfig.qMin;
        }
        if (encoderConfig.qMax > 0)
        {
            this.codecContext->qmax = encoderConfig.qMax;
        }
        this.codecContext->flags |= LanguageSupport.AV_CODEC_FLAG_GLOBAL_HEADER;
        // Live video: every frame comes out as it goes in.
        LanguageSupport.av_opt_set(this.codecContext->priv_data, "preset", "veryfast", 0);
        LanguageSupport.av_opt_set(this.codecContext->priv_data, "tune", "zerolatency", 0);
        int ret = LanguageSupport.avcodec_open2(this.codecContext, codec, null);
        if (ret < 0)
        {
            throw new InvalidOperationException(Error.ErrorCodeToString(ret));
        }
        LanguageSupport.add_flv_stream(this.formatContext, this.codecContext);

        // The composite picture that every tile is drawn into; it is cleared so that slots not yet
        // filled show black.
        this.split_frame = AllocFrame(PixelFormat.PIX_FMT_YUV420P, width, height);
        ClearFrame(this.split_frame);
        this.encPkt = LanguageSupport.av_packet_alloc();
        this._firstFrameTimeStamp = Environment.TickCount;
        this.dec.DecodedFrameAvailable += new DecodedFrameEventHandler(dec_DecodedFrameAvailable);
    }

    /// <summary>
    /// Fills a picture with black.
    /// </summary>
    private void ClearFrame(AVFrame* frame)
    {
        // In video-range YUV, 16 is the luma of black and 128 is neutral chroma; each chroma plane
        // is half the picture's height.
        LanguageSupport.memset((void*)frame->data[0], 16, (ulong)(frame->linesize[0] * frame->height));
        LanguageSupport.memset((void*)frame->data[1], 128, (ulong)(frame->linesize[1] * frame->height / 2));
        LanguageSupport.memset((void*)frame->data[2], 128, (ulong)(frame->linesize[2] * frame->height / 2));
    }

    private void dec_DecodedFrameAvailable(object sender, DecodedFrameEventArgs e)
    {
        lock (this.wrapper)
        {
            if (this.formatContext == null)
            {
                return;
            }
            IDecoderMultipleStreams multiDec = this.dec as IDecoderMultipleStreams;
            // A decoder that is not multi-stream, or has only one stream, gets the whole picture.
            int nbStreams = multiDec != null && multiDec.Streams.Count > 1 ? multiDec.Streams.Count : 1;
            // IndexOf returns -1 for an id not in Streams, and Math.Max turns that into the first
            // tile.
            int index = nbStreams > 1 ? Math.Max(0, multiDec.Streams.IndexOf(e.StreamId)) : 0;
            // The grid is near-square: 5 streams give 3 columns and 2 rows. On a 640 x 480 picture
            // each tile is 212 x 240, with 213 rounded down to even, and stream index 4 lands at x
            // 212, y 240.
            int columns = (int)Math.Ceiling(Math.Sqrt(nbStreams));
            int rows = (nbStreams + columns - 1) / columns;
            int tileWidth = this.split_frame->width / columns & ~1;
            int tileHeight = this.split_frame->height / rows & ~1;
            // A change in the stream count changes the tile size, so the scale buffer is remade
            // and the composite is blacked out to remove tiles of the old layout.
            if (nbStreams != this.previousNbStreams)
            {
                FreeFrame(this.scale_frame);
                this.scale_frame = AllocFrame(PixelFormat.PIX_FMT_YUV420P, tileWidth, tileHeight);
                ClearFrame(this.split_frame);
                this.previousNbStreams = nbStreams;
            }

            AVPicture picture;
            // Points a picture at the frame's bytes without copying them, so e.Data is read in
            // place by the scale below.
            LanguageSupport.avpicture_fill(&picture, e.Data, PixelFormat.PIX_FMT_YUV420P, e.Width, e.Height);
            LanguageSupport.scale_picture(&picture, PixelFormat.PIX_FMT_YUV420P, e.Width, e.Height, (AVPicture*)this.scale_frame, PixelFormat.PIX_FMT_YUV420P, tileWidth, tileHeight);
            LanguageSupport.copy_yuv_region((byte**)this.split_frame->data, this.split_frame->linesize, (byte**)this.scale_frame->data, this.scale_frame->linesize,
                index % columns * tileWidth, index / columns * tileHeight, 0, 0, tileWidth, tileHeight);

            // Milliseconds since the encoder started, strictly rising as the encoder wants them.
            long pts = Math.Max(Environment.TickCount - this._firstFrameTimeStamp, this.lastPts + 1);
            // For two frames in the same millisecond, with a last pts of 40 and a clock of 40, the
            // second frame gets 41.
            this.lastPts = pts;
            this.split_frame->pts = pts;
            LanguageSupport.encode_to_flv(this.formatContext, this.codecContext, this.split_frame, this.encPkt);
        }
    }

    /// <summary>
    /// Stops taking frames, flushes the encoder, writes the FLV trailer and frees the native state;
    /// the wrapper closes the file streams among the outputs.
    /// </summary>
    private void DoDispose()
    {
        // Unsubscribing before taking the lock stops new frames from starting. A handler already
        // inside the lock finishes first, and one that enters later finds formatContext null.
        this.dec.DecodedFrameAvailable -= new DecodedFrameEventHandler(dec_DecodedFrameAvailable);
        lock (this.wrapper)
        {
            if (this.formatContext == null)
            {
                return;
            }
            // The flush and trailer come before the handle and wrapper are freed, since they still
            // write through the wrapper.
            LanguageSupport.close_flv_output(this.formatContext, this.codecContext, this.encPkt);
            this.formatContext = null;
            AVCodecContext* context = this.codecContext;
            LanguageSupport.avcodec_free_context(&context);
            AVPacket* packet = this.encPkt;
            LanguageSupport.av_packet_free(&packet);
            FreeFrame(this.split_frame);
            FreeFrame(this.scale_frame);
            this.handleToOutputWrapper.Free();
            this.wrapper.Dispose();
        }
    }
}
