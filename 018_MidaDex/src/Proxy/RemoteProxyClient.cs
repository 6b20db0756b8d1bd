/*
 * Client side of a WCF net.tcp link to another proxy's InterProxyService. The constructor builds
 * one buffered, unsecured binding with large quotas. Open hosts a local callback service once,
 * then opens a new channel to the remote service within the open timeout. Most Forward methods
 * pass their arguments straight to that channel, and InstanceContext must be set before Open. The
 * output operations swallow failures and return -1 or OutputState.Unknown where a value is
 * expected, while every other remote call lets exceptions reach the caller.
 */
using System;
using System.Drawing;
using System.ServiceModel;
using MidaDex.Devices;
using MidaDex.Proxy.RemoteProxy;

namespace MidaDex.Proxy
{
    public class RemoteProxyClient
    {
        /// <summary>
        /// Channel to the remote proxy, replaced by each Open. It is null until the first Open, so
        /// any forward call made before then throws a NullReferenceException.
        /// </summary>
        private RemoteProxyChannelClient _remoteProxy;
        /// <summary>
        /// The same binding serves the outgoing channel and the local callback endpoint, so both
        /// share timeouts, quotas and security settings.
        /// </summary>
        private NetTcpBinding _binding;
        private string _host; //Host
        private int _port; //Port
        /// <summary>
        /// Callback service host, created by the first Open and reused by later ones.
        /// ForwardAttachServerConnection sends the address of its first endpoint to the remote
        /// side.
        /// </summary>
        private ServiceHost _localProxyHost;

        /// <summary>
        /// Must be assigned before Open, because it supplies the object the callback host serves
        /// and the callback context the channel client uses.
        /// </summary>
        public InstanceContext InstanceContext;


        public string Host {
            get => _host;
            set => _host = value;
        }

        public int Port {
            get => _port;
            set => _port = value;
        }

        /// <summary>
        /// For example, host "proxy1" and port 8000 give "proxy1:8000", with no scheme or path.
        /// </summary>
        public string Endpoint => _host + ":" + _port;

        public RemoteProxyClient(string host, int port)
        {
            _host = host;
            _port = port;

            // TimeSpan(0, 0, n) reads each configured timeout as whole seconds, so a setting of 30
            // gives 30 s. The int.MaxValue size and quota limits let large payloads such as
            // snapshot bytes or configuration strings through without hitting a quota.
            _binding = new NetTcpBinding
            {
                TransferMode = TransferMode.Buffered,
                OpenTimeout = new TimeSpan(0, 0, InterProxyServiceHost.Instance.InterProxyOpenTimeout),
                SendTimeout = new TimeSpan(0, 0, InterProxyServiceHost.Instance.InterProxyCommandTimeout),
                ReceiveTimeout = new TimeSpan(0, 0, InterProxyServiceHost.Instance.InterProxyCommandTimeout),
                MaxBufferPoolSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                MaxConnections = 128,
                ListenBacklog = 128,
                MaxReceivedMessageSize = int.MaxValue,

                ReaderQuotas =
                {
                    MaxDepth = 64,
                    MaxStringContentLength = int.MaxValue,
                    MaxArrayLength = int.MaxValue,
                    MaxBytesPerRead = int.MaxValue,
                    MaxNameTableCharCount = int.MaxValue
                },

                Security =
                {
                    Message = {ClientCredentialType = MessageCredentialType.None},
                    Mode = SecurityMode.None
                }
            };
        }

        /// <summary>
        /// Replaces the stored target before opening, so Endpoint and any later parameterless Open
        /// use the new host and port.
        /// </summary>
        public void Open(string host, int port)
        {
            _host = host;
            _port = port;
            Open();
        }

        /// <summary>
        /// Creates the callback host on the first call, then builds a new channel client and waits
        /// for it to open, throwing CommunicationException when the open timeout passes first.
        /// </summary>
        public void Open()
        {
            DeviceProxy.Log("Establishing connection to: net.tcp://" + _host + ":" + _port + "/InterProxyService");

            var url = "net.tcp://" + _host + ":" + _port + "/InterProxyService";
            EndpointAddress address = new EndpointAddress(url);
            // Only the first Open creates the callback host; later calls, even with a new host,
            // keep the existing one.
            if (_localProxyHost == null)
            {
                // The remote proxy calls the callbacks from its own threads, which Mono answers only
                // inside a call from here: they are taken at an address of this proxy as well.
                var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Any, 0);
                // A listener on port 0 makes the operating system choose a free port, which is
                // read and released so the callback host can listen on it.
                probe.Start();
                int localPort = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                // The host serves the object wrapped by InstanceContext and listens on this
                // proxy's configured InterProxy host at the chosen port, under the path
                // /LocalProxyChannel.
                _localProxyHost = new ServiceHost(InstanceContext.GetServiceInstance());
                _localProxyHost.AddServiceEndpoint(typeof(IRemoteProxyChannelCallback), _binding, "net.tcp://" + InterProxyServiceHost.Instance.Host + ":" + localPort + "/LocalProxyChannel");
                _localProxyHost.Open();
            }
            _remoteProxy = new RemoteProxyChannelClient(InstanceContext, _binding, address);

