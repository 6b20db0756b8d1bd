using System.Runtime.InteropServices; // for DllImport

namespace MidaDex.Media
{
    internal partial class LanguageSupport
    {
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void avformat_close_input( AVFormatContext** _Param_1);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void av_free_packet( AVPacket* _Param_1);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void avpicture_free( AVPicture* _Param_1);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avpicture_layout( AVPicture* _Param_1, PixelFormat _Param_2, int _Param_3, int _Param_4, byte* _Param_5, int _Param_6);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int avpicture_get_size( PixelFormat _Param_1, int _Param_2, int _Param_3);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void sws_freeContext( SwsContext* _Param_1 );
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int sws_scale( SwsContext* _Param_1, byte** _Param_2, int* _Param_3, int _Param_4, int _Param_5, byte** _Param_6, int* _Param_7);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern SwsContext* sws_getContext( int _Param_1, int _Param_2, PixelFormat _Param_3, int _Param_4, int _Param_5, PixelFormat _Param_6, int _Param_7, SwsFilter* _Param_8, SwsFilter* _Param_9, double* _Param_10);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avpicture_alloc( AVPicture* _Param_1, PixelFormat _Param_2, int _Param_3, int _Param_4);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avcodec_decode_video2( AVCodecContext* _Param_1, AVFrame* _Param_2, int* _Param_3, AVPacket* _Param_4);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int av_read_frame( AVFormatContext* _Param_1, AVPacket* _Param_2);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern AVFrame* avcodec_alloc_frame( );
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avcodec_open2( AVCodecContext* _Param_1, AVCodec* _Param_2, AVDictionary** _Param_3);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern AVCodec* avcodec_find_decoder( CodecID _Param_1);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avcodec_close( AVCodecContext* _Param_1);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int av_find_stream_info( AVFormatContext* _Param_1);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void av_free( void* _Param_1);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avformat_open_input( AVFormatContext** _Param_1, sbyte* _Param_2, AVInputFormat* _Param_3, AVDictionary** _Param_4);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void* av_malloc( uint _Param_1);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern AVFormatContext* avformat_alloc_context( );
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern void av_register_all();
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void av_init_packet( AVPacket* _Param_1);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avcodec_open( AVCodecContext* _Param_1, AVCodec* _Param_2);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern AVStream* avformat_new_stream( AVFormatContext* _Param_1,AVCodec* _Param_2);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern AVCodec* avcodec_find_decoder_by_name( sbyte* _Param_1);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void avformat_free_context( AVFormatContext* _Param_1);    
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avformat_find_stream_info(AVFormatContext* _Param_1, AVDictionary** _Param_2);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int av_dict_set( AVDictionary** _Param_1, sbyte* _Param_2, sbyte* _Param_3, int _Param_4);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern void av_log_set_level(int _Param_1);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int avformat_network_init();
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern void avdevice_register_all();
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void av_log_format_line( void* _Param_1, int _Param_2, sbyte* _Param_3, sbyte* _Param_4, sbyte* _Param_5, int _Param_6, int* _Param_7);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avpicture_fill( AVPicture* _Param_1, byte* _Param_2, PixelFormat _Param_3, int _Param_4, int _Param_5);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int av_dup_packet(AVPacket* _Param_1);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avcodec_decode_audio4(AVCodecContext* _Param_1, AVFrame* _Param_2, int* _Param_3, AVPacket* _Param_4);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int avformat_network_deinit();
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avio_close( AVIOContext* _Param_1);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void* memset( void* _Param_1, int _Param_2, uint _Param_3);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avcodec_encode_video2( AVCodecContext* _Param_1, AVPacket* _Param_2, AVFrame* _Param_3, int* _Param_4);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int av_write_frame( AVFormatContext* _Param_1, AVPacket* _Param_2);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern long av_rescale_q( long _Param_1, AVRational _Param_2, AVRational _Param_3);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avcodec_encode_audio( AVCodecContext* _Param_1, byte* _Param_2, int _Param_3, short* _Param_4);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern void* memcpy( void* _Param_1, void* _Param_2, uint _Param_3);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int av_write_trailer(AVFormatContext* _Param_1);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int avformat_write_header(AVFormatContext* _Param_1, AVDictionary** _Param_2);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern AVOutputFormat* av_guess_format( sbyte* _Param_1, sbyte* _Param_2, sbyte* _Param_3);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern AVCodec* avcodec_find_encoder( CodecID _Param_1);
        [DllImport("", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern int av_opt_set(void* _Param_1, sbyte* _Param_2, sbyte* _Param_3, int _Param_4);
    }
}
