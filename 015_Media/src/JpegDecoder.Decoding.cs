using System;
using System.Collections.Generic;

public partial class JpegDecoder
{
    /// <summary>
    /// The open MJPEG decoder of each stream id.
    /// </summary>
    private Dictionary<int, IntPtr> decoders = new Dictionary<int, IntPtr>();

    private unsafe void AddStream(AVFormatContext* context, CodecID codecId, int streamId)
    {
        LanguageSupport.add_stream_decoder(this.decoders, this.Streams, LanguageSupport.avcodec_find_decoder(codecId), streamId);
    }

    private unsafe void DeleteStreams()
    {
        LanguageSupport.free_stream_decoders(this.decoders, this.Streams);
    }

    /// <summary>
    /// Decodes one whole JPEG image of a stream this decoder handles; other streams are dropped.
    /// The timestamp goes out as the frame's PTS.
    /// </summary>
    public virtual unsafe void AddData(byte[] data, int streamId, double timeStamp)
    {
        lock (this.syncLock)
        {
            IntPtr decoder;
            if (this.decoders.TryGetValue(streamId, out decoder))
            {
                AVPacket* packet = LanguageSupport.av_packet_alloc();
                fixed (byte* p = data)
                {
                    packet->data = p;
                    packet->size = data.Length;
                    LanguageSupport.decode_packet(this, (AVCodecContext*)decoder.ToPointer(), packet, streamId, (long)timeStamp,
                        this.DecodedFrameAvailable, this.YUVFrameAvailable, this.RGBFrameAvailable);
                }
                LanguageSupport.av_packet_free(&packet);
            }
        }
    }
}
