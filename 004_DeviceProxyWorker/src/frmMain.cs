/*
 * Hosts one device integration, loaded from a DLL at runtime, inside a Windows Forms window and
 * exposes its camera, audio, telemetry and output features to a proxy process over a WCF duplex
 * channel. On Load the form opens a client channel to the proxy and its own service host, then
 * starts a heartbeat thread. The proxy then calls LoadDllAndType, which loads the device and casts
 * it to each optional interface, keeping each cast in a field that stays null when the feature is
 * unsupported. Every public operation checks those fields and runs the integration call on the UI
 * thread through InvokeOnUIThread; video frames pass through a frame rate limiter into the shared
 * VideoTranscoder and out to the proxy stream. When the heartbeat fails or CloseWorker is called,
 * the heartbeat thread runs Cleanup on the UI thread while two watchdog threads kill the process
 * if shutdown hangs.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Reflection;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.ServiceModel;
using System.IO.Pipes;
using System.Threading;
using MidaDex.Devices;
using MidaDex.Media;
using DeviceProxyWorker.RalroRo;
using System.ServiceModel.Description;
using System.Configuration;

using System.IO;
using System.Xml.Serialization;
using System.Collections.Specialized;
using MediaStreamVideo = DeviceProxyWorker.MediaStreamVideo;

namespace DeviceProxyWorker
{
    /// <summary>
    /// The form is the service instance and the callback target at once. Because the instance is
    /// single, concurrency is multiple and no synchronization context is used, proxy calls and
    /// callbacks run on pool threads, possibly several at a time, so every touch of the integration
    /// is marshalled explicitly with InvokeOnUIThread.
    /// </summary>
    [WcfClientErrorBehavior]
    [CallbackBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class frmMain : Form, IProxyChannelCallback
    {
        #region Private Properties

        private const int AUDIO_BUFFER_SIZE = 2048;
        /// <summary>
        /// Set to true only for the duration of DisconnectDevice, so that exceptions thrown while
        /// frames are being handled during a disconnect are not logged by
        /// cameraData_CameraDataReceived.
        /// </summary>
        public static bool Disconnecting = false;

        private System.ComponentModel.IContainer components;

        private MediaStreamAudio workerToProxyAudioStream;
        private IAudioTransmit audioTransmit;
        private IAudioTransmitData audioTransmitData;
        private IAudioReceive audioReceive;
        private IAudioReceiveDataEvent audioReceiveData;
        private IAudioMultipleNumbers audioMultipleNumbers;
        private IAudioMultipleNumbersExtraValue audioMultipleNumbersExtraValue;

        private MediaStreamVideo workerToProxyVideoStream;
        private ICamera camera;
        private ICameraSaveScreenshot cameraSaveScreenshot;
        private ICameraNewImageEvent cameraNewImage;
        private ICameraDataEvent cameraDataEvent;
        private ICameraDataInfo cameraDataInfo;
        private ICameraIsRecorder cameraIsRecorder;
        private ICameraQuality cameraQuality;
        private ICameraFrameRate cameraFrameRate;
        private ICameraMultiple cameraMultiple;
        private ICameraMultipleExtraValue cameraMultipleExtraValue;
        private ICameraMultipleNumbers cameraMultipleNumbers;
        private ICameraMultipleNumbersExtraValue cameraMultipleNumbersExtraValue;
        private ICameraBackInTime cameraBackInTime;
        private FrameRateLimiter frameRateLimiter;

        /// <summary>
        /// Mode flags. CameraStartLive sets live and clears playback, CameraStartPlayback does the
        /// reverse, and CameraStop clears both. FrameStuffer keeps looping only while one of them
        /// is true.
        /// </summary>
        bool live = false;
        bool playback = false;

        /// <summary>
        /// Switch guards. While either one is true, SetCameraNumber and SetCameraMultiple return
        /// without doing anything on a second call, incoming frames are dropped and FrameStuffer
        /// leaves its loop.
        /// </summary>
        private bool _cameraChange = false;
        private bool _splitChange = false;

        /// <summary>
        /// Holds the times of the first two frames accepted by the limiter. _frameCounter counts up
        /// to 2 and is never reset in this class, so the gap between frames is measured once per
        /// worker process.
        /// </summary>
        private DateTime _firstFrameTime;
        private DateTime _secondFrameTime;
        private int _frameCounter = 0;

        /// <summary>
        /// Set from that one measurement. When _lowFrameRate is true, every accepted frame is also
        /// fed to the transcoder _framesToSend extra times.
        /// </summary>
        private bool _lowFrameRate = false;
        private int _framesToSend = 0;

        /// <summary>
        /// The most recent frame event, read and written only under _DATA_LOCK. It is set to null
        /// on every mode or camera change so that FrameStuffer cannot repeat a frame from the
        /// previous source.
        /// </summary>
        private DeviceDataEventArgs _deviceDataEventArgs;

        /// <summary>
        /// The frame stuffer thread, or null when none is running. The thread sets this field back
        /// to null as it exits, so the next frame starts a new one.
        /// </summary>
        private Thread _deviceDataThread;
        private readonly object _DATA_LOCK = new Object();
        /// <summary>
        /// The UTC time of the last non-empty frame accepted outside a switch, guarded by
        /// _DATA_LOCK. FrameStuffer compares it with the current time to detect a stall.
        /// </summary>
        private DateTime _latestFrame;

        private IOutputMultipleNumbers outputMultipleNumbers;
        private IOutputMultipleNumbersExtraValue outputMultipleNumbersExtraValue;
        private IOutputExtraID outputExtraId;
        private IOutputState outputState;
        private IOutputType outputType;
        private IOutputPulse outputPulse;
        private IOutputOnOff outputOnOff;

        private IDevice device;
        private IDeviceConnectDisconnect deviceConnectDisconnect;
        private IDeviceConnectTimeout deviceConnectTimeout;
        private IDeviceRequiresPref deviceRequiresPref;
        private IDeviceStatus deviceStatus;
        private IDeviceConfigurationGet deviceConfigGet;
        private IDeviceURLTemplate deviceURLTemplate;
        private INotifyMessage notifyMessage;

        private ITelemetrySpeed telemetrySpeed;
        private ITelemetryConnectDisconnect telemetryConnectDisconnect;
        private ITelemetryMoveContinuous telemetryMoveContinuous;
        private ITelemetryMove telemetryMove;
        private ITelemetryZoom telemetryZoom;
        private ITelemetryZoomContinuous telemetryZoomContinuous;
        private ITelemetryPresetSave telemetryPresetSave;
        private ITelemetryPresetGoTo telemetryPresetGoto;
        private ITelemetryMultipleNumbers telemeryMultipleNumbers;

        /// <summary>
        /// Both values are replaced in SetupDefaults. _workerCleanupTimeout is in seconds, because
        /// UDThread waits that many times ten steps of 100 ms. videoLossInterval is copied to
        /// VideoDataMonitor.Interval and falls back to 15 when the setting is missing.
        /// </summary>
        private int _workerCleanupTimeout = 20;
        private int videoLossInterval = 30;
        /// <summary>
        /// Tracks whether TelemetryConnect has run since the last TelemetryDisconnect, so the
        /// integration's connect call is made only once per session.
        /// </summary>
        private bool telemetryConnected = false;

        private ProxyChannelClient proxyClient;
        private ServiceHost workerHost;
        /// <summary>
        /// Command-line switches merged with the application settings. It is built in the
        /// constructor and read in SetupDefaults and in the Load handler.
        /// </summary>
        public static NameValueCollection Settings;

        private DLLLoader dllLoader;

        private Thread heartbeatThread;
        /// <summary>
        /// Loop flag for the heartbeat thread. Other threads clear it through CloseWorker; volatile
        /// makes the heartbeat loop see the change on its next check.
        /// </summary>
        private volatile bool running = false;
        /// <summary>
        /// True while Cleanup runs. UDThread kills the process if the flag is still set when its
        /// countdown ends.
        /// </summary>
        private bool _enableUdt = false;
        /// <summary>
        /// Signalled for every frame handled outside a switch. FrameStuffer waits on it with a 1 s
        /// timeout, so a timeout means no frame arrived in that second.
        /// </summary>
        private AutoResetEvent _dataResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Watches for video activity while live or playback is running. It is announced by each
        /// frame and each saved image, and its VideoFeedLost event shuts down the whole worker.
        /// </summary>
        private VideoDataMonitor videoDataMonitor;
        #endregion

        /// <summary>
        /// IDE generated Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// IDE generated method
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 446);
            this.Name = "frmMain";
            this.Text = "Immix Device Proxy Worker";
            this.Load += new System.EventHandler(this.DeviceProxyWorkerForm_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The extra value is applied before the number, and only when the integration supports it
        /// and the value is not the empty string. A null extraValue passes the check and is
        /// assigned as null.
        /// </summary>
        public void SetAudioNumber(int audioNumber, string extraValue = "")
        {
            CheckIntegrationIsLoaded();
            if (audioMultipleNumbers == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IAudioMultipleNumbers [{0}]", Environment.MachineName));
            }

            if (audioMultipleNumbersExtraValue != null && extraValue != "")
            {
                InvokeOnUIThread(this, () => audioMultipleNumbersExtraValue.AudioExtraValue = extraValue);
            }
            InvokeOnUIThread(this, () => audioMultipleNumbers.AudioNumber = audioNumber);
        }

        public int GetAudioNumber()
        {
            CheckIntegrationIsLoaded();
            if (audioMultipleNumbers == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IAudioMultipleNumbers [{0}]", Environment.MachineName));
            }

            // Control.Invoke is synchronous, so the lambda has written the integration's value
            // into this local before it is returned. The -1 is only a placeholder.
            int audioNumber = -1;
            InvokeOnUIThread(this, () => audioNumber = audioMultipleNumbers.AudioNumber);
            return audioNumber;
        }

        /// <summary>
        /// Starting the transmit is delegated to the AudioWrapper singleton, which receives the
        /// device, this form and the channel. Only the presence of IAudioTransmit is checked here.
        /// </summary>
        public void AudioTransmitOn(int channel, string extraValue)
        {
            CheckIntegrationIsLoaded();
            if (audioTransmit == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IAudioTransmit [{0}]", Environment.MachineName));
            }
            AudioWrapper.Instance.StartTx(channel, device, this, extraValue);
        }

        public void AudioTransmitOff()
        {
            CheckIntegrationIsLoaded();
            if (audioTransmit == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IAudioTransmit [{0}]", Environment.MachineName));
            }
            AudioWrapper.Instance.StopTx(device, this);
        }

        /// <summary>
        /// Forwards the bytes to AudioWrapper without checking that an integration is loaded or
        /// that it supports transmitting.
        /// </summary>
        public void TransmitAudioToDevice(byte[] data)
        {
            AudioWrapper.Instance.AudioTx(data);
        }

        /// <summary>
        /// Support is judged by the raw audio event interface, not by IAudioReceive. Received data
        /// reaches AudioWrapper.AudioRx through audioReceive_AudioDataReceived, and AudioWrapper
        /// writes it to the worker-to-proxy audio stream given here.
        /// </summary>
        public void AudioReceiveOn(int channel, string extraValue)
        {
            CheckIntegrationIsLoaded();
            if (audioReceiveData == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IAudioReceiveData [{0}]", Environment.MachineName));
            }
            AudioWrapper.Instance.StartRx(channel, device, this, new Stream[] { workerToProxyAudioStream }, extraValue);
        }

        public void AudioReceiveOff()
        {
            CheckIntegrationIsLoaded();
            if (audioReceiveData == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IAudioReceiveData [{0}]", Environment.MachineName));
            }
            AudioWrapper.Instance.StopRx(device, this);
        }

        /// <summary>
        /// Exceptions are logged and swallowed so that they never propagate back into the
        /// integration's event source.
        /// </summary>
        private void audioReceive_AudioDataReceived(object sender, DeviceDataEventArgs e)
        {
            try
            {
                byte[] data = e.GetData();
                AudioWrapper.Instance.AudioRx(data);
            }
            catch (Exception ex)
            {
                WorkerTrace.Log(ex);
            }
        }

        /// <summary>
        /// Completes an asynchronous wait for a client on the named pipe passed as the async state.
        /// A failed connection is only logged.
        /// </summary>
        private void AsyncPipeCallbackVideo(IAsyncResult Result)
        {
            try
            {
                NamedPipeServerStream Stream = (NamedPipeServerStream)Result.AsyncState;
                Stream.EndWaitForConnection(Result);
                WorkerTrace.Log("Video output stream connected.");
            }
            catch (Exception ex)
            {
                WorkerTrace.Log(ex);
            }
        }

        public void CameraStartLive(Size resolution)
        {
            #region Video feed loss prevention
            // Any monitor from an earlier session is stopped and unhooked first, so its loss timer
            // cannot close the worker while the camera restarts.
            if (videoDataMonitor != null)
            {
                videoDataMonitor.Stop();
                videoDataMonitor.VideoFeedLost -= new VideoDataMonitor.OnVideoFeedLost(videoDataMonitor_VideoFeedLost);
                videoDataMonitor = null;
            }
            // Clearing the stored frame stops FrameStuffer from repeating a frame from the
            // previous mode or camera.
            lock (_DATA_LOCK)
            {
                this._deviceDataEventArgs = null;
            }
            #endregion

            CheckIntegrationIsLoaded();

            if (camera == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support ICamera [{0}]", Environment.MachineName));
            }

            ChangeResolution(resolution);

            FPSLogger.Instance.Start(this.frameRateLimiter);

            // A new encoder is built only on entry from a stopped state or from playback. A
            // repeated CameraStartLive while already live keeps the existing encoder.
            if (!live || playback)
            {
                VideoTranscoder.Instance.CreateEncoder(resolution, new[] { workerToProxyVideoStream });
            }

            LegacyManualSave.Instance.Start(device, this.frameRateLimiter);
            // Saved images also count as video activity, through Instance_ImageSaved, which
            // announces to the monitor.
            LegacyManualSave.Instance.ImageSaved += Instance_ImageSaved;

            // The flags are set before the integration starts, so FrameStuffer, which is started
            // by the first frame, finds live true and keeps running.
            live = true;
            playback = false;

            InvokeOnUIThread(this, () => camera.CameraStartLive());


            #region Video feed loss prevention
            // The monitor is created only after the integration has been told to start, so the
            // time the integration takes to start is not counted against the loss interval.
            if (videoDataMonitor == null)
            {
                videoDataMonitor = new VideoDataMonitor();
                videoDataMonitor.VideoFeedLost += new VideoDataMonitor.OnVideoFeedLost(videoDataMonitor_VideoFeedLost);
                videoDataMonitor.Interval = videoLossInterval;
                videoDataMonitor.Start();
            }
            #endregion
        }

        /// <summary>
        /// Treats an image saved by LegacyManualSave as proof that video is still flowing,
        /// resetting the loss monitor in the same way a raw frame does.
        /// </summary>
        void Instance_ImageSaved(EventArgs e)
        {
            if (videoDataMonitor != null)
            {
                videoDataMonitor.Announce();
            }
        }

        /// <summary>
        /// Raised by VideoDataMonitor when no activity was announced within its interval.
        /// CloseWorker only clears the running flag; the heartbeat thread then notices and performs
        /// the full Cleanup.
        /// </summary>
        void videoDataMonitor_VideoFeedLost()
        {
            WorkerTrace.Log("Video feed loss detected, closing worker...");
            CloseWorker();
        }

        public void CameraStop()
        {
            // The flags are cleared first so that FrameStuffer leaves its loop after its next
            // wait. The monitor is removed before the integration stops, so the silence that
            // follows is not reported as feed loss.
            live = false;
            playback = false;

            #region Video feed loss prevention
            if (videoDataMonitor != null)
            {
                videoDataMonitor.Stop();
                videoDataMonitor.VideoFeedLost -= new VideoDataMonitor.OnVideoFeedLost(videoDataMonitor_VideoFeedLost);
                videoDataMonitor = null;
            }
            #endregion

            CheckIntegrationIsLoaded();
            if (camera == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support ICamera [{0}]", Environment.MachineName));
            }

            InvokeOnUIThread(this, () => camera.CameraStop());

            // Failures while unsubscribing are ignored so that LegacyManualSave and FPSLogger are
            // still stopped.
            try
            {
                LegacyManualSave.Instance.ImageSaved -= Instance_ImageSaved;
            }
            catch (Exception)
            {

            }

            LegacyManualSave.Instance.Stop();
            FPSLogger.Instance.Stop();
        }

        public int GetCameraNumber()
        {
            CheckIntegrationIsLoaded();
            if (cameraMultipleNumbers == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support ICameraMultipleNumbers [{0}]", Environment.MachineName));
            }

            int cameraNumber = -1;
            InvokeOnUIThread(this, () => cameraNumber = cameraMultipleNumbers.CameraNumber);
            return cameraNumber;
        }

        /// <summary>
        /// Switches the single displayed camera. A call that arrives while another switch is
        /// running returns silently. The finally block clears the guard even when a
        /// NotImplementedException or an integration error is thrown.
        /// </summary>
        public void SetCameraNumber(int cameraNumber, Size resolution, string extraValue)
        {
            if (!_cameraChange)
            {
                try
                {
                    _cameraChange = true;

                    lock (this._DATA_LOCK)
                    {
                        this._deviceDataEventArgs = null;
                    }
                    CheckIntegrationIsLoaded();
                    if (cameraMultipleNumbers == null)
                    {
                        throw new NotImplementedException(string.Format("Integration does not support ICameraMultipleNumbers [{0}]", Environment.MachineName));
                    }

                    ChangeResolution(resolution);

                    if (cameraMultipleNumbers == null)
                    {
                        throw new NotImplementedException(string.Format("Integration does not support ICameraMultipleNumbers [{0}]", Environment.MachineName));
                    }

                    // When the integration also supports numbered telemetry, the telemetry number
                    // follows the camera number, so pan and zoom act on the camera being shown.
                    if (telemeryMultipleNumbers != null)
                    {
                        InvokeOnUIThread(this, () => telemeryMultipleNumbers.TelemetryNumber = cameraNumber);
                    }

                    if (cameraMultipleNumbersExtraValue != null && extraValue != "")
                    {
                        WorkerTrace.Log("Setting extra value");
                        InvokeOnUIThread(this, () => cameraMultipleNumbersExtraValue.CameraExtraValue = extraValue);
                    }
                    WorkerTrace.Log("Setting camera number");

                    InvokeOnUIThread(this, () => cameraMultipleNumbers.CameraNumber = cameraNumber);

                    // The encoder is rebuilt only in live mode; in playback the current encoder is
                    // kept.
                    if (live)
                    {
                        VideoTranscoder.Instance.CreateEncoder(resolution, new[] { workerToProxyVideoStream });
                    }

                    // A multistream decoder holding more than one stream is put back to
                    // single-stream mode, and the limiter is reset to track just the new camera.
                    if (VideoTranscoder.Instance.IsMultistreamDecoder && VideoTranscoder.Instance.StreamCount > 1)
                    {
                        VideoTranscoder.Instance.SetSingleStreamMode();
                    }
                    this.frameRateLimiter.DeleteStreams();
                    this.frameRateLimiter.AddStream(cameraNumber);
                }
                finally
                {
                    _cameraChange = false;
                }
            }
        }

        /// <summary>
        /// Shows several cameras at once, guarded like SetCameraNumber. Extra values are applied
        /// only when both the interface and the array are present, and always before the camera
        /// numbers.
        /// </summary>
        public void SetCameraMultiple(int[] cameraNumbers, Size resolution, string[] extraValues)
        {
            if (!_splitChange)
            {
                try
                {
                    _splitChange = true;
                    lock (this._DATA_LOCK)
                    {
                        this._deviceDataEventArgs = null;
                    }
                    CheckIntegrationIsLoaded();
                    if (cameraMultiple == null)
                    {
                        throw new NotImplementedException(string.Format("Integration does not support ICameraMultiple [{0}]", Environment.MachineName));
                    }

                    ChangeResolution(resolution);

                    if (cameraMultipleExtraValue != null && extraValues != null)
                    {
                        InvokeOnUIThread(this, () => cameraMultipleExtraValue.CameraExtraValues = extraValues);
                    }

                    InvokeOnUIThread(this, () => cameraMultiple.CameraNumbers = cameraNumbers);

                    // Only a multistream decoder changes mode here. With any other decoder only
                    // the integration is told about the new camera numbers, and the limiter is
                    // left as it was.
                    if (VideoTranscoder.Instance.IsMultistreamDecoder)
                    {
                        // A null or empty camera list puts the decoder back in single-stream mode.
                        // A non-empty list enables multi-stream mode only when the integration
                        // raises raw frame data, although the limiter is reset to one stream per
                        // camera in both cases.
                        if (cameraNumbers != null && cameraNumbers.Length > 0)
                        {
                            if (live)
                            {
                                VideoTranscoder.Instance.CreateEncoder(resolution, new[] { workerToProxyVideoStream });
                            }

                            if (cameraDataEvent != null)
                            {
                                VideoTranscoder.Instance.SetMultiStreamMode(cameraNumbers);
                            }
                            this.frameRateLimiter.DeleteStreams();
                            this.frameRateLimiter.AddStreams(cameraNumbers);
                        }
                        else
                        {
                            VideoTranscoder.Instance.SetSingleStreamMode();
                        }
                    }
                }

                finally
                {
                    WorkerTrace.Log("SetCameraMultiple Complete!");
                    _splitChange = false;
                }
            }
        }

        public int[] GetCameraMultiple()
        {
            CheckIntegrationIsLoaded();
            if (cameraMultiple == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support ICameraMultiple [{0}]", Environment.MachineName));
            }

            int[] cameraNumbers = null;
            InvokeOnUIThread(this, () => cameraNumbers = cameraMultiple.CameraNumbers);
            return cameraNumbers;
        }

        /// <summary>
        /// The snapshot is a JPEG taken from the transcoder's current frame rather than fetched
        /// from the integration, so it reflects the last decoded frame.
        /// </summary>
        public byte[] CurrentCameraGetSnapshot()
        {
            this.CheckIntegrationIsLoaded();
            if (this.camera == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support ICamera [{0}]", Environment.MachineName));
            }
            return VideoTranscoder.Instance.GetJpegFrameSnapshot();
        }

        /// <summary>
        /// Mirrors CameraStartLive, with two differences: the encoder is always rebuilt, and a
        /// multistream decoder is forced to single-stream mode, since playback covers one camera.
        /// </summary>
        public void CameraStartPlayback(DateTime start, Size resolution)
        {
            #region Video feed loss prevention
            if (videoDataMonitor != null)
            {
                videoDataMonitor.Stop();
                videoDataMonitor.VideoFeedLost -= new VideoDataMonitor.OnVideoFeedLost(videoDataMonitor_VideoFeedLost);
                videoDataMonitor = null;
            }
            lock (_DATA_LOCK)
            {
                this._deviceDataEventArgs = null;
            }
            #endregion

            CheckIntegrationIsLoaded();

            if (cameraBackInTime == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support ICameraBackInTime [{0}]", Environment.MachineName));
            }

            ChangeResolution(resolution);

            VideoTranscoder.Instance.CreateEncoder(resolution, new[] { workerToProxyVideoStream });

            LegacyManualSave.Instance.Start(device, frameRateLimiter);
            LegacyManualSave.Instance.ImageSaved += Instance_ImageSaved;

            if (VideoTranscoder.Instance.IsMultistreamDecoder && VideoTranscoder.Instance.StreamCount > 1)
            {
                VideoTranscoder.Instance.SetSingleStreamMode();
            }

            playback = true;
            live = false;

            InvokeOnUIThread(this, () => cameraBackInTime.CameraStartPlayback(start));

            #region Video feed loss prevention
            if (videoDataMonitor == null)
            {
                videoDataMonitor = new VideoDataMonitor();
                videoDataMonitor.VideoFeedLost += new VideoDataMonitor.OnVideoFeedLost(videoDataMonitor_VideoFeedLost);
                videoDataMonitor.Interval = videoLossInterval;
                videoDataMonitor.Start();
            }
            #endregion
        }

        public void SetCameraQuality(Quality quality)
        {
            CheckIntegrationIsLoaded();
            if (cameraQuality == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support ICameraQuality [{0}]", Environment.MachineName));
            }

            InvokeOnUIThread(this, () => cameraQuality.CameraQuality = quality);
        }

        public Quality GetCameraQuality()
        {
            CheckIntegrationIsLoaded();
            if (cameraQuality == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support ICameraQuality [{0}]", Environment.MachineName));
            }

            // Medium is only the value this local starts with; it is overwritten by the
            // synchronous Invoke.
            Quality quality = Quality.Medium;
            InvokeOnUIThread(this, () => quality = cameraQuality.CameraQuality);

            return quality;
        }

        /// <summary>
        /// The main video path for integrations that raise raw frames. Each frame is stored for
        /// FrameStuffer, announced to the loss monitor and, if the limiter accepts it, passed to
        /// the transcoder, once or several times. Exceptions are logged unless a disconnect is in
        /// progress.
        /// </summary>
        private void cameraData_CameraDataReceived(object sender, DeviceDataEventArgs e)
        {
            try
            {
                byte[] data = e.GetData();
                // A null or empty frame is ignored completely: it does not count as activity for
                // the monitor and does not update _latestFrame.
                if (data != null && data.Length > 0)
                {
                    // Frames that arrive during a camera or split switch are dropped, so the
                    // transcoder never mixes frames from the old and new sources.
                    if (_cameraChange == false && this._splitChange == false)
                    {
                        // FrameStuffer is started lazily by the first frame and again after it
                        // exits. It exits when the mode stops or a switch begins.
                        if(this._deviceDataThread == null)
                        {
                            WorkerTrace.Log("Creating new frame stuffer thread!");
                            this._deviceDataThread = new Thread(this.FrameStuffer);
                            this._deviceDataThread.IsBackground = true;
                            this._deviceDataThread.Name = "Frame stuffer thread";
                            this._deviceDataThread.Start();
                        }
                        // Waking FrameStuffer restarts its 1 s timeout, so frames repeat only
                        // after a full second passes with no data.
                        this._dataResetEvent.Set();

                        lock (this._DATA_LOCK)
                        {
                            this._deviceDataEventArgs = e;
                        }

                        #region Video feed loss prevention
                        if (videoDataMonitor != null)
                        {
                            videoDataMonitor.Announce();
                        }
                        #endregion

                        // The limiter decides per source and format whether this frame is passed
                        // on. Frames it rejects still count as activity and still update
                        // _latestFrame below.
                        bool readyForNextFrame = frameRateLimiter.ReadyForNextFrame(e.Source, e.Format);

                        if (readyForNextFrame)
                        {
                            // Example: if the second accepted frame arrives 1500 ms after the
                            // first, 1500 ≥ 500 gives 2 extra copies, 1500 > 1000 raises that to
                            // 6, and 1500 is not > 2000, so it stays 6. Every later accepted frame
                            // is then added 7 times. A gap under 500 ms leaves _lowFrameRate
                            // false.
                            if (_frameCounter == 0)
                            {
                                _firstFrameTime = DateTime.Now;
                                this._frameCounter++;
                            }
                            else if (_frameCounter == 1)
                            {
                                _secondFrameTime = DateTime.Now;
                                TimeSpan ts = this._secondFrameTime - _firstFrameTime;
                                int ms = (int)ts.TotalMilliseconds;
                                if (ms >= 500)
                                {
                                    this._framesToSend = 2;
                                    this._lowFrameRate = true;
                                    WorkerTrace.Log("Low Frame Rate Detected: " + ms + "ms");
                                    if (ms > 1000)
                                    {
                                        this._framesToSend = 6;
                                        if (ms > 2000)
                                        {
                                            this._framesToSend = 8;
                                        }
                                    }
                                }
                                this._frameCounter++;
                            }
                            VideoTranscoder.Instance.AddData(device, data, e.Source, e.Width, e.Height);
                            if (this._lowFrameRate)
                            {
                                for (var i = 0; i < this._framesToSend; i++)
                                {
                                    VideoTranscoder.Instance.AddData(device, data, e.Source, e.Width, e.Height);
                                }
                            }
                        }
                        // Updated under the lock because FrameStuffer reads it while holding
                        // _DATA_LOCK.
                        lock (this._DATA_LOCK)
                        {
                            this._latestFrame = DateTime.UtcNow;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                if (!Disconnecting)
                {
                    WorkerTrace.Log(ee.Message);
                }
            }
        }
        /// <summary>
        /// Keeps the encoder fed when the integration stalls. It waits up to 1 s for a frame
        /// signal; on a timeout it checks whether the last frame is older than 1 s and, if so,
        /// re-adds the stored frame. It stops when the mode ends or a switch begins, and then
        /// clears _deviceDataThread.
        /// </summary>
        public void FrameStuffer()
        {
            try
            {                
                while ((live || playback) && _cameraChange == false && this._splitChange == false)
                {
                    // A timed-out wait alone is not enough. The elapsed time since _latestFrame
                    // must also exceed 1000 ms before anything is repeated.
                    if (!this._dataResetEvent.WaitOne(1000))
                    {
                        lock (this._DATA_LOCK)
                        {
                            if ((DateTime.UtcNow - this._latestFrame).TotalMilliseconds > 1000)
                            {
                                // The stored frame is added 4 times, 5 ms apart. This holds
                                // _DATA_LOCK for about 20 ms, during which
                                // cameraData_CameraDataReceived blocks on the same lock. Nothing
                                // is added if no frame has been stored since the last clear.
                                for (var i = 0; i < 4; i++)
                                {
                                    if (device != null && _deviceDataEventArgs != null)
                                    {
                                        VideoTranscoder.Instance.AddData(device, this._deviceDataEventArgs.GetData(), this._deviceDataEventArgs.Source, this._deviceDataEventArgs.Width, this._deviceDataEventArgs.Height);
                                    }
                                    Thread.Sleep(5);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WorkerTrace.Log(Thread.CurrentThread.ManagedThreadId.ToString("00000") + " - FrameStuffer failed to add video data. " + ex.Message);
            }
            finally
            {
                this._deviceDataThread = null;
            }
        }
        #region Resize frm

        /// <summary>
        /// Runs on the UI thread and does nothing when the size already matches. Otherwise both the
        /// form and, when the integration is a UserControl, the control are resized to the
        /// requested stream resolution.
        /// </summary>
        private void ChangeResolution(Size newResolution)
        {
            InvokeOnUIThread(this, () =>
            {
                if (newResolution != Size)
                {
                    Size = newResolution;
                    System.Windows.Forms.UserControl baseControl = device as System.Windows.Forms.UserControl;
                    if (baseControl != null)
                    {
                        baseControl.Size = newResolution;
                    }
                }
            });
        }

        /// <summary>
        /// Reports the integration control's size as the stream size. It returns Size.Empty when
        /// the integration is not a UserControl, and it reads Size without marshalling to the UI
        /// thread.
        /// </summary>
        public Size GetStreamResolution()
        {
            System.Windows.Forms.UserControl baseControl = device as System.Windows.Forms.UserControl;
            if (baseControl != null)
            {
                return baseControl.Size;
            }
            return Size.Empty;
        }
        #endregion

        public int GetOutputNumber()
        {
            CheckIntegrationIsLoaded();
            if (outputMultipleNumbers == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IOutputMultipleNumbers [{0}]", Environment.MachineName));
            }

            int outputNumber = -1;
            InvokeOnUIThread(this, () => outputNumber = outputMultipleNumbers.OutputNumber);
            return outputNumber;
        }

        /// <summary>
        /// Sets the output number is multiple output.
        /// </summary>
        /// <param name="outputNumber">The output number.</param>
        /// <param name="extraValue">The extra value.</param>
        /// <exception cref="System.NotImplementedException">
        /// Integration does not support IOutputMultipleNumbers [{0}]
        /// </exception>
        public void SetOutputNumber(int outputNumber, string extraValue)
        {
            CheckIntegrationIsLoaded();
            if (outputMultipleNumbers == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IOutputMultipleNumbers [{0}]", Environment.MachineName));
            }

            // Unlike the audio and camera setters, both branches log here, which records whether
            // an extra value was applied before the output number is set.
            if (outputMultipleNumbersExtraValue != null && extraValue != "")
            {
                WorkerTrace.Log("Setting output extra value: " + extraValue);
                InvokeOnUIThread(this, () => outputMultipleNumbersExtraValue.OutputExtraValue = extraValue);
                WorkerTrace.Log("Output extra value set!: " + extraValue);
            }
            else
            {
                WorkerTrace.Log("Not setting extra value!: " + extraValue);
            }
            InvokeOnUIThread(this, () => outputMultipleNumbers.OutputNumber = outputNumber);
        }

        /// <summary>
        /// Returns the integration's OutputAdditionalID, named here as the extra ID. The -1 is
        /// overwritten by the synchronous Invoke.
        /// </summary>
        public int GetOutputExtraId()
        {
            CheckIntegrationIsLoaded();
            if (outputExtraId == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IOutputExtraId [{0}]", Environment.MachineName));
            }

            int outputNumber = -1;
            InvokeOnUIThread(this, () => outputNumber = outputExtraId.OutputAdditionalID);
            return outputNumber;
        }

        public void SetOutputExtraId(int extraId)
        {
            CheckIntegrationIsLoaded();
            if (outputExtraId == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IOutputExtraId [{0}]", Environment.MachineName));
            }
            InvokeOnUIThread(this, () => outputExtraId.OutputAdditionalID = extraId);
        }

        public OutputState GetOutputState()
        {
            CheckIntegrationIsLoaded();
            if (outputState == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IOutputState [{0}]", Environment.MachineName));
            }

            OutputState state = OutputState.Unknown;
            InvokeOnUIThread(this, () => state = outputState.OutputGetState());
            return state;
        }

        public void SetOutputType(OutputType type)
        {
            CheckIntegrationIsLoaded();
            if (outputType == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IOutputState [{0}]", Environment.MachineName));
            }

            InvokeOnUIThread(this, () => outputType.OutputType = type);
        }

        public void OutputPulse()
        {
            CheckIntegrationIsLoaded();
            if (outputPulse == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IOutputType [{0}]", Environment.MachineName));
            }

            InvokeOnUIThread(this, () => outputPulse.OutputPulse());
        }

        /// <summary>
        /// Turns the output ON ...
        /// </summary>
        public void OutputOn()
        {
            CheckIntegrationIsLoaded();
            if (outputOnOff == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IOutputOnOff [{0}]", Environment.MachineName));
            }

            InvokeOnUIThread(this, () => outputOnOff.OutputOn());
        }

        /// <summary>
        /// Switches the output off.
        /// </summary>
        /// <exception cref="System.NotImplementedException">
        /// </exception>
        public void OutputOff()
        {
            CheckIntegrationIsLoaded();
            if (outputOnOff == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IOutputOnOff [{0}]", Environment.MachineName));
            }

            InvokeOnUIThread(this, () => outputOnOff.OutputOff());
        }

        /// <summary>
        /// The setup order matters. The device must exist before it is cast; the casts feed the UI
        /// and event wiring; transparency needs the form's Handle; SetupDefaults builds the
        /// limiter, decoder and media streams using the proxyClient opened in the Load handler.
        /// Everything runs in one UI-thread call, and any exception is rethrown to the proxy.
        /// </summary>
        public void LoadDllAndType(string dll, string type)
        {
            InvokeOnUIThread(this, () =>
            {
                SetupDeviceIntegration(dll, type);
                SetupInterfaceImplementations();
                SetupUserInterface();
                SetupEventHandlers();
                SetupCameraSaveScreenshot();
                SetupDefaults();
            });
        }

        private void deviceStatus_DeviceStatusChanged(object sender, StatusEventArgs e)
        {
            WorkerTrace.Log("Device status changed to: " + e.NewStatus.ToString());
        }

        /// <summary>
        /// Subscribed in SetupEventHandlers but does nothing with the event.
        /// </summary>
        private void cameraNewImage_CameraNewImage(object sender, NewImageEventArgs e)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException when the loaded object is not an IDevice, which includes a
        /// null result from the loader. In that case the device field is left unchanged.
        /// </summary>
        private void SetupDeviceIntegration(string dll, string type)
        {
            object objectLoaded = dllLoader.LoadFromDLL(dll, type);
            var loadedDevice = objectLoaded as IDevice;
            if (loadedDevice == null)
            {
                throw new ArgumentNullException("Dll is not a device integration");
            }
            device = loadedDevice;
        }

        /// <summary>
        /// Each "as" cast yields null when the integration does not implement that interface. Those
        /// nulls are what the public methods test before throwing NotImplementedException.
        /// </summary>
        private void SetupInterfaceImplementations()
        {
            deviceConnectDisconnect = device as IDeviceConnectDisconnect;
            deviceConnectTimeout = device as IDeviceConnectTimeout;
            deviceRequiresPref = device as IDeviceRequiresPref;
            deviceStatus = device as IDeviceStatus;
            deviceConfigGet = device as IDeviceConfigurationGet;

            camera = device as ICamera;
            cameraSaveScreenshot = device as ICameraSaveScreenshot;
            cameraNewImage = device as ICameraNewImageEvent;
            cameraDataEvent = device as ICameraDataEvent;
            cameraDataInfo = device as ICameraDataInfo;
            cameraIsRecorder = device as ICameraIsRecorder;
            cameraQuality = device as ICameraQuality;
            cameraFrameRate = device as ICameraFrameRate;
            cameraMultiple = device as ICameraMultiple;
            cameraMultipleExtraValue = device as ICameraMultipleExtraValue;
            cameraMultipleNumbers = device as ICameraMultipleNumbers;
            cameraMultipleNumbersExtraValue = device as ICameraMultipleNumbersExtraValue;
            cameraBackInTime = device as ICameraBackInTime;

            audioTransmit = device as IAudioTransmit;
            audioTransmitData = device as IAudioTransmitData;
            audioReceive = device as IAudioReceive;
            audioReceiveData = device as IAudioReceiveDataEvent;
            audioMultipleNumbers = device as IAudioMultipleNumbers;
            audioMultipleNumbersExtraValue = device as IAudioMultipleNumbersExtraValue;

            telemetrySpeed = device as ITelemetrySpeed;
            telemetryConnectDisconnect = device as ITelemetryConnectDisconnect;
            telemetryMoveContinuous = device as ITelemetryMoveContinuous;
            telemetryMove = device as ITelemetryMove;
            telemetryZoom = device as ITelemetryZoom;
            telemetryZoomContinuous = device as ITelemetryZoomContinuous;
            telemetryPresetSave = device as ITelemetryPresetSave;
            telemetryPresetGoto = device as ITelemetryPresetGoTo;
            telemeryMultipleNumbers = device as ITelemetryMultipleNumbers;

            outputMultipleNumbers = device as IOutputMultipleNumbers;
            outputMultipleNumbersExtraValue = device as IOutputMultipleNumbersExtraValue;
            outputExtraId = device as IOutputExtraID;
            outputState = device as IOutputState;
            outputType = device as IOutputType;
            outputPulse = device as IOutputPulse;
            outputOnOff = device as IOutputOnOff;

            deviceURLTemplate = device as IDeviceURLTemplate;
            notifyMessage = device as INotifyMessage;
        }

        private void SetupUserInterface()
        {
            SuspendLayout();

            // The process id is appended to the window title so that several worker windows can be
            // told apart.
            Text = Text + "-PID=" + Process.GetCurrentProcess().Id;

            var control = device as System.Windows.Forms.UserControl;
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                // CreateControl forces the control to be created even though it may stay hidden.
                // Only integrations that implement ICameraSaveMustBeVisible are shown, and they
                // make the worker window normal and visible in the taskbar.
                control.CreateControl();
                //Hide the control if it doesn't need to be visible
                control.Visible = control is ICameraSaveMustBeVisible;
                if (control.Visible == true)
                {
                    WorkerTrace.Log("Device integration must be visible - showing the worker.");
                    WindowState = FormWindowState.Normal;
                    Visible = true;
                    ShowInTaskbar = true;
                }
                else
                {
                    WindowState = FormWindowState.Minimized;
                    ShowInTaskbar = false;
                }
                Controls.Add(control);
            }
            else
            {
                WindowState = FormWindowState.Minimized;
                ShowInTaskbar = false;
            }

            ResumeLayout();
        }

        private void SetupEventHandlers()
        {
            if (deviceStatus != null)
            {
                WorkerTrace.Log("Featured Interface: <IDeviceStatus> - device reports connection status");
                deviceStatus.DeviceStatusChanged += deviceStatus_DeviceStatusChanged;
            }

            if (cameraNewImage != null)
            {
                WorkerTrace.Log("Featured Interface: <ICameraNewImage> - device reports when a new frame is available");
                cameraNewImage.CameraNewImage += cameraNewImage_CameraNewImage;
            }

            if (cameraDataEvent != null)
            {
                WorkerTrace.Log("Featured Interface: <ICameraDataEvent> - device supports the passing of raw video data");
                cameraDataEvent.CameraDataReceived += cameraData_CameraDataReceived;
            }

            if (audioReceiveData != null)
            {
                WorkerTrace.Log("Featured Interface: <IAudioDataEvent> - device supports the passing of raw audio data");
                audioReceiveData.AudioDataReceived += audioReceive_AudioDataReceived;
            }
        }

        /// <summary>
        /// Makes the form transparent only when the integration supports screenshot saving and
        /// reports that it supports transparency. The byte value 255 is passed as the transparency
        /// level.
        /// </summary>
        [Obsolete]
        private void SetupCameraSaveScreenshot()
        {
            if (cameraSaveScreenshot != null && cameraSaveScreenshot.CameraSupportsTransparency)
            {
                WorkerTrace.Log("Setting worker form to transparent");
                WindowsUI.AlphaBlendingEnable(Handle);
                WindowsUI.AlphaBlendingSetTransparency(Handle, (byte)255);
            }
        }

        private void SetupDefaults()
        {
            if (cameraIsRecorder != null)
            {
                WorkerTrace.Log("Featured Interface: <ICameraIsRecorder> - informing the device that this is a recording session");
                cameraIsRecorder.CameraIsRecorder = true;
            }

            if (cameraQuality != null)
            {
                WorkerTrace.Log("Featured Interface: <ICameraQuality> - setting the device quality to medium by default");
                cameraQuality.CameraQuality = Quality.Medium;
            }

            // int.TryParse sets the out value to 0 when it fails, so each setting needs an
            // explicit fallback. Example: a missing "VideoLossInterval" key yields null, parsing
            // fails and the interval becomes 15.
            int iTimeout = 15;
            if (!int.TryParse(Settings["VideoLossInterval"], out iTimeout))
            {
                this.videoLossInterval = 15;
            }
            else
            {
                this.videoLossInterval = iTimeout;
            }

            iTimeout = 20;
            // The cleanup timeout defaults to 20 seconds. A parsed value of 0 or less keeps
            // HeartBeatThread from starting UDThread at all.
            if (!int.TryParse(Settings["WorkerCleanupTimeout"], out iTimeout))
            {
                _workerCleanupTimeout = 20;
            }
            else
            {
                _workerCleanupTimeout = iTimeout;
            }

            // The connect timeout is applied only when the integration supports it. It defaults to
            // 10000 when "DeviceConnectTimeout" is missing or not a number.
            if (deviceConnectTimeout != null)
            {
                int iDeviceConnectTimeout = 10000;
                string sDeviceConnectTimeout = Settings["DeviceConnectTimeout"];
                if (!int.TryParse(sDeviceConnectTimeout, out iDeviceConnectTimeout))
                {
                    iDeviceConnectTimeout = 10000;
                }
                deviceConnectTimeout.DeviceConnectTimeout = iDeviceConnectTimeout;
            }
            
            // "MaxFps" defaults to 4. A value of 0 or less is not passed to the integration, but
            // the limiter below is still built with that value.
            int iFramerate = 4;
            string sMaxFPS = Settings["MaxFps"];
            if (!int.TryParse(sMaxFPS, out iFramerate))
            {
                iFramerate = 4;
            }
            if (iFramerate > 0 && cameraFrameRate != null)
            {
                WorkerTrace.Log("Featured Interface: <ICameraFrameRate> - setting the default framerate to " + iFramerate);
                cameraFrameRate.CameraFrameRate = iFramerate;
            }
            // The limiter, decoder and both media streams exist only after this point. Camera and
            // audio methods rely on them, which is why they first check that an integration has
            // been loaded.
            this.frameRateLimiter = new FrameRateLimiter(device, iFramerate);
            VideoTranscoder.Instance.CreateDecoder(device);

            workerToProxyAudioStream = new MediaStreamAudio(proxyClient);

            workerToProxyVideoStream = new MediaStreamVideo(proxyClient);

        }

        #region IDevice Methods (and supporting methods)

        /// <summary>
        /// No optional interface is checked here, because Server is a member of IDevice itself.
        /// </summary>
        public void SetServerDetails(string host, int port, string user, string password, string extraValue)
        {
            CheckIntegrationIsLoaded();
            InvokeOnUIThread(this, () => device.Server = new ServerDetails(host, port, user, password, extraValue));
        }

        public void DeviceConnect()
        {
            CheckIntegrationIsLoaded();
            if (deviceConnectDisconnect == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IDeviceConnectDisconnect [{0}]", Environment.MachineName));
            }

            InvokeOnUIThread(this, () => deviceConnectDisconnect.DeviceConnect());
        }

        public void DeviceDisconnect()
        {
            CheckIntegrationIsLoaded();
            if (deviceConnectDisconnect == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IDeviceConnectDisconnect [{0}]", Environment.MachineName));
            }

            InvokeOnUIThread(this, () => deviceConnectDisconnect.DeviceDisconnect());
        }

        public int GetPrefId()
        {
            CheckIntegrationIsLoaded();
            if (deviceRequiresPref == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IDeviceRequiresPref [{0}]", Environment.MachineName));
            }

            int prefId = -1;
            InvokeOnUIThread(this, () => prefId = deviceRequiresPref.PrefID);
            return prefId;
        }

        public void SetPrefValue(string prefValue)
        {
            CheckIntegrationIsLoaded();
            if (deviceRequiresPref == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IDeviceRequiresPref [{0}]", Environment.MachineName));
            }
            InvokeOnUIThread(this, () => deviceRequiresPref.PrefValue = prefValue);
        }

        public void SetDeviceConnectionTimeout(int timeout)
        {
            CheckIntegrationIsLoaded();
            if (deviceConnectTimeout == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IDeviceConnectTimeout [{0}]", Environment.MachineName));
            }

            InvokeOnUIThread(this, () => deviceConnectTimeout.DeviceConnectTimeout = timeout);
        }

        public int GetDeviceConnectionTimeout()
        {
            CheckIntegrationIsLoaded();
            if (deviceConnectTimeout == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IDeviceConnectTimeout [{0}]", Environment.MachineName));
            }

            int timeout = -1;
            InvokeOnUIThread(this, () => timeout = deviceConnectTimeout.DeviceConnectTimeout);
            return timeout;
        }

        /// <summary>
        /// Serializes the integration's configuration array to XML, using the array's runtime type
        /// for the serializer, and returns the text. The string is written inside the UI-thread
        /// call and read afterwards.
        /// </summary>
        public string DeviceConfigurationGet()
        {
            CheckIntegrationIsLoaded();
            if (deviceConfigGet == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support IDeviceConfigurationGet [{0}]", Environment.MachineName));
            }

            string strConfig = null;
            InvokeOnUIThread(this, () =>
            {
                using (var strWrite = new StringWriter())
                {
                    DeviceConfiguration[] config = deviceConfigGet.DeviceConfigurationGet();
                    XmlSerializer xmlser = new XmlSerializer(config.GetType());
                    xmlser.Serialize(strWrite, config);
                    strConfig = strWrite.ToString();
                }
            });
            return strConfig;
        }

        /// <summary>
        /// Assigns the template directly through the IDeviceURLTemplate cast.
        /// </summary>
        public void SetURLTemplate(string template)
        {
            CheckIntegrationIsLoaded();
            InvokeOnUIThread(this, () => deviceURLTemplate.DeviceURLTemplate = template);
        }

        /// <summary>
        /// Passes the message to the integration's INotifyMessage and returns its result. The false
        /// is only the starting value.
        /// </summary>
        public bool SendMessage(NotificationMessage Message)
        {
            CheckIntegrationIsLoaded();
            bool result = false;
            InvokeOnUIThread(this, () => result = notifyMessage.SendMessage(Message));
            return result;
        }
        #endregion


        #region IDeviceTelemetry (and supporting methods)

        /// <summary>
        /// Unlike SetTelemetrySpeed and GetTelemetrySpeed, this property casts the device again on
        /// each access and throws NotSupportedException rather than NotImplementedException when
        /// speed is unsupported.
        /// </summary>
        public Speed TelemetrySpeed
        {
            get
            {
                CheckIntegrationIsLoaded();
                telemetrySpeed = device as ITelemetrySpeed;

                Speed telemSpeed = Speed.Fast;
                if (telemetrySpeed != null)
                {
                    InvokeOnUIThread(this, () => telemSpeed = telemetrySpeed.TelemetrySpeed);
                    return telemSpeed;
                }
                throw new NotSupportedException(string.Format("Integration does not support telemetry speed change [{0}]", Environment.MachineName));

            }
            set
            {
                CheckIntegrationIsLoaded();
                telemetrySpeed = device as ITelemetrySpeed;
                if (telemetrySpeed != null)
                {
                    InvokeOnUIThread(this, () => telemetrySpeed.TelemetrySpeed = value);
                    return;
                }
                throw new NotSupportedException(string.Format("Integration does not support telemetry speed change. [{0}]", Environment.MachineName));
            }
        }

        public void SetTelemetrySpeed(Speed speed)
        {
            CheckIntegrationIsLoaded();
            if (telemetrySpeed == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support ITelemetrySpeed [{0}]", Environment.MachineName));
            }
            if (telemetrySpeed != null)
            {
                InvokeOnUIThread(this, () => telemetrySpeed.TelemetrySpeed = speed);
            }
        }

        public Speed GetTelemetrySpeed()
        {
            CheckIntegrationIsLoaded();
            if (telemetrySpeed == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support ITelemetrySpeed [{0}]", Environment.MachineName));
            }

            Speed speed = Speed.Fast;
            InvokeOnUIThread(this, () => speed = telemetrySpeed.TelemetrySpeed);
            return speed;
        }

        /// <summary>
        /// Telemetry is connected lazily on the first move, zoom or preset call. The move itself
        /// goes through the TelemetryMovementWrapper singleton, which receives the device and this
        /// form.
        /// </summary>
        public void TelemetryMove(Direction direction)
        {
            CheckIntegrationIsLoaded();
            if (telemetryMove == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support ITelemetryMove [{0}]", Environment.MachineName));
            }

            TelemetryConnect();

            TelemetryMovementWrapper.Instance.Move(device, direction, this);
        }

        /// <summary>
        /// Stopping is a move in Direction.None.
        /// </summary>
        public void TelemetryMoveStop()
        {
            TelemetryMove(Direction.None);
        }

        public void TelemetryZoomWide()
        {
            TelemetryZoom(ZoomAction.Wide);
        }
        public void TelemetryZoomTele()
        {
            TelemetryZoom(ZoomAction.Tele);
        }
        public void TelemetryZoomStop()
        {
            TelemetryZoom(ZoomAction.Stop);
        }

        /// <summary>
        /// The integration's connect call is made only on the first call after a disconnect. The
        /// flag is set to true even when the integration has no connect interface, so later calls
        /// skip this check.
        /// </summary>
        private void TelemetryConnect()
        {
            if (telemetryConnectDisconnect != null && !telemetryConnected)
            {
                InvokeOnUIThread(this, () => telemetryConnectDisconnect.TelemetryConnect());
            }
            telemetryConnected = true;
        }

        private void TelemetryDisconnect()
        {
            if (telemetryConnectDisconnect != null && telemetryConnected)
            {
                InvokeOnUIThread(this, () => telemetryConnectDisconnect.TelemetryDisconnect());
            }
            telemetryConnected = false;
        }

        /// <summary>
        /// Shared by the three public zoom methods. It checks for ITelemetryZoom, connects
        /// telemetry lazily and passes the action to the TelemetryZoomWrapper singleton.
        /// </summary>
        private void TelemetryZoom(ZoomAction action)
        {
            CheckIntegrationIsLoaded();
            if (telemetryZoom == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support ITelemetryZoom [{0}]", Environment.MachineName));
            }

            TelemetryConnect();

            TelemetryZoomWrapper.Instance.Zoom(device, action, this);
        }

        public void PresetSave(int presetNumber)
        {
            CheckIntegrationIsLoaded();
            if (telemetryPresetSave == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support ITelemetryPresetSave [{0}]", Environment.MachineName));
            }

            TelemetryConnect();
            InvokeOnUIThread(this, () => telemetryPresetSave.TelemetryPresetSave(presetNumber));
        }

        public void PresetGoTo(int presetNumber)
        {
            CheckIntegrationIsLoaded();
            if (telemetryPresetGoto == null)
            {
                throw new NotImplementedException(string.Format("Integration does not support ITelemetryPresetGoto [{0}]", Environment.MachineName));
            }

            TelemetryConnect();
            InvokeOnUIThread(this, () => telemetryPresetGoto.TelemetryPresetGoTo(presetNumber));
        }
        #endregion

        #region Worker Setup

        /// <summary>
        /// Each argument of the form "/name:value" becomes a setting. The lazy name group stops at
        /// the first colon, so "/sessionid:a:b" gives the name "sessionid" and the value "a:b".
        /// Arguments that contain no slash followed later by a colon are ignored.
        /// </summary>
        private NameValueCollection ParseArgs(params string[] args)
        {
            var col = new NameValueCollection();

            foreach (var arg in args)
            {
                var m = Regex.Match(arg, @"/(?<name>.*?):(?<value>.*)", RegexOptions.IgnoreCase);
                if (m.Success)
                {
                    col.Add(m.Groups["name"].Value, m.Groups["value"].Value);
                }
            }

            // Retrieve application settings from config
            col.Add(ConfigurationManager.AppSettings);

            // NameValueCollection.Add appends rather than replaces, so a key given both on the
            // command line and in app settings reads back as both values joined by a comma.
            return col;
        }

        #endregion

        #region Constructor
        /// <summary>
        /// The form starts hidden and out of the taskbar. SetupUserInterface shows it later only
        /// for integrations that must be visible.
        /// </summary>
        public frmMain(params string[] args)
        {
            InitializeComponent();
            ShowInTaskbar = false;
            WindowState = FormWindowState.Minimized;
            Visible = false;

            dllLoader = new DLLLoader();

            Settings = ParseArgs(args);

            #region Log Settings

            // Every setting is logged on one line, except that values whose key contains
            // "pass" in any case are masked.
            string debugMessage = "Worker settings: ";
            int cnt = 0;
            foreach (string item in Settings.AllKeys)
            {
                cnt++;
                string value = Settings[item];
                if (item != null && item.IndexOf("pass", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    value = "****";
                }
                debugMessage += item + "=" + value;
                // No separator is added after the last key. With keys a and b, for example, the
                // message ends "a=1, b=2".
                if (cnt < Settings.AllKeys.Length)
                {
                    debugMessage += ", ";
                }
            }
            WorkerTrace.Log(debugMessage);
            #endregion

        }
        #endregion

        #region Form Event handlers
        private void DeviceProxyWorkerForm_Load(object sender, EventArgs e)
        {            
            try
            {
                var sessionId = Settings["sessionid"];
                WorkerTrace.Log("Attempting to open a channel to the proxy for sessionId: " + sessionId);
                // Wrapping this form in the InstanceContext makes it the target of the proxy's
                // callbacks on the duplex channel.
                var instanceContext = new InstanceContext(this);
                proxyClient = new ProxyChannelClient(instanceContext);
                // The worker's own service host uses the same binding as the proxy client. Its
                // address is passed to the proxy through the ClientInspector, together with the
                // session id, on the client's calls.
                workerHost = WorkerChannelHost.Open(this, proxyClient.Endpoint.Binding);
                proxyClient.Endpoint.Behaviors.Add(new ClientBehaviour(new ClientInspector(sessionId) { WorkerAddress = WorkerChannelHost.Address(workerHost) }));
                proxyClient.OpenChannel();
            }
            catch (Exception ex)
            {
                WorkerTrace.Log(ex);
                CloseWorker();
            }
            // The heartbeat thread is started whether or not opening the channel succeeded.
            running = true;
            heartbeatThread = new Thread(this.HeartBeatThread);
            heartbeatThread.Name = "Worker Heartbeat Thread";
            heartbeatThread.IsBackground = true;
            heartbeatThread.Start();
            WorkerTrace.Log("Worker load and initial configuration complete");
        }
        #endregion

        #region Utility Methods



        /// <summary>
        /// Control.Invoke blocks until the action has run on the UI thread, and it runs the action
        /// directly when the caller is already on that thread. An exception from the action is
        /// logged, with any logging failure ignored, and rethrown with "throw;" so that the
        /// original stack trace reaches the caller.
        /// </summary>
        internal static void InvokeOnUIThread(Form form, Action action)
        {
            try
            {
                WorkerTrace.Log("Invoking action: " + action.Method);
                form.Invoke((MethodInvoker)action.Invoke);
            }
            catch (Exception ex)
            {
                try
                {
                    WorkerTrace.Log(ex);
                }
                catch
                {
                }
                throw;
            }
        }




        /// <summary>
        /// Resizes the form to the given size, calling Control.Invoke directly when the caller is
        /// off the UI thread rather than going through InvokeOnUIThread. It does nothing when the
        /// size already matches.
        /// </summary>
        private void IntegrationSizeChanged(Size newResolution)
        {
            WorkerTrace.Log("Setting the form size to: " + newResolution.ToString());
            if (newResolution != Size)
            {
                // Call the system invoke not the other one!
                if (this.InvokeRequired)
                {
                    MethodInvoker del = () =>
                    {
                        Size = newResolution;
                    };
                    this.Invoke(del);
                }
                else
                {
                    Size = newResolution;
                }
            }
        }

        /// <summary>
        /// Guards every public device call. It throws NullReferenceException with an explanatory
        /// message until LoadDllAndType has assigned the device.
        /// </summary>
        private void CheckIntegrationIsLoaded()
        {
            if (device == null)
            {
                throw new NullReferenceException("Device integration has yet to be loaded. Ensure that 'LoadDllAndType' has been called.");
            }
        }

        /// <summary>
        /// Uses Type.GetInterface, which matches the given name against the interfaces the
        /// integration's runtime type implements, case-sensitively. An unknown or unimplemented
        /// name returns false rather than throwing.
        /// </summary>
        public bool ImplementsDeviceFunctionality(string interfaceName)
        {
            CheckIntegrationIsLoaded();

            if (String.IsNullOrEmpty(interfaceName))
            {
                throw new ArgumentException("Interface name cannot be empty. Please specify a valid MidaDex.Devices.xxx interface name.", "interfaceName");
            }

            //Get the interface
            Type typeInterface = device.GetType().GetInterface(interfaceName);
            //If there's no interface with the specified name, return false
            return typeInterface != null;
        }

        #endregion

        #region Worker Closedown Methods
        /// <summary>
        /// Only clears the running flag. HeartBeatThread sees the change within about 100 ms, or
        /// after its current HeartBeat call returns, and then runs Cleanup.
        /// </summary>
        public void CloseWorker()
        {
            running = false;
        }

        /// <summary>
        /// The terminator starts first, so the process dies within 30 s whatever happens next.
        /// Audio, telemetry and camera are stopped before the device disconnects. The proxy
        /// channel, the transcoders and the media streams are closed after that, and the DLL loader
        /// that produced the device is disposed last, after every call into the integration.
        /// </summary>
        private void Cleanup()
        {
            WorkerTrace.Log("Closing down the the worker process");

            #region Create Terminator
            StartTerminator();
            #endregion

            #region Close Audio
            StopAudio();
            #endregion

            #region Close Telemetry
            StopTelemetry();
            #endregion

            #region Close Camera
            StopCamera();
            #endregion

            #region Close Device
            DisconnectDevice();
            #endregion

            #region Close Client
            CloseClient();
            #endregion

            #region Close Transcoder
            CloseTranscoder();
            #endregion

            #region Close Media Streams
            CloseMediaStreams();
            #endregion

            #region Dispose of the dllLoader since it is managed via interop
            DisposeDllLoader();
            #endregion

            WorkerTrace.Log("Closedown complete, attempting to close the main form hosting the device integration");
            Close();
        }

        private void StartTerminator()
        {
            WorkerTrace.Log("Starting terminator thread to forcefully kill this process if it doesn't close within 30 seconds");
            // A background thread sleeps 30 s and then kills the process. Any exception on this
            // thread is swallowed.
            Thread terminatorThread = new Thread(() =>
            {
                try
                {
                    Thread.Sleep(TimeSpan.FromSeconds(30));
                    Process.GetCurrentProcess().Kill();
                    WorkerTrace.Log("Worker process has been forcefully terminated");
                }
                catch
                {
                }
            })
            { IsBackground = true };
            terminatorThread.Start();
        }

        /// <summary>
        /// Close is tried first. If it throws, the channel is aborted instead. proxyClient is
        /// nulled in every case, and the worker's own host is aborted rather than closed.
        /// </summary>
        private void CloseClient()
        {
            WorkerTrace.Log("Closing communication channel to the Proxy");
            if (proxyClient != null)
            {
                try
                {
                    proxyClient.Close();
                }
                catch (Exception ex)
                {
                    WorkerTrace.Log(ex);
                    try
                    {
                        proxyClient.Abort();
                        CloseWorker();
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    proxyClient = null;
                }
            }
            if (workerHost != null)
            {
                workerHost.Abort();
                workerHost = null;
            }
        }

        /// <summary>
        /// Each stream is disposed in its own try block, so a failure on the video stream does not
        /// prevent the audio stream from being disposed.
        /// </summary>
        private void CloseMediaStreams()
        {
            WorkerTrace.Log("Closing media streams");
            if (workerToProxyVideoStream != null)
            {
                try
                {
                    workerToProxyVideoStream.Dispose();
                }
                catch (Exception ex)
                {
                    WorkerTrace.Log(ex);
                }
            }

            if (workerToProxyAudioStream != null)
            {
                try
                {
                    workerToProxyAudioStream.Dispose();
                }
                catch (Exception ex)
                {
                    WorkerTrace.Log(ex);
                }
            }
        }

        /// <summary>
        /// LegacyManualSave, AudioWrapper and VideoTranscoder are each shut down in a separate try
        /// block, so one failure does not prevent the others from closing.
        /// </summary>
        private void CloseTranscoder()
        {
            WorkerTrace.Log("Closing transcoder");
            try
            {
                LegacyManualSave.Instance.Stop();
            }
            catch (Exception ex)
            {
                WorkerTrace.Log(ex);
            }

            try
            {
                AudioWrapper.Instance.Close(device, this);
            }
            catch (Exception ex)
            {
                WorkerTrace.Log(ex);
            }

            try
            {
                VideoTranscoder.Instance.Dispose();
            }
            catch (Exception ex)
            {
                WorkerTrace.Log(ex);
            }
        }

        /// <summary>
        /// Both directions are stopped even if they were never started. Each stop has its own try
        /// block.
        /// </summary>
        private void StopAudio()
        {
            WorkerTrace.Log("Closing/stopping audio");
            try
            {
                AudioWrapper.Instance.StopRx(device, this);
            }
            catch (Exception ex)
            {
                WorkerTrace.Log(ex);
            }

            try
            {
                AudioWrapper.Instance.StopTx(device, this);
            }
            catch (Exception ex)
            {
                WorkerTrace.Log(ex);
            }
        }

        /// <summary>
        /// The movement and zoom wrappers are closed before the integration's telemetry connection
        /// is dropped.
        /// </summary>
        private void StopTelemetry()
        {
            WorkerTrace.Log("Closing/stopping telemetry");
            try
            {
                TelemetryMovementWrapper.Instance.Close(device, this);
            }
            catch (Exception ex)
            {
                WorkerTrace.Log(ex);
            }

            try
            {
                TelemetryZoomWrapper.Instance.Close(device, this);
            }
            catch (Exception ex)
            {
                WorkerTrace.Log(ex);
            }

            try
            {
                if (telemetryConnectDisconnect != null)
                {
                    TelemetryDisconnect();
                }
            }
            catch (Exception ex)
            {
                WorkerTrace.Log(ex);
            }
        }

        /// <summary>
        /// CameraStop also removes the loss monitor and stops LegacyManualSave and FPSLogger. Its
        /// exceptions, including the unsupported case, are logged here.
        /// </summary>
        private void StopCamera()
        {
            WorkerTrace.Log("Stopping camera");
            try
            {
                if (camera != null)
                {
                    CameraStop();
                }
            }
            catch (Exception ex)
            {
                WorkerTrace.Log(ex);
            }
        }

        private void DisconnectDevice()
        {
            // Disconnecting is raised only around this call, so frame handler errors caused by the
            // disconnect are not logged.
            Disconnecting = true;
            WorkerTrace.Log("Disconnecting from the device");
            try
            {
                if (deviceConnectDisconnect != null)
                {
                    DeviceDisconnect();
                }
            }
            catch (Exception ex)
            {
                WorkerTrace.Log(ex);
            }
            Disconnecting = false;
        }

        private void DisposeDllLoader()
        {
            WorkerTrace.Log("Disposing the DLL loader");
            try
            {
                if (dllLoader != null)
                {
                    dllLoader.Dispose();
                }
            }
            catch (Exception ex)
            {
                WorkerTrace.Log(ex);
            }
        }
        #endregion

        #region Worker Heartbeat Thread
        /// <summary>
        /// Called by the proxy. It returns at once, and the only effect of the call is that it
        /// completes.
        /// </summary>
        public void WorkerHeartBeat()
        {
        }

        /// <summary>
        /// Calls proxyClient.HeartBeat about every 2 s. A missing client or any exception from the
        /// call ends the loop, as does CloseWorker. After the loop it arms UDThread and runs
        /// Cleanup on the UI thread.
        /// </summary>
        private void HeartBeatThread()
        {
            while (running)
            {
                if (proxyClient == null)
                {
                    running = false;
                }

                try
                {
                    proxyClient.HeartBeat();
                }
                catch
                {
                    WorkerTrace.Log("Detected a heartbeat failure (to proxy), closing the worker down gracefully");
                    running = false;
                }

                // Sleeps in 20 steps of 100 ms, checking running after each, so a shutdown request
                // cuts the wait short.
                for (int i = 0; i < 20 && running; i++)
                {
                    Thread.Sleep(100);
                }
            }

            // when audio is closed, this can take up to 10 seconds 
            _enableUdt = true;

            Thread _workerClose = null;
            if (_workerCleanupTimeout > 0)
            {
                _workerClose = new Thread(UDThread);
                _workerClose.IsBackground = true;
                _workerClose.Name = "UDTHread";
                _workerClose.Start();
            }

            //Once loop above is broken...run the closedown on the UI thread so no inter-thread calam (sic?).
            try
            {
                // Cleanup runs through InvokeOnUIThread because it touches the integration and
                // finally closes the form.
                InvokeOnUIThread(this, () => Cleanup());
            }
            catch (Exception ex)
            {
                WorkerTrace.Log(ex);
            }

            // Clearing the flag lets UDThread leave its countdown. The join waits at most 2 s for
            // it.
            _enableUdt = false;
            if (_workerClose != null)
            {
                _workerClose.Join(2000);
                _workerClose = null;
            }
        }

        /// <summary>
        /// A countdown of _workerCleanupTimeout × 10 steps of 100 ms; the default of 20 gives 200
        /// steps, about 20 s. If Cleanup has not cleared _enableUdt by then, the process kills
        /// itself. With values under 30 this fires before the 30 s terminator.
        /// </summary>
        public void UDThread()
        {
            var x = _workerCleanupTimeout * 10;
            for (var i = 0; i < x; i++)
            {
                if (_enableUdt == false)
                {
                    break;
                }
                Thread.Sleep(100);
            }

            if (_enableUdt == true)
            {
                try
                {
                    WorkerTrace.Log("Worker attempted to close process: " + Process.GetCurrentProcess().Id + ", but is being blocked by the integration. Forcing worker to close...");
                    Process.GetCurrentProcess().Kill();
                }
                catch (Exception ex)
                {
                    WorkerTrace.Log(ex.Message);
                }
            }
        }
        #endregion

        /// <summary>
        /// Actions that TelemetryZoom passes to TelemetryZoomWrapper: Wide and Tele for the public
        /// zoom methods, and Stop for TelemetryZoomStop.
        /// </summary>
        public enum ZoomAction
        {
            Wide = 0,
            Tele = 1,
            Stop = 2
        }
    }
}
