/*
 * Opens a media URL through FFmpeg and decodes its first video stream on a background thread,
 * handing each packet of that stream to a shared decode routine along with the subscribed frame
 * handlers. Start builds a format context whose interrupt callback reads a native InterruptStruct:
 * SetTimeout arms a deadline for opening and probing, CancelTimeout disarms it, and InterruptNow
 * forces an immediate stop. Stop clears the reading flag, trips the interrupt so a blocked read
 * returns, joins the thread and then frees the struct. The read thread owns the format context and
 * closes it itself. Start calls Stop first, so a restart tears down the previous session before
 * new state is allocated.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using MidaDex.Media;
using MidaDex.Media.FFmpeg;

namespace UriDecoder_001
{
    public class UriDecoder : IDecoder, IDecoderCallbackYUV, IDecoderCallbackData, IDecoderCallbackAudio
    {        
        private RGBFrameEventHandler rgbFrameHandler;
        private YUVFrameEventHandler yuvFrameHandler;
        private DecodedFrameEventHandler decodedFrameHandler;
        private DataFrameEventHandler dataFrameHandler;
        private DecodedAudioFrameEventHandler audioFrameHandler;

        unsafe private AVFormatContext* formatContext;

        private Thread readThread;
        private Thread decodeThread;

        private bool reading;
        private bool decoding;

        unsafe private PacketQueue* packetQueue;

        //interrupt
        unsafe private AVIOInterruptCB* int_cb;
        unsafe private InterruptStruct* timeoutStruct;

        unsafe private void SetTimeout(InterruptStruct* ts, int timeoutMs)
        {   
            // The deadline is in Environment.TickCount milliseconds: with TickCount at 5000 and
            // timeoutMs 10000 it is 15000, and Interrupted returns 1 once TickCount passes 15000
            // while Wait is set.
            ts->Timeout = Environment.TickCount + timeoutMs;
            ts->Wait = (sbyte)(true ? 1 : 0);
        }
        unsafe private void CancelTimeout(InterruptStruct* ts)
        {
            // Only Wait is cleared, so an Interrupt flag that is already set still stops FFmpeg.
            ts->Wait = (sbyte)(false ? 1 : 0);
        }
        unsafe private void InterruptNow(InterruptStruct* ts)
        {
            // Nothing here clears Interrupt; it starts at zero only because Start zeroes each
            // newly allocated struct.
            ts->Interrupt = (sbyte)(true ? 1 : 0);
        }

        private object syncLock;

        private bool useRawAudio;
        private bool useInterruptClose;

        public event EventHandler EndOfStreamEvent;

        protected void raise_EndOfStreamEvent(Object sender, EventArgs e)
        {
            // Copying the delegate to a local keeps a concurrent unsubscribe between the null
            // check and the call from turning it into null.
            EventHandler handler = EndOfStreamEvent;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Subscribers run on the read thread, and ReadThread reads this handler field for every
        /// packet, so adding or removing a handler takes effect from the next packet.
        /// </summary>
        public virtual event RGBFrameEventHandler RGBFrameAvailable
        {
            add
            {
                rgbFrameHandler += value;
            }
            remove
            {
                rgbFrameHandler -= value;
            }
        }

        public virtual void raise_RGBFrameAvailable(Object sender, FrameEventArgs e)
        {
            rgbFrameHandler?.Invoke(sender, e);
        }

        public virtual event YUVFrameEventHandler YUVFrameAvailable
        {
            add
            {
                yuvFrameHandler += value;
            }
            remove
            {
                yuvFrameHandler -= value;
            }
        }

        public virtual void raise_YUVFrameAvailable(Object sender, FrameEventArgs e)
        {
            yuvFrameHandler?.Invoke(sender, e);
        }

        public virtual event DecodedFrameEventHandler DecodedFrameAvailable
        {
            add
            {
                decodedFrameHandler += value;
            }
            remove
            {
                decodedFrameHandler -= value;
            }
        }

        public virtual void raise_DecodedFrameAvailable(Object sender, DecodedFrameEventArgs e)
        {
            decodedFrameHandler?.Invoke(sender, e);
        }

        public virtual event DataFrameEventHandler DataFrameAvailable
        {
            add
            {
                dataFrameHandler += value;
            }
            remove
            {
                dataFrameHandler -= value;
            }
        }

        public virtual void raise_DataFrameAvailable(Object sender, DataFrameEventArgs e)
        {
            dataFrameHandler?.Invoke(sender, e);
        }

        public virtual event DecodedAudioFrameEventHandler AudioFrameAvailable
        {
            add
            {
                audioFrameHandler += value;
            }
            remove
            {
                audioFrameHandler -= value;
            }
        }

        public virtual void raise_AudioFrameAvailable(Object sender, DecodedAudioFrameEventArgs e)
        {
            audioFrameHandler?.Invoke(sender, e);
        }

        public UriDecoder()
        {
        }

        // Held in a static field so that the collector never frees the callback FFmpeg polls.
        private static readonly unsafe LanguageSupport.interrupt_func interruptCallback = Interrupted;

        /// <summary>
        /// FFmpeg's interrupt callback: stops a blocking open or read once InterruptNow was called,
        /// or once an armed timeout has passed.
        /// </summary>
        private static unsafe int Interrupted(void* ctx)
        {
            InterruptStruct* ts = (InterruptStruct*)ctx;
            // After CancelTimeout only Interrupt can end a blocking read, so a live stream that
            // stalls keeps av_read_frame waiting until Stop.
            return ts->Interrupt != 0 || (ts->Wait != 0 && Environment.TickCount > ts->Timeout) ? 1 : 0;
        }

        /// <summary>
        /// Opens the URL with FFmpeg and starts decoding its video on a thread of its own. Each
        /// option goes to FFmpeg by name (e.g. rtsp_transport); probe_size sets how many bytes are
        /// probed and connection_timeout how many milliseconds the open may take (10000 if unset).
        /// Throws when the URL cannot be opened.
        /// </summary>
        public unsafe void Start(string url, NameValueCollection options)
        {
            // Stopping first joins any earlier read thread and frees its struct before these
            // fields are overwritten.
            Stop();
            timeoutStruct = (InterruptStruct*)LanguageSupport.av_malloc((ulong)sizeof(InterruptStruct));
            // Zeroing leaves Interrupt and Wait at 0, so the callback returns 0 until a timeout is
            // armed.
            LanguageSupport.memset(timeoutStruct, 0, (ulong)sizeof(InterruptStruct));
            AVFormatContext* context = LanguageSupport.avformat_alloc_context();
            // The callback is installed in this preallocated context, which avformat_open_input
            // then uses instead of allocating its own.
            int_cb = &context->interrupt_callback;
            int_cb->callback = Marshal.GetFunctionPointerForDelegate(interruptCallback).ToPointer();
            int_cb->opaque = timeoutStruct;

            AVDictionary* dict = null;
            int value;
            if (options != null)
            {
                foreach (string key in options.AllKeys)
                {
                    // Every key is passed on, including probe_size and connection_timeout; a key
                    // added several times to the collection comes back as one comma-joined value.
                    LanguageSupport.av_dict_set(&dict, key, options[key], 0);
                }
                // A missing or non-numeric probe_size leaves FFmpeg's default probe size in place.
                if (int.TryParse(options["probe_size"], out value))
                {
                    context->probesize = value;
                }
            }
            // For example, connection_timeout "3000" gives the open and probe three seconds; a
            // missing or unparsable value gives 10000.
            SetTimeout(timeoutStruct, options != null && int.TryParse(options["connection_timeout"], out value) ? value : 10000);
            int ret = LanguageSupport.avformat_open_input(&context, url, null, &dict);
            // The dictionary is freed whether or not the open succeeded, along with any entries
            // FFmpeg did not consume.
            LanguageSupport.av_dict_free(&dict);
            if (ret >= 0)
            {
                // Stream probing runs under the same deadline as the open.
                ret = LanguageSupport.avformat_find_stream_info(context, null);
            }
            // Disarming here keeps the connection deadline from cutting off later reads.
            CancelTimeout(timeoutStruct);
            if (ret < 0)
            {
                LanguageSupport.avformat_close_input(&context);
                throw new InvalidOperationException(Error.ErrorCodeToString(ret));
            }

            // The context is stored before the thread starts because ReadThread takes it from this
            // field.
            formatContext = context;
            reading = true;
            readThread = new Thread(ReadThread);
            // As a background thread it does not keep the process alive on exit.
            readThread.IsBackground = true;
            readThread.Start();
        }

        /// <summary>
        /// Interrupts the read and waits for the decoding thread to end.
        /// </summary>
        public unsafe void Stop()
        {
            if (readThread != null)
            {
                // Clearing the flag before interrupting lets ReadThread tell a requested stop from
                // a real end and skip EndOfStreamEvent.
                reading = false;
                InterruptNow(timeoutStruct);
                // The join must come before the free, because the interrupt callback reads the
                // struct while FFmpeg calls are running on the read thread.
                readThread.Join();
                readThread = null;
            }
            if (timeoutStruct != null)
            {
                LanguageSupport.av_free(timeoutStruct);
                timeoutStruct = null;
            }
        }

        /// <summary>
        /// Reads and decodes the first video stream until Stop, the end of the stream or an error,
        /// raising each picture; an end that Stop did not ask for raises EndOfStreamEvent.
        /// </summary>
        private unsafe void ReadThread()
        {
            // A local copy lets avformat_close_input null it through its address.
            AVFormatContext* context = formatContext;
            AVCodecContext* decoder = null;
            AVPacket* packet = LanguageSupport.av_packet_alloc();
            try
            {
                for (int i = 0; i < context->nb_streams; i++)
                {
                    AVCodecParameters* parameters = context->streams[i]->codecpar;
                    if (parameters->codec_type == AVMediaType.AVMEDIA_TYPE_VIDEO)
                    {
                        // Only the first video stream found is decoded.
                        decoder = LanguageSupport.open_decoder(LanguageSupport.avcodec_find_decoder(parameters->codec_id), parameters);
                        while (reading && LanguageSupport.av_read_frame(context, packet) >= 0)
                        {
                            // Packets from other streams are read but dropped.
                            if (packet->stream_index == i)
                            {
                                LanguageSupport.decode_packet(this, decoder, packet, 0, -1, decodedFrameHandler, yuvFrameHandler, rgbFrameHandler);
                            }
                            // The one packet is reused, so each one is unreferenced after use.
                            LanguageSupport.av_packet_unref(packet);
                        }
                        // The loop ends after the first video stream; with no video stream,
                        // nothing is decoded and the end is still reported below.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so cleanup and the end-of-stream check still
                // run.
                Trace.WriteLine("Error decoding the stream. " + ex);
            }
            finally
            {
                // These calls take addresses and null the pointers; decoder is still null when no
                // video stream was opened.
                LanguageSupport.avcodec_free_context(&decoder);
                LanguageSupport.av_packet_free(&packet);
                LanguageSupport.avformat_close_input(&context);
                formatContext = null;
            }
            // A still-true flag means the stream ended, a read failed or an exception occurred,
            // not that Stop asked for it.
            if (reading)
            {
                raise_EndOfStreamEvent(this, EventArgs.Empty);
            }
        }
    }
}
