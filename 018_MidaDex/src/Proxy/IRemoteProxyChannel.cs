/*
 * Defines the WCF service through which a local proxy drives a device worker hosted on a remote
 * server. ForwardCreateController is the entry point: it returns the new worker's guid, and every
 * other operation takes that guid as its first argument to name the worker it acts on. Many
 * operations mirror the IDeviceFunctionality camera, output, PTZ and audio interfaces with the
 * guid added. One-way operations return at once with no result, so failures there never reach the
 * caller; request-reply operations block until the remote side answers.
 */
using System;
using System.ServiceModel;

using MidaDex.Devices;
using MidaDex.Proxy.RalroRoCommander;
using System.Drawing;
using static MidaDex.Proxy.DataFactory;

namespace MidaDex.Proxy {
    /// <summary>
    /// CallbackContract makes this a duplex contract: a client of it must supply an
    /// ILocalProxyChannel implementation, and the remote side calls it back over the same channel,
    /// e.g. DataAvailable for device data and RemoteToLocalHeartbeat for heartbeats.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(ILocalProxyChannel))]
    public interface IRemoteProxyChannel {
        #region Controller Administration

        /// <summary>
        /// Ask the remote server to create a worker.
        /// </summary>
        /// <returns>The guid of the newly created worker.</returns> 
        [OperationContract(IsOneWay = false)]
        string ForwardCreateController(string dllFileName, string dllTypeName, string host, int port, string username, string password, string extraValue, SessionSettings sessionSettings, string authInfo, WorkerType workerType, bool requiresDatabaseAccess, int cameraNumber, string deviceExtraValue, int[] cameraNumbers, string[] deviceExtraValues, Size resolution, Quality quality, SessionParameterType sessionParameterType);

        /// <summary>
        /// Request that the remote server renews the time that it should last for without a heartbeat.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ForwardClientHeartBeat(string workerGuid, string clientGuid);

        /// <summary>
        /// Request that the remote server renews the time that it should last for without a heartbeat.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        bool LocalToRemoteHeartbeat(string workerGuid);

        /// <summary>
        /// Ask the local worker has the client got complete control of the stream - given by the last client to do a camera or resolution request
        /// </summary>
        /// <param name="workerGuid">The guid of the worker.</param>
        /// <returns>If this request is successful or not</returns>
        [OperationContract(IsOneWay = false)]
        bool ForwardHasCompleteControl(string workerGuid, string clientGuid);

        /// <summary>
        /// Takes only the worker guid, whereas ForwardHasCompleteControl also passes the guid of
        /// the client being asked about.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        bool ForwardWillHaveCompleteControl(string workerGuid);
        #endregion

        #region Streaming Resolution

        /// <summary>
        /// One-way, so the caller continues at once and hears of no failure;
        /// ForwardSetStreamingResolutionValue and ForwardSetCameraNumber also send a Size but
        /// return a bool.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ForwardSetResolution(string workerGuid, Size resolution);

        #endregion

        #region Server Connection

        /// <summary>
        /// Request-reply: the caller blocks until the remote worker answers with a bool, whereas
        /// ForwardDeviceDisconnect below is one-way and gives no result.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        bool ForwardDeviceConnect(string workerGuid);

        [OperationContract(IsOneWay = true)]
        void ForwardDeviceDisconnect(string workerGuid);

        [OperationContract(IsOneWay = true)]
        void ForwardSetDeviceConnectionTimeout(string workerGuid, int timeout);

        [OperationContract(IsOneWay = false)]
        int ForwardGetDeviceConnectionTimeout(string workerGuid);

        [OperationContract(IsOneWay = false)]
        string ForwardDeviceConfigurationGet(string workerGuid);
        #endregion

        #region Controller Data

        /// <summary>
        /// Returns the whole list of interface names the worker reports;
        /// ForwardImplementsIntegrationFunctionality instead asks about a single name and returns a
        /// bool.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        string[] ForwardGetImplementedInterfaces(string workerGuid);

        [OperationContract(IsOneWay = false)]
        bool ForwardImplementsIntegrationFunctionality(string workerGuid, string integrationFunctionality);

        [OperationContract(IsOneWay = false)]
        int ForwardGetPrefId(string workerGuid);

