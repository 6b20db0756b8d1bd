using System;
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
            // Deadline is an absolute TickCount value; TickCount wraps after about 24.9 days, so
            // the sum can wrap negative near that point.
            ts->Timeout = Environment.TickCount + timeoutMs;
            // Wait is set after Timeout so a reader that sees Wait=1 also sees the new deadline.
            ts->Wait = (sbyte)(true ? 1 : 0);
        }
        unsafe private void CancelTimeout(InterruptStruct* ts)
        {
            // Only clears Wait; the stored Timeout stays but is ignored while Wait is 0.
            ts->Wait = (sbyte)(false ? 1 : 0);
        }
        unsafe private void InterruptNow(InterruptStruct* ts)
        {
            // Sets Interrupt independently of Wait, so it applies even when no timeout is armed.
            ts->Interrupt = (sbyte)(true ? 1 : 0);
        }

        private object syncLock;

        private bool useRawAudio;
        private bool useInterruptClose;

        public event EventHandler EndOfStreamEvent;

        protected void raise_EndOfStreamEvent(Object sender, EventArgs e)
        {
            // Copying to a local before the null check keeps an unsubscribe on another thread from
            // nulling the delegate between check and call.
            EventHandler handler = EndOfStreamEvent;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public virtual event RGBFrameEventHandler RGBFrameAvailable
        {
            // Add and remove use plain += and -= on the field with no lock, so concurrent
            // subscribe and unsubscribe can lose a handler.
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
            // Invokes the delegate without a null check, so raising with no subscriber throws
            // NullReferenceException; the same holds for the other raise_ methods except
            // raise_EndOfStreamEvent.
            rgbFrameHandler(sender, e);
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
            yuvFrameHandler(sender, e);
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
            decodedFrameHandler(sender, e);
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
            dataFrameHandler(sender, e);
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
            audioFrameHandler(sender, e);
        }

        public UriDecoder()
        {
        }
    }
}
