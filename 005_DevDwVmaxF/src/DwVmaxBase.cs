/*
 * An abstract Windows Forms control that gives a DVR device driver its shared camera, telemetry,
 * output and audio surface, with the device-specific work left to virtual or abstract members.
 * Derived classes feed decoded video through responseVideoFrame and PCM audio through
 * responseAudioFrame. When the process is the proxy worker, frames and audio chunks are raised as
 * events. Otherwise video is converted to RGB24 and drawn on this control's window, and audio is
 * played through audioRx. Audio is first collected in an AudioBuffer and passed on only in
 * fixed-size chunks.
 */
using System;
using System.Diagnostics;
using MidaDex.Devices;
using MidaDex.Media.Renderer;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Linq;
using DevDwVmaxF;

namespace DevDwVmaxF
{
	/// <summary>
	/// Most interface members here are empty virtual methods or plain properties, and each device
	/// subclass overrides the ones its hardware supports.
	/// </summary>
	public abstract class DwVmaxBase : UserControl, IDeviceConnectDisconnect, IDeviceConnectTimeout, ICameraMultipleNumbers, ICameraMultiple, ICameraBackInTime, ICameraQuality, ICameraNewImageEvent, ICameraSave, ICameraDataInfo, ICameraDataEvent, ICamera, ITelemetryMoveContinuous, ITelemetryMove, ITelemetryPresetGoTo, ITelemetrySpeed, ITelemetryZoomContinuous, ITelemetryZoom, ITelemetry, IDevice
	{
        /// <summary>
        /// Draws converted RGB24 frames onto this control's window handle; used only in renderer
        /// (non-proxied) mode.
        /// </summary>
        private Renderer screenRenderer;

		/// <summary>
		/// Defines properties of the server being connected to
		/// </summary>
		private ServerDetails server;
		/// <summary>
		/// When true, changing CameraNumber, CameraNumbers or CameraQuality immediately calls
		/// CameraStartLive again.
		/// </summary>
		protected bool m_bIsConnected;
		protected bool m_bIsLive;
		protected bool m_bIsPlayback;

        /// <summary>
        /// Called from the base constructor, so a derived override runs before the derived class's
        /// own constructor body and cannot rely on fields that constructor sets.
        /// </summary>
        public abstract void InitializeResources();
        public abstract void DestroyResources();

        /// <summary>
        /// Port used by the Server setter when the supplied details leave the port at 0.
        /// </summary>
        public abstract int APIDefaultPort
        {
            get;
        }

		#region Constructor

		public DwVmaxBase()
		{
            // Forces the window handle to exist, because the Renderer below is built on
            // this.Handle.
            this.CreateControl();

            screenRenderer = new Renderer(this.Handle);
           
            //Initialize Camera Properties
            CameraNumber = 1;
            // With no list, Render falls back to the single CameraNumber.
            CameraNumbers = null;
            DeviceConnectTimeout = 10000;
            AudioNumber = 1;
            // Proxy mode is chosen by the host process name, and it decides whether video and
            // audio leave as events or are rendered and played locally.
            IsProxied = Process.GetCurrentProcess().ProcessName == @"DeviceProxyWorker";

            // Audio is cut into AudioListenBufferSize (2048 byte) chunks, and each full chunk
            // comes back through audioListenBuffer_BufferReady.
            audioListenBuffer = new AudioBuffer(AudioListenBufferSize);
            audioListenBuffer.BufferReady += new BufferReadyEvent(audioListenBuffer_BufferReady);
            
            InitializeResources();
		}

		~DwVmaxBase()
		{
			// The finalizer releases device resources through the derived class's
			// DestroyResources.
			this.DestroyResources();
			Trace.WriteLine("Destroyed DwVmax.");
		}

		#endregion
		
		//Interface functions and Events
		#region IDevice

		/// <summary>
		/// Details of the server.  Server Name, Port, User, Password. More derived devices may include other properties.
		/// </summary>
		public ServerDetails Server
		{
			get
			{
				return server;
			}
			set
			{
				server = value;
				// A port of 0 is treated as unset and replaced with the device's default API port.
				if (server.Port == 0)
				{
                    server.Port = APIDefaultPort;
				}
			}
		}

		#endregion // implements IDevice interface

		#region Connection

        #region Device Connect/Disconnect

        /// <summary>
        /// Connect the device
        /// </summary>
        public virtual void DeviceConnect()
        {
        }

        /// <summary>
        /// Disconnect and clean-up
        /// </summary>
        public virtual void DeviceDisconnect()
        {
        }

