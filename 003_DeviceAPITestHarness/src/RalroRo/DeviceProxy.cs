namespace DeviceAPITestHarness.RalroRo {
    using System.Runtime.Serialization;
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OutputState", Namespace="http://schemas.datacontract.org/2004/07/MidaDex.Devices")]
    public enum OutputState : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        On = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Off = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OutputType", Namespace="http://schemas.datacontract.org/2004/07/MidaDex.Devices")]
    public enum OutputType : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Output = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Reader = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Quality", Namespace="http://schemas.datacontract.org/2004/07/MidaDex.Devices")]
    public enum Quality : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Lowest = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Low = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Medium = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        High = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Highest = 4,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Speed", Namespace="http://schemas.datacontract.org/2004/07/MidaDex.Devices")]
    public enum Speed : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Slowest = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Slow = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Medium = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fast = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fastest = 4,
    }

    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RalroRo.ICommandHandler")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ICommandHandler {

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/GetTelemetryNumber", ReplyAction="http://tempuri.org/ICommandHandler/GetTelemetryNumberResponse")]
        int GetTelemetryNumber(string sessionId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SetTelemetrySpeed", ReplyAction="http://tempuri.org/ICommandHandler/SetTelemetrySpeedResponse")]
        void SetTelemetrySpeed(string sessionId, Speed speed);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/GetTelemetrySpeed", ReplyAction="http://tempuri.org/ICommandHandler/GetTelemetrySpeedResponse")]
        Speed GetTelemetrySpeed(string sessionId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/TelemetryMove", ReplyAction="http://tempuri.org/ICommandHandler/TelemetryMoveResponse")]
        void TelemetryMove(string sessionId, Direction direction);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/TelemetryMoveStop", ReplyAction="http://tempuri.org/ICommandHandler/TelemetryMoveStopResponse")]
        void TelemetryMoveStop(string sessionId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/TelemetryZoomWide", ReplyAction="http://tempuri.org/ICommandHandler/TelemetryZoomWideResponse")]
        void TelemetryZoomWide(string sessionId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/TelemetryZoomTele", ReplyAction="http://tempuri.org/ICommandHandler/TelemetryZoomTeleResponse")]
        void TelemetryZoomTele(string sessionId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/TelemetryZoomStop", ReplyAction="http://tempuri.org/ICommandHandler/TelemetryZoomStopResponse")]
        void TelemetryZoomStop(string sessionId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsPresetGoto", ReplyAction="http://tempuri.org/ICommandHandler/SupportsPresetGotoResponse")]
        bool SupportsPresetGoto(string sessionId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsPresetSave", ReplyAction="http://tempuri.org/ICommandHandler/SupportsPresetSaveResponse")]
        bool SupportsPresetSave(string sessionId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/PresetSave", ReplyAction="http://tempuri.org/ICommandHandler/PresetSaveResponse")]
        void PresetSave(string sessionId, int presetNumber);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/PresetGoTo", ReplyAction="http://tempuri.org/ICommandHandler/PresetGoToResponse")]
        void PresetGoTo(string sessionId, int presetNumber);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsAudioMultipleNumbers", ReplyAction="http://tempuri.org/ICommandHandler/SupportsAudioMultipleNumbersResponse")]
        bool SupportsAudioMultipleNumbers(string sessionId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsAudioTransmit", ReplyAction="http://tempuri.org/ICommandHandler/SupportsAudioTransmitResponse")]
        bool SupportsAudioTransmit(string sessionId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsAudioReceive", ReplyAction="http://tempuri.org/ICommandHandler/SupportsAudioReceiveResponse")]
        bool SupportsAudioReceive(string sessionId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/AudioTransmitOn", ReplyAction="http://tempuri.org/ICommandHandler/AudioTransmitOnResponse")]
        void AudioTransmitOn(string sessiondId, int audioNumber, System.Nullable<long> eventRecordId, string[] args);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/AudioTransmitOnExtraValue", ReplyAction="http://tempuri.org/ICommandHandler/AudioTransmitOnExtraValueResponse")]
        void AudioTransmitOnExtraValue(string sessiondId, int audioNumber, string extraValue, System.Nullable<long> eventRecordId, string[] args);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/AudioTransmitOff", ReplyAction="http://tempuri.org/ICommandHandler/AudioTransmitOffResponse")]
        void AudioTransmitOff(string sessionId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/AudioReceiveOn", ReplyAction="http://tempuri.org/ICommandHandler/AudioReceiveOnResponse")]
        void AudioReceiveOn(string sessionId, int audioNumber, System.Nullable<long> eventRecordId, string[] args);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/AudioReceiveOnExtraValue", ReplyAction="http://tempuri.org/ICommandHandler/AudioReceiveOnExtraValueResponse")]
        void AudioReceiveOnExtraValue(string sessionId, int audioNumber, string extraValue, System.Nullable<long> eventRecordId, string[] args);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/AudioReceiveOff", ReplyAction="http://tempuri.org/ICommandHandler/AudioReceiveOffResponse")]
        void AudioReceiveOff(string sessionId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/TransmitAudio", ReplyAction="http://tempuri.org/ICommandHandler/TransmitAudioResponse")]
        void TransmitAudio(string sessionId, byte[] audioData);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsDeviceConfigGet", ReplyAction="http://tempuri.org/ICommandHandler/SupportsDeviceConfigGetResponse")]
        bool SupportsDeviceConfigGet(string sessionId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/DeviceConfigGet", ReplyAction="http://tempuri.org/ICommandHandler/DeviceConfigGetResponse")]
        string DeviceConfigGet(string sessionId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/ConnectionTest", ReplyAction="http://tempuri.org/ICommandHandler/ConnectionTestResponse")]
        ConnectionTestResult ConnectionTest(string host, int port);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/GetImplementedInterfaces", ReplyAction="http://tempuri.org/ICommandHandler/GetImplementedInterfacesResponse")]
        string[] GetImplementedInterfaces(string clientGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/GetDebugInformation", ReplyAction="http://tempuri.org/ICommandHandler/GetDebugInformationResponse")]
        string GetDebugInformation(string username, string password);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SendMessage", ReplyAction="http://tempuri.org/ICommandHandler/SendMessageResponse")]
        bool SendMessage(string clientGuid, NotificationMessage notificationMessage);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SendMessageTemplate", ReplyAction="http://tempuri.org/ICommandHandler/SendMessageTemplateResponse")]
        bool SendMessageTemplate(string clientGuid, long NotificationMessageTemplateID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/StartNotifyRadio", ReplyAction="http://tempuri.org/ICommandHandler/StartNotifyRadioResponse")]
        void StartNotifyRadio(string clientGuid, Recipient[] users);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/StopNotifyRadio", ReplyAction="http://tempuri.org/ICommandHandler/StopNotifyRadioResponse")]
        void StopNotifyRadio(string clientGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/TransmitNotifyAudio", ReplyAction="http://tempuri.org/ICommandHandler/TransmitNotifyAudioResponse")]
        void TransmitNotifyAudio(string clientGuid, byte[] data);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/CreateSession", ReplyAction="http://tempuri.org/ICommandHandler/CreateSessionResponse")]
        string CreateSession(long serverId, SessionSettings settings, string authInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/CreateSessionEx", ReplyAction="http://tempuri.org/ICommandHandler/CreateSessionExResponse")]
        string CreateSessionEx(int serverTypeId, string host, int port, string userName, string password, string extraValue, string authInfo, SessionSettings settings);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/CreateSessionEx2", ReplyAction="http://tempuri.org/ICommandHandler/CreateSessionEx2Response")]
        string CreateSessionEx2(string dllFileName, string dllTypeName, string host, int port, string userName, string password, string extraValue, string authInfo, SessionSettings settings, string urlTemplate);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/CreateMulticastVideoSession", ReplyAction="http://tempuri.org/ICommandHandler/CreateMulticastVideoSessionResponse")]
        string CreateMulticastVideoSession(long deviceId, string authInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/StartMultiCastVideoSession", ReplyAction="http://tempuri.org/ICommandHandler/StartMultiCastVideoSessionResponse")]
        void StartMultiCastVideoSession(string clientId, long deviceId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/CreateMobileVideoSession", ReplyAction="http://tempuri.org/ICommandHandler/CreateMobileVideoSessionResponse")]
        string CreateMobileVideoSession(long deviceId, string authInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/StartMobileVideoSession", ReplyAction="http://tempuri.org/ICommandHandler/StartMobileVideoSessionResponse")]
        void StartMobileVideoSession(string clientId, long deviceId);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICommandHandler/CreateRecorderSession")]
        void CreateRecorderSession(long responseActionId, long eventRecordId, string authInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/DestroySession", ReplyAction="http://tempuri.org/ICommandHandler/DestroySessionResponse")]
        void DestroySession(string sessionId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/DestroyWorker", ReplyAction="http://tempuri.org/ICommandHandler/DestroyWorkerResponse")]
        void DestroyWorker(string workerId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/HeartBeat", ReplyAction="http://tempuri.org/ICommandHandler/HeartBeatResponse")]
        void HeartBeat(string sessionId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/IsVideoStreamConnected", ReplyAction="http://tempuri.org/ICommandHandler/IsVideoStreamConnectedResponse")]
        bool IsVideoStreamConnected(string clientGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsDeviceConnectDisconnect", ReplyAction="http://tempuri.org/ICommandHandler/SupportsDeviceConnectDisconnectResponse")]
        bool SupportsDeviceConnectDisconnect(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SetDeviceTimeout", ReplyAction="http://tempuri.org/ICommandHandler/SetDeviceTimeoutResponse")]
        void SetDeviceTimeout(string sessionId, int timeout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/GetDeviceTimeout", ReplyAction="http://tempuri.org/ICommandHandler/GetDeviceTimeoutResponse")]
        int GetDeviceTimeout(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/DeviceConnect", ReplyAction="http://tempuri.org/ICommandHandler/DeviceConnectResponse")]
        void DeviceConnect(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/DeviceDisconnect", ReplyAction="http://tempuri.org/ICommandHandler/DeviceDisconnectResponse")]
        void DeviceDisconnect(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsCameraLive", ReplyAction="http://tempuri.org/ICommandHandler/SupportsCameraLiveResponse")]
        bool SupportsCameraLive(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/CameraStartLive", ReplyAction="http://tempuri.org/ICommandHandler/CameraStartLiveResponse")]
        void CameraStartLive(string sessionId, System.Nullable<long> eventRecordId, long deviceId, string[] args);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/CameraStop", ReplyAction="http://tempuri.org/ICommandHandler/CameraStopResponse")]
        void CameraStop(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsCameraSwitching", ReplyAction="http://tempuri.org/ICommandHandler/SupportsCameraSwitchingResponse")]
        bool SupportsCameraSwitching(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SetCameraNumber", ReplyAction="http://tempuri.org/ICommandHandler/SetCameraNumberResponse")]
        void SetCameraNumber(string sessionId, int cameraNumber, System.Nullable<long> eventRecordId, long deviceId, string[] args);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SetCameraNumberExtraValue", ReplyAction="http://tempuri.org/ICommandHandler/SetCameraNumberExtraValueResponse")]
        void SetCameraNumberExtraValue(string sessionId, int cameraNumber, string extraValue, System.Nullable<long> eventRecordId, long deviceId, string[] args);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/GetCameraNumber", ReplyAction="http://tempuri.org/ICommandHandler/GetCameraNumberResponse")]
        int GetCameraNumber(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/GetCameraNumberForWorker", ReplyAction="http://tempuri.org/ICommandHandler/GetCameraNumberForWorkerResponse")]
        int GetCameraNumberForWorker(string workerId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SetCameraMultiple", ReplyAction="http://tempuri.org/ICommandHandler/SetCameraMultipleResponse")]
        void SetCameraMultiple(string sessionId, int[] cameraNumbers, System.Nullable<long> eventRecordId, long deviceId, string[] args);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SetCameraMultipleExtraValue", ReplyAction="http://tempuri.org/ICommandHandler/SetCameraMultipleExtraValueResponse")]
        void SetCameraMultipleExtraValue(string sessionId, int[] cameraNumbers, string[] extraValues, System.Nullable<long> eventRecordId, long deviceId, string[] args);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/GetCameraMultiple", ReplyAction="http://tempuri.org/ICommandHandler/GetCameraMultipleResponse")]
        int[] GetCameraMultiple(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsCameraSplits", ReplyAction="http://tempuri.org/ICommandHandler/SupportsCameraSplitsResponse")]
        bool SupportsCameraSplits(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SetCameraQuality", ReplyAction="http://tempuri.org/ICommandHandler/SetCameraQualityResponse")]
        void SetCameraQuality(string sessionId, Quality quality);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/GetCameraQuality", ReplyAction="http://tempuri.org/ICommandHandler/GetCameraQualityResponse")]
        Quality GetCameraQuality(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsCameraQualityChange", ReplyAction="http://tempuri.org/ICommandHandler/SupportsCameraQualityChangeResponse")]
        bool SupportsCameraQualityChange(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/CameraSaveImage", ReplyAction="http://tempuri.org/ICommandHandler/CameraSaveImageResponse")]
        void CameraSaveImage(string sessionId, string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsCameraSaveImage", ReplyAction="http://tempuri.org/ICommandHandler/SupportsCameraSaveImageResponse")]
        bool SupportsCameraSaveImage(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/CameraSaveRefShot", ReplyAction="http://tempuri.org/ICommandHandler/CameraSaveRefShotResponse")]
        void CameraSaveRefShot(string sessionId, int deviceId, int settingNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/CameraSaveNewRefShot", ReplyAction="http://tempuri.org/ICommandHandler/CameraSaveNewRefShotResponse")]
        void CameraSaveNewRefShot(string sessionId, int deviceId, bool isDefault);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsBackInTime", ReplyAction="http://tempuri.org/ICommandHandler/SupportsBackInTimeResponse")]
        bool SupportsBackInTime(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/CameraBackInTimeStart", ReplyAction="http://tempuri.org/ICommandHandler/CameraBackInTimeStartResponse")]
        void CameraBackInTimeStart(string sessionId, System.DateTime start, System.Nullable<long> eventRecordId, long deviceId, string[] args);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsOutputType", ReplyAction="http://tempuri.org/ICommandHandler/SupportsOutputTypeResponse")]
        bool SupportsOutputType(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsMultipleRelays", ReplyAction="http://tempuri.org/ICommandHandler/SupportsMultipleRelaysResponse")]
        bool SupportsMultipleRelays(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsRelayOnOff", ReplyAction="http://tempuri.org/ICommandHandler/SupportsRelayOnOffResponse")]
        bool SupportsRelayOnOff(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsRelayPulse", ReplyAction="http://tempuri.org/ICommandHandler/SupportsRelayPulseResponse")]
        bool SupportsRelayPulse(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsOutputStateReporting", ReplyAction="http://tempuri.org/ICommandHandler/SupportsOutputStateReportingResponse")]
        bool SupportsOutputStateReporting(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SetOutputNumber", ReplyAction="http://tempuri.org/ICommandHandler/SetOutputNumberResponse")]
        void SetOutputNumber(string sessionId, int outputNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SetOutputNumberExtraValue", ReplyAction="http://tempuri.org/ICommandHandler/SetOutputNumberExtraValueResponse")]
        void SetOutputNumberExtraValue(string sessionId, int outputNumber, string extraValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsExtraOutputId", ReplyAction="http://tempuri.org/ICommandHandler/SupportsExtraOutputIdResponse")]
        bool SupportsExtraOutputId(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SetExtraOutputNumber", ReplyAction="http://tempuri.org/ICommandHandler/SetExtraOutputNumberResponse")]
        void SetExtraOutputNumber(string sessionId, int outputNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SetOutputType", ReplyAction="http://tempuri.org/ICommandHandler/SetOutputTypeResponse")]
        void SetOutputType(string sesionId, OutputType type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/GetOutputNumber", ReplyAction="http://tempuri.org/ICommandHandler/GetOutputNumberResponse")]
        int GetOutputNumber(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/OutputPulse", ReplyAction="http://tempuri.org/ICommandHandler/OutputPulseResponse")]
        void OutputPulse(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/OutputPulseExt", ReplyAction="http://tempuri.org/ICommandHandler/OutputPulseExtResponse")]
        void OutputPulseExt(string sessionId, int input1, int input2, OutputType outputType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/OutputPulseExtraValue", ReplyAction="http://tempuri.org/ICommandHandler/OutputPulseExtraValueResponse")]
        void OutputPulseExtraValue(string sessionId, int input1, int input2, string extraValue, OutputType outputType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/OutputOn", ReplyAction="http://tempuri.org/ICommandHandler/OutputOnResponse")]
        void OutputOn(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/OutputOnExt", ReplyAction="http://tempuri.org/ICommandHandler/OutputOnExtResponse")]
        void OutputOnExt(string sessionId, int input1, int input2, OutputType outputType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/OutputOnExtraValue", ReplyAction="http://tempuri.org/ICommandHandler/OutputOnExtraValueResponse")]
        void OutputOnExtraValue(string sessionId, int input1, int input2, string extraValue, OutputType outputType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/OutputOff", ReplyAction="http://tempuri.org/ICommandHandler/OutputOffResponse")]
        void OutputOff(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/OutputOffExt", ReplyAction="http://tempuri.org/ICommandHandler/OutputOffExtResponse")]
        void OutputOffExt(string sessionId, int input1, int input2, OutputType outputType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/OutputOffExtraValue", ReplyAction="http://tempuri.org/ICommandHandler/OutputOffExtraValueResponse")]
        void OutputOffExtraValue(string sessionId, int input1, int input2, string extraValue, OutputType outputType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/OutputGetState", ReplyAction="http://tempuri.org/ICommandHandler/OutputGetStateResponse")]
        OutputState OutputGetState(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsPTZSpeed", ReplyAction="http://tempuri.org/ICommandHandler/SupportsPTZSpeedResponse")]
        bool SupportsPTZSpeed(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsTelemetryMove", ReplyAction="http://tempuri.org/ICommandHandler/SupportsTelemetryMoveResponse")]
        bool SupportsTelemetryMove(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsTelemetryZoom", ReplyAction="http://tempuri.org/ICommandHandler/SupportsTelemetryZoomResponse")]
        bool SupportsTelemetryZoom(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SupportsTelemetryMultiple", ReplyAction="http://tempuri.org/ICommandHandler/SupportsTelemetryMultipleResponse")]
        bool SupportsTelemetryMultiple(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandHandler/SetTelemetryNumber", ReplyAction="http://tempuri.org/ICommandHandler/SetTelemetryNumberResponse")]
        void SetTelemetryNumber(string sessionId, int telemetryNumber);
    }

    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RalroRo.IPolicyRetriever")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IPolicyRetriever {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolicyRetriever/GetFlashPolicy", ReplyAction="http://tempuri.org/IPolicyRetriever/GetFlashPolicyResponse")]
        System.IO.Stream GetFlashPolicy();
    }
}