            // An asynchronous open plus a timed wait limits the connect to the binding's
            // OpenTimeout. The second WaitOne argument leaves the synchronization context while
            // waiting.
            var result = _remoteProxy.InnerChannel.BeginOpen(null, null);
            var complete = false;
            try
            {
                complete = result.AsyncWaitHandle.WaitOne(_remoteProxy.Endpoint.Binding.OpenTimeout, true);

                if (!complete)
                    throw new CommunicationException("Connection to remote proxy failed!");
            }
            finally
            {

                // EndOpen always runs to finish the asynchronous open. Its exception is rethrown
                // only when the wait completed; after a timeout the caller sees the
                // CommunicationException instead.
                try
                {
                    _remoteProxy.InnerChannel.EndOpen(result);
                } catch { if (complete) throw; }
            }
        }


        /// <summary>
        /// Closes the channel first, then the callback host, and discards any exception. Because
        /// both are in one try block, an exception from the channel close means the host is not
        /// closed.
        /// </summary>
        public void Close()
        {
            try
            {
                if (_remoteProxy != null)
                    _remoteProxy.Close();
                if (_localProxyHost != null)
                    _localProxyHost.Close();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sends every creation setting in a single call and returns the remote side's string
        /// unchanged.
        /// </summary>
        public string ForwardCreateController(string dllFileName, string dllTypeName, string host, int port, string username, string password, string extraValue, RemoteProxy.SessionSettings sessionSettings, string authInfo, RemoteProxy.WorkerType workerType, bool requiresDatabaseAccess, int cameraNumber, string deviceExtraValue, int[] cameraNumbers, string[] deviceExtraValues, Size resolution, Quality quality, RemoteProxy.SessionParameterType sessionParameterType)
        {
            return _remoteProxy.ForwardCreateController(dllFileName, dllTypeName, host, port, username, password, extraValue, sessionSettings, authInfo, workerType, requiresDatabaseAccess, cameraNumber, deviceExtraValue, cameraNumbers, deviceExtraValues, resolution, quality, sessionParameterType);
        }

        public bool ForwardHasCompleteControl(string workerGuid, string clientGuid)
        {
            return _remoteProxy.ForwardHasCompleteControl(workerGuid, clientGuid);
        }
       
        public bool ForwardWillHaveCompleteControl(string workerGuid)
        {
            return _remoteProxy.ForwardWillHaveCompleteControl(workerGuid);
        }
       

        /// <summary>
        /// Passes the worker id to the remote proxy and returns its answer; a channel failure
        /// surfaces as an exception, not as false.
        /// </summary>
        public bool LocalToRemoteHeartbeat(string workerGuid)
        {
            return _remoteProxy.LocalToRemoteHeartbeat(workerGuid);
        }

        public void ForwardClientHeartBeat(string workerGuid, string clientId)
        {
            _remoteProxy.ForwardClientHeartBeat(workerGuid, clientId);
        }

        public void ForwardSetStreamingResolution(string workerGuid, Size streamingResolution)
        {
            _remoteProxy.ForwardSetStreamingResolution(workerGuid, streamingResolution);
        }

        public bool ForwardDeviceConnect(string workerGuid)
        {
            return _remoteProxy.ForwardDeviceConnect(workerGuid);
        }

        public void ForwardDeviceDisconnect(string workerGuid)
        {
            _remoteProxy.ForwardDeviceDisconnect(workerGuid);
        }

        public void ForwardSetDeviceConnectionTimeout(string workerGuid, int timeout)
        {
            _remoteProxy.ForwardSetDeviceConnectionTimeout(workerGuid, timeout);
        }

        /// <summary>
        /// The timeout value is whatever the remote controller reports; no conversion is done here.
        /// </summary>
        public int ForwardGetDeviceConnectionTimeout(string workerGuid)
        {
            return _remoteProxy.ForwardGetDeviceConnectionTimeout(workerGuid);
        }

        public string ForwardDeviceConfigurationGet(string workerGuid)
        {
            return _remoteProxy.ForwardDeviceConfigurationGet(workerGuid);
        }

        public string[] ForwardGetImplementedInterfaces(string workerGuid)
        {
            return _remoteProxy.ForwardGetImplementedInterfaces(workerGuid);
        }

        /// <summary>
        /// The integration name is passed through as given, so it must match the name the remote
        /// side checks.
        /// </summary>
        public bool ForwardImplementsIntegrationFunctionality(string workerGuid, string integrationFunctionality)
        {
            return _remoteProxy.ForwardImplementsIntegrationFunctionality(workerGuid, integrationFunctionality);
        }

        public int ForwardGetPrefId(string workerGuid)
        {
            return _remoteProxy.ForwardGetPrefId(workerGuid);
        }

        public void ForwardSetPrefValue(string workerGuid, string prefValue)
        {
            _remoteProxy.ForwardSetPrefValue(workerGuid, prefValue);
        }

        public void ForwardCloseController(string workerGuid)
        {
            _remoteProxy.ForwardCloseController(workerGuid);
        }

        public bool ForwardSetCameraNumberValue(string workerGuid, int cameraNumber)
        {
            return _remoteProxy.ForwardSetCameraNumberValue(workerGuid, cameraNumber);
        }

        public bool ForwardSetDeviceExtraValue(string workerGuid, string extraValue)
        {
            return _remoteProxy.ForwardSetDeviceExtraValue(workerGuid, extraValue);
        }

        /// <summary>
        /// The camera list is sent in its given order, with duplicates kept; no sorting happens on
        /// this side.
        /// </summary>
        public bool ForwardSetCameraNumbersValue(string workerGuid, int[] cameraNumbers)
        {
            return _remoteProxy.ForwardSetCameraNumbersValue(workerGuid, cameraNumbers);
        }

        public bool ForwardSetDeviceExtraValues(string workerGuid, string[] extraValues)
        {
            return _remoteProxy.ForwardSetDeviceExtraValues(workerGuid, extraValues);
        }

        public bool ForwardSetCameraQualityValue(string workerGuid, Quality quality)
        {
            return _remoteProxy.ForwardSetCameraQualityValue(workerGuid, quality);
        }

        public bool ForwardSetStreamingResolutionValue(string workerGuid, Size streamingResolution)
        {
            return _remoteProxy.ForwardSetStreamingResolutionValue(workerGuid, streamingResolution);
        }

        /// <summary>
        /// A null start time is sent as null.
        /// </summary>
        public bool ForwardSetCameraPlaybackStartTimeValue(string workerGuid, DateTime? cameraPlaybackStartTime)
        {
            return _remoteProxy.ForwardSetCameraPlaybackStartTimeValue(workerGuid, cameraPlaybackStartTime);
        }

        /// <summary>
        /// Names the address of the callbacks in the header "LocalProxyAddress" (namespace "").
        /// </summary>
        public string ForwardAttachServerConnection(string workerGuid, string host, bool sendMediaData)
        {
            // The scope binds OperationContext.Current to this channel, so the header added next
            // goes only with this one call.
            using (new OperationContextScope(_remoteProxy.InnerChannel))
            {
                OperationContext.Current.OutgoingMessageHeaders.Add(System.ServiceModel.Channels.MessageHeader.CreateHeader("LocalProxyAddress", "", _localProxyHost.Description.Endpoints[0].Address.Uri.ToString()));
                return _remoteProxy.ForwardAttachServerConnection(workerGuid, host, sendMediaData);
            }
        }

        public bool ForwardCameraStartLive(string workerGuid)
        {
            return _remoteProxy.ForwardCameraStartLive(workerGuid);
        }

        public void ForwardCameraStop(string workerGuid)
        {
            _remoteProxy.ForwardCameraStop(workerGuid);
        }

        public bool ForwardSetCameraNumber(string workerGuid, int cameraNumber, Size streamingResolution)
        {
            return _remoteProxy.ForwardSetCameraNumber(workerGuid, cameraNumber, streamingResolution);
        }

        public bool ForwardSetCameraMultiple(string workerGuid, int[] cameraNumbers, Size streamingResolution)
        {
            return _remoteProxy.ForwardSetCameraMultiple(workerGuid, cameraNumbers, streamingResolution);
        }

        public byte[] ForwardCurrentCameraGetSnapshot(string workerGuid)
        {
            return _remoteProxy.ForwardCurrentCameraGetSnapshot(workerGuid);
        }

        public bool ForwardCameraStartPlayback(string workerGuid, DateTime cameraPlaybackStartTime, Size streamingResolution)
        {
            return _remoteProxy.ForwardCameraStartPlayback(workerGuid, cameraPlaybackStartTime, streamingResolution);
        }

        public bool ForwardSetCameraQuality(string workerGuid, Quality quality)
        {
            return _remoteProxy.ForwardSetCameraQuality(workerGuid, quality);
        }

        /// <summary>
        /// Any failure, including a lost connection, gives -1 instead of an exception.
        /// </summary>
        public int ForwardGetOutputNumber(string workerGuid)
        {
            try
            {
                return _remoteProxy.ForwardGetOutputNumber(workerGuid);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Failures are discarded, so the caller gets no sign that the number was not set.
        /// </summary>
        public void ForwardSetOutputNumber(string workerGuid, int outputNumber)
        {
            try
            {
                _remoteProxy.ForwardSetOutputNumber(workerGuid, outputNumber);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns -1 on any failure, like ForwardGetOutputNumber.
        /// </summary>
        public int ForwardGetOutputExtraId(string workerGuid)
        {
            try
            {
                return _remoteProxy.ForwardGetOutputExtraId(workerGuid);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public void ForwardSetOutputExtraId(string workerGuid, int extraId)
        {
            try
            {
                _remoteProxy.ForwardSetOutputExtraId(workerGuid, extraId);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Any failure maps to OutputState.Unknown, so a caller cannot tell a fault from a state
        /// the remote side reports as unknown.
        /// </summary>
        public OutputState ForwardGetOutputState(string workerGuid)
        {
            try
            {
                return _remoteProxy.ForwardGetOutputState(workerGuid);
            }
            catch (Exception)
            {
                return OutputState.Unknown;
            }
        }

        /// <summary>
        /// This and the pulse, on and off calls that follow discard every exception and return
        /// nothing.
        /// </summary>
        public void ForwardSetOutputType(string workerGuid, OutputType type)
        {
            try
            {
                _remoteProxy.ForwardSetOutputType(workerGuid, type);
            }
            catch (Exception)
            {
            }
        }

        public void ForwardOutputPulse(string workerGuid)
        {
            try
            {
                _remoteProxy.ForwardOutputPulse(workerGuid);
            }
            catch (Exception)
            {
            }
        }

        public void ForwardOutputOn(string workerGuid)
        {
            try
            {
                _remoteProxy.ForwardOutputOn(workerGuid);
            }
            catch (Exception)
            {
            }
        }

        public void ForwardOutputOff(string workerGuid)
        {
            try
            {
                _remoteProxy.ForwardOutputOff(workerGuid);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The telemetry, preset and audio calls below have no try block, so a channel failure
        /// reaches the caller.
        /// </summary>
        public void ForwardSetTelemetrySpeed(string workerGuid, Speed speed)
        {
            _remoteProxy.ForwardSetTelemetrySpeed(workerGuid, speed);
        }

        public Speed ForwardGetTelemetrySpeed(string workerGuid)
        {
            return _remoteProxy.ForwardGetTelemetrySpeed(workerGuid);
        }

        public void ForwardTelemetryMove(string workerGuid, Direction direction)
        {
            _remoteProxy.ForwardTelemetryMove(workerGuid, direction);
        }

        public void ForwardTelemetryMoveStop(string workerGuid)
        {
            _remoteProxy.ForwardTelemetryMoveStop(workerGuid);
        }

        public void ForwardTelemetryZoomWide(string workerGuid)
        {
            _remoteProxy.ForwardTelemetryZoomWide(workerGuid);
        }

        public void ForwardTelemetryZoomTele(string workerGuid)
        {
            _remoteProxy.ForwardTelemetryZoomTele(workerGuid);
        }

        public void ForwardTelemetryZoomStop(string workerGuid)
        {
            _remoteProxy.ForwardTelemetryZoomStop(workerGuid);
        }

        public void ForwardPresetSave(string workerGuid, int presetNumber)
        {
            _remoteProxy.ForwardPresetSave(workerGuid, presetNumber);
        }

        public void ForwardPresetGoTo(string workerGuid, int presetNumber)
        {
            _remoteProxy.ForwardPresetGoTo(workerGuid, presetNumber);
        }

        public void ForwardSetAudioNumber(string workerGuid, int audioNumber)
        {
            _remoteProxy.ForwardSetAudioNumber(workerGuid, audioNumber);
        }

        public int ForwardGetAudioNumber(string workerGuid)
        {
            return _remoteProxy.ForwardGetAudioNumber(workerGuid);
        }

        public void ForwardAudioReceiveOn(string workerGuid, int audioNumber, string savePath, string extraValue)
        {
            _remoteProxy.ForwardAudioReceiveOn(workerGuid, audioNumber, savePath, extraValue);
        }

        public void ForwardAudioReceiveOff(string workerGuid)
        {
            _remoteProxy.ForwardAudioReceiveOff(workerGuid);
        }

        public void ForwardAudioTransmitOff(string workerGuid)
        {
            _remoteProxy.ForwardAudioTransmitOff(workerGuid);
        }

        public void ForwardAudioTransmitOn(string workerGuid, int channel, string savePath, string extraValue)
        {
            _remoteProxy.ForwardAudioTransmitOn(workerGuid, channel, savePath, extraValue);
        }

        /// <summary>
        /// The audio bytes go in one message per call; the binding's int.MaxValue limits allow
        /// large buffers.
        /// </summary>
        public void ForwardTransmitAudioToDevice(string workerGuid, byte[] data)
        {
            _remoteProxy.ForwardTransmitAudioToDevice(workerGuid, data);
        }

        /// <summary>
        /// These setting flag calls only forward the worker id; the remote side changes the flag.
        /// </summary>
        public void ForwardCameraSettingsSetSingle(string workerGuid)
        {
            _remoteProxy.ForwardCameraSettingsSetSingle(workerGuid);
        }

        public void ForwardCameraSettingsClearSingle(string workerGuid)
        {
            _remoteProxy.ForwardCameraSettingsClearSingle(workerGuid);
        }

        public void ForwardCameraSettingsSetMultiple(string workerGuid)
        {
            _remoteProxy.ForwardCameraSettingsSetMultiple(workerGuid);
        }

        public void ForwardCameraSettingsClearMultiple(string workerGuid)
        {
            _remoteProxy.ForwardCameraSettingsClearMultiple(workerGuid);
        }

        public void ForwardCameraSettingsSetQuality(string workerGuid)
        {
            _remoteProxy.ForwardCameraSettingsSetQuality(workerGuid);
        }

        public void ForwardCameraSettingsClearQuality(string workerGuid)
        {
            _remoteProxy.ForwardCameraSettingsClearQuality(workerGuid);
        }

        public void ForwardSetPlaybackState(string workerGuid)
        {
            _remoteProxy.ForwardSetPlaybackState(workerGuid);
        }

        /// <summary>
        /// Copies the five listed fields from the DataFactory record into
        /// DataFactoryResponseActionInfo before sending; only these fields are copied.
        /// </summary>
        public void ForwardPerformRelayAction(string workerGuid, DataFactory.ResponseActionInfo info, int relayInput1, int relayInput2)
        {
            var data = new DataFactoryResponseActionInfo()
            {
                ObjectId = info.ObjectId,
                OrderNum = info.OrderNum,
                ResponseActionTypeId = info.ResponseActionTypeId,
                ResponseId = info.ResponseId,
                SettingsMeta = info.SettingsMeta
            };
            _remoteProxy.ForwardPerformRelayAction(workerGuid, data, relayInput1, relayInput2);
        }

        /// <summary>
        /// presetNumber may be null and is sent as is, together with the save path and duration.
        /// </summary>
        public void ForwardRecordPreAlarm(string workerGuid, int? presetNumber, string savePath, TimeSpan recordingDuration)
        {
            _remoteProxy.ForwardRecordPreAlarm(workerGuid, presetNumber, savePath, recordingDuration);
        }

        /// <summary>
        /// The two switch flags are forwarded unchanged for the remote side to act on.
        /// </summary>
        public void ForwardRecordPostAlarm(string workerGuid, int? presetNumber, string savePath, TimeSpan duration, bool doCameraSwitch, bool doQualitySwitch)
        {
            _remoteProxy.ForwardRecordPostAlarm(workerGuid, presetNumber, savePath, duration, doCameraSwitch, doQualitySwitch);
        }
    }
}
