using System.Runtime.InteropServices;

namespace MidaDex.Media.FFmpeg
{
    // The FFmpeg 5.1 types (libavcodec59, libavformat59, libavutil57, libswscale6) that this library
    // uses. Only the fields it reads or writes are declared, at their 5.1 offsets on 64-bit targets
    // (x86-64 and arm64 lay these structs out alike); the structs are only reached through pointers
    // to memory that FFmpeg allocates.

    public enum PixelFormat
    {
        PIX_FMT_YUV420P = 0,
        PIX_FMT_BGR24 = 3,
    }

    public enum CodecID
    {
        CODEC_ID_MJPEG = 7,
        CODEC_ID_H264 = 27,
        CODEC_ID_AAC = 86018,
    }

    public enum AVMediaType
    {
        AVMEDIA_TYPE_VIDEO = 0,
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct AVRational
    {
        public int num;
        public int den;
    }

    /// <summary>
    /// The head of AVFrame: uint8_t *data[8] and int linesize[8].
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct AVPicture
    {
        public fixed ulong data[8];
        public fixed int linesize[8];
    }

    [StructLayout(LayoutKind.Explicit)]
    public unsafe struct AVFrame
    {
        [FieldOffset(0)] public fixed ulong data[8];
        [FieldOffset(64)] public fixed int linesize[8];
        [FieldOffset(104)] public int width;
        [FieldOffset(108)] public int height;
        [FieldOffset(112)] public int nb_samples;
        [FieldOffset(116)] public int format;
        [FieldOffset(136)] public long pts;
        [FieldOffset(208)] public int sample_rate;
        [FieldOffset(448)] public AVChannelLayout ch_layout;
    }

    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public struct AVChannelLayout
    {
    }

    [StructLayout(LayoutKind.Explicit)]
    public unsafe struct AVPacket
    {
        [FieldOffset(8)] public long pts;
        [FieldOffset(16)] public long dts;
        [FieldOffset(24)] public byte* data;
        [FieldOffset(32)] public int size;
        [FieldOffset(36)] public int stream_index;
    }

    [StructLayout(LayoutKind.Explicit)]
    public unsafe struct AVCodecContext
    {
        [FieldOffset(32)] public void* priv_data;
        [FieldOffset(56)] public long bit_rate;
        [FieldOffset(76)] public int flags;
        [FieldOffset(100)] public AVRational time_base;
        [FieldOffset(116)] public int width;
        [FieldOffset(120)] public int height;
        [FieldOffset(132)] public int gop_size;
        [FieldOffset(136)] public PixelFormat pix_fmt;
        [FieldOffset(160)] public int max_b_frames;
        [FieldOffset(352)] public int sample_rate;
        [FieldOffset(360)] public int sample_fmt;
        [FieldOffset(364)] public int frame_size;
        [FieldOffset(424)] public int qmin;
        [FieldOffset(428)] public int qmax;
        [FieldOffset(920)] public AVChannelLayout ch_layout;
    }

    [StructLayout(LayoutKind.Explicit)]
    public struct AVCodecParameters
    {
        [FieldOffset(0)] public AVMediaType codec_type;
        [FieldOffset(4)] public CodecID codec_id;
    }

    [StructLayout(LayoutKind.Explicit)]
    public unsafe struct AVStream
    {
        [FieldOffset(16)] public AVRational time_base;
        [FieldOffset(208)] public AVCodecParameters* codecpar;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct AVIOInterruptCB
    {
        public void* callback;
        public void* opaque;
    }

    [StructLayout(LayoutKind.Explicit)]
    public unsafe struct AVFormatContext
    {
        [FieldOffset(16)] public AVOutputFormat* oformat;
        [FieldOffset(32)] public AVIOContext* pb;
        [FieldOffset(44)] public uint nb_streams;
        [FieldOffset(48)] public AVStream** streams;
        [FieldOffset(96)] public int flags;
        [FieldOffset(104)] public long probesize;
        [FieldOffset(200)] public AVIOInterruptCB interrupt_callback;
    }

    [StructLayout(LayoutKind.Explicit)]
    public unsafe struct AVIOContext
    {
        [FieldOffset(8)] public byte* buffer;
    }

    public struct AVCodec { }
    public struct AVDictionary { }
    public struct AVInputFormat { }
    public struct AVOutputFormat { }
    public struct SwsContext { }
    public struct SwsFilter { }

    /// <summary>
    /// Head and tail of a list of packets waiting to be decoded.
    /// </summary>
    public unsafe struct PacketQueue
    {
        public void* first_pkt;
        public void* last_pkt;
    }

    /// <summary>
    /// Polled by LanguageSupport.timeout_cb: a non-zero hasTimedOut arms the deadline timeout, a
    /// TickCount value.
    /// </summary>
    public struct TimeoutStruct
    {
        public int hasTimedOut;
        public int timeout;
    }

    /// <summary>
    /// Polled by FFmpeg's interrupt callback while a URL is opened or read: Wait arms the Timeout
    /// deadline (a TickCount value), Interrupt stops at once.
    /// </summary>
    public struct InterruptStruct
    {
        public int Timeout;
        public sbyte Wait;
        public sbyte Interrupt;
    }
}
