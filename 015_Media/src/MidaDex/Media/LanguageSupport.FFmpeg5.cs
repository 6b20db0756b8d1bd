/*
 * Declares the FFmpeg 5.1 entry points that the decoders and encoders call, and builds the steps
 * they share on top of them. Decoding sends packets to a per-stream codec context, receives frames
 * and converts each one with libswscale into managed YUV 4:2:0 and BGR24 arrays, which are then
 * passed to the handler delegates. Encoding goes the other way: open_flv_output builds an FLV
 * muxer that writes through a custom AVIO context, add_flv_stream (after the encoder is open) adds
 * the stream and header, encode_to_flv runs once per frame, and close_flv_output flushes and frees
 * everything. The static callback delegates are the only state shared across calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MidaDex.Media
{
    /// <summary>
    /// FFmpeg 5.1 calls that took over from the 2012 ones (send/receive codec calls, AVPacket and
    /// AVFrame allocation, av_image_ pictures, custom AVIO), and the decode, convert and FLV mux
    /// steps that the decoders and encoders share.
    /// </summary>
    internal partial class LanguageSupport
    {
        /// <summary>
        /// Signature of an AVIO read or write callback: FFmpeg passes back the opaque pointer given
        /// to avio_alloc_context plus a buffer and its size. The callback returns a byte count or a
        /// negative error.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal unsafe delegate int avio_rw_func(void* opaque, byte* buf, int buf_size);
        /// <summary>
        /// Signature of an AVIOInterruptCB callback; FFmpeg aborts the blocking operation when it
        /// returns non-zero.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal unsafe delegate int interrupt_func(void* ctx);

        // Kept in static fields so that the collector never frees a callback FFmpeg still holds.
        internal static readonly unsafe avio_rw_func read_packet_cb = read_packet;
        /// <summary>
        /// This is the callback open_flv_output hands to the muxer's AVIO context as its write
        /// function.
        /// </summary>
        internal static readonly unsafe avio_rw_func write_packet_cb = write_packet;

        /// <summary>
        /// Bit 22 (4194304) in an encoder's flags makes it put its global headers in extradata
        /// instead of in each keyframe.
        /// </summary>
        internal const int AV_CODEC_FLAG_GLOBAL_HEADER = 1 << 22;
        /// <summary>
        /// Set in AVFormatContext.flags when the caller owns pb, so avformat does not close it.
        /// </summary>
        internal const int AVFMT_FLAG_CUSTOM_IO = 0x0080;
        internal const int AV_SAMPLE_FMT_FLTP = 8;
        /// <summary>
        /// The scaler flag scale_picture passes to sws_getContext.
        /// </summary>
        private const int SWS_BICUBIC = 4;

        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern AVCodecContext* avcodec_alloc_context3(AVCodec* codec);
        /// <summary>
        /// The free calls take the address of the pointer so FFmpeg can null it after freeing;
        /// callers here pass the address of a local copy.
        /// </summary>
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern void avcodec_free_context(AVCodecContext** avctx);
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern int avcodec_parameters_from_context(AVCodecParameters* par, AVCodecContext* codec);
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern int avcodec_parameters_to_context(AVCodecContext* codec, AVCodecParameters* par);
        /// <summary>
        /// Send/receive pairs: a send returns a negative code when the codec refuses the input. A
        /// receive returns 0 for each frame or packet it yields and a negative code once nothing is
        /// ready.
        /// </summary>
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern int avcodec_send_packet(AVCodecContext* avctx, AVPacket* avpkt);
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern int avcodec_receive_frame(AVCodecContext* avctx, AVFrame* frame);
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern int avcodec_send_frame(AVCodecContext* avctx, AVFrame* frame);
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern int avcodec_receive_packet(AVCodecContext* avctx, AVPacket* avpkt);
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern AVPacket* av_packet_alloc();
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern void av_packet_free(AVPacket** pkt);
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern void av_packet_unref(AVPacket* pkt);
        /// <summary>
        /// The buffer must come from av_malloc, because FFmpeg may free and replace it. A zero seek
        /// pointer makes the stream non-seekable.
        /// </summary>
        [DllImport("avformat", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern AVIOContext* avio_alloc_context(byte* buffer, int buffer_size, int write_flag, void* opaque, avio_rw_func read_packet, avio_rw_func write_packet, IntPtr seek);
        [DllImport("avformat", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern void avio_context_free(AVIOContext** s);
        [DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern void av_frame_free(AVFrame** frame);
        [DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern int av_frame_get_buffer(AVFrame* frame, int align);
        [DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern void av_freep(void* ptr);
        [DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern void av_dict_free(AVDictionary** m);
        [DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern void av_channel_layout_default(AVChannelLayout* ch_layout, int nb_channels);
        [DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern int av_channel_layout_copy(AVChannelLayout* dst, AVChannelLayout* src);
        [DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern int av_image_alloc(byte** pointers, int* linesizes, int w, int h, PixelFormat pix_fmt, int align);
        /// <summary>
        /// Points dst_data and dst_linesize into an existing buffer without allocating anything.
        /// With align 1 the planes lie back to back, so a 640x480 YUV420P picture needs 460800
        /// bytes.
        /// </summary>
        [DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern int av_image_fill_arrays(byte** dst_data, int* dst_linesize, byte* src, PixelFormat pix_fmt, int width, int height, int align);
        [DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
        public static extern int av_image_get_buffer_size(PixelFormat pix_fmt, int width, int height, int align);

        [DllImport("avutil", CallingConvention = CallingConvention.Cdecl)]
        public static unsafe extern int av_frame_make_writable(AVFrame* frame);

        // The calls above that take C strings, with Mono marshalling the managed strings.
        [DllImport("avutil", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static unsafe extern int av_opt_set(void* obj, string name, string val, int search_flags);
        [DllImport("avutil", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static unsafe extern int av_dict_set(AVDictionary** pm, string key, string value, int flags);
        [DllImport("avformat", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static unsafe extern int avformat_open_input(AVFormatContext** ps, string url, AVInputFormat* fmt, AVDictionary** options);
        [DllImport("avformat", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static unsafe extern AVOutputFormat* av_guess_format(string short_name, string filename, string mime_type);

        /// <summary>
        /// µ-law segment of a biased sample magnitude: segment n ends at (256 << n) - 1. A bias sum
        /// that wrapped past 32767 reads as unsigned and gives 8, beyond the largest segment.
        /// </summary>
        internal static int calcSegment(short pcm_val)
        {
            // The ushort cast turns a negative short into 32768..65535, so such a value runs past
            // every segment bound.
            int magnitude = (ushort)pcm_val;
            int segment = 0;
            // Bounds are 255, 511, 1023 and so on up to 32767 for segment 7. For example, 4660
            // exceeds 4095 but not 8191, so the result is 5.
            while (segment < 8 && magnitude > (0x100 << segment) - 1)
            {
                segment++;
            }
            return segment;
        }

        internal static unsafe void scale_picture(AVPicture* src, PixelFormat srcFormat, int srcWidth, int srcHeight, AVPicture* dst, PixelFormat dstFormat, int dstWidth, int dstHeight)
        {
            // A new scaler is created and freed on every call. raise_picture passes equal sizes,
            // so only the pixel format changes.
            SwsContext* sws = sws_getContext(srcWidth, srcHeight, srcFormat, dstWidth, dstHeight, dstFormat, SWS_BICUBIC, null, null, null);
            if (sws == null)
            {
                throw new InvalidOperationException("Could not create a scaling context.");
            }
            // One slice starting at row 0 and covering srcHeight rows converts the whole picture.
            // Each ulong data entry holds a 64-bit pointer, so the array can be read as byte**.
            sws_scale(sws, (byte**)src->data, src->linesize, 0, srcHeight, (byte**)dst->data, dst->linesize);
            sws_freeContext(sws);
        }

        /// <summary>
        /// Hands one decoded picture to a decoder's subscribers: packed YUV 4:2:0 to the decoded and
        /// YUV frame raisers, 24-bit BGR rows (aligned to 4 bytes, as a Bitmap wants them) to the
        /// RGB raiser. A null raiser is skipped, and its conversion with it.
        /// </summary>
        internal static unsafe void raise_picture(object sender, AVPicture* picture, PixelFormat format, int width, int height, int streamId, long pts,
            DecodedFrameEventHandler decoded, YUVFrameEventHandler yuv, RGBFrameEventHandler rgb)
        {
            // dst is reused by both conversions; av_image_fill_arrays rewrites its pointers each
            // time, so they always point into the array pinned by the current fixed block.
            AVPicture dst;
            if (decoded != null || yuv != null)
            {
                // With align 1 the Y plane is width*height bytes followed by the U and V planes,
                // and 640x480 gives 460800 bytes.
                byte[] yuvData = new byte[av_image_get_buffer_size(PixelFormat.PIX_FMT_YUV420P, width, height, 1)];
                fixed (byte* p = yuvData)
                {
                    av_image_fill_arrays((byte**)dst.data, dst.linesize, p, PixelFormat.PIX_FMT_YUV420P, width, height, 1);
                    scale_picture(picture, format, width, height, &dst, PixelFormat.PIX_FMT_YUV420P, width, height);
                    if (decoded != null)
                    {
                        // The pointer is pinned only until the fixed block ends, so a handler must
                        // copy the bytes before returning.
                        decoded(sender, new DecodedFrameEventArgs(p, yuvData.Length, width, height, streamId, pts));
                    }
                    if (yuv != null)
                    {
                        // The stride is width because align 1 leaves no padding on the Y rows.
                        yuv(sender, new FrameEventArgs(new IntPtr(p), yuvData.Length, width, height, width, streamId));
                    }
                }
            }
            if (rgb != null)
            {
                // With align 4 every BGR row is rounded up to a multiple of 4 bytes. At width 641,
                // 1923 bytes per row become 1924.
                byte[] rgbData = new byte[av_image_get_buffer_size(PixelFormat.PIX_FMT_BGR24, width, height, 4)];
                fixed (byte* p = rgbData)
                {
                    av_image_fill_arrays((byte**)dst.data, dst.linesize, p, PixelFormat.PIX_FMT_BGR24, width, height, 4);
                    scale_picture(picture, format, width, height, &dst, PixelFormat.PIX_FMT_BGR24, width, height);
                    // linesize[0] carries the padded row length, e.g. 1924 for width 641, which
                    // differs from width*3.
                    rgb(sender, new FrameEventArgs(new IntPtr(p), rgbData.Length, width, height, dst.linesize[0], streamId));
                }
            }
        }

        /// <summary>
        /// Raises one raw picture handed to a decoder whole. YV12 is YUV 4:2:0 with its chroma
        /// planes in V, U order, hence swapChroma.
        /// </summary>
        internal static unsafe void raise_raw_picture(object sender, AVFrame* frame, byte[] data, PixelFormat format, bool swapChroma, int width, int height, int streamId,
            DecodedFrameEventHandler decoded, RGBFrameEventHandler rgb)
        {
            // The check uses the packed (align 1) size, so 640x480 YUV420P input must hold at
            // least 460800 bytes.
            if (data.Length < av_image_get_buffer_size(format, width, height, 1))
            {
                throw new ArgumentException("The frame holds fewer bytes than its width and height need.");
            }
            fixed (byte* p = data)
            {
                avpicture_fill((AVPicture*)frame, p, format, width, height);
                // Swapping plane pointers 1 and 2 lets YV12's V, U order be read as U, V, so the
                // same YUV420P conversion serves both layouts.
                if (swapChroma)
                {
                    ulong u = frame->data[1];
                    frame->data[1] = frame->data[2];
                    frame->data[2] = u;
                }
                // A pts of -1 is passed and the YUV raiser is null, so a raw picture only reaches
                // the decoded and RGB handlers.
                raise_picture(sender, (AVPicture*)frame, format, width, height, streamId, -1, decoded, null, rgb);
            }
        }

        /// <summary>
        /// Opens a decoder, set up from the stream's parameters where there are any.
        /// </summary>
        internal static unsafe AVCodecContext* open_decoder(AVCodec* codec, AVCodecParameters* parameters)
        {
            if (codec == null)
            {
                throw new InvalidOperationException("Decoder not found");
            }
            AVCodecContext* context = avcodec_alloc_context3(codec);
            if (parameters != null)
            {
                // Copies the stream's dimensions, format and extradata into the context before it
                // is opened. Without parameters, the decoder learns these from the bitstream.
                avcodec_parameters_to_context(context, parameters);
            }
            int ret = avcodec_open2(context, codec, null);
            if (ret < 0)
            {
                // The context is freed on failure, so the caller only gets the exception and has
                // nothing to clean up.
                avcodec_free_context(&context);
                throw new InvalidOperationException(Error.ErrorCodeToString(ret));
            }
            return context;
        }

        /// <summary>
        /// Opens the codec as the decoder of a stream id, kept in decoders, and adds the id to the
        /// sorted stream list.
        /// </summary>
        internal static unsafe void add_stream_decoder(Dictionary<int, IntPtr> decoders, List<int> streams, AVCodec* codec, int streamId)
        {
            // No stream parameters are passed, so the decoder is configured from the data it
            // receives.
            decoders[streamId] = new IntPtr(open_decoder(codec, null));
            streams.Add(streamId);
            // Sorting keeps the list ascending; adding 2 to [1, 3] gives [1, 2, 3].
            streams.Sort();
        }

        internal static unsafe void free_stream_decoders(Dictionary<int, IntPtr> decoders, List<int> streams)
        {
            foreach (IntPtr decoder in decoders.Values)
            {
                AVCodecContext* context = (AVCodecContext*)decoder.ToPointer();
                // Only the local copy is nulled, so the dictionary still holds the freed pointers
                // until the Clear below.
                avcodec_free_context(&context);
            }
            decoders.Clear();
            streams.Clear();
        }

        /// <summary>
        /// Decodes one packet (null drains the decoder) and raises every picture it gives.
        /// </summary>
        internal static unsafe void decode_packet(object sender, AVCodecContext* context, AVPacket* packet, int streamId, long pts,
            DecodedFrameEventHandler decoded, YUVFrameEventHandler yuv, RGBFrameEventHandler rgb)
        {
            // A refused packet is dropped without raising anything. A null packet switches the
            // decoder into draining, after which the loop below returns its remaining frames.
            if (avcodec_send_packet(context, packet) < 0)
            {
                return;
            }
            AVFrame* frame = avcodec_alloc_frame();
            // avcodec_receive_frame clears the reused frame before filling it. The loop ends when
            // the decoder needs more input or is fully drained.
            while (avcodec_receive_frame(context, frame) == 0)
            {
                // A caller pts of 0 or more replaces the frame's own. For example, -1 falls back
                // to frame->pts.
                raise_picture(sender, (AVPicture*)frame, (PixelFormat)frame->format, frame->width, frame->height, streamId,
                    pts >= 0 ? pts : frame->pts, decoded, yuv, rgb);
            }
            av_frame_free(&frame);
        }

        /// <summary>
        /// An FLV muxer whose bytes go through write_packet to the wrapper's output streams.
        /// </summary>
        internal static unsafe AVFormatContext* open_flv_output(GCHandle outputWrapper)
        {
            AVFormatContext* formatContext = avformat_alloc_context();
            formatContext->oformat = av_guess_format("flv", null, null);
            // The opaque pointer is the GCHandle, which write_packet turns back into the wrapper,
            // so the handle must stay allocated until close_flv_output. The context has a
            // 4096-byte buffer, a write flag of 1, no read callback and no seek.
            formatContext->pb = avio_alloc_context((byte*)av_malloc(4096), 4096, 1, GCHandle.ToIntPtr(outputWrapper).ToPointer(), null, write_packet_cb, IntPtr.Zero);
            return formatContext;
        }

        /// <summary>
        /// Adds the opened encoder's stream, in milliseconds as FLV counts, and writes the FLV header.
        /// </summary>
        internal static unsafe void add_flv_stream(AVFormatContext* formatContext, AVCodecContext* encoder)
        {
            // This is the muxer's first stream, index 0, matching the stream_index that
            // encode_to_flv sets.
            AVStream* stream = avformat_new_stream(formatContext, null);
            // Copies the codec settings and extradata from the encoder, so the encoder must
            // already be open.
            avcodec_parameters_from_context(stream->codecpar, encoder);
            stream->time_base = new AVRational { num = 1, den = 1000 };
            int ret = avformat_write_header(formatContext, null);
            if (ret < 0)
            {
                throw new InvalidOperationException(Error.ErrorCodeToString(ret));
            }
        }

        /// <summary>
        /// Encodes one frame (null flushes the encoder) and writes each packet as an FLV tag.
        /// </summary>
        internal static unsafe void encode_to_flv(AVFormatContext* formatContext, AVCodecContext* encoder, AVFrame* frame, AVPacket* packet)
        {
            // A null frame starts the encoder's flush. If the send is refused, nothing is drained.
            if (avcodec_send_frame(encoder, frame) < 0)
            {
                return;
            }
            while (avcodec_receive_packet(encoder, packet) == 0)
            {
                // Rescales from the encoder's time base to milliseconds, multiplying before
                // dividing so integer division loses nothing early. With a time base of 1/25, pts
                // 50 becomes 50*1000*1/25 = 2000.
                packet->pts = packet->pts * 1000 * encoder->time_base.num / encoder->time_base.den;
                packet->dts = packet->dts * 1000 * encoder->time_base.num / encoder->time_base.den;
                packet->stream_index = 0;
                av_write_frame(formatContext, packet);
                // Releases the payload before the next receive reuses the same packet.
                av_packet_unref(packet);
            }
        }

        /// <summary>
        /// Flushes the encoder, writes the FLV trailer and frees the muxer and its AVIO context.
        /// </summary>
        internal static unsafe void close_flv_output(AVFormatContext* formatContext, AVCodecContext* encoder, AVPacket* packet)
        {
            // The encoder is flushed first so that delayed packets are written before the trailer.
            encode_to_flv(formatContext, encoder, null, packet);
            av_write_trailer(formatContext);
            // pb is read before the format context is freed, because a caller-supplied AVIO
            // context is not freed with it.
            AVIOContext* pb = formatContext->pb;
            // The buffer is freed through pb->buffer, because FFmpeg may have replaced the one
            // allocated in open_flv_output.
            av_free(pb->buffer);
            avio_context_free(&pb);
            avformat_free_context(formatContext);
        }
    }
}
