/*
 * Binds the native FFmpeg libraries (avformat, avcodec, avutil, swscale, avdevice) and the C
 * library's memset and memcpy as static members of LanguageSupport, so the other partial files can
 * call them with raw pointers. Most members are DllImport declarations using the Cdecl convention
 * of the C exports. Three members are managed bodies that keep the avpicture_ names but forward to
 * av_image_ functions, and two attributes bind a member to a differently named entry point.
 * Callers own every pointer they pass and free native memory through the matching function
 * declared here.
 */
using System.Runtime.InteropServices; // for DllImport

namespace MidaDex.Media
{
    internal partial class LanguageSupport
    {
        /// <summary>
        /// Takes the address of the caller's context pointer so the library can close the input,
        /// free the context and set that pointer to null; pass &amp;ctx, not ctx.
        /// </summary>
        [DllImport("avformat", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void avformat_close_input( AVFormatContext** _Param_1);
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void av_free_packet( AVPacket* _Param_1);
        // FFmpeg 5 dropped AVPicture: the avpicture_ calls go to their av_image_ successors.
        public static unsafe void avpicture_free( AVPicture* _Param_1) { av_freep(_Param_1->data); }
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avpicture_layout( AVPicture* _Param_1, PixelFormat _Param_2, int _Param_3, int _Param_4, byte* _Param_5, int _Param_6);
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int avpicture_get_size( PixelFormat _Param_1, int _Param_2, int _Param_3);
        [DllImport("swscale", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void sws_freeContext( SwsContext* _Param_1 );
        /// <summary>
        /// The second and third arguments are the source plane pointers and line sizes, the fourth
        /// and fifth the first source row and the number of rows in this slice, and the last two
        /// the destination planes and line sizes; the return value is the height of the output
        /// slice.
        /// </summary>
        [DllImport("swscale", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int sws_scale( SwsContext* _Param_1, byte** _Param_2, int* _Param_3, int _Param_4, int _Param_5, byte** _Param_6, int* _Param_7);
        /// <summary>
        /// Arguments are source width, height and format, then destination width, height and
        /// format, then scaling flags, two optional filters and an optional parameter array that
        /// may be null; null comes back when the conversion cannot be set up.
        /// </summary>
        [DllImport("swscale", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern SwsContext* sws_getContext( int _Param_1, int _Param_2, PixelFormat _Param_3, int _Param_4, int _Param_5, PixelFormat _Param_6, int _Param_7, SwsFilter* _Param_8, SwsFilter* _Param_9, double* _Param_10);
        /// <summary>
        /// Allocates one block holding every plane of the picture (format second, width third,
        /// height fourth) and fills data and linesize; each line size is rounded up to a multiple
        /// of 32, so a 100-pixel-wide YUV420P picture gets 128, 64 and 64. Returns the block size
        /// or a negative error, and avpicture_free releases the block through data[0].
        /// </summary>
        public static unsafe int avpicture_alloc( AVPicture* _Param_1, PixelFormat _Param_2, int _Param_3, int _Param_4) { return av_image_alloc((byte**)_Param_1->data, _Param_1->linesize, _Param_3, _Param_4, _Param_2, 32); }
        /// <summary>
        /// The third argument is set nonzero only when a whole picture was decoded into the frame;
        /// the return value is the number of packet bytes used, or negative on error.
        /// </summary>
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avcodec_decode_video2( AVCodecContext* _Param_1, AVFrame* _Param_2, int* _Param_3, AVPacket* _Param_4);
        [DllImport("avformat", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int av_read_frame( AVFormatContext* _Param_1, AVPacket* _Param_2);
        /// <summary>
        /// Bound to av_frame_alloc in avutil under the older name; it returns a frame with default
        /// field values, or null if memory runs out.
        /// </summary>
        [DllImport("avutil", EntryPoint = "av_frame_alloc", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern AVFrame* avcodec_alloc_frame( );
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avcodec_open2( AVCodecContext* _Param_1, AVCodec* _Param_2, AVDictionary** _Param_3);
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern AVCodec* avcodec_find_decoder( CodecID _Param_1);
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avcodec_close( AVCodecContext* _Param_1);
        [DllImport("avformat", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int av_find_stream_info( AVFormatContext* _Param_1);
        [DllImport("avutil", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void av_free( void* _Param_1);
        /// <summary>
        /// The first argument is the address of a context pointer that may hold a context from
        /// avformat_alloc_context or null, in which case the library allocates one; the name is a
        /// null-terminated byte string, and on failure the context is freed and the pointer set to
        /// null.
        /// </summary>
        [DllImport("avformat", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avformat_open_input( AVFormatContext** _Param_1, sbyte* _Param_2, AVInputFormat* _Param_3, AVDictionary** _Param_4);
        [DllImport("avutil", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void* av_malloc( ulong _Param_1);
        [DllImport("avformat", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern AVFormatContext* avformat_alloc_context( );
        // FFmpeg 4 and later register every codec and format by themselves: this only loads libavformat.
        [DllImport("avformat", EntryPoint = "avformat_version", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern void av_register_all();
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void av_init_packet( AVPacket* _Param_1);
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avcodec_open( AVCodecContext* _Param_1, AVCodec* _Param_2);
        [DllImport("avformat", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern AVStream* avformat_new_stream( AVFormatContext* _Param_1,AVCodec* _Param_2);
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern AVCodec* avcodec_find_decoder_by_name( sbyte* _Param_1);
        [DllImport("avformat", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void avformat_free_context( AVFormatContext* _Param_1);    
        [DllImport("avformat", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avformat_find_stream_info(AVFormatContext* _Param_1, AVDictionary** _Param_2);
        /// <summary>
        /// Sets a key to a value in the dictionary the first argument points at, allocating the
        /// dictionary when that pointer is null; the same address is then passed to calls such as
        /// avformat_open_input or avcodec_open2.
        /// </summary>
        [DllImport("avutil", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int av_dict_set( AVDictionary** _Param_1, sbyte* _Param_2, sbyte* _Param_3, int _Param_4);
        [DllImport("avutil", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern void av_log_set_level(int _Param_1);
        [DllImport("avformat", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int avformat_network_init();
        [DllImport("avdevice", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern void avdevice_register_all();
        [DllImport("avutil", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void av_log_format_line( void* _Param_1, int _Param_2, sbyte* _Param_3, sbyte* _Param_4, sbyte* _Param_5, int _Param_6, int* _Param_7);
        /// <summary>
        /// Points data and linesize into an existing buffer without allocating; alignment 1 packs
        /// rows tightly, so a 640-wide YUV420P picture gets line sizes 640, 320 and 320, and the
        /// buffer must hold avpicture_get_size bytes for the same format and size. The buffer stays
        /// owned by whoever allocated it.
        /// </summary>
        public static unsafe int avpicture_fill( AVPicture* _Param_1, byte* _Param_2, PixelFormat _Param_3, int _Param_4, int _Param_5) { return av_image_fill_arrays((byte**)_Param_1->data, _Param_1->linesize, _Param_2, _Param_3, _Param_4, _Param_5, 1); }
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int av_dup_packet(AVPacket* _Param_1);
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avcodec_decode_audio4(AVCodecContext* _Param_1, AVFrame* _Param_2, int* _Param_3, AVPacket* _Param_4);
        [DllImport("avformat", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int avformat_network_deinit();
        [DllImport("avformat", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avio_close( AVIOContext* _Param_1);
        [DllImport("libc", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void* memset( void* _Param_1, int _Param_2, ulong _Param_3);
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avcodec_encode_video2( AVCodecContext* _Param_1, AVPacket* _Param_2, AVFrame* _Param_3, int* _Param_4);
        [DllImport("avformat", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int av_write_frame( AVFormatContext* _Param_1, AVPacket* _Param_2);
        /// <summary>
        /// Rescales a timestamp from the first time base to the second with rounding and without
        /// intermediate overflow; for example 3 in 1/25 becomes 3 * 90000 / 25 = 10800 in 1/90000.
        /// </summary>
        [DllImport("avutil", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern long av_rescale_q( long _Param_1, AVRational _Param_2, AVRational _Param_3);
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avcodec_encode_audio( AVCodecContext* _Param_1, byte* _Param_2, int _Param_3, short* _Param_4);
        [DllImport("libc", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void* memcpy( void* _Param_1, void* _Param_2, ulong _Param_3);
        /// <summary>
        /// Must follow avformat_write_header and every av_write_frame on the same context; it
        /// writes the container's closing data, after which the output I/O can be closed with
        /// avio_close.
        /// </summary>
        [DllImport("avformat", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int av_write_trailer(AVFormatContext* _Param_1);
        [DllImport("avformat", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avformat_write_header(AVFormatContext* _Param_1, AVDictionary** _Param_2);
        [DllImport("avformat", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern AVOutputFormat* av_guess_format( sbyte* _Param_1, sbyte* _Param_2, sbyte* _Param_3);
        [DllImport("avcodec", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern AVCodec* avcodec_find_encoder( CodecID _Param_1);
        /// <summary>
        /// Sets a named option, given as text, on an object whose first field is an AVClass, such
        /// as a codec context or its private data; a negative return means the option was not found
        /// or its value was rejected.
        /// </summary>
        [DllImport("avutil", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int av_opt_set(void* _Param_1, sbyte* _Param_2, sbyte* _Param_3, int _Param_4);
    }
}
