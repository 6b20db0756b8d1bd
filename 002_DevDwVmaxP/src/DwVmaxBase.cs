/*
 * Base UserControl for a device driver that turns frames pushed in by subclasses into on-screen
 * video, events or audio. Subclasses supply connection, camera, telemetry and output behaviour by
 * overriding the empty virtual methods, and they feed data in through responseVideoFrame and
 * responseAudioFrame. Video frames are checked as planar YUV. When running inside a process named
 * DeviceProxyWorker they are forwarded raw through CameraDataReceived; otherwise the shared
 * YUVToRGBConverter turns them into RGB and the Renderer bound to this control's window draws
 * them. PCM audio is gathered by an AudioBuffer into fixed-size chunks, which are raised as
 * AudioDataReceived when proxied or played on audioRx otherwise.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MidaDex.Media.Renderer;
using MidaDex.Devices;
using System.Diagnostics;

namespace DevDwVmaxP
{ 
    public abstract class DwVmaxBase : UserControl, IDeviceConnectDisconnect, IDeviceConnectTimeout, ICameraMultipleNumbers, ICameraMultiple, ICameraBackInTime, ICameraQuality, ICameraNewImageEvent, ICameraSave, ICameraDataInfo, ICameraDataEvent, ICamera, IOutputOnOff, IOutputMultipleNumbers, IOutput, ITelemetryMoveContinuous, ITelemetryMove, ITelemetryPresetGoTo, ITelemetrySpeed, ITelemetryZoomContinuous, ITelemetryZoom, ITelemetry, IAudioMultipleNumbers, IAudioReceiveDataEvent, IAudioReceive, IAudio, IDevice
    {
        private Renderer screenRenderer = null;

        public bool IsProxied { get; set; }

        public DwVmaxBase()
        {
            // CreateControl forces the window handle to exist, so Handle is valid when the
            // Renderer is built on the next line.
            this.CreateControl();
            screenRenderer = new Renderer(Handle);

            CameraNumber = 1;
            CameraNumbers = null;

            DeviceConnectTimeout = 10000;

            AudioNumber = 1;

            // IsProxied picks the output path for both video and audio: raw data events when true,
            // local drawing and playback when false.
            IsProxied = System.Diagnostics.Process.GetCurrentProcess().ProcessName == "DeviceProxyWorker";

            // AudioListenBufferSize is a constant 2048, so every chunk reaching
            // audioListenBuffer_BufferReady is exactly 2048 bytes.
            audioListenBuffer = new AudioBuffer(AudioListenBufferSize);
            audioListenBuffer.BufferReady += new BufferReadyEvent(audioListenBuffer_BufferReady);

            // InitializeResources runs last, after the renderer and audio buffer exist; because it
            // is virtual, a subclass override runs before that subclass's own constructor body.
            InitializeResources();
        }

        /// <summary>
        /// The finalizer calls DestroyResources on the finalizer thread when the control is
        /// collected.
        /// </summary>
        ~DwVmaxBase()
        {
            DestroyResources();

            Trace.WriteLine("Destroyed DwVmax.");
        }

        #region IDevice Members

        abstract public void InitializeResources();
        abstract public void DestroyResources();

        public abstract int APIDefaultPort { get; }

        private ServerDetails server;
        public ServerDetails Server
        {
            get
            {
                return server;
            }
            set
            {
                server = value;
                // A port of 0 is replaced by the subclass's APIDefaultPort.
                if (server.Port == 0) server.Port = APIDefaultPort;
            }
        }

        #endregion

        #region IDeviceConnectDisconnect Members

        /// <summary>
        /// m_bIsConnected gates the setters below: while it is false, changing the camera number,
        /// list or quality only stores the value.
        /// </summary>
        protected bool m_bIsConnected = false;

        public int DeviceConnectTimeout { get; set; }

        public virtual void DeviceConnect()
        {
        }

        public virtual void DeviceDisconnect()
        {
        }

        #endregion

        #region ICameraData Members

        [Obsolete()]
        public byte[] CameraDataGetStartCode()
        {
            return null;
        }

        public event EventHandler<DeviceDataEventArgs> CameraDataReceived;

        public DeviceDataFormat CameraDataFormat
        {
            get { return DeviceDataFormat.VideoYUV; }
        }        

        #endregion

        #region ICameraNewImageEvent Members

        public event EventHandler<NewImageEventArgs> CameraNewImage;

        #endregion
        
        #region ICamera Members

        protected bool m_bIsLive = false;
        protected bool m_bIsPlayback = false;

        protected int m_nTotalChannel = 0;

        protected int cameraNumber;
        public int CameraNumber
        {
            get { return cameraNumber; }
            set
            {
                cameraNumber = value;
                if (m_bIsConnected)
                    CameraStartLive();
            }
        }

        protected int[] cameraNumbers;
        public int[] CameraNumbers
        {
            get { return cameraNumbers; }
            set
            {
                cameraNumbers = value;
                // Storing null does not restart live view; Render then falls back to CameraNumber.
                if (null != value && m_bIsConnected)
                {
                    CameraStartLive();
                }
            }
        }

        protected Quality cameraQuality;
        public Quality CameraQuality
        {
            get { return cameraQuality; }
            set
            {
                cameraQuality = value;
                if (m_bIsConnected)
                    CameraStartLive();
            }
        }

        public virtual void CameraStartLive()
        {
        }

        public virtual void CameraStop()
        {
        }

        public virtual void CameraStartPlayback(DateTime start)
        {
        }

        [Obsolete()]
        public void CameraSaveImage(string fileName)
        {
            if (null != screenRenderer)
            {
                screenRenderer.Export(fileName, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// Subclasses call this with one YUV 4:2:0 frame and a zero-based channel. Frames that are
        /// null, have a non-positive size or are shorter than width*height*3/2 bytes are traced and
        /// dropped.
        /// </summary>
        protected virtual void responseVideoFrame(int channel, int width, int height, byte[] videoFrame)
        {
            if (null == videoFrame)
            {
                Trace.WriteLine("Video data cannot be null.");
                return;
            }

            if (0 >= width || 0 >= height)
            {
                Trace.WriteLine("Width or height cannot be 0");
                return;
            }

            // For example, 352x288 needs 352*288*3/2 = 152064 bytes; the long cast keeps the
            // product from overflowing int.
            long requiredLength = (long)width * height * 3 / 2;
            if (videoFrame.Length <= 0 || videoFrame.Length < requiredLength)
            {
                Trace.WriteLine("Invalid YUV frame length.");
                return;
            }

            // The channel becomes one-based here, matching CameraNumber, which starts at 1, and
            // the channel list Render passes to the renderer.
            channel += 1;

            // CameraNewImage carries no frame data; it only signals that a valid frame arrived,
            // before either the proxy path or the render path runs.
            if (null != CameraNewImage)
            {
                CameraNewImage(this, new NewImageEventArgs());
            }

            if (IsProxied)
            {
                try
                {
                    // Same byte count as requiredLength, 1.5 bytes per pixel, passed as the
                    // payload length with the frame.
                    int lengthInBytes = (int)(width * height * 1.5);

                    CameraDataReceived.Invoke(this, new DeviceDataEventArgs(
                        videoFrame,
                        DeviceDataFormat.VideoYUV,
                        channel, 0,
                        lengthInBytes,
                        width,
                        height));
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Error proxing video data: " + ex.Message);
                    // Errors on either path are traced and rethrown to the subclass that delivered
                    // the frame.
                    throw ex;
                }
            }
            else
            {
                try
                {
                    byte[] rgb24Data = YUVToRGBConverter.Instance.ConvertYUV2RGB(videoFrame, width, height);
                    Render(rgb24Data, channel, width, height);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Error rendering video data: " + ex.Message);
                    throw ex;
                }
            }
        }

        private void Render(byte[] rgb24Data, int channel, int width, int height)
        {
            // The renderer gets the set of channels to show: the CameraNumbers list, or just
            // CameraNumber when the list is null or empty. The set is deduplicated and sorted, so
            // {3, 1, 3} becomes {1, 3}.
            int[] channelsToShow = (null == cameraNumbers || 0 == cameraNumbers.Length) ?
                new int[] { cameraNumber } : cameraNumbers;
            channelsToShow = channelsToShow.Distinct().ToArray();
            Array.Sort(channelsToShow);
            screenRenderer.Draw(rgb24Data, width, height, channel, channelsToShow);
        }

        #endregion

        #region IOutput Members

        public int OutputNumber { get; set; }

        public virtual void OutputOff()
        {
        }

        public virtual void OutputOn()
        {
        }

        #endregion

        #region ITelemetry Members

        public Speed TelemetrySpeed { get; set; }

        public virtual void TelemetryMove(Direction direction)
        {
        }

        public virtual void TelemetryMoveStop()
        {
        }

        public virtual void TelemetryZoomStop()
        {
        }

        public virtual void TelemetryZoomTele()     // ZoomIn
        {
        }

        public virtual void TelemetryZoomWide()     // ZoomOut
        {
        }

        public virtual void TelemetryPresetGoTo(int presetNumber)
        {
        }

        #endregion

        #region IAudio Members

        public int AudioNumber { get; set; }
                
        public int NumListenAudioBuffers { get { return 20; } }
        public int AudioListenBufferSize { get { return 2048; } }

        protected WaveAudio audioRx;

        private AudioBuffer audioListenBuffer;

        protected bool bAudioListen = false;

        public event EventHandler<DeviceDataEventArgs> AudioDataReceived;

        public virtual void AudioReceiveOn()
        {
        }

        public virtual void AudioReceiveOff()
        {
        }

        /// <summary>
        /// Audio arriving while listening is off is dropped rather than buffered.
        /// </summary>
        private void ProcessPCMAudioListenBuffer(byte[] pcmAudioData)
        {
            if (!bAudioListen || null == audioListenBuffer)
                return;

            audioListenBuffer.Write(pcmAudioData, pcmAudioData.Length);
        }

        void audioListenBuffer_BufferReady(byte[] data)
        {
            // Chunks are discarded if listening is off when they complete; unlike the video path,
            // failures below are traced and not rethrown.
            if (!bAudioListen)
                return;

            if (IsProxied)
            {
                try
                {
                    AudioDataReceived(this, new DeviceDataEventArgs(
                        data, DeviceDataFormat.AudioPCM, 0));
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Error receiving proxied audio data:" + ex.Message);
                }
            }
            else
            {
                try
                {
                    audioRx.Play(data, data.Length);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Error receiving non-proxied audio data: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// PCM bytes passed here reach listeners only in 2048-byte chunks through
        /// audioListenBuffer.
        /// </summary>
        protected virtual void responseAudioFrame(int channel, byte[] audioFrame)
        {
            ProcessPCMAudioListenBuffer(audioFrame);
        }

        #endregion
    }
}
