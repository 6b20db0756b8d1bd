/*
 * Turns 16-bit PCM into AAC frames inside an FLV stream. The constructor opens the FLV output over
 * an OutputWrapper held by a GCHandle. It then opens the encoder at 8 kHz mono planar float and
 * allocates a native sample buffer one encoder frame long, along with a frame and a packet that
 * are reused. EncodeAudio fills the buffer across calls and passes each full frame to
 * encode_to_flv; DoDispose flushes the encoder and frees all of this. Both run under syncLock, and
 * a null formatContext marks the encoder as disposed, so later calls throw and a second disposal
 * returns at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

public unsafe partial class FLVAudioEncoder
{
    /// <summary>
    /// The PCM that EncodeAudio takes: 16-bit little-endian mono samples at 8 kHz.
    /// </summary>
    private const int SampleRate = 8000;

    private AVCodecContext* codecContext;
    private AVFrame* frame;
    private AVPacket* packet;
    /// <summary>
    /// The count of samples gathered toward the next frame, which carries over between EncodeAudio
    /// calls.
    /// </summary>
    private int samplesCount;
    private long nextPts;

    /// <summary>
    /// Encodes PCM as AAC into FLV audio tags written to the output streams.
    /// </summary>
    public FLVAudioEncoder(IEnumerable<Stream> outputStreams)
    {
        this.syncLock = new object();
        this.wrapper = new OutputWrapper(outputStreams);
        // The handle keeps the wrapper reachable while native code holds a pointer to it; it is
        // freed in DoDispose only after the trailer has been written.
        this.handleToOutputWrapper = GCHandle.Alloc(this.wrapper);
        this.formatContext = LanguageSupport.open_flv_output(this.handleToOutputWrapper);

        AVCodec* codec = LanguageSupport.avcodec_find_encoder(CodecID.CODEC_ID_AAC);
        this.codecContext = LanguageSupport.avcodec_alloc_context3(codec);
        this.codecContext->sample_rate = SampleRate;
        this.codecContext->sample_fmt = LanguageSupport.AV_SAMPLE_FMT_FLTP;
        this.codecContext->bit_rate = 32000;
        LanguageSupport.av_channel_layout_default(&this.codecContext->ch_layout, 1);
        this.codecContext->time_base = new AVRational { num = 1, den = SampleRate };
        // The global header puts the AAC setup data into the codec's extradata, where the FLV
        // stream header can carry it.
        this.codecContext->flags |= LanguageSupport.AV_CODEC_FLAG_GLOBAL_HEADER;
        int ret = LanguageSupport.avcodec_open2(this.codecContext, codec, null);
        if (ret < 0)
        {
            throw new InvalidOperationException(Error.ErrorCodeToString(ret));
        }
        LanguageSupport.add_flv_stream(this.formatContext, this.codecContext);

        // avcodec_open2 sets frame_size, so it is read only after the open; it decides how many
        // samples make one frame.
        this.audio_input_frame_size = this.codecContext->frame_size;
        this.samples = (short*)LanguageSupport.av_malloc((ulong)(this.audio_input_frame_size * sizeof(short)));
        this.frame = LanguageSupport.avcodec_alloc_frame();
        this.frame->nb_samples = this.audio_input_frame_size;
        this.frame->format = LanguageSupport.AV_SAMPLE_FMT_FLTP;
        this.frame->sample_rate = SampleRate;
        LanguageSupport.av_channel_layout_copy(&this.frame->ch_layout, &this.codecContext->ch_layout);
        LanguageSupport.av_frame_get_buffer(this.frame, 0);
        this.packet = LanguageSupport.av_packet_alloc();
    }

    /// <summary>
    /// Takes length bytes of PCM; every full encoder frame of samples goes out as an FLV tag, the
    /// rest waits for the next call.
    /// </summary>
    public void EncodeAudio(byte[] data, int length)
    {
        lock (this.syncLock)
        {
            if (this.formatContext == null)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
            for (int i = 0; i + 1 < length; i += 2)
            {
                // Each pair of bytes makes one little-endian sample: 0x34, 0x12 gives 0x1234,
                // while 0x00, 0x80 gives 0x8000, which the cast turns into -32768. Only whole byte
                // pairs are read.
                this.samples[this.samplesCount++] = (short)(data[i] | data[i + 1] << 8);
                if (this.samplesCount == this.audio_input_frame_size)
                {
                    // The encoder may still hold a reference to the frame's buffer, so the frame
                    // is made writable before new samples go in.
                    LanguageSupport.av_frame_make_writable(this.frame);
                    float* output = (float*)this.frame->data[0];
                    for (int j = 0; j < this.samplesCount; j++)
                    {
                        // Scales to the float range that FLTP expects: -32768 becomes -1.0 and
                        // 16384 becomes 0.5.
                        output[j] = this.samples[j] / 32768f;
                    }
                    this.frame->pts = this.nextPts;
                    // The pts counts samples because the time base is 1/8000 s; with 1024-sample
                    // frames the pts run 0, 1024, 2048.
                    this.nextPts += this.samplesCount;
                    this.samplesCount = 0;
                    LanguageSupport.encode_to_flv(this.formatContext, this.codecContext, this.frame, this.packet);
                }
            }
        }
    }

    /// <summary>
    /// Flushes the encoder, writes the FLV trailer and frees the native state; the wrapper closes
    /// the file streams among the outputs.
    /// </summary>
    private void DoDispose()
    {
        lock (this.syncLock)
        {
            if (this.formatContext == null)
            {
                return;
            }
            LanguageSupport.close_flv_output(this.formatContext, this.codecContext, this.packet);
            // A null context is the disposed marker that EncodeAudio and later DoDispose calls
            // check under the same lock.
            this.formatContext = null;
            // Local copies are used because a field of a managed object has no fixed address to
            // pass to the free functions.
            AVCodecContext* context = this.codecContext;
            LanguageSupport.avcodec_free_context(&context);
            AVFrame* audioFrame = this.frame;
            LanguageSupport.av_frame_free(&audioFrame);
            AVPacket* audioPacket = this.packet;
            LanguageSupport.av_packet_free(&audioPacket);
            LanguageSupport.av_free(this.samples);
            this.handleToOutputWrapper.Free();
            this.wrapper.Dispose();
        }
    }
}
