using System;
using System.Collections.Generic;

public partial class ChunkDecoder
{
    /// <summary>
    /// The open decoder of each stream id.
    /// </summary>
    private Dictionary<int, IntPtr> decoders = new Dictionary<int, IntPtr>();

    /// <summary>
    /// Opens the decoder that FFmpeg names fmt (e.g. "h264") for the stream.
    /// </summary>
    private unsafe void AddStream(AVFormatContext* context, sbyte* fmt, int streamId)
    {
        this.decoders[streamId] = new IntPtr(LanguageSupport.open_decoder(LanguageSupport.avcodec_find_decoder_by_name(fmt), null));
        this.Streams.Add(streamId);
        this.Streams.Sort();
    }

    private unsafe void DeleteStreams()
    {
        foreach (IntPtr decoder in this.decoders.Values)
        {
            AVCodecContext* context = (AVCodecContext*)decoder.ToPointer();
            LanguageSupport.avcodec_free_context(&context);
        }
        this.decoders.Clear();
        this.Streams.Clear();
    }
}