        public bool IsProxied
        {
            get;
            set;
        }

        #endregion

        #region Device Connect Timeout

        public int DeviceConnectTimeout
        {
            get;
            set;
        }
        #endregion

		#endregion // implements IDeviceConnectDisconnect

	//Camera Interface functions and events ICameraMultiple, ICamera
	#region Camera

        #region Obsolete

        [Obsolete] 
        public byte[] CameraDataGetStartCode()
        {
            return null;
        }
        #endregion // deprecated

        /// <summary>
        /// Raised only in proxy mode, with the raw YUV frame rather than RGB data.
        /// </summary>
        public event EventHandler<DeviceDataEventArgs> CameraDataReceived;

        public DeviceDataFormat CameraDataFormat
        {
            get
            {
                return DeviceDataFormat.VideoWidthHeightInYUV12;
            }
        }

        public event EventHandler<NewImageEventArgs> CameraNewImage;

        public int CameraNumber
        {
            get
            {
                return cameraNumber;
            }
            set
            {
                cameraNumber = value;
                // Setting the camera while connected restarts live video so the new selection
                // takes effect at once.
                if (m_bIsConnected)
                    CameraStartLive();
            }
        }

        public int[] CameraNumbers
        {
            get
            {
                return cameraNumbers;
            }

            set
            {
                cameraNumbers = value;

                // Assigning null clears the list without restarting live video.
                if (value != null)
                {
                    if (m_bIsConnected)
                        CameraStartLive();
                }
            }
        }

