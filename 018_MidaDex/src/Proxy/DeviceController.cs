using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.ServiceModel.Channels;
using System.Threading;
using System.ServiceModel.Description;
using MidaDex.MediaServer.Rtmp;
using System.Configuration.Install;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.ServiceProcess;
using DeviceProxyIPC;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.XPath;
using System.Configuration;


using MidaDex.Proxy.Device_Control;
using System.Linq;
using System.Text.RegularExpressions;
using MidaDex.Devices;

namespace MidaDex.Proxy
{
    /// <summary>
    /// Each controller is identified by its worker guid, and Equals compares that guid. A
    /// BASE_CONTROLLER owns the worker process and its load-balancing database row. A
    /// ROUTER_CONTROLLER skips worker cleanup on close and closes RemoteProxyCommunicationChannel
    /// instead.
    /// </summary>
    public class DeviceController
    {
        /// <summary>
        /// Byte size passed to the transmit AudioBuffer in the constructor; data leaves that buffer
        /// through its BufferReady event.
        /// </summary>
        protected const int AUDIO_BUFFER_SIZE = 2048;

        /// <summary>
        /// Created afresh by each AudioTransmitOn and dropped by AudioTransmitOff. Its
        /// OnDataAvailable output is written into _audioBufferTransmit. While it is null, sample
        /// packets given to TransmitAudioToDevice(string, AudioStreamSample) are discarded.
        /// </summary>
        protected AudioTransmitReorganizer _orderedAudioTransmitBuffer = null;

        /// <summary>
        /// Checked at the start of CloseController and set at its end, so once a close has
        /// completed, later calls from the health threads or IsDisposing do nothing.
        /// </summary>
        protected bool _stopped = false;

        #region Data Members

            /// <summary>
            /// Set of worker conditions (Connected, CameraLive, CameraPlayback, AudioTxOn,
            /// AudioRxOn and the camera-settings marks), changed only through WorkerStateHelper.
            /// Most command methods change it while holding WorkerStateLock.
            /// </summary>
            protected WorkerState workerState;
            /// <summary>
            /// Controller lifecycle: Loaded after construction, WorkerRunning once Start succeeds,
            /// and Disposing once any thread decides to close. Every background loop exits when it
            /// sees Disposing.
            /// </summary>
            protected ControllerState controllerState;
            /// <summary>
            /// Fixed in the constructor. It decides whether the constructor resolves interfaces,
            /// whether the worker is put in the database, how CloseController cleans up, and which
            /// prefix Log writes.
            /// </summary>
            protected DeviceControllerType _controllerType;

            //Audio Transmit
            protected FLVAudioEncoder encTx = null;
            /// <summary>
            /// Transmit-side buffer built in the constructor. Its BufferReady event drives
            /// _audioBufferTransmit_BufferReady, which sends each chunk to the worker and, when
            /// encTx exists, encodes it to file.
            /// </summary>
            protected DeviceProxyWorker.AudioBuffer _audioBufferTransmit;
            /// <summary>
            /// Optional file copy of transmitted audio, opened by AudioTransmitOn when a save path
            /// is given. encTx writes FLV audio into it, and AudioTransmitOff or
            /// CleanupTransmitBuffer closes it.
            /// </summary>
            protected FileStream audioTXOutputStream = null;

            //Worker process
            protected string workerGuid;
            /// <summary>
            /// Clients keyed by client guid. Reads hold _clientLock for reading; adds and removes
            /// hold it for writing.
            /// </summary>
            protected Dictionary<string, DeviceControllerClient> clients;
            /// <summary>
            /// Device connection details plus the interface list that
            /// ImplementsIntegrationFunctionality reads without asking the worker.
            /// </summary>
            protected SessionParams sessionParams;
            /// <summary>
            /// Spawned by StartProcess. Used for exit checks while waiting for the callback and by
            /// KillWorker, and set back to null by DisposeProcess.
            /// </summary>
            protected Process workerProc = null;
            /// <summary>
            /// Reset by StartHealthCheckThread and WorkerHeartBeat. HealthThread closes the
            /// controller when this time is older than workerHeartbeatTimeout.
            /// </summary>
            protected DateTime lastWorkerHeartBeat;
            /// <summary>
            /// Pings the worker every 250 ms and marks the controller Disposing on the first failed
            /// ping.
            /// </summary>
            protected Thread workerDeathThread;
            protected Thread healthThread;
            /// <summary>
            /// Runs RouterHealthThread. Start never creates it, so it exists only after
            /// StartRouterHealthCheckThread is called.
            /// </summary>
            protected Thread routerHealthThread;

            //Channel to the worker process
            protected DeviceProxyIPC.IWorkerChannel WorkerCommunicationChannel;

            //Channel to remote proxy.
            public RemoteProxyClient RemoteProxyCommunicationChannel = null;
            /// <summary>
            /// Connections from other proxies, keyed by host name and guarded by _routersLock.
            /// RemoteToLocalHeartbeatThread prunes an entry when its heartbeat fails, and the whole
            /// dictionary is cleared when a load-balanced base controller closes.
            /// </summary>
            public Dictionary<string, LocalProxyConnection> Routers;

            //Audio / Video Streams
            protected RTMPImmixDeviceProxyStreamSource videoStreamSource;
            /// <summary>
            /// ConnectMediaStreams creates the video and audio sources only when the worker reports
            /// ICamera or IAudio. Otherwise they stay null, so WriteVideo or WriteAudio must not be
            /// called for that media type.
            /// </summary>
            protected RTMPImmixDeviceProxyStreamSource audioStreamSource;

        #endregion

        #region Public Properties

            public WorkerState WorkerState
            {
                get { return this.workerState; }
            }

            public ControllerState ControllerState
            {
                get { return this.controllerState; }
            }

            public FLVHeader FLVHeader {get;set;}

            /// <summary>
            /// Human-readable record of close and failure reasons. Code in this class only appends
            /// to it, with CRLF after each message; the Status setter can replace it.
            /// </summary>
            protected string _status = "";

            protected FLVTag _metaDataTag = null;
            /// <summary>
            /// Last script-data tag from the worker. Setting it also copies it to every client
            /// already in the dictionary. Clients added later receive it through
            /// SetClientHeaderTags, and routers through AddProxyConnection or
            /// WriteAudio/WriteVideo.
            /// </summary>
            public FLVTag MetaDataTag
            {
                get { return this._metaDataTag; }
                set 
                {
                    this._metaDataTag = value;
                    foreach (var currentClient in this.clients)
                    {
                        currentClient.Value.MetaDataTag = this._metaDataTag;
                    }
                }
            }

            protected FLVTag _videoSequenceHeaderTag = null;
            /// <summary>
            /// Same fan-out as MetaDataTag, applied to the video sequence header tag.
            /// </summary>
            public FLVTag VideoSequenceHeaderTag
            {
                get { return this._videoSequenceHeaderTag; }
                set 
                {
                    this._videoSequenceHeaderTag = value;
                    foreach (var currentClient in this.clients)
                    {
                        currentClient.Value.VideoSequenceHeaderTag = this._videoSequenceHeaderTag;
                    }
                }
            }

            protected FLVTag _audioSequenceHeaderTag = null;
            /// <summary>
            /// Same fan-out as MetaDataTag, applied to the audio sequence header tag.
            /// </summary>
            public FLVTag AudioSequenceHeaderTag
            {
                get { return this._audioSequenceHeaderTag; }
                set 
                {
                    this._audioSequenceHeaderTag = value;
                    foreach (var currentClient in this.clients)
                    {
                        currentClient.Value.AudioSequenceHeaderTag = this._audioSequenceHeaderTag;
                    }
                }
            }

            /// <summary>
            /// Time since the constructor ran, on the local clock. IsDisposing uses it to close
            /// base controllers that were never started within 60 seconds.
            /// </summary>
            public TimeSpan ActiveFor
            {
                get { return (DateTime.Now - this._startDateTime); }
            }

            //The worker GUID...
            public string WorkerGuid
            {
                get
                {
                    return this.workerGuid;
                }
            }

            //Connected clients...
            public Dictionary<string, DeviceControllerClient> Clients
            {
                get
                {
                    return this.clients;
                }
            }

            //Our worker process...
            public Process WorkerProcess
            {
                get
                {
                    return this.workerProc;
                }
            }

            //Tells us if we are being disposed...
            public bool IsDisposing
            {
                // Reading this property can close the controller. If the state is Disposing, it
                // runs CloseController (errors are only logged) and returns true. A base
                // controller whose state is still exactly Loaded more than 60 s after construction
                // is closed the same way. Start, CreateClient and AddClient read it, so a stale
                // controller is torn down at those calls as well as by the health threads.
                get
                {
                    if (ControllerStateHelper.CheckState(this.controllerState, ControllerState.Disposing))
                    {
                        try
                        {
                            this.CloseController();
                        }
                        catch (Exception ex)
                        {
                            Log(ex);
                        }
                        return true;
                    }
                    if (ControllerType == DeviceControllerType.BASE_CONTROLLER)
                    {
                        if (this.ControllerState == ControllerState.Loaded)
                        {
                            // Example: a controller created at 10:00:00 and never started is read
                            // at 10:01:01; ActiveFor is 61 s, which is over 60, so the controller
                            // closes and the caller gets true.
                            if (this.ActiveFor.TotalSeconds > 60)
                            {
                                Log("Controller was created but not used within the defined period of time.");
                                _status += "Controller was created but not used within the defined period of time (60 seconds).\r\n";

                                try
                                {
                                    this.CloseController();
                                }
                                catch (Exception ex)
                                {
                                    Log(ex);
                                }
                                return true;
                            }
                        }
                    }
                    return false;
                }
                // Assigning true only marks Disposing; the next getter read or a health thread
                // does the cleanup. Assigning false is ignored, so a controller marked Disposing
                // cannot be revived.
                set { if (value == true) this.controllerState = ControllerState.Disposing; }
            }

            //Our session parameters...
            public SessionParams SessionParams
            {
                get { return this.sessionParams; }
                set { this.sessionParams = value; }
            }

            /// <summary>
            /// Command line for DeviceProxyWorker.exe, with each switch wrapped in quotes.
            /// TimeToLive is written as total seconds, so 90 s becomes "/ttl:90". The password
            /// appears unmasked in this string, which is why StartProcess and ToXML replace the
            /// /pass: segment before showing it.
            /// </summary>
            public string Args
            {
                get
                {
                    return string.Format(@"""/sessionid:{0}"" ""/dll:{1}"" ""/dlltype:{2}"" ""/ttl:{3}"" ""/host:{4}"" ""/port:{5}"" ""/user:{6}"" ""/pass:{7}"" ""/extra:{8}""", 
                                            this.workerGuid, 
                                            this.SessionParams.DllFileName, 
                                            this.SessionParams.DllTypeName, 
                                            this.SessionParams.TimeToLive.TotalSeconds, 
                                            this.SessionParams.Host, 
                                            this.SessionParams.Port, 
                                            this.SessionParams.User, 
                                            this.SessionParams.Password, 
                                            this.SessionParams.Extra);
                }
            }

            public ControllerState State
            {
                get { return this.controllerState; }
            }

            public DeviceControllerType ControllerType
            {
                get { return this._controllerType; }
            }

            public int GracePeriod { get; set; }
            
            #region DeviceProxyConfig

                /// <summary>
                /// Camera settings default to "none selected" (-1 or null). Most setters push the
                /// new values to the load-balancing database through UpdateWorkerArguments. The
                /// worker only sees them when SetCameraNumber, SetCameraMultiple, SetCameraQuality,
                /// a camera start or WorkerLoadIntegration sends them.
                /// </summary>
                protected int _cameraInput1 = -1;
                public virtual int CameraInput1
                {
                    get { return this._cameraInput1; }
                    // Because the setter calls UpdateWorkerArguments, an exception from the data
                    // source's UpdateWorker reaches whoever assigns this property.
                    set { this._cameraInput1 = value; UpdateWorkerArguments();  }
                }

                protected int _cameraInput2 = -1;
                public virtual int CameraInput2
                {
                    get { return this._cameraInput2; }
                    // Unlike its neighbours, this setter does not call UpdateWorkerArguments. The
                    // new value reaches the database only when another setter or command next
                    // calls UpdateWorkerArguments.
                    set { this._cameraInput2 = value; }
                }

                protected int[] _cameraNumbers = null;
                /// <summary>
                /// Null means no multi-camera selection. The database receives an empty array in
                /// that case, while the worker receives the null as it is.
                /// </summary>
                public virtual int[] CameraNumbers
                {
                    get { return this._cameraNumbers; }
                    set { this._cameraNumbers = value;  UpdateWorkerArguments(); }
                }

                protected Quality _cameraQuality = Quality.Medium;
                public virtual Quality CameraQuality
                {
                    get { return this._cameraQuality; }
                    set { this._cameraQuality = value;  UpdateWorkerArguments(); }
                }

                protected Size _streamingResolution = new Size(640, 480);
                public virtual Size StreamingResolution
                {
                    get { return this._streamingResolution; }
                    set { this._streamingResolution = value;  UpdateWorkerArguments(); }
                }

                protected DateTime? _cameraPlaybackStartTime = null;
                /// <summary>
                /// Must hold a value before CameraStartPlayback runs, or that method throws
                /// ArgumentException.
                /// </summary>
                public virtual DateTime? CameraPlaybackStartTime
                {
                    get { return this._cameraPlaybackStartTime; }
                    set { this._cameraPlaybackStartTime = value; UpdateWorkerArguments(); }
                }

                protected string _extraValue = "";
                public virtual string ExtraValue
                {
                    get { return this._extraValue; }
                    set
                    {
                        // Null is stored as an empty string, so worker calls and ToXML always
                        // receive a string.
                        if (value == null)
                            this._extraValue = "";
                        else
                            this._extraValue = value;

                        UpdateWorkerArguments();
                    }
                }

                protected string[] _extraValues = null;
                /// <summary>
                /// Null is written to the database as an empty array and passed to the worker
                /// unchanged.
                /// </summary>
                public virtual string[] ExtraValues
                {
                    get { return this._extraValues; }
                    set { this._extraValues = value; UpdateWorkerArguments(); }
                }

                //A manual lock over the transmit audio
                public bool ManualAudioLockAcquired { get; set; }
            #endregion
                            
            public string Status 
            { 
                get { return this._status; }
                set { this._status = value; }
            }

            /// <summary>
            /// Captured once in the constructor as the base for ActiveFor.
            /// </summary>
            protected DateTime _startDateTime;

            /// <summary>
            /// Guards Routers. Recursion is allowed, but a thread holding only the read lock must
            /// not ask for the write lock; ReaderWriterLockSlim throws LockRecursionException for
            /// that upgrade.
            /// </summary>
            public ReaderWriterLockSlim _routersLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
            /// <summary>
            /// Recursion is needed here. HealthThread and RouterHealthThread hold the write lock
            /// and call Stop, which enters it again, and Stop calls RemoveClient, which enters it a
            /// third time. HasCompleteControl reads ClientCount while already holding the read
            /// lock.
            /// </summary>
            protected ReaderWriterLockSlim _clientLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion); 
            
            /// <summary>
            /// Monitor lock that serializes command methods and their calls to Start. Monitor locks
            /// can be re-entered by the thread that holds them, so PerformRelayAction and the
            /// alarm-recording methods can call other locked commands while holding it.
            /// </summary>
            public object WorkerStateLock = new object();
            protected readonly object _REMOTE_PROXY_COMMUNICATION_CHANNEL_LOCK = new object();
            protected readonly object _LOCAL_PROXY_COMMUNICATION_CHANNEL_LOCK = new object();
            private readonly object _ROUTERS_LOCK = new object();

            /// <summary>
            /// Serializes both TransmitAudioToDevice overloads, so writes into the reorganizer and
            /// the transmit buffer do not interleave.
            /// </summary>
            public readonly object _AUDIO_LOCK = new object();
            /// <summary>
            /// Set by WorkerLaunch when the worker calls back, and awaited by
            /// WaitForWorkerCommunication. Nothing here resets it, so after the first callback it
            /// stays signalled.
            /// </summary>
            protected ManualResetEvent workerLaunchEvent = new ManualResetEvent(false);
            /// <summary>
            /// Both timeouts are 30 s. The first limits the wait for the worker's callback; the
            /// second is the longest gap HealthThread allows between worker heartbeats.
            /// </summary>
            protected TimeSpan workerStartTimeout = TimeSpan.FromSeconds(30);
            protected TimeSpan workerHeartbeatTimeout = TimeSpan.FromSeconds(30);

