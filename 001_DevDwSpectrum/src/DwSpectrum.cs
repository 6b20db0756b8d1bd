/*
 * Wraps a native adaptor library and a Spectrum agent as a MidaDex device control that shows live
 * or recorded camera video, plays or forwards audio, and drives PTZ. Each instance creates its own
 * adaptor, registers itself under a GUID in a process-wide table, and gives the adaptor callbacks
 * that look the instance up by that key and copy each frame into a managed array. DeviceConnect
 * must run first: it fills the agent's camera list, which CameraStart uses to open one adaptor
 * client per selected channel. Video then either goes out through CameraDataReceived as YUV in a
 * proxy worker process or is converted to RGB and drawn, and audio takes the same split through an
 * AudioBuffer. Dispose or the finalizer disconnects, destroys the adaptor and removes the table
 * entry.
 */
using System;
using MidaDex.Devices;
using MidaDex.Media;
using MidaDex.Media.Renderer;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Threading;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Collections.Generic;


using System.Timers;


using Spectrum.API;

namespace DevDwSpectrum
{
    /// <summary>
    /// Error codes with explicit values; the two after FailedToConnect continue the count, so
    /// Disconnect is 17 and FailedToLogin is 18.
    /// </summary>
    internal enum AppErrorCode
    {
        eAppError_Nok = -1,
        eAppError_No = 0,
        eAppError_FailedToConnect = 16,
        eAppError_Disconnect,
        eAppError_FailedToLogin,
    }

