using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

public partial class BufferDecoder
{
    /// <summary>
    /// Frames go out under stream id 1, the single-stream id the worker uses; the chunks' own ids
    /// do not pass through the buffer.
    /// </summary>
    private const int StreamId = 1;

    /// <summary>
    /// Creates the circular buffer, lets the constructor return, then has FFmpeg probe the
    /// buffered chunks (H.264 or MPEG-4 elementary stream), read them through read_packet and
    /// decode them until the buffer is closed.
    /// </summary>
    private unsafe void ReadThread()
    {
        this.circularBuffer = new CircularStream();
        GCHandle handle = GCHandle.Alloc(this.circularBuffer);
        this.bufferCreated.Set();

        AVFormatContext* formatContext = LanguageSupport.avformat_alloc_context();
        AVIOContext* pb = LanguageSupport.avio_alloc_context((byte*)LanguageSupport.av_malloc((ulong)this.probeSize), this.probeSize, 0,
            GCHandle.ToIntPtr(handle).ToPointer(), LanguageSupport.read_packet_cb, null, IntPtr.Zero);
        formatContext->pb = pb;
        formatContext->flags |= LanguageSupport.AVFMT_FLAG_CUSTOM_IO;
        formatContext->probesize = this.probeSize;
        AVCodecContext* decoder = null;
        AVPacket* packet = LanguageSupport.av_packet_alloc();
        try
        {
            if (LanguageSupport.avformat_open_input(&formatContext, (string)null, null, null) >= 0
                && LanguageSupport.avformat_find_stream_info(formatContext, null) >= 0)
            {
                AVCodecParameters* parameters = formatContext->streams[0]->codecpar;
                decoder = LanguageSupport.open_decoder(LanguageSupport.avcodec_find_decoder(parameters->codec_id), parameters);
                this.raise_DecoderInitialized(this, EventArgs.Empty);
                while (LanguageSupport.av_read_frame(formatContext, packet) >= 0)
                {
                    LanguageSupport.decode_packet(this, decoder, packet, StreamId, -1, this.DecodedFrameAvailable, this.YUVFrameAvailable, this.RGBFrameAvailable);
                    LanguageSupport.av_packet_unref(packet);
                }
            }
        }
        catch (Exception ex)
        {
            Trace.WriteLine("Error decoding buffered data. " + ex);
        }
        finally
        {
            LanguageSupport.avcodec_free_context(&decoder);
            LanguageSupport.av_packet_free(&packet);
            // A failed open has freed the context already and set it to null.
            LanguageSupport.avformat_close_input(&formatContext);
            LanguageSupport.av_free(pb->buffer);
            LanguageSupport.avio_context_free(&pb);
            handle.Free();
        }
    }
}