        [OperationContract(IsOneWay = true)]
        void ForwardSetPrefValue(string workerGuid, string prefValue);

        /// <summary>
        /// These Value setters send one value and return a bool with no streaming resolution,
        /// unlike ForwardSetCameraNumber and ForwardSetCameraMultiple in the Camera region, which
        /// pair the camera choice with a Size.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        bool ForwardSetCameraNumberValue(string workerGuid, int cameraNumber);

        [OperationContract(IsOneWay = false)]
        bool ForwardSetDeviceExtraValue(string workerGuid, string extraValue);

        [OperationContract(IsOneWay = false)]
        bool ForwardSetCameraNumbersValue(string workerGuid, int[] cameraNumbers);

        [OperationContract(IsOneWay = false)]
        bool ForwardSetDeviceExtraValues(string workerGuid, string[] extraValues); 

        [OperationContract(IsOneWay = false)]
        bool ForwardSetCameraQualityValue(string workerGuid, Quality quality);

        [OperationContract(IsOneWay = false)]
        bool ForwardSetStreamingResolutionValue(string workerGuid, Size streamingResolution);

        [OperationContract(IsOneWay = false)]
        bool ForwardSetCameraPlaybackStartTimeValue(string workerGuid, DateTime cameraPlaybackStartTime);

        /// <summary>
        /// Request-reply, so the caller waits for a bool from the remote side about the close.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        bool ForwardCloseController(string workerGuid);

        #endregion

        #region Server Functions and Data


        [OperationContract(IsOneWay = false)]
        string ForwardAttachServerConnection(string workerGuid, string host, bool sendMediaData);
        #endregion

        #region Camera

        /// <summary>
        /// Takes only the worker guid, while IDeviceFunctionalityCamera.CameraStartLive takes a
        /// save path and a resolution.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        bool ForwardCameraStartLive(string workerGuid);

        [OperationContract(IsOneWay = true)]
        void ForwardCameraStop(string workerGuid);

        /// <summary>
        /// Camera number and resolution travel in one request and a bool comes back;
        /// ForwardSetCameraMultiple does the same for an array of camera numbers.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        bool ForwardSetCameraNumber(string workerGuid, int cameraNumber, Size streamingResolution);

        [OperationContract(IsOneWay = false)]
        bool ForwardSetCameraMultiple(string workerGuid, int[] cameraNumbers, Size streamingResolution);

        /// <summary>
        /// The frame comes back as a byte array in the reply, so the caller blocks until the remote
        /// worker returns it.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        byte[] ForwardCurrentCameraGetSnapshot(string workerGuid);

        [OperationContract(IsOneWay = false)]
        bool ForwardCameraStartPlayback(string workerGuid, DateTime cameraPlaybackStartTime, Size streamingResolution);

        [OperationContract(IsOneWay = false)]
        bool ForwardSetCameraQuality(string workerGuid, Quality quality);
        #endregion

        #region Outputs

        [OperationContract(IsOneWay = false)]
        int ForwardGetOutputNumber(string workerGuid);

        /// <summary>
        /// Output number, extra id and type are set one-way; as IDeviceFunctionalityOutputs
        /// describes, pulse, on and off act on the values set this way.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ForwardSetOutputNumber(string workerGuid, int outputNumber);

        [OperationContract(IsOneWay = false)]
        int ForwardGetOutputExtraId(string workerGuid);

        [OperationContract(IsOneWay = true)]
        void ForwardSetOutputExtraId(string workerGuid, int extraId);

        [OperationContract(IsOneWay = false)]
        OutputState ForwardGetOutputState(string workerGuid);

        [OperationContract(IsOneWay = true)]
        void ForwardSetOutputType(string workerGuid, OutputType type);

        [OperationContract(IsOneWay = true)]
        void ForwardOutputPulse(string workerGuid);

        [OperationContract(IsOneWay = true)]
        void ForwardOutputOn(string workerGuid);

        [OperationContract(IsOneWay = true)]
        void ForwardOutputOff(string workerGuid);
        #endregion

        #region PTZ

        [OperationContract(IsOneWay = true)]
        void ForwardSetTelemetrySpeed(string workerGuid, Speed speed);

