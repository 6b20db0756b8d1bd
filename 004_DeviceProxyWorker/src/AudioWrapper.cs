/*
 * Bridges a device's audio transmit and receive interfaces to the worker through one process-wide
 * instance. Outgoing samples enter through AudioTx into a 2048-byte AudioBuffer. Its BufferReady
 * handler plays them on a local WaveAudio or hands them to the device's IAudioTransmitData.
 * Incoming samples enter through AudioRx into a second buffer, whose handler feeds an
 * FLVAudioEncoder that writes to the caller's streams. The tx and rx flags gate the write methods,
 * so StartTx or StartRx must run before data is accepted. Device on/off calls are marshalled to
 * the UI thread of the given form.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using MidaDex.Devices;

namespace DeviceProxyWorker
{
    public sealed class AudioWrapper
    {
        private static object syncRoot = new object();
        /// <summary>
        /// Volatile so that the unlocked null check in Instance sees a fully built object.
        /// </summary>
        private static volatile AudioWrapper instance;
        /// <summary>
        /// Replaced on each StartRx and disposed and nulled by StopRx; the RX handler reads it
        /// without a lock.
        /// </summary>
        private FLVAudioEncoder encRx;
        private AudioBuffer audioTxBuffer;
        private AudioBuffer audioRxBuffer;

        private WaveAudio manualAudioTransmit;

        /// <summary>
        /// Set only by the first StartTx whose device implements IAudioTransmitData and never
        /// cleared afterwards. Later TX blocks therefore go to that first device whenever no
        /// WaveAudio is active.
        /// </summary>
        private IAudioTransmitData audioTransmitData;

        private const int AUDIO_BUFFER_SIZE = 2048;

        private bool tx;
        private bool rx;

        /// <summary>
        /// Both buffers are created and wired once here, so they live as long as the instance and
        /// are only flushed, never replaced.
        /// </summary>
        private AudioWrapper()
        {
            // Init event handler
            audioTxBuffer = new AudioBuffer(AUDIO_BUFFER_SIZE);
            audioTxBuffer.BufferReady += new BufferReadyEvent(audioTxBuffer_BufferReady);

            audioRxBuffer = new AudioBuffer(AUDIO_BUFFER_SIZE);
            audioRxBuffer.BufferReady += new BufferReadyEvent(audioRxBuffer_BufferReady);

            tx = false;
            rx = false;
        }

        public static AudioWrapper Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both saw null from each building one.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new AudioWrapper();
                        }
                    }
                }
                return instance;
            }
        }

        public void StartTx(int channel, IDevice device, Form parent, string extraValue)
        {
            // StopTx does nothing when the device lacks IAudioTransmit, and in that case the check
            // below returns as well.
            StopTx(device, parent); // stop any current TX's if currently running.

            IAudioTransmit audioTx = device as IAudioTransmit;
            IAudioTransmitData audioTxData = device as IAudioTransmitData;
            IAudioMultipleNumbers multipleAudio = device as IAudioMultipleNumbers;
            IAudioMultipleNumbersExtraValue multiExtraValue = device as IAudioMultipleNumbersExtraValue;

            if (audioTx == null)
            {
                return;
            }

            if (this.audioTransmitData == null && audioTxData != null)
            {
                this.audioTransmitData = audioTxData;
            }

            if (multiExtraValue != null && extraValue != "")
            {
                multiExtraValue.AudioExtraValue = extraValue;
            }

            if (multipleAudio != null) // if null - single audio - don't need to set anything
            {
                multipleAudio.AudioNumber = channel;
            }

            // Devices without IAudioTransmitData cannot take raw blocks, so buffered data is
            // played through a local WaveAudio instead; see audioTxBuffer_BufferReady.
            if (audioTx != null && audioTxData == null)
            {
                // WE must be the old interface for microphone data integration.. start up the channel
                // Start up automatic audio transmission
                manualAudioTransmit = new WaveAudio(-1, new WaveFormat((short)1, (short)1,
                        8000, (short)16), false);
                manualAudioTransmit.Start(10, AUDIO_BUFFER_SIZE);
            }

            frmMain.InvokeOnUIThread(parent, () => audioTx.AudioTransmitOn());
            // Set last, so AudioTx drops data until the device has been switched on.
            tx = true;
        }

        public void StopTx(IDevice device, Form parent)
        {
            IAudioTransmit audioTxCam = device as IAudioTransmit;
            if (audioTxCam == null)
            {
                return;
            }

            // Cleared first so AudioTx stops filling the buffer while playback and the device are
            // shut down.
            tx = false;

            // Any exception from stopping or disposing is swallowed, and in that case
            // manualAudioTransmit keeps its old reference.
            if (manualAudioTransmit != null)
            {
                try
                {
                    manualAudioTransmit.Stop();
                    manualAudioTransmit.Dispose();
                    manualAudioTransmit = null;
                }
                catch (Exception)
                {
                }
            }

            try
            {
                frmMain.InvokeOnUIThread(parent, () => audioTxCam.AudioTransmitOff());
            }
            finally
            {
                try
                {
                    // Inside finally, so the buffer is flushed even when AudioTransmitOff throws.
                    if (audioTxBuffer != null)
                    {
                        audioTxBuffer.Flush();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// This audio data is assumed to be CELP
        /// scheme; 16-bit, 8k., mono wave.
        /// </summary>
        /// <param name="data"></param>
        public void AudioTx(byte[] data)
        {
            if (tx && audioTxBuffer != null)
            {
                audioTxBuffer.Write(data);
            }
        }

        void audioTxBuffer_BufferReady(byte[] data)
        {
            try
            {
                // A local WaveAudio takes precedence over the device data interface; with neither
                // present, the block is discarded.
                if (manualAudioTransmit != null)
                {
                    try
                    {
                        manualAudioTransmit.Play(data, data.Length);
                    }
                    catch (Exception ex)
                    {
                        WorkerTrace.Log(ex);
                    }
                }
                else if (audioTransmitData != null)
                {
                    audioTransmitData.AudioTransmit(data);
                }
            }
            catch (Exception)
            {
            }
        }

        public void StartRx(int channel, IDevice device, Form parent, Stream[] outputStreams, string extraValue)
        {
            IAudioReceiveDataEvent audioRec = device as IAudioReceiveDataEvent;
            if (audioRec == null)
            {
                // cant do anything with the audio
                return;
            }

            IAudioMultipleNumbers multipleAudio = device as IAudioMultipleNumbers;
            IAudioMultipleNumbersExtraValue multiExtraValue = device as IAudioMultipleNumbersExtraValue;

            if (multiExtraValue != null && extraValue != "")
            {
                multiExtraValue.AudioExtraValue = extraValue;
            }

            if (multipleAudio != null) // if null - single audio - don't need to set anything
            {
                multipleAudio.AudioNumber = channel;
            }
            // Runs after the channel is set and closes any previous receive session and its
            // encoder before the new encoder is made.
            StopRx(device, parent);

            // Copies into a new list; a null or empty array yields an encoder with no output
            // streams.
            List<Stream> outStreams = new List<Stream>();

            if (outputStreams != null && outputStreams.Length > 0)
            {
                outStreams.AddRange(outputStreams);
            }

            encRx = new FLVAudioEncoder(outStreams);
            frmMain.InvokeOnUIThread(parent, () => audioRec.AudioReceiveOn());

            // Set only after the encoder exists and the device is on, so AudioRx drops anything
            // that arrives earlier.
            rx = true;
        }

        public void StopRx(IDevice device, Form parent)
        {
            IAudioReceiveDataEvent audioRec = device as IAudioReceiveDataEvent;
            if (audioRec == null)
            {
                return;
            }

            // Cleared before AudioReceiveOff so AudioRx stops writing while the encoder is
            // disposed.
            rx = false;

            try
            {
                frmMain.InvokeOnUIThread(parent, () => audioRec.AudioReceiveOff());
            }
            finally
            {
                try
                {
                    audioRxBuffer.Flush();
                }
                catch (Exception)
                {
                }

                try
                {
                    if (encRx != null)
                    {
                        encRx.Dispose();
                        encRx = null;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public void AudioRx(byte[] data)
        {
            if (rx && audioRxBuffer != null)
            {
                audioRxBuffer.Write(data);
            }
        }

        void audioRxBuffer_BufferReady(byte[] data)
        {
            try
            {
                // After StopRx has nulled encRx, a late block throws here and is caught.
                encRx.EncodeAudio(data, data.Length);
            }
            catch (Exception)
            {
                // we just drop the buffer.
            }
        }

        public void Close(IDevice device, Form parent)
        {
            // Loose ends...
            try
            {
                // Each stop has its own try, so a failure while stopping TX still lets RX be
                // stopped.
                StopTx(device, parent);
            }
            catch
            {
            }
            try
            {
                StopRx(device, parent);
            }
            catch
            {
            }
        }
    }
}
