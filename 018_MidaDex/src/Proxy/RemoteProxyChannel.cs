/*
 * Exposes a WCF service through which another proxy drives controllers of this proxy by worker id.
 * ForwardCreateController builds a controller from the sent session values, registers it, starts
 * it and returns its worker id; every other call passes that id back. Controller resolves the id
 * and throws WorkerNotRunningException when no live controller has it, while
 * LocalToRemoteHeartbeat reports the same case as false. The class keeps no fields: with
 * ConcurrencyMode.Multiple and no synchronization context, calls may run at once on pool threads,
 * and all shared state sits in the controller registry. Calls that set a value and then act assign
 * the values first, because the controller action takes no such arguments.
 */
using System;
using System.Drawing;
using System.Linq;
using System.ServiceModel;
using MidaDex.Devices;
using MidaDex.Proxy.RalroRoCommander;
using static MidaDex.Proxy.DataFactory;

namespace MidaDex.Proxy
{
    /// <summary>
    /// The inter-proxy service of load balancing: another proxy's router drives a worker of this
    /// proxy through it. Each call goes to the controller of the given worker; calls without a
    /// client id act for no client of this proxy.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class RemoteProxyChannel : IRemoteProxyChannel
    {
        /// <summary>
        /// Every forwarded call goes through this lookup, so a worker that has gone or is disposing
        /// reaches the caller as WorkerNotRunningException and not as a null reference.
        /// </summary>
        private static DeviceController Controller(string workerGuid)
        {
            DeviceController controller = DeviceControllers.Instance.GetControllerFromWorkerGuid(workerGuid);
            if (controller == null)
                throw new WorkerNotRunningException("No worker with id " + workerGuid);
            return controller;
        }

        /// <summary>
        /// Unlike DeviceControllers.CreateDeviceController, this path creates no client and runs no
        /// response action; it returns the worker id, not a client id.
        /// </summary>
        public string ForwardCreateController(string dllFileName, string dllTypeName, string host, int port, string username, string password, string extraValue, SessionSettings sessionSettings, string authInfo, WorkerType workerType, bool requiresDatabaseAccess, int cameraNumber, string deviceExtraValue, int[] cameraNumbers, string[] deviceExtraValues, Size resolution, Quality quality, SessionParameterType sessionParameterType)
        {
            // The session settings arrive as separate arguments and are assembled here into a
            // SessionParams.
            var sessionParams = new SessionParams(dllFileName, dllTypeName, host, port, username, password, extraValue);
            sessionParams.ClientSettings = sessionSettings;
            sessionParams.AuthInfo = authInfo;
            sessionParams.WorkerType = workerType;
            sessionParams.RequiresDatabaseAccess = requiresDatabaseAccess;
            DeviceController controller = new DeviceController(sessionParams);
            // Only the selection the sender names is copied: CAMERA_NUMBER takes the single camera
            // and extra value, CAMERA_NUMBERS the two lists, and any other type sets neither.
            switch (sessionParameterType)
            {
                case SessionParameterType.CAMERA_NUMBER:
                    controller.CameraInput1 = cameraNumber;
                    controller.ExtraValue = deviceExtraValue;
                    break;
                case SessionParameterType.CAMERA_NUMBERS:
                    controller.CameraNumbers = cameraNumbers;
                    controller.ExtraValues = deviceExtraValues;
                    break;
            }
            // Resolution and quality are set before Add, so the controller is registered with the
            // values that the registry's session lookups compare.
            controller.StreamingResolution = resolution;
            controller.CameraQuality = quality;
            // Added before Start, so lookups by worker id can see the controller while it starts.
            DeviceControllers.Instance.Add(controller);
            controller.Start();
            // This worker id is the key that every later call of this service sends.
            return controller.WorkerGuid;
        }

        public void ForwardClientHeartBeat(string workerGuid, string clientGuid)
        {
            // One of the few calls that carries a client id through to the controller.
            Controller(workerGuid).ClientHeartBeat(clientGuid);
        }

        public bool LocalToRemoteHeartbeat(string workerGuid)
        {
            // Returns false instead of throwing, so the caller can poll whether the worker is
            // still here; a disposing controller counts as gone.
            return DeviceControllers.Instance.GetControllerFromWorkerGuid(workerGuid) != null;
        }

        public bool ForwardHasCompleteControl(string workerGuid, string clientGuid)
        {
            return Controller(workerGuid).HasCompleteControl(clientGuid);
        }

        public bool ForwardWillHaveCompleteControl(string workerGuid)
        {
            return Controller(workerGuid).WillHaveCompleteControl;
        }

        public void ForwardSetResolution(string workerGuid, Size resolution)
        {
            // Only assigns the resolution; no camera action follows in this call.
            Controller(workerGuid).StreamingResolution = resolution;
        }

        public bool ForwardDeviceConnect(string workerGuid)
        {
            return Controller(workerGuid).DeviceConnect(null);
        }

        public void ForwardDeviceDisconnect(string workerGuid)
        {
            Controller(workerGuid).DeviceDisconnect(null);
        }

        public void ForwardSetDeviceConnectionTimeout(string workerGuid, int timeout)
        {
            Controller(workerGuid).SetDeviceConnectionTimeout(null, timeout);
        }

        public int ForwardGetDeviceConnectionTimeout(string workerGuid)
        {
            return Controller(workerGuid).GetDeviceConnectionTimeout(null);
        }

        public string ForwardDeviceConfigurationGet(string workerGuid)
        {
            return Controller(workerGuid).DeviceConfigurationGet(null);
        }

        public string[] ForwardGetImplementedInterfaces(string workerGuid)
        {
            // Read from the session settings, not from the worker, and copied into a new array for
            // the reply.
            return Controller(workerGuid).SessionParams.StringInterfaceImplementationList.ToArray();
        }

        public bool ForwardImplementsIntegrationFunctionality(string workerGuid, string integrationFunctionality)
        {
            return Controller(workerGuid).ImplementsIntegrationFunctionality(null, integrationFunctionality);
        }

        public int ForwardGetPrefId(string workerGuid)
        {
            return Controller(workerGuid).GetPrefId(null);
        }

        public void ForwardSetPrefValue(string workerGuid, string prefValue)
        {
            Controller(workerGuid).SetPrefValue(null, prefValue);
        }

        public bool ForwardSetCameraNumberValue(string workerGuid, int cameraNumber)
        {
            // These setters only assign a controller property; each reply is a constant true once
            // the worker is found, and a later call acts on the value.
            Controller(workerGuid).CameraInput1 = cameraNumber; return true;
        }

        public bool ForwardSetDeviceExtraValue(string workerGuid, string extraValue)
        {
            Controller(workerGuid).ExtraValue = extraValue; return true;
        }

        public bool ForwardSetCameraNumbersValue(string workerGuid, int[] cameraNumbers)
        {
            Controller(workerGuid).CameraNumbers = cameraNumbers; return true;
        }

        public bool ForwardSetDeviceExtraValues(string workerGuid, string[] extraValues)
        {
            Controller(workerGuid).ExtraValues = extraValues; return true;
        }

        public bool ForwardSetCameraQualityValue(string workerGuid, Quality quality)
        {
            Controller(workerGuid).CameraQuality = quality; return true;
        }

        public bool ForwardSetStreamingResolutionValue(string workerGuid, Size streamingResolution)
        {
            Controller(workerGuid).StreamingResolution = streamingResolution; return true;
        }

        public bool ForwardSetCameraPlaybackStartTimeValue(string workerGuid, DateTime cameraPlaybackStartTime)
        {
            Controller(workerGuid).CameraPlaybackStartTime = cameraPlaybackStartTime; return true;
        }

        public bool ForwardCloseController(string workerGuid)
        {
            // Returns true whenever the worker was found and CloseController did not throw.
            Controller(workerGuid).CloseController(); return true;
        }

        public string ForwardAttachServerConnection(string workerGuid, string host, bool sendMediaData)
        {
            // The endpoint for calls back to the sending proxy: when the message carries a
            // LocalProxyAddress header, a new channel is opened to that address with the worker
            // service binding; otherwise this session's duplex callback channel is used.
            var headers = OperationContext.Current.IncomingMessageHeaders;
            var local = headers.FindHeader("LocalProxyAddress", "") >= 0
                ? ChannelFactory<ILocalProxyChannel>.CreateChannel(DeviceProxyIPC.WorkerServiceHost.CreateBinding(), new EndpointAddress(headers.GetHeader<string>("LocalProxyAddress", "")))
                : OperationContext.Current.GetCallbackChannel<ILocalProxyChannel>();
            // The chosen channel, the host and the media flag go to the controller, and its
            // returned string is the reply.
            return Controller(workerGuid).AddProxyConnection(local, host, sendMediaData);
        }

        public bool ForwardCameraStartLive(string workerGuid)
        {
            return Controller(workerGuid).CameraStartLive(null);
        }

        public void ForwardCameraStop(string workerGuid)
        {
            Controller(workerGuid).CameraStop(null);
        }

        public bool ForwardSetCameraNumber(string workerGuid, int cameraNumber, Size streamingResolution)
        {
            // SetCameraNumber takes no camera argument, so the number and the resolution must be
            // on the controller before it runs.
            DeviceController controller = Controller(workerGuid);
            controller.CameraInput1 = cameraNumber;
            controller.StreamingResolution = streamingResolution;
            return controller.SetCameraNumber(null);
        }

        public bool ForwardSetCameraMultiple(string workerGuid, int[] cameraNumbers, Size streamingResolution)
        {
            // As above, the camera list and resolution are assigned before SetCameraMultiple reads
            // them from the controller.
            DeviceController controller = Controller(workerGuid);
            controller.CameraNumbers = cameraNumbers;
            controller.StreamingResolution = streamingResolution;
            return controller.SetCameraMultiple(null);
        }

        public byte[] ForwardCurrentCameraGetSnapshot(string workerGuid)
        {
            return Controller(workerGuid).CurrentCameraGetSnapshot(null);
        }

        public bool ForwardCameraStartPlayback(string workerGuid, DateTime cameraPlaybackStartTime, Size streamingResolution)
        {
            // The start time and resolution are set before CameraStartPlayback, which takes no
            // time argument.
            DeviceController controller = Controller(workerGuid);
            controller.CameraPlaybackStartTime = cameraPlaybackStartTime;
            controller.StreamingResolution = streamingResolution;
            return controller.CameraStartPlayback(null);
        }

        public bool ForwardSetCameraQuality(string workerGuid, Quality quality)
        {
            // The quality is assigned first, since SetCameraQuality receives only the client id.
            DeviceController controller = Controller(workerGuid);
            controller.CameraQuality = quality;
            return controller.SetCameraQuality(null);
        }

        public int ForwardGetOutputNumber(string workerGuid)
        {
            return Controller(workerGuid).GetOutputNumber(null);
        }

        public void ForwardSetOutputNumber(string workerGuid, int outputNumber)
        {
            // The signature carries no extra value, so an empty string is passed.
            Controller(workerGuid).SetOutputNumber(null, outputNumber, "");
        }

        public int ForwardGetOutputExtraId(string workerGuid)
        {
            return Controller(workerGuid).GetOutputExtraId(null);
        }

        public void ForwardSetOutputExtraId(string workerGuid, int extraId)
        {
            Controller(workerGuid).SetOutputExtraId(null, extraId);
        }

        public OutputState ForwardGetOutputState(string workerGuid)
        {
            return Controller(workerGuid).GetOutputState(null);
        }

        public void ForwardSetOutputType(string workerGuid, OutputType type)
        {
            Controller(workerGuid).SetOutputType(null, type);
        }

        public void ForwardOutputPulse(string workerGuid)
        {
            Controller(workerGuid).OutputPulse(null);
        }

        public void ForwardOutputOn(string workerGuid)
        {
            Controller(workerGuid).OutputOn(null);
        }

        public void ForwardOutputOff(string workerGuid)
        {
            Controller(workerGuid).OutputOff(null);
        }

        public void ForwardSetTelemetrySpeed(string workerGuid, Speed speed)
        {
            Controller(workerGuid).SetTelemetrySpeed(null, speed);
        }

        public Speed ForwardGetTelemetrySpeed(string workerGuid)
        {
            return Controller(workerGuid).GetTelemetrySpeed(null);
        }

        public void ForwardTelemetryMove(string workerGuid, Direction direction)
        {
            Controller(workerGuid).TelemetryMove(null, direction);
        }

        public void ForwardTelemetryMoveStop(string workerGuid)
        {
            Controller(workerGuid).TelemetryMoveStop(null);
        }

        public void ForwardTelemetryZoomWide(string workerGuid)
        {
            Controller(workerGuid).TelemetryZoomWide(null);
        }

        public void ForwardTelemetryZoomTele(string workerGuid)
        {
            Controller(workerGuid).TelemetryZoomTele(null);
        }

        public void ForwardTelemetryZoomStop(string workerGuid)
        {
            Controller(workerGuid).TelemetryZoomStop(null);
        }

        public void ForwardPresetSave(string workerGuid, int presetNumber)
        {
            Controller(workerGuid).PresetSave(null, presetNumber);
        }

        public void ForwardPresetGoTo(string workerGuid, int presetNumber)
        {
            Controller(workerGuid).PresetGoTo(null, presetNumber);
        }

        public void ForwardSetAudioNumber(string workerGuid, int audioNumber)
        {
            Controller(workerGuid).SetAudioNumber(null, audioNumber);
        }

        public int ForwardGetAudioNumber(string workerGuid)
        {
            return Controller(workerGuid).GetAudioNumber(null);
        }

        public void ForwardAudioReceiveOn(string workerGuid, int audioNumber, string savePath, string extraValue)
        {
            Controller(workerGuid).AudioReceiveOn(null, audioNumber, savePath, extraValue);
        }

        public void ForwardAudioReceiveOff(string workerGuid)
        {
            Controller(workerGuid).AudioReceiveOff(null);
        }

        public void ForwardAudioTransmitOff(string workerGuid)
        {
            Controller(workerGuid).AudioTransmitOff(null);
        }

        public void ForwardAudioTransmitOn(string workerGuid, int channel, string savePath, string extraValue)
        {
            Controller(workerGuid).AudioTransmitOn(null, channel, savePath, extraValue);
        }

        public void ForwardTransmitAudioToDevice(string workerGuid, byte[] data)
        {
            // The audio bytes are handed on unchanged.
            Controller(workerGuid).TransmitAudioToDevice(null, data);
        }

        public void ForwardPerformRelayAction(string workerGuid, ResponseActionInfo info, int relayInput1, int relayInput2)
        {
            // As with the output number, the relay action's extra value is passed as an empty
            // string.
            Controller(workerGuid).PerformRelayAction(null, info, relayInput1, relayInput2, "");
        }

        public void ForwardRecordPreAlarm(string workerGuid, int? presetNumber, string savePath, TimeSpan recordingDuration)
        {
            // The remote side chooses between this and ForwardRecordPostAlarm; locally
            // DeviceControllers.PerformResponseAction makes that choice from the playback start
            // time.
            Controller(workerGuid).RecordPreAlarm(null, presetNumber, savePath, recordingDuration);
        }

        public void ForwardRecordPostAlarm(string workerGuid, int? presetNumber, string savePath, TimeSpan duration, bool doCameraSwitch, bool doQualitySwitch)
        {
            // Both switch flags come from the caller; the local response-action path sets both to
            // true.
            Controller(workerGuid).RecordPostAlarm(null, presetNumber, savePath, duration, doCameraSwitch, doQualitySwitch);
        }

        public void ForwardCameraSettingsSetSingle(string workerGuid)
        {
            // These settings calls take no arguments and act on values set by earlier setter
            // calls, so the caller sends the setters first, as PerformResponseAction does locally.
            Controller(workerGuid).CameraSettingsSetSingle();
        }

        public void ForwardCameraSettingsClearSingle(string workerGuid)
        {
            Controller(workerGuid).CameraSettingsClearSingle();
        }

        public void ForwardCameraSettingsSetMultiple(string workerGuid)
        {
            Controller(workerGuid).CameraSettingsSetMultiple();
        }

        public void ForwardCameraSettingsClearMultiple(string workerGuid)
        {
            Controller(workerGuid).CameraSettingsClearMultiple();
        }

        public void ForwardCameraSettingsSetQuality(string workerGuid)
        {
            Controller(workerGuid).CameraSettingsSetQuality();
        }

        public void ForwardCameraSettingsClearQuality(string workerGuid)
        {
            Controller(workerGuid).CameraSettingsClearQuality();
        }

        public void ForwardSetPlaybackState(string workerGuid)
        {
            Controller(workerGuid).SetPlaybackState();
        }
    }
}