        [OperationContract(IsOneWay = false)]
        Speed ForwardGetTelemetrySpeed(string workerGuid);

        /// <summary>
        /// As IDeviceFunctionalityPTZ requires, ForwardTelemetryMove should be followed by
        /// ForwardTelemetryMoveStop; both are one-way, so the caller gets no sign that the camera
        /// started or stopped.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ForwardTelemetryMove(string workerGuid, Direction direction);

        [OperationContract(IsOneWay = true)]
        void ForwardTelemetryMoveStop(string workerGuid);

        /// <summary>
        /// Either zoom direction should be ended by ForwardTelemetryZoomStop, as in
        /// IDeviceFunctionalityPTZ.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ForwardTelemetryZoomWide(string workerGuid);

        [OperationContract(IsOneWay = true)]
        void ForwardTelemetryZoomTele(string workerGuid);

        [OperationContract(IsOneWay = true)]
        void ForwardTelemetryZoomStop(string workerGuid);

        [OperationContract(IsOneWay = true)]
        void ForwardPresetSave(string workerGuid, int presetNumber);

        [OperationContract(IsOneWay = true)]
        void ForwardPresetGoTo(string workerGuid, int presetNumber);
        #endregion

        #region Audio In/Out

        [OperationContract(IsOneWay = true)]
        void ForwardSetAudioNumber(string workerGuid, int audioNumber);

        [OperationContract(IsOneWay = false)]
        int ForwardGetAudioNumber(string workerGuid);

        /// <summary>
        /// Adds an extraValue argument to the channel and save path that
        /// IDeviceFunctionalityAudio.AudioReceiveOn takes; ForwardAudioTransmitOn below has the
        /// same shape.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ForwardAudioReceiveOn(string workerGuid, int audioNumber, string savePath, string extraValue);

        [OperationContract(IsOneWay = true)]
        void ForwardAudioReceiveOff(string workerGuid);

        [OperationContract(IsOneWay = true)]
        void ForwardAudioTransmitOff(string workerGuid);

        [OperationContract(IsOneWay = true)]
        void ForwardAudioTransmitOn(string workerGuid, int channel, string savePath, string extraValue);

        /// <summary>
        /// Sends raw bytes one-way; IDeviceFunctionalityAudio documents the matching
        /// TransmitAudioToDevice data as mp3.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ForwardTransmitAudioToDevice(string workerGuid, byte[] data);
        #endregion

        #region Others
        /// <summary>
        /// Carries a ResponseActionInfo with two relay input numbers; being one-way, the caller
        /// learns nothing of the outcome.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ForwardPerformRelayAction(string workerGuid, ResponseActionInfo info, int relayInput1, int relayInput2);

        /// <summary>
        /// presetNumber is nullable, so a pre-alarm recording can be requested without a preset.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ForwardRecordPreAlarm(string workerGuid, int? presetNumber, string savePath, TimeSpan recordingDuration);

        /// <summary>
        /// Besides a preset, path and duration, the post-alarm call carries flags for whether to
        /// switch camera and quality.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ForwardRecordPostAlarm(string workerGuid, int? presetNumber, string savePath, TimeSpan duration, bool doCameraSwitch, bool doQualitySwitch);

        /// <summary>
        /// Set and Clear come in pairs for Single, Multiple and Quality, matching the names of the
        /// CameraSettingsSet bits in WorkerState; all six take only the worker guid and are
        /// one-way.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ForwardCameraSettingsSetSingle(string workerGuid);
        [OperationContract(IsOneWay = true)]
        void ForwardCameraSettingsClearSingle(string workerGuid);

        [OperationContract(IsOneWay = true)]
        void ForwardCameraSettingsSetMultiple(string workerGuid);
        [OperationContract(IsOneWay = true)]
        void ForwardCameraSettingsClearMultiple(string workerGuid);

        [OperationContract(IsOneWay = true)]
        void ForwardCameraSettingsSetQuality(string workerGuid);
        [OperationContract(IsOneWay = true)]
        void ForwardCameraSettingsClearQuality(string workerGuid);

        /// <summary>
        /// Unlike the camera settings calls above, this operation has no matching clear operation
        /// in this contract.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ForwardSetPlaybackState(string workerGuid);
        #endregion
    }
}