        public Quality CameraQuality
        {
            get
            {
                return cameraQuality;
            }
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


        [Obsolete]
        public void CameraSaveImage(string fileName)
        {
            if (screenRenderer != null)
            {
                screenRenderer.Export(fileName, ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// Takes one decoded YUV 4:2:0 frame from a derived class. It checks the frame, raises
        /// CameraNewImage, and then either forwards the raw bytes (proxy mode) or converts and
        /// draws them.
        /// </summary>
        protected virtual void responseVideoFrame(int channel, int width, int height, byte[] videoFrame)
        {
            if (videoFrame == null)
            {
                Trace.WriteLine("Video data cannot be null.");
                return;
            }

            if (width == 0 || height == 0)
            {
                Trace.WriteLine("Width or height cannot be 0");
                return;
            }

            // Shifts the channel up by one, so a frame on channel 0 is reported and drawn as
            // channel 1.
            channel++;

            if (CameraNewImage != null)
            {
                CameraNewImage(this, new NewImageEventArgs());
            }

            if (IsProxied)
            {
                try
                {
                    // A YUV 4:2:0 frame is 1.5 bytes per pixel, so 352x288 gives 152064 bytes. A
                    // short frame is logged and dropped.
                    int expectedLength = (int)(width * height * 1.5);
                    if (videoFrame.Length == 0 || videoFrame.Length < expectedLength)
                    {
                        Trace.WriteLine("Invalid YUV frame length.");
                        return;
                    }
                    
                    // The event carries the whole buffer but declares only expectedLength bytes,
                    // so extra trailing bytes are ignored.
                    CameraDataReceived(this, new DeviceDataEventArgs(videoFrame, DeviceDataFormat.VideoWidthHeightInYUV12, channel, 0, expectedLength, width, height));
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Error proxing video data: " + ex.Message);
                    throw ex;
                }
            }
            else
            { //Renderer Mode
                try
                {
                    // Conversion produces width*height*3 bytes, for example 352x288 gives 304128
                    // bytes of RGB24.
                    byte[] rgb24Data = YUVToRGBConverter.Instance.ConvertYUV2RGB(videoFrame, width, height);
                    Render(rgb24Data, channel, width, height);
                }
                catch (Exception error)
                {
                    Trace.WriteLine("Error rendering video data: " + error.Message);
                    throw error;
                }
            }
        }

        /// <summary>
        /// Renders the given image data
        /// </summary>
        /// <param name="rgb24Data">The rendering surface for video</param>
        private void Render(byte[] rgb24Data, int channel, int width, int height)
        {
            // Uses the multi-camera list when it has entries, and otherwise a one-element list
            // holding cameraNumber.
            int[] cameras = cameraNumbers == null || cameraNumbers.Length == 0 ? new int[] { cameraNumber } : cameraNumbers;

            // Duplicates are removed and the list sorted before drawing, for example {3, 1, 3}
            // becomes {1, 3}.
            cameras = Enumerable.Distinct(cameras).ToArray();
            Array.Sort(cameras);

            screenRenderer.Draw(rgb24Data, width, height, channel, cameras);
        }

        /// <summary>
        /// The camera to work with
        /// </summary>
        protected int cameraNumber;

        /// <summary>
        /// The number of channels the DVR has (won't change)
        /// </summary>
        protected int m_nTotalChannel;

        /// <summary>
        /// Used for multiple live video
        /// </summary>
        protected int[] cameraNumbers;

        /// <summary>
        /// The quality of the video that will be sent
        /// </summary>
        protected Quality cameraQuality;
        #endregion //camera

        #region Outputs
        public int OutputNumber
        {
            get;
            set;
        }

        public virtual void OutputOff()
        {
        }

        public virtual void OutputOn()
        {
        }

        #endregion

        #region Telemetry

        public Speed TelemetrySpeed
        {
            get;
            set;
        }

        public virtual void TelemetryMove(Direction direction)
        {
        }

        public virtual void TelemetryMoveStop()
        {
        }

        public virtual void TelemetryZoomStop()
        {
        }

        public virtual void TelemetryZoomTele()
        {
        }

        public virtual void TelemetryZoomWide()
        {
        }

        public virtual void TelemetryPresetGoTo(int presetNumber)
        {
        }

        #endregion // implements ITelemetry interface

        #region Audio
        /// <summary>
        /// If the device has more than one audio input, then this property determines which one to use
        /// </summary>
        public int AudioNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Number of small audio buffers to wait upon before sending the rest of the contained data
        /// to the DVR.  This is the bond between latency and stuttering.
        /// </summary>
        public int NumListenAudioBuffers
        {
            get
            {
                // Fixed at 20. Nothing in this class reads it.
                return 20;
            }
        }

        /// <summary>
        /// The size of the input audio buffer
        /// </summary>
        public int AudioListenBufferSize
        {
            get
            {
                // Chunk size handed to the AudioBuffer in the constructor. It is read only there,
                // so later changes would not resize the buffer.
                return 2048;
            }
        }

        public event EventHandler<DeviceDataEventArgs> AudioDataReceived;

        /// <summary>
        /// The speaker of the PC that the DVR's audio should play on
        /// </summary>
        protected WaveAudio audioRx;

        /// <summary>
        /// The buffer used when sending out data
        /// </summary>
        private AudioBuffer audioListenBuffer;

        /// <summary>
        /// Gate for audio listening: checked both when data is written and when a full chunk comes
        /// out, so turning it off also drops chunks already formed.
        /// </summary>
        protected bool bAudioListen; 

        public virtual void AudioReceiveOn()
        {
        }

        public virtual void AudioReceiveOff()
        {
        }
      
        private void ProcessPCMAudioListenBuffer(byte[] pcmAudioData)
        {
            // Incoming audio is discarded, not queued, while listening is off.
            if (!bAudioListen || audioListenBuffer == null)
            {
                return;
            }

            // Write raises BufferReady synchronously once per full 2048-byte chunk and keeps any
            // remainder for the next call.
            audioListenBuffer.Write(pcmAudioData, pcmAudioData.Length);
        }

        /// <summary>
        /// Runs inside AudioBuffer.Write while that buffer's lock is held, once for each 2048-byte
        /// chunk.
        /// </summary>
        private void audioListenBuffer_BufferReady(byte[] data)
        {
            if (!bAudioListen)
            {
                return;
            }

            // Unlike video, audio errors in either branch are logged and swallowed, so one bad
            // chunk does not stop the stream.
            if (IsProxied)
            {
                try
                {
                    //Send audio out
                    AudioDataReceived(this, new DeviceDataEventArgs(data, DeviceDataFormat.AudioWaveFormat, 0));
                }
                catch (Exception error)
                {
                    Trace.WriteLine("Error receiving proxied audio data:" + error.Message);
                }
            }
            else
            {
                try
                {
                    // In renderer mode the chunk goes to the local speaker through audioRx.
                    audioRx.Play(data, data.Length);
                }
                catch (Exception error)
                {
                    Trace.WriteLine("Error receiving non-proxied audio data: " + error.Message);
                }
            }

        }

        /// <summary>
        /// The channel argument is not used; every audio frame goes into the single listen buffer.
        /// </summary>
        protected virtual void responseAudioFrame(int channel, byte[] audioFrame)
        {
            ProcessPCMAudioListenBuffer(audioFrame);
        }
        #endregion

	}
}