            /// <summary>
            /// True only after AddWorker succeeds. CreateClient registers new clients in the
            /// database only while this is true.
            /// </summary>
            protected bool _workerInDatabase = false;

            protected bool _routing = false;

            /// <summary>
            /// Loop condition of RemoteToLocalHeartbeatThread and part of HealthThread's grace
            /// check. Start sets it when load balancing is on, and CloseController clears it.
            /// </summary>
            protected bool _remoting = false;

            /// <summary>
            /// Read only by RouterHealthThread; while it is true, that thread skips its grace
            /// period.
            /// </summary>
            protected bool _connecting = false;

            /// <summary>
            /// Created at most once, by the first Start with load balancing on.
            /// </summary>
            protected Thread _remoteToLocalHeartbeatThread = null;

            protected string _fileNameFlag = "";
            public string FileNameFlag
            {
                get { return _fileNameFlag; }
                set { _fileNameFlag = value; }
            }

            /// <summary>
            /// Set only by ForwardCloseController. It makes CleanupWorker skip raising input-lost
            /// on clients.
            /// </summary>
            private bool _forwardClose = false;

            /// <summary>
            /// The null check in CleanupWorker means repeated cleanup never starts a second kill
            /// thread.
            /// </summary>
            private Thread _killWorkerThread;

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds an idle controller in the Loaded state with a new worker guid; nothing is
        /// launched until Start. For base controllers the constructor asks SessionParams to resolve
        /// the integration's interfaces and ignores any failure, so
        /// ImplementsIntegrationFunctionality answers from whatever list was resolved.
        /// </summary>
        public DeviceController(SessionParams sessionParams, DeviceControllerType type = DeviceControllerType.BASE_CONTROLLER)
        {
            Log("Creating a new base controller: " + this.workerGuid);
            this.healthThread = null;
            //Create our storage...
            this.clients = new Dictionary<string, DeviceControllerClient>();
            this.Routers = new Dictionary<string,LocalProxyConnection>();

            //Create our guid...
            this.workerGuid = Guid.NewGuid().ToString();

            //Store our session params...
            this.SessionParams = sessionParams;

            if (type == DeviceControllerType.BASE_CONTROLLER)
            {
                try
                {
                    this.SessionParams.GetInterfaces();
                }
                catch (Exception)
                {
                }
            }

            this._controllerType = type;

            //Mark ourselves loaded...
            this.controllerState = ControllerState.Loaded;
            // The worker starts with no flags. The property assignments below go through the
            // setters, so each one also runs UpdateWorkerArguments when load balancing is enabled.
            this.workerState = WorkerState.Idle;

            //Set our default settings
            CameraInput1 = -1;
            CameraNumbers = null;
            CameraQuality = Quality.Medium;
            StreamingResolution = new Size(640, 480);
            ExtraValue = "";
            ExtraValues = null;

            // Set up some firstly required streams
            this._audioBufferTransmit = new DeviceProxyWorker.AudioBuffer(AUDIO_BUFFER_SIZE);
            // Wires the transmit buffer before any client can send audio. CleanupTransmitBuffer
            // later removes this handler using an equal delegate.
            this._audioBufferTransmit.BufferReady += new DeviceProxyWorker.BufferReadyEvent(_audioBufferTransmit_BufferReady);

            // Runs after the defaults are set, so the inserted row carries them. It acts only for
            // load-balanced base controllers and does not let exceptions escape.
            this.AddWorkerToDatabase();

            _remoting = false;

            this.GracePeriod = DeviceProxy.GracePeriod;

            this._startDateTime = DateTime.Now;
            this._stopped = false;
        }

        /// <summary>
        /// Inserts this worker and its current device settings into the load-balancing data source,
        /// then registers every client already in the dictionary. Live is written as false only
        /// while the CameraPlayback flag is set. Any failure is swallowed and leaves
        /// _workerInDatabase false, including GetSizeID failing for an unconfigured resolution.
        /// UpdateWorkerArguments, by contrast, falls back to a fixed resolution id in that case.
        /// </summary>
        public void AddWorkerToDatabase()
        {
            try
            {
                if (DeviceProxy.ProxyLoadBalancingEnabled && _controllerType == DeviceControllerType.BASE_CONTROLLER)
                {
                    //Construct the ProxyWorkerArguments to put into the database...
                    ProxyWorkerArguments pwa = new ProxyWorkerArguments();

                    pwa.Input1 = this.CameraInput1;
                    pwa.Input2 = this.CameraInput2;
                    pwa.Quality = (int)this.CameraQuality;
                    pwa.Host = this.SessionParams.Host;
                    pwa.Port = this.SessionParams.Port;
                    pwa.Username = this.SessionParams.User;
                    pwa.Password = this.SessionParams.Password;

                    pwa.DeviceExtraValue = this.ExtraValue;
                    pwa.ExtraValue = this.SessionParams.Extra;

                    if (MidaDex.Proxy.Device_Control.WorkerStateHelper.CheckState(this.workerState, WorkerState.CameraPlayback))
                        pwa.Live = false;
                    else
                        pwa.Live = true;

                    pwa.DeviceType = this.SessionParams.DllTypeName;

                    //This may fail in case the resolution size is not configured...
                    pwa.StreamingResolution = InterProxyServiceHost.Instance.GetSizeID(this._streamingResolution);

                    if (CameraNumbers != null)
                        pwa.CameraNumbers = CameraNumbers;
                    else
                        pwa.CameraNumbers = new int[0];

                    pwa.DeviceExtraValue = this.ExtraValue;

                    if (ExtraValues != null)
                        pwa.DeviceExtraValues = ExtraValues;
                    else
                        pwa.DeviceExtraValues = new string[0];

                    // When AddWorker returns false, _workerInDatabase stays false, so later
                    // clients from CreateClient are not registered for this worker.
                    if (InterProxyServiceHost.Instance.ProxyDataSource.AddWorker(InterProxyServiceHost.Instance.ServerID, this.workerGuid, pwa))
                    {
                        _workerInDatabase = true;
                        Log("Base controller/worker added to database!");

                        foreach (var kvp in this.clients)
                        {
                            InterProxyServiceHost.Instance.ProxyDataSource.AddClient(kvp.Key, this.workerGuid);
                        }
                    }
                }
            }
            catch (Exception)
            {
                //Handle it here, we don't want the caller to fail!!
            }
        }

