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
        LanguageSupport.add_stream_decoder(this.decoders, this.Streams, LanguageSupport.avcodec_find_decoder_by_name(fmt), streamId);
    }

    private unsafe void DeleteStreams()
    {
        LanguageSupport.free_stream_decoders(this.decoders, this.Streams);
    }
}
