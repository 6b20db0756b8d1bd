using MidaDex.Devices;
using static MidaDex.Proxy.DataFactory;
using MidaDex.Proxy.Device_Control;
using MidaDex.Proxy.RemoteProxy;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ServiceModel;
using MidaDex.MediaServer.Rtmp;
using DeviceProxyWorker;
using MidaDex.Proxy.Database;
using DataType = DeviceProxyWorker.RalroRo.DataType;

namespace MidaDex.Proxy
{  
    /// <summary>
    /// This inherited device controller is used in order to route commands to a specific remote proxy. This is done by
    /// triggering a remote call for the specific function then returning the value accordingly or performing the action 
    /// accordingly. This type of device controller does not support cpnmunicating with the device
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class DeviceControllerRouter : DeviceController, IRemoteProxyChannelCallback
    {
        // This device controller will always route since clients
        // only connect to the local proxy when connecting without a device
        private bool _forwardCreateControllerComplete  = false;
        /// <summary>
        /// Completion flags for the three setup calls. Each is set to true only by its worker
        /// thread, and only after the remote call returns without an exception.
        /// SetRemoteProxyCommunicationChannel polls them in 100 ms steps. A flag still false at the
        /// timeout means the call failed or is still running, and setup is abandoned. The shown
        /// code only ever sets these flags to true.
        /// </summary>
        private bool _forwardGetImplementedInterfacesComplete = false;
        /// <summary>
        /// Interface names returned by ForwardGetImplementedInterfaces. They are copied into
        /// SessionParams only when non-null, so a null reply leaves the freshly cleared interface
        /// list empty.
        /// </summary>
        private string[] _interfacesResult = null;
        /// <summary>
        /// Set by ForwardAttachServerConnectionThread once the remote proxy has accepted this host
        /// as a media target with media sending off.
        /// </summary>
        private bool _forwardAttachServerConnectionComplete = false;
        /// <summary>
        /// Guid of the worker the remote proxy created for this router. It stays empty until
        /// ForwardCreateControllerThread succeeds, and it replaces workerGuid only after
        /// _forwardCreateControllerComplete has been seen as true.
        /// </summary>
        private string _newWorkerGuid = "";

        /// <summary>
        /// <see cref="DeviceController::PerformRelayAction"/>
        /// </summary>
        public override void PerformRelayAction(string clientGuid, ResponseActionInfo info, int relayInput1,
            int relayInput2, string extraValue)
        {
            // WorkerStateLock makes this pair of remote calls run as one unit, so no other
            // forwarded command can run between setting the extra value and triggering the relay.
            lock (WorkerStateLock)
            {
                try
                {
                    // The extra value is sent before the relay request, so the remote worker
                    // already holds this value when the relay action reaches it.
                    RemoteProxyCommunicationChannel.ForwardSetDeviceExtraValue(workerGuid, extraValue);
                    RemoteProxyCommunicationChannel.ForwardPerformRelayAction(workerGuid, info, relayInput1, relayInput2);
                }
                catch (Exception ex)
                {
                    // On any failure the client is dropped from this controller and a line is
                    // appended to _status. The exception is then rethrown unchanged, so the caller
                    // still sees the original error.
                    RemoveClient(clientGuid);
                    _status += "Failed to perform relay on alarm action. " + ex.Message + "\r\n";
                    throw;
                }
            }
        }

        /// <summary>
        /// <see cref="DeviceController::RecordPreAlarm"/>
        /// </summary>
        public override void RecordPreAlarm(string clientGuid, int? presetNumber, string savePath,
          TimeSpan recordingDuration)
        {
            lock (WorkerStateLock)
            {
                try
                {
                    // The attach call with true asks the remote proxy to send media data to this
                    // host. It is sent before the recording request, so media produced by the
                    // recording can flow back through this router.
                    RemoteProxyCommunicationChannel.ForwardAttachServerConnection(workerGuid, InterProxyServiceHost.Instance.Host, true);
                    RemoteProxyCommunicationChannel.ForwardRecordPreAlarm(workerGuid, presetNumber, savePath, recordingDuration);
                }
                catch (Exception ex)
                {
                    RemoveClient(clientGuid);
                    _status += "Failed to perform pre-alarm recording action. " + ex.Message + "\r\n";
                    throw;
                }
            }
        }

        /// <summary>
        /// <see cref="DeviceController::RecordPostAlarm"/>
        /// </summary>
        public override void RecordPostAlarm(string clientGuid, int? presetNumber, string savePath,
            TimeSpan duration, bool doCameraSwitch, bool doQualitySwitch)
        {
            lock (WorkerStateLock)
            {
                try
                {
                    // As in RecordPreAlarm, media sending is switched on before the post-alarm
                    // recording is forwarded with its camera and quality switch flags.
                    RemoteProxyCommunicationChannel.ForwardAttachServerConnection(workerGuid, InterProxyServiceHost.Instance.Host, true);
                    RemoteProxyCommunicationChannel.ForwardRecordPostAlarm(workerGuid, presetNumber, savePath, duration,
                        doCameraSwitch, doQualitySwitch);
                }
                catch (Exception ex)
                {
                    RemoveClient(clientGuid);
                    _status += "Failed to perform post-alarm recording action. " + ex.Message + "\r\n";
                    throw;
                }
            }
        }

        /// <summary>
        /// Creates a new DeviceControllerRouter, should only be used to create new worker guids
        /// </summary>
        /// <param name="sessionParams"></param>
        public DeviceControllerRouter(SessionParams sessionParams) : base(sessionParams, DeviceControllerType.ROUTER_CONTROLLER)
        {
            // workerGuid here is the value the base constructor assigned. It is replaced by the
            // remote worker's guid during SetRemoteProxyCommunicationChannel.
            Log("Creating a new router controller: " + workerGuid, "");
            _workerInDatabase = true; // Do not store it in the database as it is being forwarded (The other proxy has already stored this worker)
            // The audio and video stream sources are created and started in the constructor, so
            // they exist before any DataAvailable callback can write media into them.
            SetUpMediaStream();
            StartRouterHealthCheckThread();
        }

        /// <summary>
        /// <see cref="DeviceController::CameraInput1"/>
        /// </summary>
        public override int CameraInput1
        {
            get
            {
                return _cameraInput1;
            }
            set
            {
                // The value is stored locally before anything else. The getter, GetNextServer and
                // ForwardCreateControllerThread therefore see it even when no channel is set yet
                // or the forward fails. While RemoteProxyCommunicationChannel is null, as before
                // setup, the value is only kept locally.
                _cameraInput1 = value;
                if (RemoteProxyCommunicationChannel != null)
                {
                    try
                    {
                        // Forward errors are logged and swallowed, so assigning this property
                        // never throws even when the remote proxy is unreachable.
                        RemoteProxyCommunicationChannel.ForwardSetCameraNumberValue(workerGuid, _cameraInput1);
                    }
                    catch (Exception ex)
                    {
                        Log(ex.Message, "");
                    }
                }
            }
        }

        /// <summary>
        /// <see cref="DeviceController::CameraInput2"/>
        /// </summary>
        public override int CameraInput2
        {
            get
            {
                return _cameraInput2;
            }
            set
            {
                // Unlike CameraInput1, this value is kept only locally and is never forwarded to
                // the remote proxy.
                _cameraInput2 = value;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::CameraNumbers"/>
        /// </summary>
        public override int[] CameraNumbers
        {
            get
            {
                return _cameraNumbers;
            }
            set
            {
                // Same pattern as CameraInput1. The array reference is stored locally, then pushed
                // to the remote worker when a channel exists; forward errors are only logged.
                _cameraNumbers = value;
                if (RemoteProxyCommunicationChannel != null)
                {
                    try
                    {
                        RemoteProxyCommunicationChannel.ForwardSetCameraNumbersValue(workerGuid, _cameraNumbers);
                    }
                    catch (Exception ex)
                    {
                        Log(ex.Message, "");
                    }
                }
            }
        }

        /// <summary>
        /// <see cref="DeviceController::CameraQuality"/>
        /// </summary>
        public override Quality CameraQuality
        {
            get
            {
                return _cameraQuality;
            }
            set
            {
                // The quality is stored first, so GetNextServer's QUALITY lookup and
                // ForwardCreateController use it even when forwarding fails.
                _cameraQuality = value;
                if (RemoteProxyCommunicationChannel != null)
                {
                    try
                    {
                        RemoteProxyCommunicationChannel.ForwardSetCameraQualityValue(workerGuid, _cameraQuality);
                    }
                    catch (Exception ex)
                    {
                        Log(ex.Message, "");
                    }
                }
            }
        }

        /// <summary>
        /// <see cref="DeviceController::StreamingResolution"/>
        /// </summary>
        public override Size StreamingResolution
        {
            get
            {
                return _streamingResolution;
            }
            set
            {
                // The resolution is also read by GetNextServer, through GetSizeID, and by
                // SetCameraNumber, SetCameraMultiple and CameraStartPlayback. Setting it here
                // keeps those later calls in step with the remote worker.
                _streamingResolution = value;
                if (RemoteProxyCommunicationChannel != null)
                {
                    try
                    {
                        RemoteProxyCommunicationChannel.ForwardSetStreamingResolutionValue(workerGuid, _streamingResolution);
                    }
                    catch (Exception ex)
                    {
                        Log(ex.Message, "");
                    }
                }
            }
        }

        /// <summary>
        /// <see cref="DeviceController::CameraPlaybackStartTime"/>
        /// </summary>
        public override DateTime? CameraPlaybackStartTime
        {
            get
            {
                return _cameraPlaybackStartTime;
            }
            set
            {
                // A null start time is stored and forwarded as is. CameraStartPlayback refuses to
                // run while this is null.
                _cameraPlaybackStartTime = value;
                if (RemoteProxyCommunicationChannel != null)
                {
                    try
                    {
                        RemoteProxyCommunicationChannel.ForwardSetCameraPlaybackStartTimeValue(workerGuid, _cameraPlaybackStartTime);
                    }
                    catch (Exception ex)
                    {
                        Log(ex.Message, "");
                    }
                }
            }
        }

        /// <summary>
        /// <see cref="DeviceController::ExtraValue"/>
        /// </summary>
        public override string ExtraValue
        {
            get
            {
                return _extraValue;
            }
            set
            {
                // The extra value feeds the CAMERA_NUMBER server lookup and controller creation,
                // and it is also pushed to the remote worker when a channel exists.
                _extraValue = value;
                if (RemoteProxyCommunicationChannel != null)
                {
                    try
                    {
                        RemoteProxyCommunicationChannel.ForwardSetDeviceExtraValue(workerGuid, _extraValue);
                    }
                    catch (Exception ex)
                    {
                        Log(ex.Message, "");
                    }
                }
            }
        }

        /// <summary>
        /// <see cref="DeviceController::ExtraValues"/>
        /// </summary>
        public override string[] ExtraValues
        {
            get
            {
                return _extraValues;
            }
            set
            {
                // The multi-camera counterpart of ExtraValue. It is used with CameraNumbers in the
                // CAMERA_NUMBERS and QUALITY lookups.
                _extraValues = value;
                if (RemoteProxyCommunicationChannel != null)
                {
                    try
                    {
                        RemoteProxyCommunicationChannel.ForwardSetDeviceExtraValues(workerGuid, _extraValues);
                    }
                    catch (Exception ex)
                    {
                        Log(ex.Message, "");
                    }
                }
            }
        }

        /// <summary>
        /// Runs while routing is active, it periodically makes sure the connection with
        /// the remote proxy is alive
        /// </summary>
        public void LocalToRemoteHeartbeatThread()
        {
            // The loop runs only while _routing is true. Setup sets _routing before it starts this
            // thread, and the catch below clears it, so a single failed heartbeat ends the loop.
            while (_routing)
            {
                try
                {
                    // Any exception from this call, whether a timeout, a closed channel or a
                    // remote error, counts as losing the remote proxy.
                    RemoteProxyCommunicationChannel.LocalToRemoteHeartbeat(workerGuid);
                }
                catch (Exception)
                {
                    // Clients are told that both streams are gone, video first and then audio, but
                    // only when there are clients to tell.
                    if (clients.Count > 0)
                    {
                        InputStreamLost(true);
                        InputStreamLost(false);
                    }
                    // _routing is cleared before the state change, so the wait loop below returns
                    // at its first check instead of sleeping again.
                    _routing = false;
                    lock (WorkerStateLock)
                    {
                        Log("Router has lost connection with the remote proxy. Removing router controller", "");
                        _status += "Router has lost connection with the remote proxy. Removing router controller\r\n";
                        // The controller is marked Disposing under WorkerStateLock. From then on
                        // RemoteToLocalHeartbeat answers false.
                        ControllerStateHelper.SetState(ref controllerState, ControllerState.Disposing);
                    }
                }
                // Wait 5 seconds before checking again, this is done in 100ms steps to allow for faster closure
                for (int i = 0; i < 50; i++)
                {
                    // The roughly 5 s wait is made of 50 steps of 100 ms (50 × 100 = 5000 ms).
                    // Checking _routing at each step means a stop is noticed within about 100 ms
                    // instead of after the full pause.
                    if (!_routing)
                    {
                        return;
                    }
                    System.Threading.Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Returns the next appropriate server from the database server list depending on the session parameter type
        /// </summary>
        /// <param name="sessionParameterType">Determines what fields will be matched between the session parameter and the list of servers</param>
        /// <returns>The next best server match or null if none found</returns>
        private ProxyServerRecord GetNextServer(SessionParameterType sessionParameterType)
        {
            ProxyServerRecord record = null;
            // Each case calls a different GetProxyServer overload, matching the database servers
            // on the session values chosen by sessionParameterType. The resolution is always
            // passed as the size id that GetSizeID returns for StreamingResolution.
            switch (sessionParameterType)
            {
                case SessionParameterType.CAMERA_NUMBER:
                    // The single-camera lookup matches CameraInput1, ExtraValue and the size id.
                    record = InterProxyServiceHost.Instance.ProxyDataSource.GetProxyServer(sessionParams, CameraInput1,
                        ExtraValue, InterProxyServiceHost.Instance.GetSizeID(StreamingResolution));
                    break;
                case SessionParameterType.CAMERA_NUMBERS:
                    record = InterProxyServiceHost.Instance.ProxyDataSource.
                        GetProxyServer(sessionParams, CameraNumbers, ExtraValues, InterProxyServiceHost.Instance.GetSizeID(StreamingResolution));
                    break;
                case SessionParameterType.QUALITY:
                    // The quality lookup uses the multi-camera fields when CameraNumbers is set
                    // and the single-camera fields otherwise, and it adds CameraQuality as an int
                    // in both cases.
                    if (CameraNumbers != null)
                    {
                        record = InterProxyServiceHost.Instance.ProxyDataSource.GetProxyServer(sessionParams, CameraNumbers,
                            ExtraValues, InterProxyServiceHost.Instance.GetSizeID(StreamingResolution), (int)CameraQuality);
                    }
                    else
                    {
                        record = InterProxyServiceHost.Instance.ProxyDataSource.GetProxyServer(sessionParams, CameraInput1,
                            ExtraValue, InterProxyServiceHost.Instance.GetSizeID(StreamingResolution), (int)CameraQuality);
                    }
                    break;
                case SessionParameterType.PLAYBACK:
                    // The playback lookup passes only the session parameters and a false flag; no
                    // camera or resolution values take part.
                    record = InterProxyServiceHost.Instance.ProxyDataSource.GetProxyServer(sessionParams, false);
                    break;
                // NONE and any value not listed above fall through to the lookup on session
                // parameters alone.
                case SessionParameterType.NONE:
                default:
                    record = InterProxyServiceHost.Instance.ProxyDataSource.GetProxyServer(sessionParams);
                    break;
            }
            return record;
        }

        /// <summary>
        /// Sets up the communication with the remote proxy
        /// </summary>
        /// <param name="client">The client that will communicate with the proxy</param>
        /// <param name="baseWorkerGuid">The base worker guid to connect to (if we are a subsequent controller in the system)</param>
        /// <param name="sessionParameterType">Determines what session parameters will be matched to the database to determine the suitable proxy server</param>
        /// <returns>True if the communication link has been established, false otherwise</returns>
        public bool SetRemoteProxyCommunicationChannel(RemoteProxyClient client, string baseWorkerGuid,
            SessionParameterType sessionParameterType)
        {
            // The result is decided inside the lock, but CloseController runs after the lock is
            // released when the result is false.
            bool success = false;
            lock (WorkerStateLock)
            {
                /* Open the specified channel in the system.
                 * Set the instance context;
                 * The send call is done with a thread.  This is because we need to return true as quickly as possible.  
                 * This frees up the local proxy to return the new worker guid.  Once the Upload completes "sending media" the controller has 
                 * already started up. 
                 * The start worker will also be done while the sending of media is complete. 
                 * By the time the device controller is used both of these threads should have completed.
                 */
                _connecting = true; // Make sure we do this before we open the communication channel.
                // The channel is stored before it is opened, and an InstanceContext wrapping this
                // object is attached. The remote proxy's callbacks (DataAvailable,
                // RemoteToLocalHeartbeat, SendHeaderTag and the rest) therefore arrive on this
                // instance. The service behaviour allows them to run concurrently.
                RemoteProxyCommunicationChannel = client;
                RemoteProxyCommunicationChannel.InstanceContext = new InstanceContext(this);
                bool connectionSuccess = false;
                // Counts failed connection attempts per endpoint. After the retry, an endpoint
                // with a count of 2 marks an incoming connection problem on that host; otherwise
                // the problem is treated as outgoing.
                Dictionary<String, int> endpointAttempts = new Dictionary<string, int>();
                // The retry loop runs while attempt < 2 and each failed retry increments it, so at
                // most one retry follows the first failure.
                int attempt = 1;
                bool wasHostLocal = false;
                try
                {
                    // The first attempt uses the endpoint the client was built with.
                    RemoteProxyCommunicationChannel.Open();
                    connectionSuccess = true;
                }
                catch (Exception ex)
                {
                    Log("Failed to connect to remote system: " + ex.ToString(), "");

                    // The original endpoint is recorded with one failure. ServerCleanup runs
                    // before the replacement is chosen and again after each failed retry.
                    endpointAttempts.Add(client.Endpoint, 1);
                    InterProxyServiceHost.Instance.ProxyDataSource.ServerCleanup();
                    /* The original connection attempt failed, try and connect to another server OTHER  than then with the specified guid
                     * This number can be changed to add more attempts. If no connection
                     * can be established the controller will not be created
                     */
                    while (attempt < 2)
                    {
                        Log("Failed to initialise remote connection, retrying...", "");
                        ProxyServerRecord record = null;
                        try
                        {
                            // If choosing a server throws, no retry is made. The original endpoint
                            // then keeps a count of 1, so the outcome is an outgoing connection
                            // alarm.
                            record = GetNextServer(sessionParameterType);
                        }
                        catch (Exception nex)
                        {
                            Log("No other proxy server available to connect to: " + nex.Message, "");
                            break;
                        }
                        try
                        {
                            Log("Connection attempt: " + attempt, "");
                            // When the database offers this server itself, retrying stops with
                            // wasHostLocal set. No alarm is raised, but connectionSuccess stays
                            // false, so the method still returns false.
                            if (InterProxyServiceHost.Instance.ServerID == record.ID)
                            {
                                wasHostLocal = true;
                                break; // endpoint is local host, exit as local host should already have been handled.
                            }
                            // The retry reopens the same channel object against the host and port
                            // of the chosen record.
                            RemoteProxyCommunicationChannel.Open(record.Host, record.Port);
                            connectionSuccess = true;
                            break;
                        }
                        catch (Exception eex)
                        {
                            Log("Failed to connect to remote system: " + eex.ToString(), "");
                            connectionSuccess = false;
                            attempt++;

                            // Example: the first attempt to A fails and the retry picks A again,
                            // so A's count becomes 2 and the alarm names A as an incoming
                            // connection failure. If the retry picks B and fails, A and B each
                            // have 1 and the alarm is outgoing.
                            if (endpointAttempts.ContainsKey(record.Endpoint))
                            {
                                endpointAttempts[record.Endpoint]++;
                            }
                            else
                            {
                                endpointAttempts.Add(record.Endpoint, 1);
                            }
                            InterProxyServiceHost.Instance.ProxyDataSource.ServerCleanup();
                        }
                    }
                }
                Log("Connection Success: " + connectionSuccess + " | Local: " + wasHostLocal, "");
                // Alarms are raised only when no connection was made and the failure was not cut
                // short by picking this server.
                if (!connectionSuccess && !wasHostLocal) // If both attempts failed and the host was not local then check the reactions required
                {
                    bool outgoingConnectionAttemp = true;
                    string failedHost = "";
                    // outgoingConnectionAttemp starts true and is flipped by any endpoint that
                    // failed twice. If several endpoints had a count of 2, failedHost would name
                    // the last one enumerated.
                    foreach (KeyValuePair<String, int> kvp in endpointAttempts)
                    {
                        Log(kvp.Key + " - " + kvp.Value, "");
                        if (kvp.Value == 2)
                        { // If both connections attempts have failed to this host, then it an incomming connection issue
                            failedHost = kvp.Key;
                            outgoingConnectionAttemp = false;
                        }
                    }
                    if (outgoingConnectionAttemp)
                    {
                        Log("Raising OUTGOING_NETWORK_CONNECTION alarm!", "");
                        InterProxyServiceHost.Instance.RaiseAlarm(PLBAlarmType.OUTGOING_NETWORK_CONNECTION, "", "");
                    }
                    else
                    {
                        Log("Raising INCOMMING_NETWORK_CONNECTION alarm!", "");
                        InterProxyServiceHost.Instance.RaiseAlarm(PLBAlarmType.INCOMMING_NETWORK_CONNECTION, failedHost, "");
                    }
                }
                // _connecting covers only the channel opening phase and is cleared before the
                // remote worker is created.
                _connecting = false;
                if (connectionSuccess && !wasHostLocal)
                {
                    try
                    {
                        // A new remote worker is requested only when session parameters exist and
                        // no base worker guid was given. Otherwise this router adopts
                        // baseWorkerGuid and shares that existing remote worker.
                        if (this.SessionParams != null && baseWorkerGuid == "" ) // Only create a new worker if we don't already have one to start. 
                        {
                            // Of the client settings, only ClientUsage is passed on to the remote
                            // worker, and only when ClientSettings is present.
                            SessionSettings settings = new SessionSettings();
                            if (sessionParams.ClientSettings != null)
                            {
                                settings.ClientUsage = sessionParams.ClientSettings.ClientUsage;
                            }

                            // Creation runs on a background thread with
                            // DeviceProxy.MAX_THREAD_HEAP_SIZE as its maximum stack size. This
                            // method meanwhile waits on _forwardCreateControllerComplete instead
                            // of blocking on the remote call itself.
                            new System.Threading.Thread(
                                delegate() { ForwardCreateControllerThread(settings, sessionParameterType); }, DeviceProxy.MAX_THREAD_HEAP_SIZE){ IsBackground = true, Name = "ForwardCreateController Thread" }.Start();
                            // The counter grows by 100 for each 100 ms sleep, so the wait lasts
                            // about InterProxyControllerCreationTimeout milliseconds. For example,
                            // 3000 allows at most 30 sleeps before giving up.
                            for (int i = 0; i < InterProxyServiceHost.Instance.InterProxyControllerCreationTimeout; i += 100) // Wait for up to the timeout (+- 100ms)
                            {
                                if (_forwardCreateControllerComplete) { break; } // exit the wait code if completed
                                System.Threading.Thread.Sleep(100); // Sleep for 100 ms
                            }
                            // The thread swallows its own exceptions, so a failed creation shows
                            // up here only as a timeout. The exception thrown here is caught
                            // below, and the method returns false after closing the controller.
                            if (!_forwardCreateControllerComplete) // If we did not receive a result.
                            {
                                throw new Exception("Failed to create a new controller on the remote server. The creation command took too long to complete.");
                            }
                            Log("Changing worker guid from: " + workerGuid + " to: " + _newWorkerGuid, "");
                            // From here on every forward uses the remote worker's guid. This must
                            // happen before the interface and attach threads start, since both
                            // read workerGuid when they run.
                            workerGuid = _newWorkerGuid;
                        }
                        else
                        {
                            Log("Found existing controller. Connecting to BASE_CONTROLLER", "");
                            Log("Changing worker guid from: " + workerGuid + " to: " + baseWorkerGuid, "");
                            // The existing remote worker is used as is; no creation request is
                            // sent.
                            workerGuid = baseWorkerGuid;
                            // Do nothing else, we already have a workerguid, so connect to the base.
                        }
                        if (this.SessionParams != null)
                        {
                            // The interface list is replaced with an empty list before the remote
                            // reply is added, so entries from an earlier session do not survive.
                            this.SessionParams.StringInterfaceImplementationList = new List<string>();
                            if (RemoteProxyCommunicationChannel != null)
                            {
                                new System.Threading.Thread(
                                    delegate() { ForwardGetImplementedInterfacesThread(); }, DeviceProxy.MAX_THREAD_HEAP_SIZE) { IsBackground = true, Name = "ForwardGetImplementedInterfaces Thread" }.Start();
                                // This wait and the attach wait below are bounded by
                                // InterProxyAdditionalTimeout, again in 100 ms steps.
                                for (int i = 0; i < InterProxyServiceHost.Instance.InterProxyAdditionalTimeout; i += 100) // Wait for up to the timeout (+- 100ms)
                                {
                                    if (_forwardGetImplementedInterfacesComplete) { break; } // exit the wait code if completed
                                    System.Threading.Thread.Sleep(100); // Sleep for 100 ms
                                }
                                if (!_forwardGetImplementedInterfacesComplete) // If we did not receive a result.
                                {
                                    throw new Exception("Failed to create a new controller on the remote server. The get implemented interfaces command took too long to complete.");
                                }
                                if (_interfacesResult != null)
                                {
                                    // The remote interface names are appended to the just-cleared
                                    // list, so the local session advertises what the remote worker
                                    // implements.
                                    this.SessionParams.StringInterfaceImplementationList.AddRange(_interfacesResult);
                                    Log("Setting implemented interfaces! Count: " +
                                        this.SessionParams.StringInterfaceImplementationList.Count, "");
                                }
                            }
                        }
                        if (RemoteProxyCommunicationChannel != null)
                        {
                            // The server connection is attached with media sending off. Sending is
                            // switched on later, when a client attaches through
                            // AttachRTMPServerConnection or ReAttachRTMPServerConnection, or when
                            // an alarm recording starts.
                            new System.Threading.Thread(
                                delegate() { ForwardAttachServerConnectionThread(); }, DeviceProxy.MAX_THREAD_HEAP_SIZE) { IsBackground = true, Name = "ForwardAttachServerConnection Thread" }.Start();
                            for (int i = 0; i < InterProxyServiceHost.Instance.InterProxyAdditionalTimeout; i += 100) // Wait for up to the timeout (+- 100ms)
                            {
                                if (_forwardAttachServerConnectionComplete) { break; } // exit the wait code if completed
                                System.Threading.Thread.Sleep(100); // Sleep for 100 ms
                            }
                            if (!_forwardAttachServerConnectionComplete) // If we did not receive a result.
                            {
                                throw new Exception("Failed to create a new controller on the remote server. The attach server connection command took too long to complete.");
                            }
                        }
                        else
                        {
                            // Without a channel setup cannot go on; this exception is caught below
                            // like the timeouts.
                            throw new Exception("Remote connection is null!");
                        }
                        // _routing must be true before the heartbeat thread starts, or its loop
                        // would exit at once.
                        _routing = true;
                        // This thread maintains the connection between the proxies
                        System.Threading.Thread healthCheckThread = new System.Threading.Thread(
                            new System.Threading.ThreadStart(LocalToRemoteHeartbeatThread), DeviceProxy.MAX_THREAD_HEAP_SIZE);
                        healthCheckThread.Start();
                        Log("Remote connection established!", "");
                        success = true;
                    }
                    catch (Exception ex)
                    {
                        // Any failure after the channel opened, whether a timeout, a null channel
                        // or a remote error, turns into a false result. The controller is then
                        // closed below.
                        Log("Failed to initialise router controller. " + ex.ToString(), "");
                        success = false;
                    }
                }
                else
                {
                    success = false;
                }
            }
            if (!success)
            {
                // A failed setup always closes this controller, so callers must not reuse it after
                // a false return.
                CloseController();
            }
            return success;
        }

        /// <summary>
        /// Runs on the setup thread. It sends every session parameter and the current camera values
        /// to the remote proxy, which creates its own worker and returns that worker's guid. The
        /// casts to the RemoteProxy enums convert by underlying numeric value. On failure it only
        /// logs, and the waiting caller times out.
        /// </summary>
        public void ForwardCreateControllerThread(SessionSettings settings, SessionParameterType sessionParameterType)
        {
            try
            {
                _newWorkerGuid = RemoteProxyCommunicationChannel.ForwardCreateController(sessionParams.DllFileName, 
                    sessionParams.DllTypeName, sessionParams.Host, sessionParams.Port, sessionParams.User, 
                    sessionParams.Password, sessionParams.Extra, settings, 
                    sessionParams.AuthInfo, (RemoteProxy.WorkerType)sessionParams.WorkerType, sessionParams.RequiresDatabaseAccess, 
                    CameraInput1, ExtraValue, CameraNumbers, ExtraValues, StreamingResolution, CameraQuality, 
                    (RemoteProxy.SessionParameterType)sessionParameterType);
                // The flag is set only after _newWorkerGuid has been assigned, so the caller reads
                // the guid only once it is present.
                _forwardCreateControllerComplete = true;
            }
            catch (Exception ex)
            {
                Log(ex.Message, "");
            }
        }

        /// <summary>
        /// Reads workerGuid when it runs, which by then is the remote worker's guid. On failure it
        /// only logs, leaving the flag false for the caller's timeout.
        /// </summary>
        public void ForwardGetImplementedInterfacesThread()
        {
            try
            {
                _interfacesResult = RemoteProxyCommunicationChannel.ForwardGetImplementedInterfaces(workerGuid);
                _forwardGetImplementedInterfacesComplete = true;
            }
            catch(Exception ex)
            {
                Log(ex.Message, "");
            }
        }

        /// <summary>
        /// Registers this host with the remote worker with media sending off (false). Success is
        /// reported only through _forwardAttachServerConnectionComplete.
        /// </summary>
        private void ForwardAttachServerConnectionThread()
        {
            try
            {
                RemoteProxyCommunicationChannel.ForwardAttachServerConnection(workerGuid, InterProxyServiceHost.Instance.Host, false);
                _forwardAttachServerConnectionComplete = true;
            }
            catch (Exception ex)
            {
                Log(ex.Message, "");
            }
        }

        /// <summary>
        /// Sets up the media stream stream source
        /// </summary>
        public void SetUpMediaStream()
        {
            // Two stream sources are created, labelled VIDEO and AUDIO. Both raise FLVTagReceived
            // and HeaderTagsReceived into the same handlers, and each is started with Play as soon
            // as its handlers are attached.
            Log("Video stream set up", "");
            videoStreamSource = new RTMPImmixDeviceProxyStreamSource("VIDEO");
            videoStreamSource.FLVTagReceived += new EventHandler<FLVTagEventArgs>(FLVTagReceived);
            videoStreamSource.HeaderTagsReceived += new RTMPImmixDeviceProxyStreamSource.OnHeaderTagsReceived(HeaderTagsReceived);
            videoStreamSource.Play();

            Log("Audio stream set up", "");
            audioStreamSource = new RTMPImmixDeviceProxyStreamSource("AUDIO");
            audioStreamSource.FLVTagReceived += new EventHandler<FLVTagEventArgs>(FLVTagReceived);
            audioStreamSource.HeaderTagsReceived += new RTMPImmixDeviceProxyStreamSource.OnHeaderTagsReceived(HeaderTagsReceived);
            audioStreamSource.Play();
        }

        /// <summary>
        /// <see cref="DeviceController::ClientHeartBeat"/>
        /// </summary>
        public override void ClientHeartBeat(string clientId)
        {
            // Under the read lock, the local client's heartbeat is refreshed when that client is
            // known. The heartbeat is then forwarded to the remote worker even for unknown
            // clients. Errors are logged, not thrown.
            _clientLock.EnterReadLock();
            try
            {
                if (clients.ContainsKey(clientId))
                {
                    DeviceControllerClient client = clients[clientId];
                    client.HeartBeat();
                }
                RemoteProxyCommunicationChannel.ForwardClientHeartBeat(workerGuid, clientId);
            }
            catch (Exception ex)
            {
                Log(ex.Message, "");
            }
            finally
            {
                _clientLock.ExitReadLock();
            }
        }

        /// <summary>
        /// <see cref="DeviceController::AddClient"/>
        /// </summary>
        public override void AddClient(string clientGuid, DeviceControllerClient client)
        {
            // The write lock keeps clients from being added while other threads read the
            // dictionary.
            _clientLock.EnterWriteLock();
            try
            {
                // A controller being disposed accepts no new clients.
                if (IsDisposing)
                {
                    throw new ObjectDisposedException("DeviceControllerRouter", "The current device controller is being disposed");
                }

                // A second add with the same guid keeps the client already stored and ignores the
                // new object, although the log line is still written.
                if (!clients.ContainsKey(clientGuid))
                {
                    clients[clientGuid] = client;
                }
                Log("DeviceControllerRouter-Added client with GUID '" + clientGuid + "' to the device controller", "");
            }
            finally
            {
                _clientLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// <see cref="DeviceController::HasCompleteControl"/>
        /// </summary>
        public override bool HasCompleteControl(string clientGuid)
        {
            _clientLock.EnterReadLock();
            try
            {
                // Only the single local client can have complete control; the remote worker then
                // makes the final decision. Example: with clients {A}, asking for A goes to the
                // remote proxy, while asking for B, or with clients {A, B}, returns false at once.
                if (ClientCount == 1 && clients.ContainsKey(clientGuid))
                {
                    bool hcc = RemoteProxyCommunicationChannel.ForwardHasCompleteControl(workerGuid, clientGuid);
                    return hcc;
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                _clientLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Indicates if the client will have complete control if the connections starts up
        /// </summary>
        public override bool WillHaveCompleteControl
        {
            get
            {
                // The remote proxy is asked only when there are no local clients, because &&
                // short-circuits.
                return ClientCount == 0 && RemoteProxyCommunicationChannel.ForwardWillHaveCompleteControl(workerGuid);
            }
        }

        /// <summary>
        /// <see cref="DeviceController::DeviceConnect"/>
        /// </summary>
        public override bool DeviceConnect(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-DeviceConnect", "");
                // Unknown clients get false without any remote call.
                if (!ContainsClient(clientGuid))
                {
                    return false;
                }
                // An already connected worker returns true at once, without forwarding a second
                // connect.
                if (WorkerStateHelper.CheckState(WorkerState, WorkerState.Connected))
                {
                    return true;
                }
                lock (WorkerStateLock)
                {
                    try
                    {
                        RemoteProxyCommunicationChannel.ForwardDeviceConnect(workerGuid);
                        // Connected is set only after the remote connect returns. On failure it is
                        // cleared and the exception travels up to the outer catch, which logs and
                        // rethrows it.
                        WorkerStateHelper.SetState(ref workerState, WorkerState.Connected);
                    }
                    catch // Failed to connect
                    {
                        WorkerStateHelper.ClearState(ref workerState, WorkerState.Connected);
                        throw;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::DeviceDisconnect"/>
        /// </summary>
        public override void DeviceDisconnect(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-DeviceDisconnect", "");
                if (ContainsClient(clientGuid))
                {
                    // A disconnect is forwarded only for a known client and only while the worker
                    // is marked Connected. Otherwise the method returns without contacting the
                    // remote proxy.
                    lock (WorkerStateLock)
                    {
                        // If disconnect is called and the state was not previously connected then wait until the connection is done before trying to disconnect
                        if (!WorkerStateHelper.CheckState(WorkerState, WorkerState.Connected))
                        {
                            return; // Do not continue if the connection is not connected
                        }
                        if (WorkerStateHelper.CheckState(WorkerState, WorkerState.Connected))
                        {
                            RemoteProxyCommunicationChannel.ForwardDeviceDisconnect(workerGuid);
                            // Connected is cleared only after the remote disconnect succeeds. If
                            // the remote call throws, the flag stays set.
                            WorkerStateHelper.ClearState(ref workerState, WorkerState.Connected);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::SetDeviceConnectionTimeout"/>
        /// </summary>
        public override void SetDeviceConnectionTimeout(string clientGuid, int timeout)
        {
            try
            {
                Log("DeviceControllerRouter-SetDeviceConnectionTimeout", "");
                // clientGuid is not checked here; the timeout applies to the remote worker
                // whichever client asks.
                lock (WorkerStateLock)
                {
                    RemoteProxyCommunicationChannel.ForwardSetDeviceConnectionTimeout(workerGuid, timeout);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::GetDeviceConnectionTimeout"/>
        /// </summary>
        public override int GetDeviceConnectionTimeout(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-GetDeviceConnectionTimeout", "");
                lock (WorkerStateLock)
                {
                    // The returned value comes entirely from the remote worker; nothing is cached
                    // locally.
                    int timeout = RemoteProxyCommunicationChannel.ForwardGetDeviceConnectionTimeout(workerGuid);
                    return timeout;
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::DeviceConfigurationGet"/>
        /// </summary>
        public override string DeviceConfigurationGet(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-DeviceConfigurationGet", "");
                lock (WorkerStateLock)
                {
                    // The configuration string is fetched from the remote worker every time, under
                    // WorkerStateLock.
                    string config = RemoteProxyCommunicationChannel.ForwardDeviceConfigurationGet(workerGuid);
                    return config;
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::GetPrefId"/>
        /// </summary>
        public override int GetPrefId(string clientGuid)
        {
            // A fixed value is returned without contacting the remote proxy.
            return 1; // As done in DeviceController not used, just return
        }

        /// <summary>
        /// <see cref="DeviceController::SetPrefValue"/>
        /// </summary>
        public override void SetPrefValue(string clientGuid, string prefValue)
        {
            // As done in DeviceController not used, just return
        }

        /// <summary>
        /// <see cref="DeviceController::AttachRTMPServerConnection"/>
        /// </summary>
        public override void AttachRTMPServerConnection(RTMPServerConnection rtmpServerConnection)
        {
            // The attach request to the remote proxy, with media sending on, is made first and
            // only logged on failure. The local client still gets its connection below even if the
            // remote proxy could not be told.
            try
            {
                /* In a normal device controller this is not calle as the device controller needs to set
                 * a boolean to signify that media data should be sent to the rtmpconnection.
                 * In the router controller this is needed as otherwise data is still forwarded but not 
                 * set to the rtmpconnection so the media attacher will attach to the wrong objec and report the connection as not connected
                 */
                RemoteProxyCommunicationChannel.ForwardAttachServerConnection(workerGuid, InterProxyServiceHost.Instance.Host, true);
                Log("Sent connection request to remote proxy | SendMediaData: true", "");
            }
            catch (Exception ex)
            {
                Log("Failed to send connection request to remote proxy | SendMediaData: true | " + ex.Message, "");
            }

            try
            {
                Log("DeviceController-AttachRTMPServerConnection",
                    rtmpServerConnection.ClientGuid);
                // The read lock is enough here because the dictionary itself is not changed; only
                // the stored client objects are updated.
                _clientLock.EnterReadLock();
                try
                {
                    // The RTMP connection must belong to a client already added with AddClient;
                    // otherwise an ArgumentException is logged and rethrown.
                    if (!clients.ContainsKey(rtmpServerConnection.ClientGuid))
                    {
                        throw new ArgumentException("Could not find an existing client with GUID: " +
                            rtmpServerConnection.ClientGuid);
                    }
                    DeviceControllerClient existingClient = clients[rtmpServerConnection.ClientGuid];
                    // The connection goes into the video or audio slot by its MediaType. Other
                    // media types leave both slots unchanged, but still receive the cached header
                    // tags below.
                    if (rtmpServerConnection.MediaType == MediaTypes.Video)
                    {
                        existingClient.ClientVideoConnection = rtmpServerConnection;
                        existingClient.ResetVideo();
                    }
                    else if (rtmpServerConnection.MediaType == MediaTypes.Audio)
                    {
                        existingClient.ClientAudioConnection = rtmpServerConnection;
                        existingClient.ResetAudio();
                    }

                    // Set the meta and sequence headers if needed.
                    if (MetaDataTag != null)
                    {
                        existingClient.MetaDataTag = MetaDataTag;
                    }
                    if (VideoSequenceHeaderTag != null)
                    {
                        existingClient.VideoSequenceHeaderTag = VideoSequenceHeaderTag;
                    }
                    if (AudioSequenceHeaderTag != null)
                    {
                        existingClient.AudioSequenceHeaderTag = AudioSequenceHeaderTag;
                    }

                    if (rtmpServerConnection.MediaType == MediaTypes.Video) // Seems pointless but needed as internalise the headers must also be reset on the client.
                    {
                        existingClient.ClientVideoConnection = rtmpServerConnection;
                        existingClient.ResetVideo();
                    }
                    else if (rtmpServerConnection.MediaType == MediaTypes.Audio)
                    {
                        existingClient.ClientAudioConnection = rtmpServerConnection;
                        existingClient.ResetAudio();
                    }
                }
                finally
                {
                    _clientLock.ExitReadLock();
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// When we have no current clients and a new client has connected, reattach the server connection
        /// so media will be sent.
        /// The reattach code will trigger a resending of headers so a connection should be easier to follow.
        /// This is only used by the router device controller, as all clients will use the chanels (e.g. two video channels)
        /// in one device controller, thus when it switches video it needs this.  Other device controllers only require
        /// a single Attach
        /// </summary>
        /// <param name="clientGuid"></param>
        public void ReAttachRTMPServerConnection(string clientGuid)
        {
            // Like AttachRTMPServerConnection, the remote attach with media sending on is tried
            // first and a failure is only logged.
            try
            {
                /* In a normal device controller this is not calle as the device controller needs to set
                 * a boolean to signify that media data should be sent to the rtmpconnection.
                 * In the router controller this is needed as otherwise data is still forwarded but not 
                 * set to the rtmpconnection so the media attacher will attach to the wrong objec and report the connection as not connected
                 */
                RemoteProxyCommunicationChannel.ForwardAttachServerConnection(workerGuid, InterProxyServiceHost.Instance.Host, 
                    true); // Not sending client guid as we don't want the session to log in the remote proxy until we are
                // sure that it needs to be (it's only needed for replay purposes).
                Log("Sent connection request to remote proxy | SendMediaData: true", "");
            }
            catch (Exception ex)
            {
                Log("Failed to send connection request to remote proxy | SendMediaData: true | " + ex.Message, "");
            }

            try
            {
                Log("DeviceController-ReAttachRTMPServerConnection", "");
                _clientLock.EnterReadLock();
                try
                {
                    // Every client gets the cached tags. A client's video or audio is reset only
                    // when the matching sequence header is known, so streams without headers are
                    // left running untouched.
                    foreach (KeyValuePair<string, DeviceControllerClient> kvp in clients)
                    {
                        if (MetaDataTag != null)
                        {
                            kvp.Value.MetaDataTag = MetaDataTag;
                        }
                        if (VideoSequenceHeaderTag != null)
                        {
                            kvp.Value.VideoSequenceHeaderTag = VideoSequenceHeaderTag;
                            kvp.Value.ResetVideo();
                        }
                        if (AudioSequenceHeaderTag != null)
                        {
                            kvp.Value.AudioSequenceHeaderTag = AudioSequenceHeaderTag;
                            kvp.Value.ResetAudio();
                        }
                    }
                }
                finally
                {
                    _clientLock.ExitReadLock();
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// Sets the header objects on the control, this is received from the remote proxy
        /// </summary>
        /// <param name="data">The data to set the header</param>
        /// <param name="dataType">The data type indicated what the header is</param>
        public void SetHeaders(byte[] data, ProxyDataType dataType)
        {
            // Each header type is parsed with FLVTag.FromArray, cached on the controller and
            // copied onto every current client under the read lock. Data types not listed here are
            // ignored.
            switch (dataType)
            {
                case ProxyDataType.OBJECT:
                    MetaDataTag = FLVTag.FromArray(data);
                    try
                    {
                        _clientLock.EnterReadLock();
                        foreach (KeyValuePair<string, DeviceControllerClient> kvp in clients)
                        {
                            // If parsing gave null, the cached tag becomes null but clients keep
                            // the tag they already had.
                            if (MetaDataTag != null)
                            {
                                kvp.Value.MetaDataTag = MetaDataTag;
                            }
                        }
                    }
                    finally
                    {
                        _clientLock.ExitReadLock();
                    }
                    break;
                case ProxyDataType.VIDEO:
                    VideoSequenceHeaderTag = FLVTag.FromArray(data);
                    try
                    {
                        _clientLock.EnterReadLock();
                        foreach (KeyValuePair<string, DeviceControllerClient> kvp in clients)
                        {
                            if (VideoSequenceHeaderTag != null)
                            {
                                kvp.Value.VideoSequenceHeaderTag = VideoSequenceHeaderTag;
                            }
                        }
                    }
                    finally
                    {
                        _clientLock.ExitReadLock();
                    }
                    break;
                case ProxyDataType.AUDIO:
                    AudioSequenceHeaderTag = FLVTag.FromArray(data);
                    try
                    {
                        _clientLock.EnterReadLock();
                        foreach (KeyValuePair<string, DeviceControllerClient> kvp in clients)
                        {
                            if (AudioSequenceHeaderTag != null)
                            {
                                kvp.Value.AudioSequenceHeaderTag = AudioSequenceHeaderTag;
                            }
                        }
                    }
                    finally
                    {
                        _clientLock.ExitReadLock();
                    }
                    break;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::CameraStartLive"/>
        /// </summary>
        public override bool CameraStartLive(string clientGuid)
        {
            try
            {
                Log("DeviceController-CameraStartLive", "");
                // An unknown client gets false without any remote call.
                if (!ContainsClient(clientGuid))
                {
                    return false;
                }
                lock (WorkerStateLock)
                {
                    try
                    {
                        // The remote call is the only step; any exception goes to the outer catch,
                        // which logs and rethrows it.
                        RemoteProxyCommunicationChannel.ForwardCameraStartLive(workerGuid);
                    }
                    catch
                    {
                        throw;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::CameraStop"/>
        /// </summary>
        public override void CameraStop(string clientGuid)
        {
            try
            {
                Log("DeviceController-CameraStop", "");
                // Stop is forwarded only for a known client; other guids return silently.
                if (ContainsClient(clientGuid))
                {
                    lock (WorkerStateLock)
                    {
                        RemoteProxyCommunicationChannel.ForwardCameraStop(workerGuid);
                    }
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::SetCameraNumber"/>
        /// </summary>
        public override bool SetCameraNumber(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-SetCameraNumber", "");
                if (!ContainsClient(clientGuid))
                {
                    return false;
                }
                lock (WorkerStateLock)
                {
                    // The current CameraInput1 and StreamingResolution values are sent, so callers
                    // set those properties before calling this.
                    RemoteProxyCommunicationChannel.ForwardSetCameraNumber(workerGuid, CameraInput1, StreamingResolution);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::SetCameraMultiple"/>
        /// </summary>
        public override bool SetCameraMultiple(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-SetCameraMultiple", "");
                if (!ContainsClient(clientGuid))
                {
                    return false;
                }
                lock (WorkerStateLock)
                {
                    // Uses the current CameraNumbers array and StreamingResolution, which are set
                    // through their properties beforehand.
                    RemoteProxyCommunicationChannel.ForwardSetCameraMultiple(workerGuid, CameraNumbers, StreamingResolution);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::CurrentCameraGetSnapshot"/>
        /// </summary>
        public override byte[] CurrentCameraGetSnapshot(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-CurrentCameraGetSnapshot", "");
                // There is no client check; any caller can fetch the remote worker's current
                // snapshot bytes.
                lock (WorkerStateLock)
                {
                    byte[] data = RemoteProxyCommunicationChannel.ForwardCurrentCameraGetSnapshot(workerGuid);
                    return data;
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::CameraStartPlayback"/>
        /// </summary>
        public override bool CameraStartPlayback(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-CameraStartPlayback", "");
                if (!ContainsClient(clientGuid))
                {
                    return false;
                }
                // Playback needs a start time; without one an ArgumentException is thrown, logged
                // by the outer catch and rethrown.
                if (CameraPlaybackStartTime != null)
                {
                    try
                    {
                        lock (WorkerStateLock)
                        {
                            // The resolution goes with the start time, so the remote worker plays
                            // back at the resolution last set on this router.
                            RemoteProxyCommunicationChannel.ForwardCameraStartPlayback(workerGuid,
                                CameraPlaybackStartTime.Value, StreamingResolution);
                        }
                    }
                    catch
                    {
                        throw;
                    }
                }
                else
                {
                    throw new ArgumentException("No camera playback start time specified");
                }
                return true;
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::SetCameraQuality"/>
        /// </summary>
        public override bool SetCameraQuality(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-SetCameraQuality", "");
                if (!ContainsClient(clientGuid))
                {
                    return false;
                }
                lock (WorkerStateLock)
                {
                    // The quality last assigned through CameraQuality is the one sent to the
                    // remote worker.
                    RemoteProxyCommunicationChannel.ForwardSetCameraQuality(workerGuid, CameraQuality);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::GetOutputNumber"/> 
        /// </summary>
        public override int GetOutputNumber(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-GetOutputNumber", "");
                lock (WorkerStateLock)
                {
                    // The output number is read from the remote worker on each call, under
                    // WorkerStateLock.
                    int output = RemoteProxyCommunicationChannel.ForwardGetOutputNumber(workerGuid);
                    return output;
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::SetOutputNumber"/>
        /// </summary>
        public override void SetOutputNumber(string clientGuid, int outputNumber, string extraValue = "")
        {
            try
            {
                Log("DeviceControllerRouter-SetOutputNumber", "");
                lock (WorkerStateLock)
                {
                    // Only the output number is forwarded; extraValue is not passed to the remote
                    // proxy.
                    RemoteProxyCommunicationChannel.ForwardSetOutputNumber(workerGuid, outputNumber);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::GetOutputExtraId"/>
        /// </summary>
        public override int GetOutputExtraId(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-GetOutputExtraId", "");
                lock (WorkerStateLock)
                {
                    // Like the other output getters, this returns whatever the remote worker
                    // reports and caches nothing.
                    int id = RemoteProxyCommunicationChannel.ForwardGetOutputExtraId(workerGuid);
                    return id;
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::SetOutputExtraId"/>
        /// </summary>
        public override void SetOutputExtraId(string clientGuid, int extraId)
        {
            try
            {
                Log("DeviceControllerRouter-SetOutputExtraId", "");
                lock (WorkerStateLock)
                {
                    // The extra id is set on the remote worker only; no local copy is kept.
                    RemoteProxyCommunicationChannel.ForwardSetOutputExtraId(workerGuid, extraId);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::GetOutputState"/>
        /// </summary>
        public override OutputState GetOutputState(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-GetOutputState", "");
                lock (WorkerStateLock)
                {
                    // The output state comes straight from the remote worker; exceptions are
                    // logged and rethrown.
                    OutputState state = RemoteProxyCommunicationChannel.ForwardGetOutputState(workerGuid);
                    return state;
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::SetOutputType"/>
        /// </summary>
        public override void SetOutputType(string clientGuid, OutputType type)
        {
            try
            {
                Log("DeviceControllerRouter-SetOutputType", "");
                lock (WorkerStateLock)
                {
                    // The output type is forwarded without any check on clientGuid.
                    RemoteProxyCommunicationChannel.ForwardSetOutputType(workerGuid, type);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::OutputPulse"/>
        /// </summary>
        public override void OutputPulse(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-OutputPulse", "");
                lock (WorkerStateLock)
                {
                    // Pulse, on and off are plain forwards; each holds WorkerStateLock only for
                    // its one remote call.
                    RemoteProxyCommunicationChannel.ForwardOutputPulse(workerGuid);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::OutputOn"/> 
        /// </summary>
        public override void OutputOn(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-OutputOn", "");
                lock (WorkerStateLock)
                {
                    RemoteProxyCommunicationChannel.ForwardOutputOn(workerGuid);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::OutputOff"/>
        /// </summary>
        public override void OutputOff(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-OutputOff", "");
                lock (WorkerStateLock)
                {
                    RemoteProxyCommunicationChannel.ForwardOutputOff(workerGuid);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::SetTelemetrySpeed"/>
        /// </summary>
        public override void SetTelemetrySpeed(string clientGuid, Speed speed)
        {
            try
            {
                Log("DeviceControllerRouter-SetTelemetrySpeed", "");
                lock (WorkerStateLock)
                {
                    // The telemetry speed is stored on the remote worker, and GetTelemetrySpeed
                    // reads it back from there.
                    RemoteProxyCommunicationChannel.ForwardSetTelemetrySpeed(workerGuid, speed);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::GetTelemetrySpeed"/>
        /// </summary>
        public override Speed GetTelemetrySpeed(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-GetTelemetrySpeed", "");
                lock (WorkerStateLock)
                {
                    Speed speed = RemoteProxyCommunicationChannel.ForwardGetTelemetrySpeed(workerGuid);
                    return speed;
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }

        }

        /// <summary>
        /// <see cref="DeviceController::TelemetryMove"/>
        /// </summary>
        public override void TelemetryMove(string clientGuid, Direction direction)
        {
            try
            {
                Log("DeviceControllerRouter-TelemetryMove", "");
                lock (WorkerStateLock)
                {
                    // Move and stop are separate forwards. A move stays in effect on the remote
                    // side until TelemetryMoveStop is forwarded.
                    RemoteProxyCommunicationChannel.ForwardTelemetryMove(workerGuid, direction);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::TelemetryMoveStop"/>
        /// </summary>
        public override void TelemetryMoveStop(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-TelemetryMoveStop", "");
                lock (WorkerStateLock)
                {
                    RemoteProxyCommunicationChannel.ForwardTelemetryMoveStop(workerGuid);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::TelemetryZoomWide"/>
        /// </summary>
        public override void TelemetryZoomWide(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-TelemetryZoomWide", "");
                lock (WorkerStateLock)
                {
                    // Zoom wide and tele keep running until TelemetryZoomStop is forwarded.
                    RemoteProxyCommunicationChannel.ForwardTelemetryZoomWide(workerGuid);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::TelemetryZoomTele"/>
        /// </summary>
        public override void TelemetryZoomTele(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-TelemetryZoomTele", "");
                lock (WorkerStateLock)
                {
                    RemoteProxyCommunicationChannel.ForwardTelemetryZoomTele(workerGuid);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::TelemetryZoomStop"/>
        /// </summary>
        public override void TelemetryZoomStop(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-TelemetryZoomStop", "");
                lock (WorkerStateLock)
                {
                    RemoteProxyCommunicationChannel.ForwardTelemetryZoomStop(workerGuid);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::PresetSave"/>
        /// </summary>
        public override void PresetSave(string clientGuid, int presetNumber)
        {
            try
            {
                Log("DeviceControllerRouter-PresetSave", "");
                lock (WorkerStateLock)
                {
                    // The preset number is passed through unchecked; its range is up to the remote
                    // worker.
                    RemoteProxyCommunicationChannel.ForwardPresetSave(workerGuid, presetNumber);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::PresetGoTo"/>
        /// </summary>
        public override void PresetGoTo(string clientGuid, int presetNumber)
        {
            try
            {
                Log("DeviceControllerRouter-PresetGoTo", "");
                lock (WorkerStateLock)
                {
                    RemoteProxyCommunicationChannel.ForwardPresetGoTo(workerGuid, presetNumber);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::SetAudioNumber"/>
        /// </summary>
        public override void SetAudioNumber(string clientGuid, int audioNumber, string extraValue = "")
        {
            try
            {
                Log("DeviceControllerRouter-SetAudioNumber", "");
                lock (WorkerStateLock)
                {
                    // Only the audio number is forwarded; extraValue is not sent.
                    RemoteProxyCommunicationChannel.ForwardSetAudioNumber(workerGuid, audioNumber);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::GetAudioNumber"/>
        /// </summary>
        public override int GetAudioNumber(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-GetAudioNumber", "");
                lock (WorkerStateLock)
                {
                    return RemoteProxyCommunicationChannel.ForwardGetAudioNumber(workerGuid);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::AudioReceiveOn"/>
        /// </summary>
        public override void AudioReceiveOn(string clientGuid, int audioNumber, string savePath, string extraValue = "")
        {
            try
            {
                Log("DeviceControllerRouter-AudioReceiveOn", "");
                lock (WorkerStateLock)
                {
                    // Unlike SetAudioNumber, this forwards the save path and extraValue together
                    // with the audio number.
                    RemoteProxyCommunicationChannel.ForwardAudioReceiveOn(workerGuid, audioNumber, savePath, extraValue);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::AudioReceiveOff"/>
        /// </summary>
        public override void AudioReceiveOff(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-AudioReceiveOff", "");
                lock (WorkerStateLock)
                {
                    RemoteProxyCommunicationChannel.ForwardAudioReceiveOff(workerGuid);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::AudioTransmitOff"/>
        /// </summary>
        public override void AudioTransmitOff(string clientGuid)
        {
            try
            {
                Log("DeviceControllerRouter-AudioTransmitOff", "");
                lock (WorkerStateLock)
                {
                    RemoteProxyCommunicationChannel.ForwardAudioTransmitOff(workerGuid);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }

        /// <summary>
        /// <see cref="DeviceController::AudioTransmitOn"/>
        /// </summary>
        public override void AudioTransmitOn(string clientGuid, int channel, string savePath, string extraValue = "")
        {
            try
            {
                Log("DeviceControllerRouter-AudioTransmitOn", "");
                lock (WorkerStateLock)
                {
                    RemoteProxyCommunicationChannel.ForwardAudioTransmitOn(workerGuid, channel, savePath, extraValue);
                }
            }
            catch (Exception ex)
            {
                Log(ex, "");
                throw;
            }
        }
        
        /// <summary>
        /// <see cref="DeviceController::TransmitAudioToDevice"/>
        /// </summary>
        public override void TransmitAudioToDevice(string clientGuid, byte[] data)
        {
            // _AUDIO_LOCK instead of WorkerStateLock keeps outgoing audio chunks in order without
            // waiting behind other forwarded commands.
            lock (_AUDIO_LOCK)
            {
                try
                {
                    // Audio sent before a channel exists is dropped. Forward errors are logged and
                    // never thrown, so an audio stream is not broken off by one failed chunk.
                    if (RemoteProxyCommunicationChannel != null)
                    {
                        RemoteProxyCommunicationChannel.ForwardTransmitAudioToDevice(workerGuid, data);
                    }
                }
                catch (Exception ex)
                {
                    Log(ex, "");
                }
            }
        }

        /// <summary>
        /// <see cref="DeviceController::WriteAudio"/>
        /// </summary>
        public override void WriteAudio(byte[] data)
        {
            // data must be non-null because its Length is read; the whole buffer is written from
            // offset 0. DataAvailable catches any exception raised here.
            RTMPAudioSource.Write(data, 0, data.Length);
        }

        /// <summary>
        /// <see cref="DeviceController::WriteVideo"/>
        /// </summary>
        public override void WriteVideo(byte[] data)
        {
            RTMPVideoSource.Write(data, 0, data.Length);
        }

        /// <summary>
        /// <see cref="DeviceController::CameraSettingsSetSingle"/>
        /// </summary>
        public override void CameraSettingsSetSingle()
        {
            // Single and multiple camera settings exclude each other: the multiple flag is
            // cleared, locally and on the remote worker, before the single flag is set and
            // forwarded.
            CameraSettingsClearMultiple();
            WorkerStateHelper.SetState(ref workerState, WorkerState.CameraSettingsSetSingle);
            RemoteProxyCommunicationChannel.ForwardCameraSettingsSetSingle(workerGuid);
        }

        /// <summary>
        /// <see cref="DeviceController::CameraSettingsClearSingle"/>
        /// </summary>
        public override void CameraSettingsClearSingle()
        {
            // The local flag is cleared before the forward, so it is already cleared even if the
            // remote call throws.
            WorkerStateHelper.ClearState(ref workerState, WorkerState.CameraSettingsSetSingle);
            RemoteProxyCommunicationChannel.ForwardCameraSettingsClearSingle(workerGuid);
        }

        /// <summary>
        /// <see cref="DeviceController::CameraSettingsSetMultiple"/>
        /// </summary>
        public override void CameraSettingsSetMultiple()
        {
            // This mirrors CameraSettingsSetSingle: the single flag is cleared, locally and
            // remotely, before the multiple flag is set.
            CameraSettingsClearSingle();
            WorkerStateHelper.SetState(ref workerState, WorkerState.CameraSettingsSetMultiple);
            RemoteProxyCommunicationChannel.ForwardCameraSettingsSetMultiple(workerGuid);
        }

        /// <summary>
        /// <see cref="DeviceController::CameraSettingsClearMultiple"/>
        /// </summary>
        public override void CameraSettingsClearMultiple()
        {
            WorkerStateHelper.ClearState(ref workerState, WorkerState.CameraSettingsSetMultiple);
            RemoteProxyCommunicationChannel.ForwardCameraSettingsClearMultiple(workerGuid);
        }

        /// <summary>
        /// <see cref="DeviceController::CameraSettingsSetQuality"/>
        /// </summary>
        public override void CameraSettingsSetQuality()
        {
            // The quality flag is independent of the single and multiple flags and is set locally
            // before being forwarded.
            WorkerStateHelper.SetState(ref workerState, WorkerState.CameraSettingsSetQuality);
            RemoteProxyCommunicationChannel.ForwardCameraSettingsSetQuality(workerGuid);
        }

        /// <summary>
        /// <see cref="DeviceController::CameraSettingsClearQuality"/>
        /// </summary>
        public override void CameraSettingsClearQuality()
        {
            WorkerStateHelper.ClearState(ref workerState, WorkerState.CameraSettingsSetQuality);
            RemoteProxyCommunicationChannel.ForwardCameraSettingsClearQuality(workerGuid);
        }

        public override void SetPlaybackState()
        {
            // Live and playback exclude each other locally: live is cleared before playback is
            // set. The remote worker is then told to switch as well.
            WorkerStateHelper.ClearState(ref workerState, WorkerState.CameraLive);
            WorkerStateHelper.SetState(ref workerState, WorkerState.CameraPlayback);
            // Set the remote proxy state
            RemoteProxyCommunicationChannel.ForwardSetPlaybackState(workerGuid);
        }

        #region IRemoteProxyChannelCallback Members

        /// <summary>
        /// <see cref="IRemoteProxyChannelCallback::DataAvailable"/>
        /// </summary>
        public void DataAvailable(byte[] data, DataType dataType)
        {
            // Media arriving while the controller is disposing is dropped.
            if (!IsDisposing)
            {
                try
                {
                    // Only audio and video are written; other data types are ignored. Errors are
                    // logged so a bad packet does not throw back into the remote proxy's callback.
                    switch (dataType)
                    {
                        case DataType.Audio:
                            WriteAudio(data);
                            break;
                        case DataType.Video:
                            WriteVideo(data);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log("Failed to handle media data! " + ex.Message, "");
                }
            }
        }

        /// <summary>
        /// <see cref="IRemoteProxyChannelCallback::RemoteToLocalHeartbeat"/>
        /// </summary>
        public bool RemoteToLocalHeartbeat()
        {
            // Answers false once this controller is Disposing, for example after
            // LocalToRemoteHeartbeatThread lost the remote proxy; otherwise it answers true.
            if (controllerState == ControllerState.Disposing)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// <see cref="IRemoteProxyChannelCallback::IsClientInCompleteControl"/>
        /// </summary>
        public bool IsClientInCompleteControl(string clientGuid)
        {
            // Example: with clients {A}, A gets true and B gets false; with no clients every guid
            // gets true; with clients {A, B} every guid gets false. No lock is taken here.
            if(ClientCount == 1 && clients.ContainsKey(clientGuid)){
                return true;
            }
            return ClientCount == 0;
        }

        #endregion

        #region IRemoteControllerRouter Members

        /// <summary>
        /// <see cref="IRemoteControllerRouter.SetSessionParams"/>
        /// </summary>
        public void SetSessionParams(string dllFilename, string dllTypeName, string host, int port, string username,
            string password, string extraValue, string[] implementedInterfaces, int cameraNumber, int[] cameraNumbers,
            Size resolution, Quality quality, WorkerState state)
        {
            // Only do this if we are creating a new controller, not if we are snooping
            if (sessionParams == null)
            {
                // Session parameters are built only when none exist, so an existing session is
                // kept and only the camera values and state below are refreshed.
                Log("Setting session params from local controller...", "");
                sessionParams = new SessionParams(dllFilename,
                    dllTypeName, host, port, username, password, extraValue);
                sessionParams.StringInterfaceImplementationList = new List<string>(implementedInterfaces);
            }
            // The backing fields are written directly, so nothing is forwarded. workerState is
            // replaced as a whole by the given state.
            _cameraInput1 = cameraNumber; // cannot use property as remote controller not set.
            _cameraNumbers = cameraNumbers;
            _streamingResolution = resolution;
            _cameraQuality = quality;
            workerState = state;
        }

        /// <summary>
        /// <see cref="IRemoteControllerRouter.ClientBroadcastHeartBeat"/>
        /// </summary>
        public void ClientBroadcastHeartBeat(string clientGuid)
        {
            _clientLock.EnterReadLock();
            try
            {
                // Unlike ClientHeartBeat, this refreshes only the local client and sends nothing
                // to the remote proxy; unknown guids are ignored.
                if (clients.ContainsKey(clientGuid))
                {
                    DeviceControllerClient client = clients[clientGuid];
                    client.HeartBeat();
                }
            }
            finally
            {
                _clientLock.ExitReadLock();
            }
        }

        /// <summary>
        /// <see cref="IRemoteControllerRouter.SendHeaderTag"/>
        /// </summary>
        public void SendHeaderTag(byte[] data, ProxyDataType dataType)
        {
            // The setting of the headers might fail if for some reason a remote proxy is not
            // sending media data, but meta data is set. This should not cause the forward code to ALSO fail otherwise anything using a forward controller will break!
            try
            {
                Log("Headers received from remote proxy.", "");
                // Parses and caches the header and copies it onto every client; see SetHeaders.
                SetHeaders(data, dataType);
            }
            catch (Exception ex)
            {
                Log("Failed to set header tags! " + ex.Message, "");
            }
        }

        /// <summary>
        /// <see cref="IRemoteControllerRouter.InputStreamLost"/>
        /// </summary>
        public void InputStreamLost(bool video)
        {
            try
            {
                // The flag picks which connection of each client is told the stream is lost; the
                // heartbeat loop calls this twice, once per stream.
                if (video)
                {
                    Log("Remote video input stream lost, informing clients...", "");
                    // The clients dictionary is read here without taking _clientLock.
                    foreach (KeyValuePair<string, DeviceControllerClient> kvp in clients)
                    {
                        // An exception from any client ends the loop. It is logged by the catch
                        // below, and clients later in the order are not told.
                        kvp.Value.ClientVideoConnection.TriggerConnectionLost();
                    }
                }
                else
                {
                    Log("Remote audio input stream lost, informing clients...", "");
                    foreach (KeyValuePair<string, DeviceControllerClient> kvp in clients)
                    {
                        kvp.Value.ClientAudioConnection.TriggerConnectionLost();
                    }
                }
            }
            catch (Exception ex)
            {
                Log(ex.Message, ""); // There is no place where the input stream lost can be passed back to the local proxy.
            }
        }

        #endregion
    }
}