        /// <summary>
        /// Loops while _remoting is true. Each pass takes the router write lock, heartbeats every
        /// local proxy, and collects hosts that return false or throw. Those hosts are removed only
        /// after the loop, because a Dictionary cannot change while it is being enumerated. The
        /// thread then sleeps about 5 s (50 × 100 ms) and returns at once when the state becomes
        /// Disposing, which keeps CleanupBaseController's 2-second Join short while the thread is
        /// sleeping.
        /// </summary>
        public void RemoteToLocalHeartbeatThread()
        {
            while (_remoting)
            {
                try
                {
                    try
                    {
                        // The write lock is held for the whole heartbeat round because entries may
                        // be removed. WriteAudio, WriteVideo and the other router readers wait
                        // during that time.
                        _routersLock.EnterWriteLock();

                        List<string> removeList = new List<string>();
                        foreach (KeyValuePair<string, LocalProxyConnection> kvp in this.Routers)
                        {
                            try
                            {
                                bool result = kvp.Value.LocalProxyCommunicationChannel.RemoteToLocalHeartbeat();

                                if (result == false)
                                {
                                    Log("Failed to heartbeat local proxy at: " + kvp.Value.Host);
                                    removeList.Add(kvp.Key);
                                }
                            }
                            catch (Exception ex)
                            {
                                Log("Failed to heartbeat local proxy at: " + kvp.Value.Host + ". " + ex.Message);
                                removeList.Add(kvp.Key);
                            }
                        }

                        if (removeList.Count > 0)
                        {
                            try
                            {
                                foreach (string key in removeList)
                                {
                                    Log("Removing channel from worker for local proxy: " + key);
                                    this.Routers.Remove(key);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    finally
                    {
                        _routersLock.ExitWriteLock();
                    }

                    for (int i = 0; i < 50; i++)
                    {
                        if (this.controllerState == ControllerState.Disposing) { return; }
                        Thread.Sleep(100);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Registers a router connection from another proxy, keyed by host, or refreshes an
        /// existing one. It gives the connection this session's device settings and current worker
        /// flags, and, when media is wanted, the header tags cached so far. Everything runs under
        /// the router write lock, so media writes to routers wait until the connection is fully set
        /// up.
        /// </summary>
        public string AddProxyConnection(ILocalProxyChannel localProxyCommunicationChannel, string host, bool sendMediaData)
        {
            try
            {
                _routersLock.EnterWriteLock();

                Log("Received connection request from local proxy at: " + host + " | SendMediaData: " + sendMediaData.ToString());

                //We need to determine whether this host has already been added.
                //If it has, we want to use that connection and reset it.
                LocalProxyConnection lp = null;

                // A known host keeps its object, which is Reset and reused. Media sending only
                // ever switches on here: an existing true stays true even if the new request asks
                // for false. Example: existing true with request false gives true; existing false
                // with request true gives true.
                if (this.Routers.ContainsKey(host))
                {
                    lp = this.Routers[host];

                    //If its sending media data, while the new connection isn't
                    //I don't want to force the new connection to
                    //send video/audio when it actually maybe doesn't want to.
                    //But at the same time, I don't want the connection to start sending it if it wasn't already.
                    //So we will instead override the new connection
                    if (lp.SendMediaData == true)
                    {
                        sendMediaData = true;
                    }

                    lp.Reset();
                    Log("Reset existing connection object in the list");
                }
                else
                {
                    lp = new LocalProxyConnection();
                    lp.Host = host;
                    this.Routers.Add(host, lp);
                    Log("Added connection object to the list");
                }


                lp.SendMediaData = sendMediaData;

                lp.LocalProxyCommunicationChannel = localProxyCommunicationChannel;
                // Passes the DLL, server, credentials, interface list, camera selection, quality
                // and current workerState, so the remote side can describe the same device state.
                lp.LocalProxyCommunicationChannel.SetSessionParams(this.sessionParams.DllFileName,
                                                                    this.sessionParams.DllTypeName,
                                                                    this.sessionParams.Host,
                                                                    this.sessionParams.Port,
                                                                    this.sessionParams.User,
                                                                    this.sessionParams.Password,
                                                                    this.sessionParams.Extra,
                                                                    this.sessionParams.StringInterfaceImplementationList.ToArray(),
                                                                    this.CameraInput1,
                                                                    this.CameraNumbers,
                                                                    this.StreamingResolution,
                                                                    this.CameraQuality,
                                                                    this.workerState);


                // Only headers already received are sent here. WriteAudio and WriteVideo send a
                // header again whenever the connection's matching ...Sent flag is false.
                if (sendMediaData)
                {
                    if (this.MetaDataTag != null)
                    {
                        Log("Sending metadata...");
                        lp.SendHeaderTag(this.MetaDataTag.ToArray(), ProxyDataType.OBJECT);
                    }
    
                    if (this.VideoSequenceHeaderTag != null)
                    {
                        Log("Sending video header...");
                        lp.SendHeaderTag(this.VideoSequenceHeaderTag.ToArray(), ProxyDataType.VIDEO);
                    }

                    if (this.AudioSequenceHeaderTag != null)
                    {
                        Log("Sending audio header...");
                        lp.SendHeaderTag(this.AudioSequenceHeaderTag.ToArray(), ProxyDataType.AUDIO);
                    }
                }
            }
            finally
            {
                _routersLock.ExitWriteLock();
            }

            //Return our GUID back to the caller so they can
            //add us as a client to them (since we need to be a client to this controller and the live stream won't come of the controller)
            return this.workerGuid;
        }

        /// <summary>
        /// Launches and wires up the worker on the first call; later calls return at once because
        /// WorkerRunning is set. Commands call it while holding WorkerStateLock, so two commands
        /// cannot start it at the same time. The step order matters: the health thread starts
        /// before the process so its heartbeat clock covers startup, the worker must call back
        /// before its channel is used, and the integration is loaded and prefs are set before media
        /// streams connect. Any failure marks the controller Disposing and rethrows, so the next
        /// call throws ObjectDisposedException through IsDisposing.
        /// </summary>
        public virtual void Start()
        {
            if (this.IsDisposing)
                throw new ObjectDisposedException("DeviceController", "The current device controller is being disposed");

            //Bail out if we are already running...
            if (ControllerStateHelper.CheckState(this.controllerState, ControllerState.WorkerRunning))
                return;

            try
            {
                if (DeviceProxy.ProxyLoadBalancingEnabled)
                {
                    // With load balancing on, router heartbeats are turned on, and the heartbeat
                    // thread is created only once per controller.
                    _remoting = true;
                    if (_remoteToLocalHeartbeatThread == null)
                    {
                        _remoteToLocalHeartbeatThread = new Thread(this.RemoteToLocalHeartbeatThread, DeviceProxy.MAX_THREAD_HEAP_SIZE);
                        _remoteToLocalHeartbeatThread.IsBackground = true;
                        _remoteToLocalHeartbeatThread.Name = "Remote To Local Controller Heartbeat Thread";
                        _remoteToLocalHeartbeatThread.Start();
                    }
                }
  
                //Setup our health monitoring thread...
                //This will abort our process if our heartbeats fail...
                this.StartHealthCheckThread();

                //Launch our worker...
                this.StartProcess();

                //Give the worker process the allotted time to talk to us...
                //Throws if we fail to talk...
                this.WaitForWorkerCommunication();

                //Start our worker death hax0rs...
                this.StartWorkerDeathThread();

                //Get info about our worker and do mapping...
                this.WorkerLoadIntegration();

                //Set prefs...
                this.WorkerHandlePrefs();

                //Get our media streams into our controller and ready to be served to the rest of the populace!
                this.ConnectMediaStreams();

                //Ok... we are running! :)
                ControllerStateHelper.SetState(ref this.controllerState, ControllerState.WorkerRunning);
                Log("Device controller started");
            }
            catch(Exception ex)
            {
                Log("Device controller failed to start. " + ex);
                _status += "Device controller failed to start. " + ex + "\r\n";
                //Start failed, mark us disposed...
                ControllerStateHelper.SetState(ref this.controllerState, ControllerState.Disposing);
                throw;
            }
        }

        /// <summary>
        /// Removes a client and disposes it. The write lock taken here is entered again inside
        /// RemoveClient, which the recursive lock allows. An unknown guid makes RemoveClient's
        /// dictionary lookup throw KeyNotFoundException, which propagates to the caller.
        /// </summary>
        public void Stop(string clientGuid)
        {
            _clientLock.EnterWriteLock();

            try
            {
                Log("DeviceController-Stop", clientGuid);
                //Just remove the client that talks to the worker...
                DeviceControllerClient client = null;
                this.RemoveClient(clientGuid, out client);

                //Tell the client to dispose...
                if (client != null)
                {
                    client.Dispose();
                    client = null;
                }
            }
            finally
            {
                _clientLock.ExitWriteLock();
            }
        }

        //Called by the sevice for us...
        public virtual void WorkerLaunch(DeviceProxyIPC.IWorkerChannel workerCommunicationChannel)
        {
            // The channel is stored before the event is set, so WaitForWorkerCommunication resumes
            // with the channel already assigned.
            this.WorkerCommunicationChannel = workerCommunicationChannel;
            if (this.workerLaunchEvent != null)
                this.workerLaunchEvent.Set();
        }

        /// <summary>
        /// Loads the integration assembly only to test, ignoring case, whether its type implements
        /// an interface named IDeviceCannotRunAsSystem; an unknown type name throws
        /// TypeLoadException. If the interface is present, the Impersonate app setting must hold a
        /// user and password. The setting is decrypted, or used as it is when decryption throws,
        /// and then split at the first ';', ',', '|' or '-' into at most two parts. Example:
        /// "svc;p-1" gives user "svc" and password "p-1", but "my-svc;pw" splits at the hyphen into
        /// "my" and "svc;pw". The credentials are stored on sessionParams and true is returned.
        /// </summary>
        private bool UseImpersonation(ref SessionParams sessionParams)
        {
            // Check whether the device dll is of type IDeviceCannotRunAsSystem
            // If it is, then check whether the global "Impersonate" setting is
            // available.

            bool needsImpersonation = false;
            using (DeviceProxyWorker.DLLLoader dllLoader = new DeviceProxyWorker.DLLLoader())
            {
                Assembly assembly = dllLoader.LoadAssembly(sessionParams.DllFileName);

                Type integrationType = assembly.GetType(sessionParams.DllTypeName, true, true);

                if (integrationType.GetInterface(
                    "IDeviceCannotRunAsSystem",
                    true) != null)
                {
                    needsImpersonation = true;
                }
            }

            if (needsImpersonation)
            {
                string userDetails = ConfigurationManager.AppSettings["Impersonate"];

                if (string.IsNullOrEmpty(userDetails))
                {
                    throw new ConfigurationErrorsException("The device requires impersonation but there no valid impersonation details in the service configuration file.");
                }

                string decryptedUserDetails = string.Empty;

                try
                {
                    decryptedUserDetails = Cryptography.Crypto.Decrypt(userDetails, "IMPERSONATION_KEY_PLACEHOLDER");
                
                }
                catch
                {
                    decryptedUserDetails = userDetails;
                }
                
                //Split the username and password 
                string[] userDetailsArr = decryptedUserDetails.Split(new char[] { ';', ',', '|', '-' }, 2);

                if (userDetailsArr.Length < 2)
                {
                    throw new ConfigurationErrorsException("The device requires impersonation but there no valid impersonation details in the service configuration file.");
                }

                string username = userDetailsArr[0];
                string password = userDetailsArr[1];

                sessionParams.ImpersonationUser = username;
                sessionParams.ImpersonationPassword = password;

                return true;
            }

            return false;
        }

        //Start (Spawn) our worker process...
        public virtual void StartProcess()
        {
            //Get path to our worker...
            string dir = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "DeviceProxyWorker.exe");
            // The log replaces the exact quoted password segment, so "/pass:abc" followed by a
            // quote is logged as "/pass:****".
            this.Log("Starting new worker process with args: " + this.Args.Replace("/pass:" + this.SessionParams.Password + "\"", "/pass:****\""));

            // The impersonated launch goes through ProcessStarter with the user's token, and only
            // when no process object exists yet. The plain branch below always starts a new
            // process.
            if (UseImpersonation(ref sessionParams))
            {
                using (MidaDex.Proxy.ProcessTools.UserToken token = new Proxy.ProcessTools.UserToken(SessionParams.ImpersonationUser, null, SessionParams.ImpersonationPassword))
                {
                    if (workerProc == null)
                        workerProc = MidaDex.Proxy.ProcessTools.ProcessStarter.Start(token.Token, dir, this.Args, SessionParams.ImpersonationUser, null, SessionParams.ImpersonationPassword, Path.GetDirectoryName(SessionParams.DllFileName));
                }
            }
            else
            {

            

            // UseShellExecute false starts the exe directly without a shell. Setting the working
            // directory to the integration DLL's folder makes relative paths used inside the
            // worker resolve there.
            ProcessStartInfo psi = new ProcessStartInfo(dir, this.Args);

            //Don't show it as a window...
            psi.UseShellExecute = false;
            
            //Start it...
            psi.WorkingDirectory = Path.GetDirectoryName(this.SessionParams.DllFileName);
            this.workerProc = System.Diagnostics.Process.Start(psi);

            }

            this.Log("Worker process started");
        }

        

        //Wait for our worker process to establish communication...
        //Throws if worker doesn't respond within the allocated timeout...
        public virtual void WaitForWorkerCommunication()
        {
            //Wait for our worker to call back with automatic reset event...
            Log("Waiting for worker process to establish communication");
            // WaitOne returns false once workerStartTimeout (30 s) passes without a callback. A
            // worker that has already exited gets its own message. Otherwise the running worker is
            // killed and its Process object disposed. Either way a WorkerLoadException is thrown,
            // because the finally throws even when Kill fails, and Start then marks the controller
            // Disposing.
            if (!this.workerLaunchEvent.WaitOne(this.workerStartTimeout))
            {
                if (this.workerProc.HasExited == true)
                {
                    Log("Worker process started and then stopped. Examine worker log for further information");
                    throw new WorkerLoadException("Worker process started and then stopped", 0);
                }

                try
                {
                    //Kill our worker process cause it is being dumb...
                    this.workerProc.Kill();
                    this.DisposeProcess();
                }
                catch { }
                finally
                {
                    Log("Worker process did not respond within " + this.workerStartTimeout.TotalSeconds + " seconds");
                    throw new WorkerLoadException("Worker did not respond within the allocated timeout", 0);
                }
            }

            Log("Worker registered!");
        }

        /// <summary>
        /// Pushes the current camera and device settings for this worker guid to the load-balancing
        /// database, and does nothing when load balancing is off. Unlike AddWorkerToDatabase, it
        /// does not send host, credentials or device type, and a failed resolution lookup uses a
        /// fallback id instead of aborting. Exceptions from UpdateWorker itself are not caught.
        /// </summary>
        public void UpdateWorkerArguments()
        {
            if (DeviceProxy.ProxyLoadBalancingEnabled)
            {
                ProxyWorkerArguments pwa = new ProxyWorkerArguments();

                pwa.Input1 = this.CameraInput1;
                pwa.Input2 = this.CameraInput2;
                pwa.Quality = (int)this.CameraQuality;

                // Example: flags holding CameraPlayback give Live = false; flags holding
                // CameraLive or neither give Live = true.
                if (MidaDex.Proxy.Device_Control.WorkerStateHelper.CheckState(this.workerState, WorkerState.CameraPlayback))
                    pwa.Live = false;
                else
                    pwa.Live = true;


                try
                {
                    //This may fail in case the resolution size is not configured...
                    pwa.StreamingResolution = InterProxyServiceHost.Instance.GetSizeID(this._streamingResolution);
                }
                catch (Exception)
                {
                    Log("Failed to get resolution!");
                    pwa.StreamingResolution = 10;  // Set it to the default value
                }

                if (CameraNumbers != null)
                    pwa.CameraNumbers = CameraNumbers;
                else
                    pwa.CameraNumbers = new int[0];

                pwa.DeviceExtraValue = this.ExtraValue;

                if (ExtraValues != null)
                    pwa.DeviceExtraValues = ExtraValues;
                else
                    pwa.DeviceExtraValues = new string[0];

                InterProxyServiceHost.Instance.ProxyDataSource.UpdateWorker(this.workerGuid, pwa);
            }
        }

        //Load up info about the integration...
        //This entails having the worker load the integration and map which interfaces the integration supports...
        //Throws if integration cannot be loaded...
        private void WorkerLoadIntegration()
        {
            //Load our defaults...
            Log("Loading default values on the device integration");
            // The worker must load the DLL and type before any other call. Server details follow,
            // and then each default camera setting is sent only if SessionParams lists the
            // matching interface. These checks read the interface list resolved in the
            // constructor, not the worker.
            this.WorkerCommunicationChannel.LoadDllAndType(this.SessionParams.DllFileName, this.SessionParams.DllTypeName);
            Log(string.Format("Loaded dll={0} and type={1}", this.SessionParams.DllFileName, this.SessionParams.DllTypeName));

            this.WorkerCommunicationChannel.SetServerDetails(this.SessionParams.Host, this.SessionParams.Port, this.SessionParams.User, this.SessionParams.Password, this.SessionParams.Extra);
            Log("Server details set");

            //Set default camera multiple...
            if (this.ImplementsIntegrationFunctionality(null, IntegrationInterfaces.ICameraMultiple))
            {
                this.WorkerCommunicationChannel.SetCameraMultiple(this.CameraNumbers, this.StreamingResolution, this.ExtraValues);
                Log("Camera splits set to default (null)");
            }

            //Set default camera number...
            if (this.ImplementsIntegrationFunctionality(null, IntegrationInterfaces.ICameraMultipleNumbers))
            {
                this.WorkerCommunicationChannel.SetCameraNumber(this.CameraInput1, this.StreamingResolution, this.ExtraValue);
                Log("Camera number set to default");
            }

            //Set default camera quality...
            if (this.ImplementsIntegrationFunctionality(null, IntegrationInterfaces.ICameraQuality))
            {
                this.WorkerCommunicationChannel.SetCameraQuality(this.CameraQuality);
                Log("Camera quality set to default (medium)");
            }

            //Set URL TEMPLATE...
            if (this.ImplementsIntegrationFunctionality(null, IntegrationInterfaces.IDeviceURLTemplate))
            {
                this.WorkerCommunicationChannel.SetURLTemplate(this.SessionParams.URLTemplate);
                Log("URL Template set.");
            }

        }

        /// <summary>
        /// Asks the worker itself, not SessionParams, whether the integration needs a stored
        /// preference. If it does, the pref id is fetched, looked up through DataFactory and sent
        /// back. An empty or missing value throws InvalidOperationException, which makes Start fail
        /// and mark the controller Disposing.
        /// </summary>
        public virtual void WorkerHandlePrefs()
        {
            //Set pref is required...
            if (this.WorkerCommunicationChannel.ImplementsDeviceFunctionality(IntegrationInterfaces.IDeviceRequiresPref))
            {
                //Get the pref number
                int prefId = (int)this.WorkerCommunicationChannel.GetPrefId();
                Log("Device requires Pref #" + prefId);

                //Get the pref...
                string prefValue = DataFactory.GetPrefValue(prefId);

                //If the pref value is empty, bail...
                if (String.IsNullOrEmpty(prefValue))
                {
                    throw new InvalidOperationException("Device requires a preference which could not be read.");
                }

                //Set the pref value
                this.WorkerCommunicationChannel.SetPrefValue(prefValue);

                Log("Pref value set: " + prefValue);
            }
        }

        #region Media Stream Services

            //Called when the device is successfully launched...
            //Used to take all the video/audio streams in the worker process and identify them in our local process
            protected void ConnectMediaStreams()
            {
                //Video stream...
                if (this.WorkerCommunicationChannel.ImplementsDeviceFunctionality(IntegrationInterfaces.ICamera))
                {
                    // Created only when the worker reports ICamera. The source named VIDEO feeds
                    // FLVTagReceived, HeaderTagsReceived and InputStreamLostVideo, and Play starts
                    // it.
                    Log("Video stream set up!");
                    this.videoStreamSource = new RTMPImmixDeviceProxyStreamSource("VIDEO");
                    this.videoStreamSource.FLVTagReceived += new EventHandler<FLVTagEventArgs>(FLVTagReceived);
                    this.videoStreamSource.HeaderTagsReceived += new RTMPImmixDeviceProxyStreamSource.OnHeaderTagsReceived(HeaderTagsReceived);
                    this.videoStreamSource.InputStreamLost += new EventHandler<EventArgs>(this.InputStreamLostVideo);
                    videoStreamSource.Play();
                }

                //Audio stream...
                if (this.WorkerCommunicationChannel.ImplementsDeviceFunctionality(IntegrationInterfaces.IAudio))
                {
                    Log("Audio stream set up!");
                    // The audio source shares the FLVTagReceived and HeaderTagsReceived handlers
                    // with video; those handlers work from the tag or sender rather than from
                    // which source raised the event.
                    this.audioStreamSource = new RTMPImmixDeviceProxyStreamSource("AUDIO");
                    this.audioStreamSource.FLVTagReceived += new EventHandler<FLVTagEventArgs>(FLVTagReceived);
                    this.audioStreamSource.HeaderTagsReceived += new RTMPImmixDeviceProxyStreamSource.OnHeaderTagsReceived(HeaderTagsReceived);
                    this.audioStreamSource.InputStreamLost += new EventHandler<EventArgs>(this.InputStreamLostAudio);
                    audioStreamSource.Play();
                }
            }

            /// <summary>
            /// Tells every router that the input was lost, passing true for video; the audio
            /// handler below passes false. It runs under the router read lock. An exception from
            /// one router stops notification of the rest and propagates out of the handler.
            /// </summary>
            public void InputStreamLostVideo(object sender, EventArgs e)
            {
                Log("Video input stream lost, informing routers...");
                try
                {
                    this._routersLock.EnterReadLock();
                    foreach (var controller in this.Routers)
                    {
                        controller.Value.LocalProxyCommunicationChannel.InputStreamLost(true);
                    }
                }
                finally
                {
                    _routersLock.ExitReadLock();
                }
            }

            public void InputStreamLostAudio(object sender, EventArgs e)
            {
                Log("Audio input stream lost, informing routers...");
                try
                {
                    this._routersLock.EnterReadLock();
                    foreach (var controller in this.Routers)
                    {
                        controller.Value.LocalProxyCommunicationChannel.InputStreamLost(false);
                    }
                }
                finally
                {
                    _routersLock.ExitReadLock();
                }
            }

            /// <summary>
            /// Caches each header tag by type through the property setters, which also push it to
            /// existing clients. A newer tag of the same type replaces the old one, and tag types
            /// other than script data, video and audio are ignored.
            /// </summary>
            public void HeaderTagsReceived(FLVTag tag)
            {
                switch (tag.Type)
                {
                    case FLVTagType.SCRIPTDATAOBJECT:
                        this.MetaDataTag = tag;
                        break;
                    case FLVTagType.VIDEO:
                        this.VideoSequenceHeaderTag = tag;
                        break;
                    case FLVTagType.AUDIO:
                        this.AudioSequenceHeaderTag = tag;
                        break;
                }
            }
                
            //Called when a FLV tag is received from the worker process
            //Locked to prevent client removal while sending data...
            protected void FLVTagReceived(object sender, FLVTagEventArgs e)
            {
                // A sender that is not a stream source is ignored. An exception from any client
                // stops delivery of this tag to the remaining clients and is only logged.
                try
                {
                    this._clientLock.EnterReadLock();

                    try
                    {
                        //Get our source and send the tag...
                        RTMPImmixDeviceProxyStreamSource source = sender as RTMPImmixDeviceProxyStreamSource;
                        if (source != null)
                        {
                            foreach (var client in this.clients.Values)
                            {
                                client.ProcessFLVTag(source, e.Tag);                         
                            }
                        }
                    }                
                    finally
                    {
                        this._clientLock.ExitReadLock();
                    }
                }
                catch (Exception ex)
                {
                    DeviceProxy.LogError("Error processing the FLV tag. " + ex.Message);
                }
            }

        #endregion

        #region Client Methods

            /// <summary>
            /// Creates a client under a fresh guid and returns that guid. The IsDisposing check
            /// runs inside the write lock, so a controller past its 60-second unused limit is
            /// closed and the call throws ObjectDisposedException. The new client receives the
            /// cached header tags at once. It is registered in the database only if this worker got
            /// there.
            /// </summary>
            public string CreateClient()
            {
                string guid = Guid.NewGuid().ToString();

                //Add a new client...
                //Locked in case our client enum or flush are running...
                //in heavy load, leads to weird errors..
                this._clientLock.EnterWriteLock();
                try
                {
                    //Don't add if we are preparing to die...
                    if (this.IsDisposing)
                        throw new ObjectDisposedException("DeviceController", "The current device controller is being disposed");

                    //Doesn't do anything about existing clients, cause that would be immoral...
                    this.clients[guid] = new DeviceControllerClient(guid);

                    //Set the current header tags so our DC Client knows about
                    this.SetClientHeaderTags(this.clients[guid]);

                    if (DeviceProxy.ProxyLoadBalancingEnabled && _workerInDatabase)
                    {
                        InterProxyServiceHost.Instance.ProxyDataSource.AddClient(guid, this.workerGuid);
                    }

                    Log("DeviceController-Created client with GUID '" + guid + "' and added to the device controller");

                    return guid;
                }
                finally
                {
                    this._clientLock.ExitWriteLock();
                }
            }

            /// <summary>
            /// Adds a client created elsewhere under the given guid. If the guid is already
            /// present, the existing client is kept and the one passed in is not stored; either way
            /// the stored client receives the cached header tags. Unlike CreateClient, this does
            /// not register the client in the database.
            /// </summary>
            public virtual void AddClient(string clientGuid, DeviceControllerClient client)
            {
                //Add a new client...
                //Locked in case our client enum or flush are running...
                //in heavy load, leads to weird errors..
                this._clientLock.EnterWriteLock();

                try
                {
                    //Don't add if we are preparing to die...
                    if (this.IsDisposing)
                        throw new ObjectDisposedException("DeviceController", "The current device controller is being disposed");

                    //Doesn't do anything about existing clients, cause that would be immoral...
                    if (!this.clients.ContainsKey(clientGuid))
                    {
                        this.clients[clientGuid] = client;
                    }

                    //Set the current header tags so our DC Client knows about
                    this.SetClientHeaderTags(this.clients[clientGuid]);


                    Log("DeviceController-Added client with GUID '" + clientGuid + "' to the device controller");

                }
                finally
                {
                    this._clientLock.ExitWriteLock();
                }
            }

            /// <summary>
            /// Copies only tags received so far. A null tag is skipped, so it never overwrites a
            /// tag the client already holds. Callers hold the client write lock.
            /// </summary>
            private void SetClientHeaderTags(DeviceControllerClient client)
            {
                Log("Setting client tags!");
                if (this.MetaDataTag != null)
                {
                    client.MetaDataTag = this.MetaDataTag;
                }

                if (this.AudioSequenceHeaderTag != null)
                {
                    client.AudioSequenceHeaderTag = this.AudioSequenceHeaderTag;
                }

                if (this.VideoSequenceHeaderTag != null)
                {
                    client.VideoSequenceHeaderTag = this.VideoSequenceHeaderTag;
                }
            }

            /// <summary>
            /// Removes the client and hands it back without disposing it. An unknown guid throws
            /// KeyNotFoundException from the indexer. If the last client leaves a controller still
            /// exactly Loaded (never started), the controller is marked Disposing; a running
            /// controller instead goes through its health thread's grace period.
            /// </summary>
            public void RemoveClient(string clientGuid, out DeviceControllerClient client)
            {
                Log("DeviceController-Removing client with GUID '" + clientGuid + "' from the device controller");
                //Locked in case our broadcast and flush routines are running...
                this._clientLock.EnterWriteLock();

                try
                {
                    //Fetch the client and remove it from the list...
                    client = this.clients[clientGuid];
                    this.clients.Remove(clientGuid);

                    if (this.ClientCount == 0 && this.controllerState == ControllerState.Loaded)
                    {
                        Log("Controller " + this.workerGuid + " has loaded, not started, and has no clients; closing");
                        _status += "Controller " + this.workerGuid + " has loaded, not started, and has no clients; closing\r\n";
                        ControllerStateHelper.SetState(ref this.controllerState, ControllerState.Disposing);
                    }
                }
                finally
                {
                    this._clientLock.ExitWriteLock();
                }
            }

            //Return a given client...
            public DeviceControllerClient GetClient(string clientGuid)
            {
                this._clientLock.EnterReadLock();

                try
                {
                    // Returns null for an unknown guid instead of throwing.
                    if (this.clients.ContainsKey(clientGuid))
                        return this.clients[clientGuid];

                    return null;
                }
                finally
                {
                    this._clientLock.ExitReadLock();
                }
            }

            /// <summary>
            /// Returns true without checking the dictionary whenever any router is connected or the
            /// guid is empty. Example: no routers with guid "" gives true; no routers with an
            /// unknown guid gives false; one router with an unknown guid gives true.
            /// </summary>
            public bool ContainsClient(string clientGuid)
            {
                this._clientLock.EnterReadLock();

                try
                {
                    if (this.Routers.Count > 0 || clientGuid == "")
                        return true;
                    else
                        return this.clients.ContainsKey(clientGuid);

                   

                }
                finally
                {
                    this._clientLock.ExitReadLock();
                }
            }

            public int ClientCount
            {
                get
                {
                    // Read lock is re-entered when callers already hold _clientLock, which the
                    // recursive lock permits.
                    this._clientLock.EnterReadLock();
                    try
                    {
                        return this.clients.Count;
                    }
                    finally
                    {
                        this._clientLock.ExitReadLock();
                    }
                }
            }

        #endregion

        //Tells if a given client has complete control over us...
        public virtual bool HasCompleteControl(string clientGuid)
        {
            // Decides whether one client may change shared device state; CameraStop uses it. The
            // caller alone with no routers gives true. The caller alone with routers, or no local
            // clients with routers, gives true only if every router reports that client in
            // complete control. No clients and no routers gives true. Anything else, such as two
            // local clients or one client that is not the caller, gives false. The router read
            // lock is taken inside the client read lock.
            this._clientLock.EnterReadLock();

            try
            {
                if (this.ClientCount == 1 && this.clients.ContainsKey(clientGuid) && this.Routers.Count == 0)
                {
                    return true;
                }
                else if (this.ClientCount == 1 && this.clients.ContainsKey(clientGuid) && this.Routers.Count > 0)
                {
                    bool hasCompleteControl = true;

                    try
                    {
                        this._routersLock.EnterReadLock();
                        foreach (KeyValuePair<string, LocalProxyConnection> kvp in this.Routers)
                        {
                            if (kvp.Value.LocalProxyCommunicationChannel.IsClientInCompleteControl(clientGuid) == false)
                                hasCompleteControl = false;
                        }
                    }
                    finally
                    {
                        _routersLock.ExitReadLock();
                    }

                    return hasCompleteControl;

                }
                else if (this.ClientCount == 0 && this.Routers.Count > 0)
                {
                    bool hasCompleteControl = true;

                    try
                    {
                        this._routersLock.EnterReadLock();
                        foreach (KeyValuePair<string, LocalProxyConnection> kvp in this.Routers)
                        {
                            if (kvp.Value.LocalProxyCommunicationChannel.IsClientInCompleteControl(clientGuid) == false)
                                hasCompleteControl = false;
                        }
                    }
                    finally
                    {
                        _routersLock.ExitReadLock();
                    }

                    return hasCompleteControl;

                }
                else if (this.ClientCount == 0 && this.Routers.Count == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                this._clientLock.ExitReadLock();
            }
        }

        //Tells if a new client will have complete control when it arrives...
        public virtual bool WillHaveCompleteControl
        {
            get
            {
                // True only when no client and no router is attached, so the next client would be
                // alone. Routers.Count is read without the router lock.
                return (this.ClientCount == 0 && this.Routers.Count == 0);
            }
        }

        public void StartRouterHealthCheckThread()
        {
            // Starts RouterHealthThread as a background thread. Start never calls this, so the
            // thread runs only when this method is called.
            this.routerHealthThread = new Thread(this.RouterHealthThread, DeviceProxy.MAX_THREAD_HEAP_SIZE);
            this.routerHealthThread.Name = "DeviceControllerRouter Health Thread";
            this.routerHealthThread.IsBackground = true;
            this.routerHealthThread.Start();
        }

        /// <summary>
        /// Router-side version of HealthThread, with no worker heartbeat check. Every 250 ms it
        /// stops expired clients. When none remain and _connecting is false, it waits up to 10 s
        /// (100 × 100 ms) for a client and then marks the controller Disposing. The next loop pass
        /// sees Disposing, leaves the loop and calls CloseController.
        /// </summary>
        public void RouterHealthThread()
        {
            while (true)
            {
                //Figure out if our controller has been closed...
                if (ControllerStateHelper.CheckState(this.controllerState, ControllerState.Disposing))
                    break;

                //Lock so our database can't remove the allotted period for a given client s well...
                this._clientLock.EnterWriteLock();
                try
                {
                    //Check all clients for last heartbeat...
                    var expiredClients = this.Clients.Where(c => c.Value.HeartBeatIntervalExpired || c.Value.VideoFile.DurationReached).ToList();

                    foreach (KeyValuePair<string, DeviceControllerClient> clientPair in expiredClients)
                    {
                        // A stuck recording is closed first. Otherwise a client with a recording
                        // duration not yet reached is kept even if its heartbeat has expired, and
                        // any other expired client is stopped; the two log branches only choose
                        // the message. Example: HasDuration true, DurationReached false, heartbeat
                        // expired means the client is kept; HasDuration false with an expired
                        // heartbeat means Stop.
                        if (clientPair.Value.VideoFile.IsStuck)
                        {
                            Log("Received no data from the client for over 60 seconds, closing...", clientPair.Key);
                            Stop(clientPair.Key);
                        }
                        else
                        {
                            if (clientPair.Value.VideoFile.DurationReached == false
                                &&
                                clientPair.Value.VideoFile.HasDuration
                                )
                            {
                                //Is still recording, don't stop yet...
                                continue;
                            }
                            else if (clientPair.Value.VideoFile.DurationReached &&
                                clientPair.Value.VideoFile.HasDuration
                                )
                            {
                                Log("Video recording complete for client", clientPair.Key);
                            }
                            else if (clientPair.Value.HeartBeatIntervalExpired &&
                                clientPair.Value.VideoFile.HasDuration == false
                                )
                            {
                                Log("Detected a heartbeat fail for client", clientPair.Key);
                            }
                            Stop(clientPair.Key);
                        }
                    }
                }
                finally
                {
                    //Unlock our heartbeat check...
                    this._clientLock.ExitWriteLock();
                }

                //Open the heartbeat interval,
                //meaning this worker hasn't gotten a client in the past X seconds
                if (this.ClientCount == 0)
                {
                    if (!this._connecting)
                    {
                        //We have a client that has not hearbeat in this many seconds, and it is not connecting.
                        Log("No clients connected to this device controller, entering grace period");
                        // The grace wait reads clients.Count without the lock. A client arriving
                        // within 10 s cancels the close, and the outer loop runs again.
                        for (int i = 0; i < 100; i++)
                        {
                            if (this.clients.Count > 0 || ControllerStateHelper.CheckState(this.controllerState, ControllerState.Disposing))
                                break;

                            Thread.Sleep(100);
                        }

                        //Mmmkay... above the for loop has finished, either a client has broken through with a connection or either IsDisposing has become true
                        //If it is a client connect... let the while loop continue and drop through, iteration again, converging again.
                        //Else close controller...

                        if (this.clients.Count > 0)
                        {
                            Log("Detected a client connection, cancelling grace period");
                            continue;
                        }
                        else
                        {

                            //LOCK, since multiple clients can come in at any point in time and cause havoc, we should redo this stuff safely
                            lock (WorkerStateLock)
                            {
                                // Taking WorkerStateLock makes setting Disposing wait for any
                                // command currently inside Start or a worker call.
                                Log("Grace period has elapsed without a client connection, closing device controller/worker");
                                _status += "Grace period has elapsed without a client connection, closing device controller/worker.\r\n";
                                ControllerStateHelper.SetState(ref this.controllerState, ControllerState.Disposing);
                            }
                        }

                    }
                }

                Thread.Sleep(250);
            }

            //When we get here, we are being killed...
            try
            {
                this.CloseController();
            }
            catch { }
        }

        public void StartHealthCheckThread()
        {
            // Resets the heartbeat clock before the thread starts, so the worker gets a full
            // workerHeartbeatTimeout (30 s) from launch to its first heartbeat.
            this.lastWorkerHeartBeat = DateTime.Now;
            this.healthThread = new Thread(this.HealthThread, DeviceProxy.MAX_THREAD_HEAP_SIZE);
            this.healthThread.Name = "DeviceController Health Thread";
            this.healthThread.IsBackground = true;
            this.healthThread.Start();
        }

        /// <summary>
        /// Base-controller watchdog, polling every 250 ms until Disposing. It closes the controller
        /// when the worker's last heartbeat is older than 30 s, and stops expired clients by the
        /// same rules as RouterHealthThread. When no clients remain, it may wait up to 10 s for a
        /// client or router before marking Disposing. Once started, this thread calls
        /// CloseController after leaving the loop, whoever set Disposing, including
        /// WorkerDeathThread or a failed Start.
        /// </summary>
        public void HealthThread()
        {
            while (true)
            {
                //Figure out if our controller has been closed...
                if (ControllerStateHelper.CheckState(this.controllerState, ControllerState.Disposing))
                    break;

                //See if we've gone over our lifetime allotment
                //First check last heartbeat...
                TimeSpan lifetime = (DateTime.Now - this.lastWorkerHeartBeat);
                // Example: last heartbeat at 12:00:00; at 12:00:31 the gap is 31 s, which is over
                // 30 s, so Disposing is set and the loop breaks straight to CloseController.
                if (lifetime > this.workerHeartbeatTimeout)
                {
                    //He's still not responding, kill us...
                    ControllerStateHelper.SetState(ref this.controllerState, ControllerState.Disposing);
                    Log("Worker heartbeat expired (from the worker process to Proxy), closing the device controller");
                    _status += "Worker heartbeat expired (from the worker process to Proxy)\r\n";

                    break;
                }

                //Lock so our database can't remove the allotted period for a given client s well...
                this._clientLock.EnterWriteLock();
                try
                {
                    //Check all clients for last heartbeat...
                    List<KeyValuePair<string, DeviceControllerClient>> expiredClients = this.Clients.Where(c => c.Value.HeartBeatIntervalExpired || c.Value.VideoFile.DurationReached).ToList();

                    foreach (KeyValuePair<string, DeviceControllerClient> clientPair in expiredClients)
                    {
                        if (clientPair.Value.VideoFile.IsStuck)
                        {
                            Log("Received no data from the client for over 60 seconds, closing...", clientPair.Key);
                            Stop(clientPair.Key);
                        }
                        else
                        {
                            if (clientPair.Value.VideoFile.DurationReached == false
                                &&
                                clientPair.Value.VideoFile.HasDuration
                                )
                            {
                                //Is still recording, don't stop yet...
                                continue;
                            }
                            else if (clientPair.Value.VideoFile.DurationReached &&
                                clientPair.Value.VideoFile.HasDuration
                                )
                            {
                                Log("Video recording complete for client", clientPair.Key);
                            }
                            else if (clientPair.Value.HeartBeatIntervalExpired &&
                                clientPair.Value.VideoFile.HasDuration == false
                                )
                            {
                                Log("Detected a heartbeat fail for client", clientPair.Key);
                            }
                            Stop(clientPair.Key);
                        }
                    }
                }
                finally
                {
                    //Unlock our heartbeat check...
                    this._clientLock.ExitWriteLock();
                }

                //Open the heartbeat interval,
                //meaning this worker hasn't gotten a client in the past X seconds
                if (this.ClientCount == 0)
                {
                    // With remoting on, connected routers skip the grace wait entirely. With
                    // remoting off the wait still runs, but the check after it also counts
                    // routers, so routers still keep the controller open.
                    if ((!this._remoting ||
                         this.Routers.Count == 0))
                    {
                        //We have a client that has not hearbeat in this many seconds, and it is not connecting.
                        Log("No clients/routers connected to this device controller, entering grace period");
                        for (int i = 0; i < 100; i++)
                        {
                            if (this.clients.Count > 0 ||
                                (this._remoting && this.Routers.Count > 0) ||
                                ControllerStateHelper.CheckState(this.controllerState, ControllerState.Disposing))
                                break;
                            
                            Thread.Sleep(100);
                        }

                        //Mmmkay... above the for loop has finished, either a client has broken through with a connection or either IsDisposing has become true
                        //If it is a client connect... let the while loop continue and drop through, iteration again, converging again.
                        //Else close controller...
                        if (this.clients.Count > 0 || this.Routers.Count > 0)
                        {
                            Log("Detected a client connection, cancelling grace period");
                            continue;
                        }
                        else
                        {
                            Log("Grace period has elapsed without a client connection, closing device controller/worker");
                            _status += "Grace period has elapsed without a client connection, closing device controller/worker\r\n";
                            ControllerStateHelper.SetState(ref this.controllerState, ControllerState.Disposing);
                        }
                    }
                }

                Thread.Sleep(250);
            }

            //When we get here, we are being killed...
            try
            {
                this.CloseController();
            }
            catch { }
        }

        //Monitors our worker processes for unusual death...
        public void StartWorkerDeathThread()
        {
            // Start calls this only after the worker has called back, because the thread uses
            // WorkerCommunicationChannel at once.
            this.workerDeathThread = new Thread(WorkerDeathThread, DeviceProxy.MAX_THREAD_HEAP_SIZE);
            this.workerDeathThread.Name = "DeviceController Worker Death Thread";
            this.workerDeathThread.IsBackground = true;
            this.workerDeathThread.Start();
        }

        //The thread runs until the controller is disposing...
        public virtual void WorkerDeathThread()
        {
            // Any exception from WorkerHeartBeat marks the controller Disposing and ends this
            // thread. The thread closes nothing itself; HealthThread or the next IsDisposing read
            // does the cleanup.
            while (!ControllerStateHelper.CheckState(this.controllerState, ControllerState.Disposing))
            {
                //Ping the worker, this will throw if the worker does not respond via IPC...
                try
                {
                    
                    this.WorkerCommunicationChannel.WorkerHeartBeat();
                    Thread.Sleep(250);
                }
                catch
                {
                    Log("Device controller has lost connection to the worker process, performing cleanup now");
                    _status += "Device controller has lost connection to the worker process, performing cleanup now\r\n";
                    ControllerStateHelper.SetState(ref this.controllerState, ControllerState.Disposing);
                    return;
                }
            }
        }

        //Meant to be called externally when the process is being purposefully shut down by its parent.
        //Skips notifying clients that the input was lost
        public void ForwardCloseController()
        {
            // The flag must be set before CloseController runs so that CleanupWorker sees it;
            // nothing clears it again.
            this._forwardClose = true;
            this.CloseController();
        }

        //Do all our cleanup processes...
        public void CloseController()
        {
            // Marks Disposing first so every loop stops, and clears _remoting so
            // RemoteToLocalHeartbeatThread exits. Cleanup then depends on type: the database row
            // and routers for a load-balanced base controller, the remote channel for a
            // load-balanced router controller, and the worker for any base controller. Streams,
            // transmit audio and cached header tags are released for every type.
            if (!this._stopped)
            {
                this.controllerState = ControllerState.Disposing;
                _routing = false;
                _remoting = false;

                Log("Closing controller down! " + ControllerType + " " + DeviceProxy.ProxyLoadBalancingEnabled);

                if (DeviceProxy.ProxyLoadBalancingEnabled && ControllerType == DeviceControllerType.BASE_CONTROLLER)
                {
                    CleanupBaseController();
                }
                else if (DeviceProxy.ProxyLoadBalancingEnabled && ControllerType == DeviceControllerType.ROUTER_CONTROLLER)
                {
                    CleanupRouterController();
                }
                
                Log("Device controller has been removed from the list of active device controllers");

                //Only tell our worker to close if we're a base controller
                if (ControllerType == DeviceControllerType.BASE_CONTROLLER)
                {
                    CleanupWorker();
                }

                CleanupAVStreams();

                CleanupTransmitBuffer();

                _metaDataTag = null;
                _audioSequenceHeaderTag = null;
                _videoSequenceHeaderTag = null;

                _stopped = true;
            }
        }

        protected void CleanupBaseController()
        {
            Log("Removing worker from database");
            // The database row is removed before the heartbeat thread is joined and the routers
            // are cleared. The 2-second Join returns early once that thread notices the cleared
            // _remoting or the Disposing state.
            if (InterProxyServiceHost.Instance.ProxyDataSource.RemoveWorker(this.workerGuid))
            {
                _workerInDatabase = false;
                Log("Worker removed from database");
            }
            else
            {
                Log("Failed to remove worker from database");
            }

            try
            {
                if (_remoteToLocalHeartbeatThread != null)
                {
                    _remoteToLocalHeartbeatThread.Join(2000);
                    _remoteToLocalHeartbeatThread = null;
                }
            }
            catch (Exception ex)
            {
                Log(ex);
            }

            try
            {
                Log("Removing all routers");
                try
                {
                    this._routersLock.EnterWriteLock();
                    this.Routers.Clear();
                }
                finally
                {
                    this._routersLock.ExitWriteLock();
                }
            }
            catch (Exception ex)
            {
                Log(ex);
            }
        }

        protected void CleanupRouterController()
        {
            try
            {
                // Closes the remote proxy channel on a separate thread so CloseController does not
                // wait for Close; the field is nulled inside that thread after closing.
                if (this.RemoteProxyCommunicationChannel != null)
                {
                    ThreadStart remoteProxyJob = delegate
                    {
                        try
                        {
                            Log("Closing remote proxy communication channel");
                            this.RemoteProxyCommunicationChannel.Close();
                            this.RemoteProxyCommunicationChannel = null;  
                        }
                        catch (Exception ex)
                        {
                            Log(ex.Message);
                        }
                    };

                    Thread remoteProxyThread = new Thread(remoteProxyJob, DeviceProxy.MAX_THREAD_HEAP_SIZE);
                    remoteProxyThread.Start();
                }
            }
            catch (Exception ex)
            {
                Log(ex);
            }
        }

        /// <summary>
        /// The client read lock is entered in the first try and released in the second block's
        /// finally, so it covers both the input-lost notifications and CloseWorker. Clients are
        /// told the input is lost unless the parent forwarded the close. The worker is then told to
        /// close, its channel is dropped, and a one-time KillWorker thread deals with the process.
        /// </summary>
        protected void CleanupWorker()
        {
            try
            {
                this._clientLock.EnterReadLock();
                //Let clients know the device input stream is lost
                if (!this._forwardClose)
                {
                    foreach (KeyValuePair<string, DeviceControllerClient> client in clients)
                    {
                        client.Value.TriggerInputLostEvent();
                    }
                }
            }
            catch { }

            try
            {
                try
                {
                    //Tell the worker to close...
                    //Again, might not be running...
                    if (this.WorkerCommunicationChannel != null)
                    {
                        Log("Sending close signal to the worker process");
                        this.WorkerCommunicationChannel.CloseWorker();
                        this.WorkerCommunicationChannel = null;
                    }
                }
                catch { }
            }
            finally
            {
                this._clientLock.ExitReadLock();
            }

            //Destroy worker...
            if (this._killWorkerThread == null)
            {
                this._killWorkerThread = new System.Threading.Thread(KillWorker, DeviceProxy.MAX_THREAD_HEAP_SIZE);
                this._killWorkerThread.IsBackground = true;
                this._killWorkerThread.Name = "Kill Worker Thread";
                this._killWorkerThread.Start();
            }
        }

        /// <summary>
        /// When blocked-worker killing is enabled with a positive timeout, it waits that many
        /// seconds (5 gives a 5000 ms sleep), refreshes the process state, and kills the process if
        /// it is still running. Otherwise it only disposes the Process object, which releases the
        /// handle but does not end the process.
        /// </summary>
        private void KillWorker()
        {
            //If we should kill blocked Device Proxy workers, and the timeout is > 0, then check for 
            if (DeviceProxyIPC.ProxyServiceHost.Instance.KillBlockedWorkers && DeviceProxyIPC.ProxyServiceHost.Instance.BlockedWorkersTimeout > 0)
            {
                Log("Checking worker status in " + DeviceProxyIPC.ProxyServiceHost.Instance.BlockedWorkersTimeout.ToString() + " second(s)");
                System.Threading.Thread.Sleep(DeviceProxyIPC.ProxyServiceHost.Instance.BlockedWorkersTimeout * 1000);

                try
                {
                    this.workerProc.Refresh();

                    if (!this.workerProc.HasExited)
                    {
                        Log("Worker failed to stop! killing process...");
                        this.workerProc.Kill();
                        DisposeProcess();
                    }
                    else
                    {
                        Log("Worker closed successfully!");
                    }
                }
                catch (Exception ex)
                {
                    Log(ex.Message);
                }
            }
            else
            {
                DisposeProcess();
            }
        }

        public void DisposeProcess()
        {
            try
            {
                // Called from WaitForWorkerCommunication and KillWorker. If workerProc is already
                // null, the resulting exception is only logged.
                this.workerProc.Dispose();
                this.workerProc = null;
            }
            catch (Exception ex)
            {
                Log(ex.Message);
            }
        }

        /// <summary>
        /// Removing handlers with new delegate instances works because delegates are equal when
        /// they target the same method on the same object. The sources are stopped but not nulled,
        /// so RTMPVideoSource and RTMPAudioSource still return them afterwards. The manual audio
        /// lock flag is cleared last.
        /// </summary>
        protected void CleanupAVStreams()
        {
            try
            {
                if (RTMPVideoSource != null)
                {
                    Log("Stopping video stream source");
                    RTMPVideoSource.FLVTagReceived -= new EventHandler<FLVTagEventArgs>(FLVTagReceived);
                    RTMPVideoSource.HeaderTagsReceived -= new RTMPImmixDeviceProxyStreamSource.OnHeaderTagsReceived(HeaderTagsReceived);
                    RTMPVideoSource.InputStreamLost -= new EventHandler<EventArgs>(InputStreamLostVideo);
                    RTMPVideoSource.Stop();
                }
            }
            catch (Exception ex)
            {
                Log(ex);
            }

            try
            {
                if (RTMPAudioSource != null)
                {
                    Log("Stopping audio stream source");
                    RTMPAudioSource.FLVTagReceived -= new EventHandler<FLVTagEventArgs>(FLVTagReceived);
                    RTMPAudioSource.HeaderTagsReceived -= new RTMPImmixDeviceProxyStreamSource.OnHeaderTagsReceived(HeaderTagsReceived);
                    RTMPAudioSource.InputStreamLost -= new EventHandler<EventArgs>(InputStreamLostAudio);
                    RTMPAudioSource.Stop();
                }
            }
            catch (Exception ex)
            {
                Log(ex);
            }
            Log("Releasing manual audio lock");
            ManualAudioLockAcquired = false;
        }

        /// <summary>
        /// Each part is released in its own try, so one failure does not skip the rest. The
        /// BufferReady handler is removed before the buffer is disposed, and then the encoder and
        /// output file are closed.
        /// </summary>
        protected void CleanupTransmitBuffer()
        {
            //Clean up bouncing audio...
            try
            {
                if (_audioBufferTransmit != null)
                {
                    this._audioBufferTransmit.BufferReady -= new DeviceProxyWorker.BufferReadyEvent(_audioBufferTransmit_BufferReady);
                    this._audioBufferTransmit.Dispose();
                }
            }
            catch (Exception ex)
            {
                Log(ex);
            }

            //Do some cleanup on the transmit side of things...
            try
            {
                if (encTx != null)
                {
                    encTx.Dispose();
                    encTx = null;
                }
                
            }   
            catch (Exception ex)
            {
                 Log(ex);
            }

            try
            {
                if (audioTXOutputStream != null)
                {
                    audioTXOutputStream.Close();
                    audioTXOutputStream.Dispose();
                    audioTXOutputStream = null;
                }
            }
            catch (Exception ex)
            {
                Log(ex);
            }
        }

        //Client/Worker has reported a heart beat...
        public virtual void WorkerHeartBeat()
        {
            // Only refreshes the timestamp that HealthThread compares against
            // workerHeartbeatTimeout.
            this.lastWorkerHeartBeat = DateTime.Now;
        }
        //Broadcast an update hearbeat from the client to any routers in a chain
        public virtual void ClientHeartBeat(string clientId)
        {
            // Refreshes the local client's heartbeat if that client exists here. The heartbeat is
            // passed to every router even when the client is not local. Lock order: client read
            // lock, then router read lock.
            try
            {
                this._clientLock.EnterReadLock();

                if (this.clients.ContainsKey(clientId))
                {
                    DeviceControllerClient client = this.clients[clientId];
                    client.HeartBeat();
                }

                try
                {
                    this._routersLock.EnterReadLock();
                    foreach (KeyValuePair<string, LocalProxyConnection> kvp in this.Routers)
                    {
                        kvp.Value.LocalProxyCommunicationChannel.ClientBroadcastHeartBeat(clientId);
                    }
                }
                finally
                {
                    this._routersLock.ExitReadLock();
                }
            }
            finally
            {
                this._clientLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Connects the device once; later calls return true without calling the worker again. It
        /// returns false when the integration lacks IDeviceConnectDisconnect or ContainsClient
        /// rejects the guid. If the worker's DeviceConnect throws, the Connected flag is cleared
        /// and the exception is logged with the client guid and rethrown.
        /// </summary>
        public virtual bool DeviceConnect(string clientGuid)
        {
            try
            {
                Log("DeviceController-DeviceConnect", clientGuid);

                if (ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IDeviceConnectDisconnect))
                {
                    if (!ContainsClient(clientGuid))
                    {
                        //The client doesn't exist, bail out silent here..
                        return false;
                    }

                    lock (this.WorkerStateLock)
                    {
                        if (WorkerStateHelper.CheckState(this.WorkerState, WorkerState.Connected))
                        {
                            //Ok, so we are already connected...
                            return true;
                        }
                        else
                        {
                            //Start our thread...
                            this.Start();

                            //Set us to connecting...
                            try
                            {
                                this.WorkerCommunicationChannel.DeviceConnect();
                                WorkerStateHelper.SetState(ref this.workerState, WorkerState.Connected);
                            }
                            catch
                            {
                                //Clear our connected state...
                                WorkerStateHelper.ClearState(ref this.workerState, WorkerState.Connected);
                                throw;
                            }

                            //Ok, we connected fine...
                            return true;
                        }
                    }
                }
                else
                {
                    Log("Current controller does not implement: " + IntegrationInterfaces.IDeviceConnectDisconnect, clientGuid);
                    return false;
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        /// <summary>
        /// Start runs before the Connected check, so calling this on a controller that was never
        /// started launches the worker and then returns. The flag is cleared only after the worker
        /// call succeeds; if DeviceDisconnect throws, the state still says Connected.
        /// </summary>
        public virtual void DeviceDisconnect(string clientGuid)
        {
            try
            {
                Log("DeviceController-DeviceDisconnect", clientGuid);

                if (ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IDeviceConnectDisconnect))
                {
                    if (!ContainsClient(clientGuid))
                    {
                        //The client doesn't exist, bail out silent here..
                        return;
                    }

                    lock (this.WorkerStateLock)
                    {
                        //Start our thread...
                        this.Start();

                        //Bail out if we are not currently connected...
                        if (!WorkerStateHelper.CheckState(this.WorkerState, WorkerState.Connected))
                            return;

                        //Stop input routine...
                        if (WorkerStateHelper.CheckState(this.WorkerState, WorkerState.Connected))
                        {
                            this.WorkerCommunicationChannel.DeviceDisconnect();
                            WorkerStateHelper.ClearState(ref this.workerState, WorkerState.Connected);
                        }
                    }
                }
                else
                {
                    Log("Current controller does not implement: " + IntegrationInterfaces.IDeviceConnectDisconnect, clientGuid);
                    return;
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        /// <summary>
        /// The timeout is passed to the worker unchanged. There is no interface or client check,
        /// only Start under the lock; failures, including ObjectDisposedException from Start, are
        /// logged with the client guid and rethrown.
        /// </summary>
        public virtual void SetDeviceConnectionTimeout(string clientGuid, int timeout)
        {
            try
            {
                Log("DeviceController-SetDeviceConnectionTimeout", clientGuid);

                lock (this.WorkerStateLock)
                {
                    //Start our thread...
                    this.Start();

                    this.WorkerCommunicationChannel.SetDeviceConnectionTimeout(timeout);
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        /// <summary>
        /// Returns the worker's value unchanged, using the same Start, lock and log-and-rethrow
        /// pattern as the setter above.
        /// </summary>
        public virtual int GetDeviceConnectionTimeout(string clientGuid)
        {
            try
            {
                Log("DeviceController-GetDeviceConnectionTimeout", clientGuid);

                lock (this.WorkerStateLock)
                {
                    //Start our thread...
                    this.Start();

                    return this.WorkerCommunicationChannel.GetDeviceConnectionTimeout();
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }            
        }

        /// <summary>
        /// Returns the worker's configuration string unchanged. There is no interface or client
        /// check.
        /// </summary>
        public virtual string DeviceConfigurationGet(string clientGuid)
        {
            try
            {
                Log("DeviceController-DeviceConfigurationGet", clientGuid);

                lock (this.WorkerStateLock)
                {
                    //Start our thread...
                    this.Start();

                    return this.WorkerCommunicationChannel.DeviceConfigurationGet();
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }            
        }

        /// <summary>
        /// Answers from SessionParams' interface list. The clientGuid argument is not used, so the
        /// answer is the same for every client and does not need the worker running.
        /// </summary>
        public bool ImplementsIntegrationFunctionality(string clientGuid, string integrationFunctionality)
        {
            return this.SessionParams.ImplementsInterface(integrationFunctionality);
        }

        /// <summary>
        /// Unlike WorkerHandlePrefs, this asks the worker for the id without first checking
        /// IDeviceRequiresPref.
        /// </summary>
        public virtual int GetPrefId(string clientGuid)
        {
            try
            {
                Log("DeviceController-GetPrefId", clientGuid);

                lock (this.WorkerStateLock)
                {
                    //Start our thread...
                    this.Start();

                    return this.WorkerCommunicationChannel.GetPrefId();
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }   
        }

        /// <summary>
        /// Sends the value as given; an empty value is not rejected here, unlike in
        /// WorkerHandlePrefs.
        /// </summary>
        public virtual void SetPrefValue(string clientGuid, string prefValue)
        {
            try
            {
                Log("DeviceController-SetPrefValue", clientGuid);

                lock (this.WorkerStateLock)
                {
                    //Start our thread...
                    this.Start();

                    this.WorkerCommunicationChannel.SetPrefValue(prefValue);
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }   
        }

        /// <summary>
        /// Binds an incoming RTMP connection to its client by guid and media type, then calls
        /// ResetVideo or ResetAudio on that client. An unknown guid throws ArgumentException; a
        /// media type other than video or audio is ignored. Only the read lock is needed because
        /// the dictionary itself is not changed.
        /// </summary>
        public virtual void AttachRTMPServerConnection(RTMPServerConnection rtmpServerConnection)
        {
            try
            {
                Log("DeviceController-AttachRTMPServerConnection: " + rtmpServerConnection.MediaType, rtmpServerConnection.ClientGuid);

                this._clientLock.EnterReadLock();

                try
                {
                    //If we can't find the target client, bail...
                    if (!this.clients.ContainsKey(rtmpServerConnection.ClientGuid))
                        throw new System.ArgumentException("Could not find an existing client with GUID: " + rtmpServerConnection.ClientGuid);

                    //Get our client and attach...
                    DeviceControllerClient client = this.clients[rtmpServerConnection.ClientGuid];
                    if (rtmpServerConnection.MediaType == MediaTypes.Video)
                    {
                        client.ClientVideoConnection = rtmpServerConnection;
                        client.ResetVideo();
                    }
                    else if (rtmpServerConnection.MediaType == MediaTypes.Audio)
                    {
                        client.ClientAudioConnection = rtmpServerConnection;
                        client.ResetAudio();
                    }
                }
                finally
                {
                    this._clientLock.ExitReadLock();
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, rtmpServerConnection.ClientGuid);
                throw;
            }
        }

        /// <summary>
        /// Starts live video once; later calls return true without touching the worker. Either
        /// ICamera or ICameraBackInTime qualifies. It returns false when neither interface is
        /// present or the client is rejected. On failure CameraLive is cleared and the error is
        /// logged and rethrown.
        /// </summary>
        public virtual bool CameraStartLive(string clientGuid)
        {
            try
            {
                Log("DeviceController-CameraStartLive", clientGuid);

                if (this.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICamera) || this.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraBackInTime))
                {
                    if (!ContainsClient(clientGuid))
                    {
                        //Silently fail...
                        return false;
                    }

                    lock (this.WorkerStateLock)
                    {
                        this.Start();

                        if (WorkerStateHelper.CheckState(this.WorkerState, WorkerState.CameraLive))
                        {
                            //We already have a camera running and ready to go...
                            return true;
                        }
                        else
                        {
                            //Start the camera...
                            try
                            {
                                this.WorkerCommunicationChannel.CameraStartLive(this.StreamingResolution);
                                WorkerStateHelper.SetState(ref this.workerState, WorkerState.CameraLive);
                                // Live and playback are kept apart: setting one flag clears the
                                // other. The database is then updated so its Live column becomes
                                // true.
                                WorkerStateHelper.ClearState(ref this.workerState, WorkerState.CameraPlayback);

                                UpdateWorkerArguments();
                            }
                            catch
                            {
                                //Mark us off...
                                WorkerStateHelper.ClearState(ref this.workerState, WorkerState.CameraLive);
                                throw;
                            }

                            //Ok, we established camera stuff...
                            return true;
                        }
                    }
                }
                else
                {
                    Log("Current controller does not implement: " + IntegrationInterfaces.ICamera, clientGuid);
                    return false;
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        /// <summary>
        /// Acts only while live or playback video is active and the caller has complete control.
        /// Otherwise it returns quietly, which leaves a camera shared with other clients or routers
        /// running.
        /// </summary>
        public virtual void CameraStop(string clientGuid)
        {
            try
            {
                Log("DeviceController-CameraStop", clientGuid);

                if (ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICamera))
                {
                    if (!ContainsClient(clientGuid))
                    {
                        //Silently fail...
                        return;
                    }

                    lock (this.WorkerStateLock)
                    {
                        this.Start();

                        //We should be able to stop any camera that is running...
                        if (WorkerStateHelper.CheckState(this.WorkerState, WorkerState.CameraLive) || WorkerStateHelper.CheckState(this.WorkerState, WorkerState.CameraPlayback))
                        {
                            if (HasCompleteControl(clientGuid))
                            {
                                this.WorkerCommunicationChannel.CameraStop();
                                WorkerStateHelper.ClearState(ref this.workerState, WorkerState.CameraLive);
                                WorkerStateHelper.ClearState(ref this.workerState, WorkerState.CameraPlayback);
                            }
                        }
                    }
                }
                else
                {
                    Log("Current controller does not implement: " + IntegrationInterfaces.ICamera, clientGuid);
                    return;
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        /// <summary>
        /// Sends CameraInput1, StreamingResolution and ExtraValue as already set on the properties,
        /// so callers assign those first. UpdateWorkerArguments runs again after the worker call
        /// succeeds.
        /// </summary>
        public virtual bool SetCameraNumber(string clientGuid)
        {
            try
            {
                Log("DeviceController-SetCameraNumber", clientGuid);

                if (ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultipleNumbers))
                {
                    if (!ContainsClient(clientGuid))
                    {
                        //Silently fail...
                        return false;
                    }

                    lock (this.WorkerStateLock)
                    {
                        //Start our thread...
                        this.Start();

                        this.WorkerCommunicationChannel.SetCameraNumber(this.CameraInput1, this.StreamingResolution, this.ExtraValue);
                        this.UpdateWorkerArguments();

                        return true;
                    }
                }
                else
                {
                    Log("Current controller does not implement: " + IntegrationInterfaces.ICameraMultipleNumbers, clientGuid);
                    return false;
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        /// <summary>
        /// Same as SetCameraNumber, but sends CameraNumbers and ExtraValues. A null CameraNumbers
        /// reaches the worker as null.
        /// </summary>
        public virtual bool SetCameraMultiple(string clientGuid)
        {
            try
            {
                Log("DeviceController-SetCameraMultiple", clientGuid);

                if (ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultiple))
                {
                    if (!ContainsClient(clientGuid))
                    {
                        //Silently fail...
                        return false;
                    }

                    lock (this.WorkerStateLock)
                    {
                        //Start our thread...
                        this.Start();

                        this.WorkerCommunicationChannel.SetCameraMultiple(this.CameraNumbers, this.StreamingResolution, this.ExtraValues);
                        this.UpdateWorkerArguments();

                        return true;
                    }
                }
                else
                {
                    Log("Current controller does not implement: " + IntegrationInterfaces.ICameraMultiple, clientGuid);
                    return false;
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        /// <summary>
        /// Returns the worker's snapshot bytes unchanged, with no interface or client check.
        /// </summary>
        public virtual byte[] CurrentCameraGetSnapshot(string clientGuid)
        {
            try
            {
                Log("DeviceController-CurrentCameraGetSnapshot", clientGuid);

                lock (this.WorkerStateLock)
                {
                    //Start our thread...
                    this.Start();

                    return this.WorkerCommunicationChannel.CurrentCameraGetSnapshot();
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        /// <summary>
        /// Checks the client before taking the lock, but still calls Start before returning false
        /// for an unknown client. A null CameraPlaybackStartTime throws ArgumentException after
        /// Start. There is no early return, so each call restarts playback from the stored time,
        /// switches the flags from live to playback, and writes Live = false to the database. No
        /// interface check is made.
        /// </summary>
        public virtual bool CameraStartPlayback(string clientGuid)
        {
            try
            {
                Log("DeviceController-CameraStartPlayback", clientGuid);

                bool containsClient = this.ContainsClient(clientGuid);

                lock (this.WorkerStateLock)
                {
                    //Start our thread...
                    this.Start();

                    if (!containsClient)
                    {
                        //Silently fail...
                        return false;
                    }

                    if (this.CameraPlaybackStartTime != null)
                    {
                        //Attempt to set playback state...
                        try
                        {
                            this.WorkerCommunicationChannel.CameraStartPlayback(this.CameraPlaybackStartTime.Value, this.StreamingResolution);
                            WorkerStateHelper.SetState(ref this.workerState, WorkerState.CameraPlayback);
                            WorkerStateHelper.ClearState(ref this.workerState, WorkerState.CameraLive);

                            UpdateWorkerArguments();
                        }
                        catch
                        {
                            WorkerStateHelper.ClearState(ref this.workerState, WorkerState.CameraPlayback);
                            throw;
                        }
                    }
                    else
                        throw new System.ArgumentException("No camera playback start time specified");


                    return true;
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        /// <summary>
        /// Sends the CameraQuality property's current value, so callers assign the property first.
        /// </summary>
        public virtual bool SetCameraQuality(string clientGuid)
        {
            try
            {
                Log("DeviceController-SetCameraQuality", clientGuid);

                if (ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraQuality))
                {
                    if (!ContainsClient(clientGuid))
                    {
                        //Silently fail...
                        return false;
                    }

                    lock (this.WorkerStateLock)
                    {
                        //Start our thread...
                        this.Start();

                        this.WorkerCommunicationChannel.SetCameraQuality(this.CameraQuality);

                        UpdateWorkerArguments();

                        return true;
                    }
                }
                else
                {
                    Log("Current controller does not implement: " + IntegrationInterfaces.ICameraQuality, clientGuid);
                    return false;
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        /// <summary>
        /// The output commands from here through OutputOff all do the same: no interface or client
        /// check, Start under WorkerStateLock, then one worker call. Failures are logged with the
        /// client guid and rethrown.
        /// </summary>
        public virtual int GetOutputNumber(string clientGuid)
        {
            try
            {
                Log("DeviceController-GetOutputNumber", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    return this.WorkerCommunicationChannel.GetOutputNumber();
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        /// <summary>
        /// PerformRelayAction calls this with its first relay input before switching the output,
        /// when the integration supports IOutputMultipleNumbers.
        /// </summary>
        public virtual void SetOutputNumber(string clientGuid, int outputNumber, string extraValue)
        {
            try
            {
                Log("DeviceController-SetOutputNumber", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    this.WorkerCommunicationChannel.SetOutputNumber(outputNumber, extraValue);
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        public virtual int GetOutputExtraId(string clientGuid)
        {
            try
            {
                Log("DeviceController-GetOutputExtraId", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    return this.WorkerCommunicationChannel.GetOutputExtraId();
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        /// <summary>
        /// PerformRelayAction passes its second relay input here when the integration supports
        /// IOutputExtraID.
        /// </summary>
        public virtual void SetOutputExtraId(string clientGuid, int extraId)
        {
            try
            {
                Log("DeviceController-SetOutputExtraId", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    this.WorkerCommunicationChannel.SetOutputExtraId(extraId);
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }
        
        public virtual OutputState GetOutputState(string clientGuid)
        {
            try
            {
                Log("DeviceController-GetOutputState", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    return this.WorkerCommunicationChannel.GetOutputState();
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        public virtual void SetOutputType(string clientGuid, OutputType type)
        {
            try
            {
                Log("DeviceController-SetOutputType", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    this.WorkerCommunicationChannel.SetOutputType(type);
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        /// <summary>
        /// PerformRelayAction chooses this when SettingsMeta is "2".
        /// </summary>
        public virtual void OutputPulse(string clientGuid)
        {
            try
            {
                Log("DeviceController-OutputPulse", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    this.WorkerCommunicationChannel.OutputPulse();
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        /// <summary>
        /// PerformRelayAction chooses this when SettingsMeta is "1".
        /// </summary>
        public virtual void OutputOn(string clientGuid)
        {
            try
            {
                Log("DeviceController-OutputOn", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    this.WorkerCommunicationChannel.OutputOn();
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        /// <summary>
        /// PerformRelayAction chooses this for any SettingsMeta other than "1" or "2", including
        /// null.
        /// </summary>
        public virtual void OutputOff (string clientGuid)
        {
            try
            {
                Log("DeviceController-OutputOff", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    this.WorkerCommunicationChannel.OutputOff();
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        /// <summary>
        /// The telemetry and preset commands from here to PresetGoTo follow the same pattern.
        /// Speed, direction and preset values go to the worker unchanged, and nothing here records
        /// whether a move or zoom is in progress.
        /// </summary>
        public virtual void SetTelemetrySpeed(string clientGuid, Speed speed)
        {
            try
            {
                Log("DeviceController-SetTelemetrySpeed", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    this.WorkerCommunicationChannel.SetTelemetrySpeed(speed);
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        public virtual Speed GetTelemetrySpeed(string clientGuid)
        {
            try
            {
                Log("DeviceController-GetTelemetrySpeed", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    return this.WorkerCommunicationChannel.GetTelemetrySpeed();
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        public virtual void TelemetryMove(string clientGuid, Direction direction)
        {
            try
            {
                Log("DeviceController-TelemetryMove", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    this.WorkerCommunicationChannel.TelemetryMove(direction);
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        public virtual void TelemetryMoveStop (string clientGuid)
        {
            try
            {
                Log("DeviceController-TelemetryMoveStop", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    this.WorkerCommunicationChannel.TelemetryMoveStop();
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        public virtual void TelemetryZoomWide (string clientGuid)
        {
            try
            {
                Log("DeviceController-TelemetryZoomWide", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    this.WorkerCommunicationChannel.TelemetryZoomWide();
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        public virtual void TelemetryZoomTele (string clientGuid)
        {
            try
            {
                Log("DeviceController-TelemetryZoomTele", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    this.WorkerCommunicationChannel.TelemetryZoomTele();
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        public virtual void TelemetryZoomStop (string clientGuid)
        {
            try
            {
                Log("DeviceController-TelemetryZoomStop", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    this.WorkerCommunicationChannel.TelemetryZoomStop();
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        public virtual void PresetSave(string clientGuid, int presetNumber)
        {
            try
            {
                Log("DeviceController-PresetSave", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    this.WorkerCommunicationChannel.PresetSave(presetNumber);
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        /// <summary>
        /// RecordPreAlarm and RecordPostAlarm call this before starting video and only log its
        /// failures.
        /// </summary>
        public virtual void PresetGoTo(string clientGuid, int presetNumber)
        {
            try
            {
                Log("DeviceController-PresetGoTo", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    this.WorkerCommunicationChannel.PresetGoTo(presetNumber);
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        /// <summary>
        /// The optional extraValue defaults to an empty string and is passed to the worker
        /// unchanged.
        /// </summary>
        public virtual void SetAudioNumber(string clientGuid, int audioNumber, string extraValue = "")
        {
            try
            {
                Log("DeviceController-SetAudioNumber", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    this.WorkerCommunicationChannel.SetAudioNumber(audioNumber, extraValue);
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        public virtual int GetAudioNumber(string clientGuid)
        {
            try
            {
                Log("DeviceController-GetAudioNumber", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    return this.WorkerCommunicationChannel.GetAudioNumber();
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        /// <summary>
        /// Turns on audio transmission in the worker, sets AudioTxOn, and installs a fresh
        /// reorganizer whose output feeds _audioBufferTransmit. Any earlier encoder and output file
        /// are closed first. If the worker call throws, none of the local state is changed.
        /// </summary>
        public virtual void AudioTransmitOn(string clientGuid, int channel, string savePath, string extraValue = "")
        {
            try
            {
                Log("DeviceController-AudioTransmit-On", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    this.WorkerCommunicationChannel.AudioTransmitOn(channel, extraValue);
                    WorkerStateHelper.SetState(ref this.workerState, WorkerState.AudioTxOn);

                    //Create our AudioTransmitReorganizer
                    this._orderedAudioTransmitBuffer = new AudioTransmitReorganizer();
                    this._orderedAudioTransmitBuffer.OnDataAvailable += new AudioTransmitReorganizer.DataAvailable(this._audioTransmitBuffer_OnDataAvailable);

                    //Make sure we remove any existing encoding...
                    try
                    {
                        if (encTx != null)
                        {
                            encTx.Dispose();
                            encTx = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log(ex, clientGuid);
                    }

                    try
                    {
                        if (audioTXOutputStream != null)
                        {
                            audioTXOutputStream.Close();
                            audioTXOutputStream.Dispose();
                            audioTXOutputStream = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log(ex, clientGuid);
                    }

                    //If we got a path, set up encodeing...
                    if (!String.IsNullOrEmpty(savePath))
                    {
                        // FileMode.Create creates the file or truncates an existing one, and
                        // FileShare.Read lets other readers open it while it is written. From here
                        // on, every buffer sent to the worker is also FLV-encoded into this file.
                        audioTXOutputStream = new FileStream(savePath, FileMode.Create, FileAccess.Write, FileShare.Read);

                        encTx = new FLVAudioEncoder(new Stream[] { audioTXOutputStream });
                    }
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        private void _audioTransmitBuffer_OnDataAvailable(byte[] data)
        {
            // Writes the reorganizer's output into the transmit buffer, whose BufferReady event
            // then passes it on to the worker.
            this._audioBufferTransmit.Write(data);
        }

        /// <summary>
        /// Detaches the reorganizer first so no more sample packets are taken in, then asks the
        /// worker to stop. The finally block disposes the encoder, flushes what remains in the
        /// transmit buffer, closes the file and clears AudioTxOn even if the worker call throws, so
        /// the local state always ends up off.
        /// </summary>
        public virtual void AudioTransmitOff(string clientGuid)
        {
            try
            {
                Log("DeviceController-AudioTransmit-Off", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    if (this._orderedAudioTransmitBuffer != null)
                    {
                        this._orderedAudioTransmitBuffer.OnDataAvailable -= new AudioTransmitReorganizer.DataAvailable(_audioTransmitBuffer_OnDataAvailable);
                        this._orderedAudioTransmitBuffer = null;
                    }
    
                    try
                    {
                        this.WorkerCommunicationChannel.AudioTransmitOff();
                    }
                    finally
                    {
                        //Clear encoding...
                        if (encTx != null)
                        {
                            encTx.Dispose();
                            encTx = null;
                        }

                        try
                        {
                            this._audioBufferTransmit.Flush();
                        }
                        catch { }

                        try
                        {
                            if (audioTXOutputStream != null)
                            {
                                audioTXOutputStream.Close();
                                audioTXOutputStream.Dispose();
                                audioTXOutputStream = null;
                            }
                        }
                        catch { }

                        if (WorkerStateHelper.CheckState(workerState, WorkerState.AudioTxOn))
                        {
                            Log("DeviceController-AudioTransmit-ClearingStatus", clientGuid);
                            WorkerStateHelper.ClearState(ref this.workerState, WorkerState.AudioTxOn);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        public virtual void TransmitAudioToDevice(string clientGuid, byte[] data)
        {
            // Raw bytes go straight into the transmit buffer and skip the reorganizer; this path
            // does not require AudioTransmitOn to have run. Errors are logged, not thrown. The
            // lockTaken form makes sure Monitor.Exit runs only if Enter actually took the lock.
            bool lockTaken = false;

            try
            {
                Monitor.Enter(this._AUDIO_LOCK, ref lockTaken);

                try
                {
                    if (this._audioBufferTransmit != null)
                        this._audioBufferTransmit.Write(data);
                }
                catch (Exception ex)
                {
                    Log(ex, clientGuid);
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(this._AUDIO_LOCK);
            }
        }

        public void TransmitAudioToDevice(string clientGuid, AudioStreamSample packet)
        {
            // Sample packets are dropped while no reorganizer exists, that is before
            // AudioTransmitOn or after AudioTransmitOff.
            bool lockTaken = false;

            try
            {
                Monitor.Enter(this._AUDIO_LOCK, ref lockTaken);

                try
                {
                    if (this._orderedAudioTransmitBuffer != null)
                        this._orderedAudioTransmitBuffer.AddData(packet);
                }
                catch (Exception ex)
                {
                    Log(ex, clientGuid);
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(this._AUDIO_LOCK);
            }
        }

        //Used when the audio buffer has something for us, to be called externally...
        public virtual void _audioBufferTransmit_BufferReady(byte[] data)
        {
            //We just want to swallow any exceptions here if the device doesn't take the audio data
            //We don't want to close our channel...
            try
            {
                // Sending to the worker and encoding to file are in separate try blocks. A device
                // that rejects audio still gets the audio saved, and an encoder failure does not
                // stop transmission.
                this.WorkerCommunicationChannel.TransmitAudioToDevice(data);
            }
            catch (Exception ex)
            {
                Log(ex, "");
            }
            try
            {
                if (encTx != null)
                {
                    encTx.EncodeAudio(data, data.Length);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
            }
        }

        //Start the audio receive...
        public virtual void AudioReceiveOn(string clientGuid, int audioNumber, string savePath, string extraValue = "")
        {
            // AudioRxOn is set only after the worker accepts the request.
            try
            {
                Log("DeviceController-AudioReceiveOn", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();
                    this.WorkerCommunicationChannel.AudioReceiveOn(audioNumber, extraValue);
                    WorkerStateHelper.SetState(ref this.workerState, WorkerState.AudioRxOn);
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        //Stop the audio receive...
        public virtual void AudioReceiveOff(string clientGuid)
        {
            // AudioRxOn is cleared in a finally, so the flag drops even when the worker call
            // fails.
            try
            {
                Log("DeviceController-AudioReceiveOff", clientGuid);

                lock (this.WorkerStateLock)
                {
                    this.Start();

                    try
                    {
                        this.WorkerCommunicationChannel.AudioReceiveOff();
                    }
                    finally
                    {
                        WorkerStateHelper.ClearState(ref this.workerState, WorkerState.AudioRxOn);
                    }
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        public virtual Boolean SendMessage(string clientGuid, MidaDex.Devices.NotificationMessage Message)
        {
            try
            {
                // Sends the notification through the worker and returns the worker's result
                // unchanged.
                Log("DeviceController-SendMessage", clientGuid);

                lock (this.WorkerStateLock)
                {
                    //Start our thread...
                    this.Start();

                    return this.WorkerCommunicationChannel.SendMessage(Message);
                }
            }
            catch (Exception ex)
            {
                this.Log(ex, clientGuid);
                throw;
            }
        }

        /// <summary>
        /// Loads a message template with its recipients, fills in placeholders, sends it through
        /// SendMessage, and writes an audit record listing the recipients. Any exception inside the
        /// try leads to the catch and a false result. A failure audit record is written there only
        /// when at least one recipient was loaded. A null placeholder collection also ends in the
        /// catch.
        /// </summary>
        public virtual Boolean SendMessageTemplate(string clientGuid, long NotificationMessageTemplateID, NameValueCollection placeholderReplacements, long eventId = -1)
        {
            Boolean resultCode = false;
            MidaDex.Devices.NotificationMessage message = null;

            try
            {
                message = DataFactory.GetNotificationTemplateUsersAndMessage(NotificationMessageTemplateID);

                if (message.Message != null && message.Recipients != null)
                {
                    // Each key is used as a regular expression with IgnoreCase, but only after a
                    // case-sensitive Contains match. Example: key "%NAME%" with value "Door 1"
                    // turns "Alarm at %NAME%" into "Alarm at Door 1", while content holding only
                    // "%name%" is left unchanged. Regex characters such as '.' or '(' in a key act
                    // as pattern syntax, and '$' in a value acts as a substitution.
                    foreach (string placeholder in placeholderReplacements.Keys)
                    {
                        if (message.Message.Content.Contains(placeholder))
                        {
                            message.Message.Content = Regex.Replace(message.Message.Content, placeholder, placeholderReplacements.Get(placeholder), RegexOptions.IgnoreCase); 

                        }
                    }

                    resultCode = SendMessage(clientGuid, message);

                    if (resultCode)
                    {
                        // Aggregate joins the names as "A, B, C" and throws
                        // InvalidOperationException on an empty list; the catch block checks Any()
                        // before it joins.
                        string notifiedRecipients = message.Recipients.Select(r => r.Fullname).ToList().Aggregate((i, j) => i + ", " + j);
                        DataFactory.AddAuditEventRecord(eventId, 41, string.Format("Message sent successfully to users. Recipients: {0}, Message: {1}", notifiedRecipients, message.Message));
                    }
                }
                else
                {
                    DeviceProxy.Log("No message or users to notify were found.");
                    resultCode = false;
                }
            }
            catch
            {
                DeviceProxy.LogError("Unable to send message template to users.");
                if (message != null && message.Recipients != null && message.Recipients.Any())
                {
                    string notifiedRecipients = message.Recipients.Select(r => r.Fullname).ToList().Aggregate((i, j) => i + ", " + j);
                    DataFactory.AddAuditEventRecord(eventId, 41, string.Format("Message failed to send to users. Recipients: {0}, Message: {1}", notifiedRecipients, message.Message));
                }
                resultCode = false;
            }

            return resultCode;
        }

        //Worker proxies a packet of data for us
        //Source should already have published the header and sequence packets, we just need to pipe it...
        public virtual void WriteAudio(byte[] data)
        {
            // Each audio packet from the worker is written to the local audio source, which exists
            // only when the worker reports IAudio. Routers that want media then get any header
            // they have not yet been sent, followed by the packet. Routers.Count is read without
            // the lock only to skip locking when there are none. A failure on one router stops
            // forwarding this packet to the rest and is logged.
            this.RTMPAudioSource.Write(data, 0, data.Length);

            if (this.Routers.Count > 0)
            {
                try
                {
                    try
                    {
                        _routersLock.EnterReadLock();

                        foreach (KeyValuePair<string, LocalProxyConnection> kvp in this.Routers)
                        {
                            if (kvp.Value.SendMediaData)
                            {
                                if (kvp.Value.MetaDataSent == false)
                                {
                                    if (this.MetaDataTag != null)
                                    {
                                        Log("Sending Metadata...");
                                        kvp.Value.SendHeaderTag(this.MetaDataTag.ToArray(), ProxyDataType.OBJECT);
                                    }
                                }

                                if (kvp.Value.AudioHeaderSent == false)
                                {
                                    if (this.AudioSequenceHeaderTag != null)
                                    {
                                        Log("Sending Audio sequence header...");
                                        kvp.Value.SendHeaderTag(this.AudioSequenceHeaderTag.ToArray(), ProxyDataType.AUDIO);
                                    }
                                }

                                kvp.Value.DataAvailable(data, DeviceProxyIPC.DataType.Audio);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log("Failed to forward data. " + ex.Message);
                    }
                }
                finally
                {
                    _routersLock.ExitReadLock();
                }
            }
        }

        //Worker proxies a packet of data for us
        //Source should already have published the header and sequence packets, we just need to pipe it...
        public virtual void WriteVideo(byte[] data)
        {
            // Video counterpart of WriteAudio. It checks the video header flag and sends the video
            // sequence header, and needs the source created for ICamera.
            this.RTMPVideoSource.Write(data, 0, data.Length);

            if (this.Routers.Count > 0)
            {
                try
                {
                    try
                    {
                        _routersLock.EnterReadLock();
                        foreach (KeyValuePair<string, LocalProxyConnection> kvp in this.Routers)
                        {
                            if (kvp.Value.SendMediaData)
                            {
                                if (kvp.Value.MetaDataSent == false)
                                {
                                    if (this.MetaDataTag != null)
                                    {
                                        Log("Sending Metadata...");
                                        kvp.Value.SendHeaderTag(this.MetaDataTag.ToArray(), ProxyDataType.OBJECT);
                                    }
                                }

                                if (kvp.Value.VideoHeaderSent == false)
                                {
                                    if (this.VideoSequenceHeaderTag != null)
                                    {
                                        Log("Sending video sequence header...");
                                        kvp.Value.SendHeaderTag(this.VideoSequenceHeaderTag.ToArray(), ProxyDataType.VIDEO);
                                    }
                                }

                                kvp.Value.DataAvailable(data, DeviceProxyIPC.DataType.Video);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log("Failed to forward data. " + ex.Message);
                    }
                }
                finally
                {
                    _routersLock.ExitReadLock();
                }
            }
        }

        public RTMPImmixDeviceProxyStreamSource RTMPVideoSource
        {
            get { return videoStreamSource; }
        }

        public RTMPImmixDeviceProxyStreamSource RTMPAudioSource
        {
            get { return audioStreamSource; }
        }

        public virtual void CameraSettingsSetSingle()
        {
            // The single and multiple camera-settings flags exclude each other: setting one clears
            // the other first. These flags change without WorkerStateLock and are not sent to the
            // worker.
            this.CameraSettingsClearMultiple();
            WorkerStateHelper.SetState(ref this.workerState, WorkerState.CameraSettingsSetSingle);
        }
        
        public virtual void CameraSettingsClearSingle()
        {
            WorkerStateHelper.ClearState(ref this.workerState, WorkerState.CameraSettingsSetSingle);
        }

        public virtual void CameraSettingsSetMultiple()
        {
            this.CameraSettingsClearSingle();
            WorkerStateHelper.SetState(ref this.workerState, WorkerState.CameraSettingsSetMultiple);
        }

        public virtual void CameraSettingsClearMultiple()
        {
            WorkerStateHelper.ClearState(ref this.workerState, WorkerState.CameraSettingsSetMultiple);
        }

        public virtual void CameraSettingsSetQuality()
        {
            // The quality flag is independent of the single and multiple pair.
            WorkerStateHelper.SetState(ref this.workerState, WorkerState.CameraSettingsSetQuality);
        }

        public virtual void CameraSettingsClearQuality()
        {
            WorkerStateHelper.ClearState(ref this.workerState, WorkerState.CameraSettingsSetQuality);
        }

        public virtual void SetPlaybackState()
        {
            // Only switches the flags from live to playback. Nothing is sent to the worker or the
            // database.
            WorkerStateHelper.ClearState(ref this.workerState, WorkerState.CameraLive);
            WorkerStateHelper.SetState(ref this.workerState, WorkerState.CameraPlayback);
        }
            

        //Call to tell the consumer of a worker 
        //the device has become unavailable, take whatever action the device would take on a disconnect
        public void ReleaseWorker()
        {
            // Clients hear input-lost first, and then Disposing is set. Cleanup follows on
            // whichever thread next sees Disposing.
            foreach (KeyValuePair<string, DeviceControllerClient> client in clients)
            {
                client.Value.TriggerInputLostEvent();
            }
            this.IsDisposing = true;
        }

        /// <summary>
        /// Prefixes each message with the controller kind and worker guid, plus the client guid
        /// when given, for example
        /// "[DeviceController]-[WORKER][&lt;guid&gt;]-[CLIENT][&lt;client&gt;]-[message]". Only an
        /// object whose runtime type is exactly Exception goes to LogError; derived exception types
        /// and strings go to DeviceProxy.Log. A null obj throws from GetType.
        /// </summary>
        protected void Log(object obj, string clientGuid = "")
        {

            string ControllerName = "DeviceController";
            //Set and log the controller type
            if (_controllerType == DeviceControllerType.ROUTER_CONTROLLER)
            {
                ControllerName = "DeviceControllerRouter";
            }

            if (obj.GetType().IsEquivalentTo(typeof(Exception)))
            {
                if (clientGuid != "")
                {
                    DeviceProxy.LogError(string.Format("[" + ControllerName + "]-[WORKER][{0}]-[CLIENT][{1}]-[{2}]", this.workerGuid, clientGuid, obj));
                }
                else
                {
                    DeviceProxy.LogError(string.Format("[" + ControllerName + "]-[WORKER][{0}]-[{1}]", this.workerGuid, obj));
                }
            }
            else
            {
                if (clientGuid != "")
                {
                    DeviceProxy.Log(string.Format("[" + ControllerName + "]-[WORKER][{0}]-[CLIENT][{1}]-[{2}]", this.workerGuid, clientGuid, obj));
                }
                else
                {
                    DeviceProxy.Log(string.Format("[" + ControllerName + "]-[WORKER][{0}]-[{1}]", this.workerGuid, obj));
                }
            }
        }

        #endregion

        #region Equality and Dispose

        //Implement equality based on worker GUID...
        public override bool Equals(object obj)
        {
            // Two controllers are equal when their worker guids match, whatever their references.
            if (obj == null)
                return false;

            DeviceController controller = obj as DeviceController;
            if (controller == null)
                return false;

            return this.workerGuid.Equals(controller.workerGuid);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public void Dispose()
        {
            // Only marks Disposing; the cleanup itself runs on a health thread or at the next
            // IsDisposing read.
            this.controllerState = ControllerState.Disposing;
        }

        #endregion

        /// <summary>
        /// Builds a diagnostic XML fragment using tabs and CRLF, meant to sit inside a larger
        /// document. The password is always written as ****, and process arguments are masked the
        /// same way StartProcess masks its log line.
        /// </summary>
        public string ToXML()
        {
            string xml = "";
            xml += "\t\t<Controller>\r\n";

            xml += "\t\t\t<WorkerGuid>" + this.workerGuid + "</WorkerGuid>\r\n";

            xml += "\t\t\t<ControllerType>" + this._controllerType + "</ControllerType>\r\n";

            // Router details are written only for router controllers. The copy means each
            // connection's ToXML runs over a snapshot rather than the live dictionary.
            if (this._controllerType == DeviceControllerType.ROUTER_CONTROLLER)
            {
                //Make a copy of our list of routers
                Dictionary<string, LocalProxyConnection> dcrClients = new Dictionary<string, LocalProxyConnection>(this.Routers);
                
                if (dcrClients.Count > 0)
                {
                    xml += "\t\t\t<RouterCount>" + dcrClients.Values.Count + "</RouterCount>\r\n";
                    xml += "\t\t\t<Routers>\r\n";
                    foreach (LocalProxyConnection dcrClient in dcrClients.Values)
                    {
                        xml += dcrClient.ToXML();
                    }
                    xml += "\t\t\t</Routers>\r\n";
                }
            }
            xml += "\t\t\t<WorkerState>" + this.workerState + "</WorkerState>\r\n";
            xml += "\t\t\t<ControllerState>" + this.controllerState + "</ControllerState>\r\n";
            if (this.sessionParams != null)
            {
                xml += "\t\t\t<SessionParams>\r\n";
                xml += "\t\t\t\t<Host>" + this.sessionParams.Host + "</Host>\r\n";
                xml += "\t\t\t\t<Port>" + this.sessionParams.Port + "</Port>\r\n";
                xml += "\t\t\t\t<Username>" + this.sessionParams.User + "</Username>\r\n";
                xml += "\t\t\t\t<Password>****</Password>\r\n";
                xml += "\t\t\t\t<ExtraValue>" + this.sessionParams.Extra + "</ExtraValue>\r\n";
                xml += "\t\t\t\t<DllTypeName>" + this.sessionParams.DllTypeName + "</DllTypeName>\r\n";
                xml += "\t\t\t\t<DllFileName>" + this.sessionParams.DllFileName + "</DllFileName>\r\n";
                xml += "\t\t\t\t<ClientUsage>" + this.sessionParams.ClientSettings.ClientUsage + "</ClientUsage>\r\n";
                xml += "\t\t\t</SessionParams>\r\n";
            }

            xml += "\t\t\t<Input1>" + this._cameraInput1.ToString() + "</Input1>\r\n";
            xml += "\t\t\t<Input2>" + this._cameraInput2.ToString() + "</Input2>\r\n";
            if (this._cameraNumbers != null)
            {
                xml += "\t\t\t<CameraNumbers>\r\n";
                foreach (var cameraNumber in this._cameraNumbers)
                {
                    xml += "\t\t\t\t<Number>" + cameraNumber.ToString() + "</Number>\r\n";
                }
                xml += "\t\t\t</CameraNumbers>\r\n";
            }

            xml += "\t\t\t<CameraQuality>" + this._cameraQuality + "</CameraQuality>\r\n";
            xml += "\t\t\t<StreamingResolution>" + this._streamingResolution.Width + "x" + this._streamingResolution.Height + "</StreamingResolution>\r\n";
            xml += "\t\t\t<DeviceExtraValue>" + this._extraValue + "</DeviceExtraValue>\r\n";
            if (this._extraValues != null)
            {
                xml += "\t\t\t<DeviceExtraValues>\r\n";
                foreach (var aValue in _extraValues)
                {
                    xml += "\t\t\t\t<Value>" + aValue + "</Value>\r\n";
                }
                xml += "\t\t\t</DeviceExtraValues>\r\n";
            }
            // Playback time uses year/month/day order and a 24-hour clock.
            if (this._cameraPlaybackStartTime != null)
                xml += "\t\t\t<CameraPlaybackStartTime>" + this._cameraPlaybackStartTime.Value.ToString("yyyy/MM/dd HH:mm:ss") + "</CameraPlaybackStartTime>\r\n";

            if (workerProc != null)
            {
                xml += "\t\t\t<Process>\r\n";
                xml += "\t\t\t\t<ID>" + workerProc.Id.ToString() + "</ID>\r\n";
                xml += "\t\t\t\t<Name>" + workerProc.ProcessName.ToString() + "</Name>\r\n";
                xml += "\t\t\t\t<StartTime>" + workerProc.StartTime.ToString("yyyy/MM/dd HH:mm:ss.fff") + "</StartTime>\r\n";
                xml += "\t\t\t\t<StartInfo.Arguments>" + workerProc.StartInfo.Arguments.Replace("/pass:" + this.SessionParams.Password + "\"", "/pass:****\"") + "</StartInfo.Arguments>\r\n";
                xml += "\t\t\t\t<HasExited>" + workerProc.HasExited.ToString() + "</HasExited>\r\n";
                xml += "\t\t\t\t<Threads>" + workerProc.Threads.Count.ToString() + "</Threads>\r\n";
                xml += "\t\t\t</Process>\r\n";
            }

            //Make a copy of our client objects...

            Dictionary<string, DeviceControllerClient> clients = new Dictionary<string, DeviceControllerClient>(this.clients);
            // The client list comes from a copy of the dictionary, and the section is left out
            // when there are no clients.
            if (clients.Count > 0)
            {
                xml += "\t\t\t<ClientCount>" + clients.Values.Count.ToString() + "</ClientCount>\r\n";
                xml += "\t\t\t<Clients>\r\n";
                foreach (DeviceControllerClient client in clients.Values)
                {
                    xml += client.ToXML();
                }
                xml += "\t\t\t</Clients>\r\n";
            }
            
            xml += "\t\t</Controller>\r\n";
            return xml;
        }

        /// <summary>
        /// Drives an output for an alarm response and requires on/off or pulse support. It selects
        /// the output number and extra id when the integration supports them, connects if needed,
        /// then switches by SettingsMeta. The nested calls re-enter WorkerStateLock, which Monitor
        /// allows. On any failure the client is removed and disposed, the reason is appended to
        /// Status, and the exception is rethrown.
        /// </summary>
        public virtual void PerformRelayAction(string clientGuid, DataFactory.ResponseActionInfo info, int relayInput1, int relayInput2, string extraValue)
        {
            try
            {
                lock (this.WorkerStateLock)
                {
                    this.Start();

                    if (!ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IOutputOnOff) &&
                        !ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IOutputPulse))
                    {
                        throw new NotSupportedException("Device integration does not support relays.");
                    }

                    if (ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IOutputMultipleNumbers))
                    {
                        this.SetOutputNumber(clientGuid, relayInput1, extraValue);
                    }

                    if (ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IOutputExtraID))
                    {
                        this.SetOutputExtraId(clientGuid, relayInput2);
                    }

                    //Don't know if this will ever be needed but just in case
                    if (ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IDeviceConnectDisconnect))
                    {
                        this.DeviceConnect(clientGuid);
                    }

                    switch (info.SettingsMeta) 
                    {
                        case "1":
                            this.OutputOn(clientGuid);
                            break;
                        case "2":
                            this.OutputPulse(clientGuid);
                            break;
                        default:
                            this.OutputOff(clientGuid);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                this.RemoveClient(clientGuid);
                this._status += "Failed to perform relay on alarm action. " + ex.Message + "\r\n";
                throw;
            }
        }

        /// <summary>
        /// Prepares back-in-time recording and requires ICameraBackInTime. It applies the camera
        /// number and, ignoring errors, the quality, connects if needed, and moves to the preset,
        /// only logging preset errors. It then starts playback from CameraPlaybackStartTime.
        /// Failures other than those the inner handlers take, including the ArgumentException for a
        /// missing start time, remove and dispose the client, are recorded in Status and rethrown.
        /// </summary>
        public virtual void RecordPreAlarm(string clientGuid, int? presetNumber, string savePath, TimeSpan recordingDuration)
        {
            try
            {
                lock (this.WorkerStateLock)
                {
                    this.Start();

                    if (!ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraBackInTime))
                    {
                        throw new NotSupportedException("Device integration does not support camera playback.");
                    }

                    if (ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultipleNumbers))
                    {
                        this.SetCameraNumber(clientGuid);
                    }

                    if (ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraQuality))
                    {
                        try
                        {
                            this.SetCameraQuality(clientGuid);
                        }
                        catch { }
                    }

                    //Don't know if this will ever be needed but just in case
                    if (ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IDeviceConnectDisconnect))
                    {
                        this.DeviceConnect(clientGuid);
                    }

                    if (presetNumber != null && ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ITelemetryPresetGoTo))
                    {
                        try
                        {
                            this.PresetGoTo(clientGuid, (int)presetNumber);
                        }
                        catch (Exception ex)
                        {
                            DeviceProxy.Log(ex);
                        }
                    }

                    try
                    {
                        this.CameraStartPlayback(clientGuid);
                    }
                    catch (InvalidOperationException ex)
                    {
                        DeviceProxy.Log("Pre-alarm error. Starting live feed. Error info: " + ex.Message);
                        this.CameraStartLive(clientGuid);
                    }
                    catch (FaultException<System.ServiceModel.ExceptionDetail> ex)
                    {
                        // A WCF fault carrying ExceptionDetail gives the worker-side exception's
                        // type name and message. If the type name contains
                        // InvalidOperationException, live video is started instead of playback.
                        // For any other detail type nothing more happens and the method returns.
                        MessageFault messageFault = ex.CreateMessageFault();

                        try
                        {

                            if (messageFault.HasDetail)
                            {
                                ExceptionDetail detail = messageFault.GetDetail<ExceptionDetail>();

                                if (detail.Type.Contains("InvalidOperationException"))
                                {
                                    DeviceProxy.LogError("Pre-alarm error. Starting live feed. Error info: " + detail.Message);
                                    this.CameraStartLive(clientGuid);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Log(e.Message);
                            throw;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.RemoveClient(clientGuid);
                this._status += "Failed to perform pre-alarm recording action. " + ex.Message + "\r\n";
                throw;
            }
        }

        /// <summary>
        /// Switches camera and quality only when the flags ask for it and the integration supports
        /// it. It connects if needed, goes to the preset (errors only logged), then starts live
        /// video. Failures remove and dispose the client, are appended to Status and rethrown.
        /// </summary>
        public virtual void RecordPostAlarm(string clientGuid, int? presetNumber, string savePath, TimeSpan duration, bool doCameraSwitch, bool doQualitySwitch)
        {
            try
            {
                lock (this.WorkerStateLock)
                {
                    this.Start();

                    if (doCameraSwitch && ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultipleNumbers))
                    {
                        this.SetCameraNumber(clientGuid);
                    }

                    if (doQualitySwitch && ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraQuality))
                    {
                        this.SetCameraQuality(clientGuid);
                    }

                    //Don't know if this will ever be needed but just in case
                    if (ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IDeviceConnectDisconnect))
                    {
                        this.DeviceConnect(clientGuid);
                    }

                    if (presetNumber != null && ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ITelemetryPresetGoTo))
                    {
                        try
                        {
                            this.PresetGoTo(clientGuid, (int)presetNumber);
                        }
                        catch (Exception ex)
                        {
                            DeviceProxy.Log(ex);
                        }
                    }

                    this.CameraStartLive(clientGuid);
                }
            }
            catch (Exception ex)
            {
                this.RemoveClient(clientGuid);
                this._status += "Failed to perform post-alarm recording action. " + ex.Message + "\r\n";
                throw;
            }
        }


        /// <summary>
        /// Removes and disposes in one step. The guid must exist; otherwise the lookup throws
        /// KeyNotFoundException before anything is disposed.
        /// </summary>
        protected void RemoveClient(string clientGuid)
        {
            DeviceControllerClient client = null;
            RemoveClient(clientGuid, out client);
            client.Dispose();
        }

        /// <summary>
        /// The duration is NumImages read as seconds. For example, NumImages 15 gives 15 s, and 0
        /// gives a zero TimeSpan.
        /// </summary>
        public static TimeSpan GetRecordingDuration(Rec settingsMeta)
        {
            TimeSpan RecordingDuration = TimeSpan.FromSeconds(10);

            int duration = settingsMeta.NumImages;

            RecordingDuration = TimeSpan.FromSeconds(duration);

            return RecordingDuration;
        }

        /// <summary>
        /// "default" in any letter case maps to Medium. Any other text must match a Quality name
        /// with exact letter case, or be a numeric value, or Enum.Parse throws ArgumentException.
        /// Example: "DEFAULT" gives Medium, while "medium" throws.
        /// </summary>
        public static MidaDex.Devices.Quality GetQuality(Rec settingsMeta)
        {
            MidaDex.Devices.Quality quality = Quality.Medium;

            string qualityString = settingsMeta.Quality;

            if (qualityString.Equals("default", StringComparison.OrdinalIgnoreCase))
            {
                qualityString = "Medium";
            }

            quality = (Quality)Enum.Parse(typeof(Quality), qualityString);

            return quality;
        }
        
        /// <summary>
        /// Any value whose text parses to 0 or more is a preset; unparsable or negative values give
        /// null. Example: "3" gives 3, "0" gives 0, "-2" gives null and "abc" gives null.
        /// </summary>
        public static int? GetPresetNumber(Rec settingsMeta)
        {
            int presetNumber = -1;
            
            if (!int.TryParse(settingsMeta.Preset.ToString(), out presetNumber))
            {
                presetNumber = -1;
            }
            
            if (presetNumber > -1)
            {
                return presetNumber;
            }
            
            return null;
        }
        
        /// <summary>
        /// Returns null when pre-alarm recording is off. Otherwise the start is 5 s before the
        /// trigger: the device trigger when present (now minus 5 s if it will not parse); else the
        /// client trigger, converted from UTC into the event's stored time zone when one exists;
        /// else now minus 5 s. Example: client trigger 14:00:10 with a zone two hours ahead of UTC
        /// converts to 16:00:10 and gives a start of 16:00:05.
        /// </summary>
        public static DateTime? GetPlaybackDateTime(Rec settingsMeta, long eventRecordId)
        {
            if (!settingsMeta.RecordPrealarm)
            {
                return null;
            }

            DateTime playbackStartTime = new DateTime();
            int preAlarmSeconds = -5;

            // The lookup returns the device trigger first and the client trigger second. An array
            // with fewer than two elements throws IndexOutOfRangeException here.
            string[] dateTimeStringArr = MidaDex.Proxy.Device_Control.DataFactory.GetDateTimeForBackInTime(eventRecordId);
            string deviceTriggerString = dateTimeStringArr[0].ToString();
            string clientTriggerString = dateTimeStringArr[1].ToString();

            if (!string.IsNullOrEmpty(deviceTriggerString))
            {
                if (!DateTime.TryParse(deviceTriggerString, out playbackStartTime))
                {
                    playbackStartTime = DateTime.Now.AddSeconds(preAlarmSeconds);
                }
                else
                {
                    playbackStartTime = playbackStartTime.AddSeconds(preAlarmSeconds);
                }
            }
            else if (!string.IsNullOrEmpty(clientTriggerString))
            {
                DateTime clientTrigger;
                if (!DateTime.TryParse(clientTriggerString, out clientTrigger))
                {
                    clientTrigger = DateTime.Now.AddSeconds(preAlarmSeconds);
                }

                string timeZoneId = MidaDex.Proxy.Device_Control.DataFactory.GetTimeZoneIDForEventRecord(eventRecordId);

                // An unknown or invalid zone id is rethrown. Other conversion errors are ignored,
                // and the unconverted trigger is used. The finally sets the start time in every
                // case, but the value reaches the caller only when nothing is rethrown.
                if (!string.IsNullOrEmpty(timeZoneId))
                {
                    try
                    {
                        TimeZoneInfo clientTimeZone = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
                        clientTrigger = Convert(clientTrigger, TimeZoneInfo.Utc, clientTimeZone);
                    }
                    catch (TimeZoneNotFoundException)
                    {
                        throw;
                    }
                    catch (InvalidTimeZoneException)
                    {
                        throw;
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        playbackStartTime = clientTrigger.AddSeconds(preAlarmSeconds);
                    }
                }
                else
                {
                    playbackStartTime = clientTrigger.AddSeconds(preAlarmSeconds);
                }
            }
            else
            {
                playbackStartTime = DateTime.Now.AddSeconds(preAlarmSeconds);
            }

            return playbackStartTime;
        }

        /// <summary>
        /// Drops the Kind so TimeZoneInfo.ConvertTime treats the value as time in the source zone.
        /// ConvertTime throws ArgumentException when a value's Kind disagrees with the source zone,
        /// for example a Local value with a UTC source. Milliseconds are kept; smaller fractions of
        /// a second are dropped.
        /// </summary>
        private static DateTime Convert(DateTime dateTime, TimeZoneInfo sourceTimezone, TimeZoneInfo destinationTimezone)
        {
            DateTime unspecifiedKind = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond, DateTimeKind.Unspecified);

            return TimeZoneInfo.ConvertTime(unspecifiedKind, sourceTimezone, destinationTimezone);
        }
    }
}