    public class DwSpectrum : System.Windows.Forms.UserControl, IDeviceConnectDisconnect, IDeviceConnectTimeout
                                , ICameraMultipleNumbers, ICameraMultiple, ICameraBackInTime, ICameraQuality, ICameraNewImageEvent, ICameraSave, ICameraDataInfo, ICameraDataEvent, ICamera, IDeviceConfigurationGet
                                , ITelemetryMoveContinuous, ITelemetryMove, ITelemetryPresetGoTo, ITelemetrySpeed, ITelemetryZoomContinuous, ITelemetryZoom, ITelemetry
                                , IAudioMultipleNumbers, IAudioReceiveDataEvent, IAudioReceive, IAudio, IDevice
    {
        /// <summary>
        /// Native adaptor handle from createAdaptor; it is zeroed once destroyed so that a second
        /// DestroyResources call skips destroyAdaptor.
        /// </summary>
        System.IntPtr m_pAdaptorAgency = System.IntPtr.Zero;
        MidaDex.Media.Renderer.Renderer screenRenderer;
        /// <summary>
        /// GUID key of this instance in m_hHandler, also passed to the adaptor as the handle index
        /// for error replies.
        /// </summary>
        string m_sUuid;
        /// <summary>
        /// Callback signatures the adaptor calls through function pointers; strings arrive as ANSI
        /// and frames as a native pointer plus a byte size.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void ReplyCallback([MarshalAs(UnmanagedType.LPStr)] string handleIndex, [MarshalAs(UnmanagedType.LPStr)] string id, int errorCode, [MarshalAs(UnmanagedType.LPStr)] string errorMessage);
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void ReplyVideoFrame([MarshalAs(UnmanagedType.LPStr)] string handleIndex, [MarshalAs(UnmanagedType.LPStr)] string id, int channel, int size, int width, int height, System.IntPtr videoFrame);
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void ReplyAudioFrame([MarshalAs(UnmanagedType.LPStr)] string handleIndex, [MarshalAs(UnmanagedType.LPStr)] string id, int channel, int size, System.IntPtr audioFrame);

        [DllImport("AdaptorAgency.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr version();
        [DllImport("AdaptorAgency.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern  System.IntPtr createAdaptor(int productType);
        [DllImport("AdaptorAgency.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void destroyAdaptor(System.IntPtr agency);
        [DllImport("AdaptorAgency.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool openClient(System.IntPtr agency, [MarshalAs(UnmanagedType.LPStr)] string uuid, [MarshalAs(UnmanagedType.LPStr)] string host, int port, [MarshalAs(UnmanagedType.LPStr)] string userId, [MarshalAs(UnmanagedType.LPStr)] string passwd, int channel, [MarshalAs(UnmanagedType.LPStr)] string parameter);
        [DllImport("AdaptorAgency.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void closeClient(System.IntPtr agency, [MarshalAs(UnmanagedType.LPStr)] string uuid);
        [DllImport("AdaptorAgency.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void setAudioEnabled(System.IntPtr agency, [MarshalAs(UnmanagedType.LPStr)] string uuid, bool enabled);
        [DllImport("AdaptorAgency.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void setReplyClientDelegate(System.IntPtr agency, [MarshalAs(UnmanagedType.FunctionPtr)] ReplyCallback callback, [MarshalAs(UnmanagedType.LPStr)] string handleIndex);
        [DllImport("AdaptorAgency.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void setReplyClientVideoDelegate(System.IntPtr agency, [MarshalAs(UnmanagedType.FunctionPtr)] ReplyVideoFrame callback);
        [DllImport("AdaptorAgency.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void setReplyClientAudioDelegate(System.IntPtr agency, [MarshalAs(UnmanagedType.FunctionPtr)] ReplyAudioFrame callback);

        /// <summary>
        /// Holding the lambda in an instance field keeps the delegate reachable for the instance's
        /// lifetime, which the native function pointer needs. The lambda does not use this: it
        /// finds the target instance by handleIndex and drops replies whose key is not registered.
        /// </summary>
        private ReplyCallback m_replyCallback = (string handleIndex, string id, int errorCode, string errorMessage) =>
        {
            DwSpectrum sdk;
            bool ret = m_hHandler.TryGetValue(handleIndex, out sdk);
            if (ret)
            {
                sdk.response(id, errorCode, errorMessage);
            }
        };


        /// <summary>
        /// Shared by every instance in the process. It is created lazily on first use, so it relies
        /// on instances being created on one thread; native threads read it while others register.
        /// </summary>
        public static ConcurrentDictionary<string, DwSpectrum> m_hHandler = null;
        /// <summary>
        /// Connection settings; DeviceConnect, CameraStart and DeviceConfigurationGet all read
        /// host, port and credentials from here.
        /// </summary>
        private ServerDetails server;
        /// <summary>
        /// True only after DeviceConnect sees the agent connected; the camera property setters
        /// restart live video only while it is set, and the PTZ methods throw while it is clear.
        /// </summary>
        bool m_bIsConnected = false;


        System.Timers.Timer connectionTimer;

        public Spectrum.API.SpectrumAgent agent;


        /// <summary>
        /// Copies size bytes out of the native frame so the handler gets its own array, then hands
        /// the frame to the registered instance; frames for unknown keys are dropped.
        /// </summary>
        private ReplyVideoFrame m_replyVideoFrame = (string handleIndex, string id, int channel, int size, int width, int height, System.IntPtr videoFrame) => {
            DwSpectrum sdk;
            bool ret = m_hHandler.TryGetValue(handleIndex, out sdk);
            if (ret)
            {
                byte[] videoRGBResult = new byte[size];
                Marshal.Copy(videoFrame, videoRGBResult, 0, size);
                sdk.responseVideoFrame(id, channel, width, height, videoRGBResult);
            }
        };

        /// <summary>
        /// Same lookup and copy as the video callback, for PCM audio frames.
        /// </summary>
        private ReplyAudioFrame m_replyAudioFrame = (string handleIndex, string id, int channel, int size, System.IntPtr audioFrame) =>
        {
            DwSpectrum sdk;
            bool ret = m_hHandler.TryGetValue(handleIndex, out sdk);
            if (ret)
            {
                byte[] audioFrameResult = new byte[size];
                Marshal.Copy(audioFrame, audioFrameResult, 0, size);
                sdk.responseAudioFrame(id, channel, audioFrameResult);
            }
        };

        public DwSpectrum()
        {
            // The window handle must exist before the renderer is created, because the renderer
            // draws into this.Handle.
            this.CreateControl();
            m_bIsConnected = false;

            this.screenRenderer = new MidaDex.Media.Renderer.Renderer(this.Handle);

            // These assignments run while m_bIsConnected is false, so the CameraNumber and
            // CameraNumbers setters do not start live video here.
            DeviceConnectTimeout = 10000;
            CameraNumber = 1;
            CameraNumbers = null;

            // -1 marks that no audio channel is active; AudioReceiveOff checks it before disabling
            // audio.
            m_nAudioChannel = -1;

            // Proxy mode is chosen by process name: in the worker, video and audio are raised as
            // events instead of being rendered or played locally.
            IsProxied = System.Diagnostics.Process.GetCurrentProcess().ProcessName == "DeviceProxyWorker";

            // Frames are collected in 2048-byte buffers; BufferReady hands full data to
            // audioListenBuffer_BufferReady.
            audioListenBuffer = new AudioBuffer(AudioListenBufferSize);
            audioListenBuffer.BufferReady += new BufferReadyEvent(audioListenBuffer_BufferReady);


            // Runs last, after the fields the callbacks touch have been set up.
            InitializeResources();
        }
        /// <summary>
        /// Finalizer: agent is only set by DeviceConnect, so DeviceDisconnect checks it.
        /// </summary>
        ~DwSpectrum()
        {
            // Runs the same teardown as Dispose(true); the zeroed adaptor handle and the TryRemove
            // make a repeat of it harmless for those two steps.
            DestroyResources();
            Trace.WriteLine("Destroyed DwSpectrum.");
        }
        void InitializeResources()
        {
            // The adaptor returns its version as an ANSI string pointer, read here only for
            // tracing.
            IntPtr ptr = version();
            string getString = Marshal.PtrToStringAnsi(ptr);
            System.Diagnostics.Trace.WriteLine("Spectrum Library for MidaDex. Version " + getString);

            m_pAdaptorAgency = createAdaptor(0);
            // Each instance gets a fresh GUID, so two controls in one process never share a table
            // key.
            m_sUuid = Guid.NewGuid().ToString();

            if (m_hHandler == null)
            {
                m_hHandler = new ConcurrentDictionary<string, DwSpectrum>();
                Trace.WriteLine("Create SDK Manager.");
            }
            // Registration must come before the delegates are set, otherwise an early callback
            // would find no instance and be dropped.
            m_hHandler[m_sUuid] = this;

            // Only the error reply delegate is given this instance's key; video and audio
            // callbacks receive their handle index from the adaptor.
            setReplyClientDelegate(m_pAdaptorAgency, m_replyCallback, m_sUuid);
            setReplyClientVideoDelegate(m_pAdaptorAgency, m_replyVideoFrame);
            setReplyClientAudioDelegate(m_pAdaptorAgency, m_replyAudioFrame);
        }

        void DestroyResources()
        {

            // Disconnect comes first, while the adaptor still exists.
            DeviceDisconnect();
            if (m_pAdaptorAgency != System.IntPtr.Zero)
            {
                destroyAdaptor(m_pAdaptorAgency);
                m_pAdaptorAgency = System.IntPtr.Zero;
            }
            // Removing the entry lets the shared table stop referring to this control; callbacks
            // that arrive afterwards with this key are ignored.
            m_hHandler.TryRemove(m_sUuid, out _);
        }

        /// <summary>
        /// Dispose suppresses the finalizer, and the handler table would keep the control alive, so
        /// the adaptor and the table entry are released here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal runs the teardown here; the finalizer covers the other path.
            if (disposing)
                DestroyResources();
            base.Dispose(disposing);
        }

        public bool IsProxied
        {
            get;
            set;
        }


        public ServerDetails Server
        {
            get
            {
                return server;
            }
            set
            {
                server = value;

              // A zero port is replaced with 7001 when the server is assigned, so later reads
              // never see 0 from this setter.
              if(server.Port ==0)
               {
                  server.Port = 7001;
               }

            }
        }

        /// <summary>
        /// Milliseconds; used both as the DeviceConnect polling limit and as the timer interval.
        /// </summary>
        public int DeviceConnectTimeout
        {
            get;
            set;
        }

        /// <summary>
        /// Builds a new timer on each call and starts it with DeviceConnectTimeout as its interval.
        /// </summary>
        private void startConnectionTimer()
        {
            connectionTimer = new System.Timers.Timer();
            connectionTimer.Elapsed += new ElapsedEventHandler(connectionTimeout);
            connectionTimer.Interval = (double)DeviceConnectTimeout;
            connectionTimer.Start();
        }

        private void stopConnectionTimer()
        {
            if (connectionTimer.Enabled)
            {
                connectionTimer.Stop();
            }
        }

        /// <summary>
        /// Runs on a timer thread when the interval elapses and throws there, not on the thread
        /// that started the timer.
        /// </summary>
        private void connectionTimeout(object source, ElapsedEventArgs e)
        {
            throw new ConnectionException("Timeout.");
        }
        /* IDeviceConnectDisconnect */
        public void DeviceConnect()
        {
            // Cleared first so that a failed or timed-out attempt leaves the control marked as
            // disconnected.
            m_bIsConnected = false;

            // A new agent is created on every connect; it loads the camera list that later channel
            // numbers index into.
            agent = new Spectrum.API.SpectrumAgent();

            agent.Info.Host = server.Host;
            agent.Info.Port = server.Port;
            agent.Info.UserName = server.UserName;
            agent.Info.Password = server.Password;
            agent.proceedSpectrumInfo();

            // Polls every 20 ms until the deadline; with the default 10000 ms that is roughly 500
            // checks.
            DateTime endTime = DateTime.Now.AddMilliseconds((double)DeviceConnectTimeout);
            while (DateTime.Now < endTime)
            {
                /* For waiting for getting a list of cameras. */
                System.Threading.Thread.Sleep(20);
                // Success is checked before errors, so a connected agent wins even if an error
                // string is also set.
                if (agent.IsConnected)
                {
                    m_bIsConnected = true;
                    return;
                }
                else if(agent.ErrorString != "")
                {
                    throw new ConnectionException(agent.ErrorString);
                }
            }

            /*  Timeout. */
            throw new ConnectionException("Timeout.");
        }

        public void DeviceDisconnect()
        {
            // Clearing the flag first stops property setters from restarting video during
            // shutdown; the null check covers a control that never connected.
            m_bIsConnected = false;
            if (agent != null)
                agent.closeSpectrumInfo();
        }
        /* END */
        /* ICameraDataEvent */
        [Obsolete()]
        public byte[] CameraDataGetStartCode()
        {
            // Marked obsolete and returns no start code.
            return null;
        }

        public event EventHandler<DeviceDataEventArgs> CameraDataReceived;

        public DeviceDataFormat CameraDataFormat
        {
            get
            {
                // Matches the format raised in the proxied path of responseVideoFrame.
                return DeviceDataFormat.YUV;
            }
        }
        /* END */

        public event EventHandler<NewImageEventArgs> CameraNewImage;

        private int cameraNumber;
        public int CameraNumber
        {
            get
            {
                return cameraNumber;
            }
            set
            {
                // Changing the camera while connected restarts live video, closing the open
                // clients first through CameraStop.
                cameraNumber = value;
                if (m_bIsConnected)
                {
                    CameraStartLive();
                }
            }
        }

        private int[] cameraNumbers;
        public int[] CameraNumbers
        {
            get
            {
                return cameraNumbers;
            }
            set
            {
                // A null list is stored without a restart; a non-null list restarts live video
                // when connected.
                cameraNumbers = value;
                if ((value != null) && (m_bIsConnected))
                {
                    CameraStartLive();
                }
            }
        }

        /// <summary>
        /// Channels, 1-based, distinct and sorted, chosen by the last CameraStart; null after
        /// CameraStop. AudioReceiveOn requires its audio channel to be in this list.
        /// </summary>
        private int[] m_nOpenChannels;

        /* IDeviceConfigurationGet */
        public DeviceConfiguration[] DeviceConfigurationGet()
        {
            // Needs a connected agent, since it reads the agent's camera list.
            List<DeviceConfiguration> deviceConfigurations = new List<DeviceConfiguration>();
            List<DeviceConfigurationCamera> cameras = new List<DeviceConfigurationCamera>();
            List<DeviceConfigurationAudio> audios = new List<DeviceConfigurationAudio>();
            for (int i = 0; i < agent.Info.CameraList.Count; i++)
            {
                CameraInfo cameraInfo = agent.Info.CameraList[i];
                // IndexOf plus one gives the 1-based channel used by CameraNumber; for the third
                // camera this is 3.
                int index = agent.Info.CameraList.IndexOf(cameraInfo) + 1;
                cameras.Add(new DeviceConfigurationCamera
                {
                    Name = cameraInfo.Name,
                    Input1 = index,
                    ExtraValue = cameraInfo.CameraUUID
                });

                // An audio entry is listed only for cameras with audio enabled, and it shares the
                // camera's channel number and UUID.
                if (cameraInfo.AudioEnabled)
                {
                    audios.Add(new DeviceConfigurationAudio
                    {
                        Name = cameraInfo.Name + " Audio",
                        Input1 = index,
                        ExtraValue = cameraInfo.CameraUUID
                    });
                }
            }
            // A single configuration entry describes the whole server with all its cameras and
            // audio inputs.
            deviceConfigurations.Add(new DeviceConfiguration
            {
                Host = server.Host,
                Port = server.Port,
                Username = server.UserName,
                Password = server.Password,
                Cameras = cameras.ToArray(),
                Audios = audios.ToArray()
            });
            return deviceConfigurations.ToArray();
        }
        /* END */

        /* ICameraQuality */
        private Quality cameraQuality;
        public Quality CameraQuality
        {
            get
            {
                return cameraQuality;
            }
            set
            {
                cameraQuality = value;
                // A quality change takes effect by restarting live video, since GetResolution is
                // read only when channels are opened.
                if (m_bIsConnected)
                {
                    CameraStartLive();
                }
            }
        }
      


        /// <summary>
        /// time is 0 for live video or seconds since the Unix epoch for playback; it is passed
        /// unchanged to agent.Parameter.
        /// </summary>
        private void CameraStart(int time)
        {
            // Connects on demand and then closes any clients from an earlier start before opening
            // new ones.
            if (m_bIsConnected == false) DeviceConnect();
            CameraStop();

            int totalCameras = this.agent.Info.CameraList.Count;
            if (totalCameras==0)
            {
                throw new CameraException("Not found camera.");
            }

            /* Open interfaces and Generate m_nOpenChannels */
            if (time == 0)
            {
                // Live video opens every number in CameraNumbers when it has entries, else only
                // CameraNumber; playback always opens just CameraNumber.
                m_nOpenChannels = ((cameraNumbers == null) || (cameraNumbers.Length == 0)) ? new int[] { cameraNumber } : cameraNumbers;
            }
            else
            {
                m_nOpenChannels = new int[] { cameraNumber };
            }
            // Each channel is opened once, in ascending order.
            m_nOpenChannels = m_nOpenChannels.Distinct().ToArray();
            // After Distinct and Sort, CameraNumbers {3, 1, 3} becomes {1, 3}, so only the
            // smallest channel needs the range check below.
            Array.Sort(m_nOpenChannels);
            // A 0 or a smallest channel above the camera count aborts the start with no client
            // opened.
            if(m_nOpenChannels[0] == 0 || m_nOpenChannels[0] > totalCameras)
            {
                throw new CameraException("Invalid camera channel.");
            }

            foreach (int channel in m_nOpenChannels)
            {
                // Since the list is ascending, the first channel above the count ends the loop;
                // with 2 cameras and channels {1, 3}, channel 1 is opened and 3 stops it.
                if(channel > totalCameras)
                {
                    return;
                }
                /* Index */
                int cameraIndex = channel - 1;
                // The agent records the new interface ID in its CameraInterfaceMap, which
                // CameraStop and the frame callbacks read.
                string interfaceID = agent.Info.addInterface(cameraIndex);

                CameraInfo cameraInfo = agent.Info.CameraList[cameraIndex];


                // The stream parameter combines the 0-based camera index, the quality mode and the
                // live or playback time.
                string parameterString = agent.Parameter(cameraIndex, GetResolution(), time);
                // A failed open is only traced, and the loop goes on to the next channel.
                if(!openClient(m_pAdaptorAgency, interfaceID, server.Host, server.Port, server.UserName, server.Password, cameraIndex, parameterString))
                {
                    Trace.WriteLine("Failed to open live channel:" + channel);
                }


                /* This avoids event delay. */
                System.Threading.Thread.Sleep(20);
            }
        }
        public void CameraStartLive()
        {
            CameraStart(0);
        }
        public void CameraStop()
        {
            m_nOpenChannels = null;
            // A map that is null means no interfaces were added, so there is nothing to close.
            if (this.agent.Info.CameraInterfaceMap == null)
            {
                return;
            }

            // Every interface in the map gets its client closed before the agent drops the
            // interfaces.
            foreach (string interfaceID in this.agent.Info.CameraInterfaceMap.Keys)
            {
                closeClient(m_pAdaptorAgency, interfaceID);
            }
            agent.Info.removeInterface();
        }
        public void CameraStartPlayback(System.DateTime start)
        {
            /* Fix bug by tester, change localtime to gmtime */
            start = start.ToUniversalTime();
            DateTime date1 = new DateTime(1970, 1, 1);
            TimeSpan day = start - date1;
            // Seconds since the epoch truncated to int; one day past the epoch gives 86400. An
            // instant exactly at the epoch gives 0, which CameraStart reads as live.
            int timeSpan = (int)day.TotalSeconds;

            CameraStart(timeSpan);
        }

        /// <summary>
        /// Maps the quality to the adaptor's stream mode: the low qualities give 1, and Medium,
        /// High and any unlisted quality give 0.
        /// </summary>
        private int GetResolution()
        {
            int mode = 0;
            switch (this.cameraQuality)
            {
                case Quality.Low:
                case Quality.Lowest:
                    mode = 1;
                    break;
                case Quality.Medium:
                case Quality.High:
                    mode = 0;
                    break;
            }
            return mode;
        }

        private void Render(byte[] rgb24Data, int channel, int width, int height)
        {
            // Rebuilds the same sorted, distinct channel list that a live start opens, so the
            // renderer receives the full set of channels along with the 1-based channel of this
            // frame.
            int[] current_cameraNumbers = ((cameraNumbers == null) || (cameraNumbers.Length == 0)) ? new int[] { cameraNumber } : cameraNumbers;
            current_cameraNumbers = current_cameraNumbers.Distinct().ToArray();
            Array.Sort(current_cameraNumbers);
            screenRenderer.Draw(rgb24Data, width, height, channel, current_cameraNumbers);
        }
        /* END */

        /* ICameraSave */
        [Obsolete()]
        public void CameraSaveImage(string fileName)
        {
            // Exports whatever the renderer currently holds as a JPEG.
            if (screenRenderer != null)
            {
                screenRenderer.Export(fileName, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }
        /* END */

        /* ITelemetrySpeed */
        public Speed TelemetrySpeed { get; set; }
        /* END */

        /* ITelemetryMove */
        public void TelemetryMove(Direction direction)
        {
            // PTZ needs a connection; an out-of-range camera, by contrast, returns silently below.
            if (m_bIsConnected == false)
            {
                throw new PTZException("Try to connect.");
            }

            /* CameraInfo set from 0 */
            int cameraIndex = cameraNumber - 1;

            if ((cameraIndex < 0) || (cameraIndex >= this.agent.Info.CameraList.Count))
            {
                return;
            }



            // The agent speed is the enum's numeric value plus one, so a Speed of numeric value 0
            // moves at 1.
            float moveSpeed = (float)TelemetrySpeed + 1;
            // Direction is passed as its enum value; a failed move is only traced.
            if (Spectrum.API.PTZ.move(agent.Info, cameraIndex, (int)direction, moveSpeed) == false)
            {
                Trace.WriteLine("Failed to move PTZ.");
            }
        }

        /// <summary>
        /// ITelemetryMoveStop
        /// </summary>
        public void TelemetryMoveStop()
        {
            if (m_bIsConnected == false)
            {
                throw new PTZException("Try to connect.");
            }

            /* CameraInfo set from 0 */
            int cameraIndex = cameraNumber - 1;
            if ((cameraIndex < 0) || (cameraIndex >= agent.Info.CameraList.Count))
            {
                return;
            }
            // Stopping sends Direction.None at speed 0 through the same move call.
            if (Spectrum.API.PTZ.move(agent.Info, cameraIndex, (int)Direction.None, 0.0f) == false)
            {
                Trace.WriteLine("Failed to move PTZ.");
            }
        }

        public void TelemetryZoomStop()
        {
            // Zoom is driven by the same move call, so the pan stop also ends a zoom.
            TelemetryMoveStop();
        }

        public void TelemetryZoomTele()
        {
            TelemetryZoom(true);
        }


        public void TelemetryZoomWide()
        {
            TelemetryZoom(false);
        }

        /* private */
        private void TelemetryZoom(bool zoomIn)
        {
            if (m_bIsConnected == false)
            {
                throw new PTZException("Try to connect.");
            }
            /* CameraInfo set from 0 */
            int cameraIndex = cameraNumber - 1;
            if ((cameraIndex < 0) || (cameraIndex >= agent.Info.CameraList.Count))
            {
                return;
            }
            // Zoom In 9, Zoom Out 10
            int direction = zoomIn ? 9 : 10;

            float moveSpeed = (float)TelemetrySpeed + 1;

            if(!Spectrum.API.PTZ.move(agent.Info, cameraIndex, direction, moveSpeed) )
            {
                Trace.WriteLine("Failed zoom.");
            }
        }

        /// <summary>
        /// ITelemetryPresetGoTo
        /// </summary>
        /// <param name="presetNumber"></param>
        public void TelemetryPresetGoTo(int presetNumber)
        {
            if (m_bIsConnected == false)
            {
                throw new PTZException("Try to connect.");
            }

            /* CameraInfo set from 0 */ 
            int cameraIndex = cameraNumber - 1;

            if ((cameraIndex < 0) || (cameraIndex >= agent.Info.CameraList.Count))
            {
                return;
            }

            float moveSpeed = (float)TelemetrySpeed + 1;
            // Unlike moves, a failed preset is thrown to the caller as an invalid preset number.
            if (Spectrum.API.PTZ.preset(agent.Info, cameraIndex, presetNumber, moveSpeed) == false)
            {
                throw new PTZException("Invalid preset number.");
            }
        }
        /* END */

        /* IAudio */
        protected WaveAudio audioRx;
        private AudioBuffer audioListenBuffer;
        /// <summary>
        /// Gate read by the frame and buffer handlers; frames that arrive while it is false are
        /// dropped.
        /// </summary>
        protected bool bAudioListen;
        /// <summary>
        /// 0-based camera index of the active audio channel, or -1 when none is enabled.
        /// </summary>
        private int m_nAudioChannel;

        public int AudioNumber
        {
            get;
            set;
        }

        public int NumListenAudioBuffers
        {
            get
            {
                return 20;
            }
        }

        public int AudioListenBufferSize
        {
            get
            {
                return 2048;
            }
        }

        public event EventHandler<DeviceDataEventArgs> AudioDataReceived;

        public void AudioReceiveOn()
        {
            try
            {
                // Audio requires an earlier CameraStart, since frames only come from clients
                // opened there.
                if (m_nOpenChannels == null)
                {
                    throw new AudioException("Not found camera.");
                }

                int totalCameras = this.agent.Info.CameraList.Count;
                if (totalCameras == 0)
                {
                    throw new AudioException("Not found camera.");
                }
                // AudioNumber is 1-based; AudioNumber 2 selects camera index 1.
                int cameraIndex = AudioNumber - 1;
                if ((cameraIndex < 0) || (cameraIndex >= totalCameras))
                {
                    throw new AudioException("Invalid audio channel.");
                }
                if (this.agent.Info.CameraList[cameraIndex].AudioEnabled == false)
                {
                    throw new AudioException("Channel " + AudioNumber + " audio isn't enbled.");
                }

                bool bFind = false;
                // The requested channel must be one of the open video channels; for example, with
                // channels {1, 3} open, AudioNumber 2 is rejected.
                foreach (int channel in m_nOpenChannels)
                {
                    if (channel == AudioNumber)
                    {
                        bFind = true;
                        break;
                    }
                }
                if (bFind == false)
                {
                    throw new AudioException("Not found video and audio frame.");
                }

                m_nAudioChannel = cameraIndex;
                // Any earlier playback device is released before a new one is made.
                audioRx?.Dispose();
                audioRx = null;
                // With no wave output devices, audioRx stays null and no local playback is
                // started.
                if (WaveAudio.WaveOutDevices > 0)
                {
                    int bitsPerSecond = 16000;
                    short bitsPerSample = 16;
                    audioRx = new WaveAudio(-1, new WaveFormat(1, 1, bitsPerSecond, bitsPerSample), false);
                }
                // A proxy worker builds the device but does not start it, since its audio goes out
                // through AudioDataReceived.
                if (IsProxied == false && audioRx != null)
                {
                    audioRx.Start(this.NumListenAudioBuffers, this.AudioListenBufferSize);
                }
                string interfaceID = agent.Info.interfaceIdWithChannel(m_nAudioChannel);
                // The adaptor starts delivering audio for this channel's interface only once it is
                // enabled here.
                setAudioEnabled(m_pAdaptorAgency, interfaceID, true);
                Trace.WriteLine("Start audio. CH:" + (m_nAudioChannel + 1));
                // Set last, so buffered frames pass through only after every step has succeeded.
                bAudioListen = true;
            }
            catch (System.Exception e)
            {
                Trace.WriteLine(e.Message);
                try
                {
                    // Any failure rolls back through AudioReceiveOff, whose own errors are only
                    // traced, and then rethrows the original exception.
                    AudioReceiveOff();
                }
                catch (System.Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                }
                throw e;
            }
        }

        public void AudioReceiveOff()
        {
            // Listening is cleared and the device released first, so frames arriving during
            // shutdown are dropped.
            bAudioListen = false;
            audioRx?.Dispose();
            audioRx = null;
            try
            {
                // Nothing to disable when no cameras are open or no audio channel was set.
                if ((m_nOpenChannels == null) || (m_nAudioChannel < 0))
                {
                    Trace.WriteLine("Not found audio channel.");
                    return;
                }

                string interfaceID = agent.Info.interfaceIdWithChannel(m_nAudioChannel);
                setAudioEnabled(m_pAdaptorAgency, interfaceID, false);
                Trace.WriteLine("Stop audio. CH:" + (m_nAudioChannel + 1));

                // Reset only after the adaptor has been told to stop, so a failure there leaves
                // the channel recorded.
                m_nAudioChannel = -1;
                Trace.WriteLine("Finished audio.");
            }
            catch (System.Exception e)
            {
                Trace.WriteLine(e.Message);
            }
        }
        /* END */
        private void ProcessPCMAudioListenBuffer(byte[] pcmAudioData)
        {
            if ((bAudioListen == false) || (audioListenBuffer == null))
            {
                return;
            }
          
            // Frames of any size are appended; the buffer passes data on through BufferReady.
            audioListenBuffer.Write(pcmAudioData, pcmAudioData.Length);
        }
        private void audioListenBuffer_BufferReady(byte[] data)
        {
            if (bAudioListen == false)
            {
                return;
            }
            // Proxied audio is raised as PCM; with no subscriber the event call throws, and the
            // catch traces it.
            if (IsProxied == true)
            {
                try
                {
                    AudioDataReceived(this, new DeviceDataEventArgs(data, DeviceDataFormat.PCM, 0));
                }
                catch (Exception e)
                {
                    Trace.WriteLine("Error receiving proxied audio data:" + e.Message);
                }
            }
            else
            {
                try
                {
                    // Local playback; if no output device was found, audioRx is null and the catch
                    // traces the error.
                    audioRx.Play(data, data.Length);
                }
                catch (Exception e)
                {
                    Trace.WriteLine("Error receiving non-proxied audio data: " + e.Message);
                }
            }
        }
        /******************************/
        private void responseAudioFrame(int channel, byte[] audioFrame)
        {
            ProcessPCMAudioListenBuffer(audioFrame);
        }

        private void response(string id, int errorCode, string errorMessage)
        {
            // Replies for interface IDs the agent no longer maps are ignored.
            if (!this.agent.Info.CameraInterfaceMap.ContainsKey(id))
            {
                return;
            }

            string cameraUUID = agent.Info.CameraList[agent.Info.CameraInterfaceMap[id]].CameraUUID;
            // Adaptor errors are only traced; no state changes and no exception follows.
            Trace.WriteLine("Error from Agent. error: " + errorCode + ", message: " + errorMessage);
        }

        /// <summary>
        /// Static form of the video callback, with the same table lookup and copy.
        /// </summary>
        public static void replyVideoFrame(string handleIndex, string id, int channel, int size, int width, int height, System.IntPtr videoFrame)
        {
            DwSpectrum sdk;
            bool ret = m_hHandler.TryGetValue(handleIndex, out sdk);
            if (ret)
            {
                byte[] videoRGBResult = new byte[size];
                Marshal.Copy(videoFrame, videoRGBResult, 0, size);
                sdk.responseVideoFrame(id, channel, width, height, videoRGBResult);
            }
        }

        private void responseVideoFrame(string id, int channel, int width, int height, byte[] videoFrame)
        {
            // A null map means no channels are open, so late frames are dropped.
            if (this.agent.Info.CameraInterfaceMap == null)
            {
                return;
            }

            // The adaptor's 0-based channel becomes the 1-based number used by CameraNumber and
            // the renderer.
            channel = channel + 1;
            // CameraNewImage is raised before the frame is checked, so it also fires for frames
            // that are later dropped.
            if (CameraNewImage != null)
            {
                CameraNewImage(this, new NewImageEventArgs());
            }

            if (IsProxied)
            {
                /* Instant fix proxy video picture error. */
                try
                {
                    // Expected YUV size is width times height times 1.5; a 640x480 frame needs
                    // 460800 bytes.
                    int frameSize = (int)(width * height * 1.5);
                    // A short frame is traced and dropped.
                    if (videoFrame.Length == 0 || videoFrame.Length < frameSize )
                    {
                        Trace.WriteLine("Invalid YUV frame length.");
                        return;
                    }
                    // The event carries the whole array with offset 0 and the computed length, so
                    // extra bytes past frameSize are left out.
                    CameraDataReceived(this, new DeviceDataEventArgs(videoFrame, DeviceDataFormat.YUV, channel, 0, frameSize, width, height));
                }
                catch (Exception e)
                {
                    Trace.WriteLine("Error proxing video data: " + e.Message);
                }
            }
            else
            {
                try
                {
                    // Locally, the frame is converted from YUV to RGB and drawn; conversion or
                    // drawing errors are traced.
                    byte[] rgbData = YUVToRGBConverter.Instance.ConvertYUV2RGB(videoFrame, width, height);
                    this.Render(rgbData, channel, width, height);
                }
                catch (Exception e)
                {
                    Trace.WriteLine("Error rendering video data: " + e.Message);
                }
            }

        }
        private void responseAudioFrame(string id, int channel, byte[] audioFrame)
        {
            // Audio is dropped when no channels are open or listening is off.
            if ((agent.Info.CameraInterfaceMap == null) || (bAudioListen == false))
            {
                return;
            }
            try
            {
                ProcessPCMAudioListenBuffer(audioFrame);
            }
            catch (System.Exception)
            {
                // A failure while buffering turns audio off instead of being thrown back to the
                // native caller.
                AudioReceiveOff();
            }
        }
        /* END */

    }
}
