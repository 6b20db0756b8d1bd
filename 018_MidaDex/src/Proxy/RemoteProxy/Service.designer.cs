using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.ServiceModel;
using DeviceProxyWorker.RalroRo;
using MidaDex.Devices;
using MidaDex.Media;
using MidaDex.Proxy.RalroRoCommander;
using OutputState = MidaDex.Devices.OutputState;
using MidaDex.Proxy;


namespace MidaDex.Proxy.RemoteProxy {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RemoteProxy.IRemoteProxyChannel", CallbackContract=typeof(IRemoteProxyChannelCallback))]
    public interface IRemoteProxyChannel {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardCreateController", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardCreateControllerResponse")]
        string ForwardCreateController(
                    string dllFileName, 
                    string dllTypeName, 
                    string host, 
                    int port, 
                    string username, 
                    string password, 
                    string extraValue, 
                    MidaDex.Proxy.RemoteProxy.SessionSettings sessionSettings, 
                    string authInfo, 
                    MidaDex.Proxy.RemoteProxy.WorkerType workerType, 
                    bool requiresDatabaseAccess, 
                    int cameraNumber, 
                    string deviceExtraValue, 
                    int[] cameraNumbers, 
                    string[] deviceExtraValues, 
                    System.Drawing.Size resolution, 
                    MidaDex.Devices.Quality quality, 
                    MidaDex.Proxy.RemoteProxy.SessionParameterType sessionParameterType);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardClientHeartBeat")]
        void ForwardClientHeartBeat(string workerGuid, string clientGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=false, Action="http://tempuri.org/IRemoteProxyChannel/LocalToRemoteHeartbeat", ReplyAction="http://tempuri.org/IRemoteProxyChannel/LocalToRemoteHeartbeatResponse")]
        bool LocalToRemoteHeartbeat(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardHasCompleteControl", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardHasCompleteControlResponse")]
        bool ForwardHasCompleteControl(string workerGuid, string clientGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardWillHaveCompleteControl", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardWillHaveCompleteControlResponse")]
        bool ForwardWillHaveCompleteControl(string workerGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardDeviceConnect", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardDeviceConnectResponse")]
        bool ForwardDeviceConnect(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardDeviceDisconnect")]
        void ForwardDeviceDisconnect(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardCloseController", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardCloseControllerResponse")]
        bool ForwardCloseController(string workerGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardSetStreamingResolution", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardSetStreamingResolutionResponse")]
        void ForwardSetStreamingResolution(string workerGuid, System.Drawing.Size streamingResolution);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardSetCameraNumberValue", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardSetCameraNumberValueResponse")]
        bool ForwardSetCameraNumberValue(string workerGuid, int cameraNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardSetDeviceExtraValue", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardSetDeviceExtraValueResponse")]
        bool ForwardSetDeviceExtraValue(string workerGuid, string extraValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardSetCameraNumbersValue", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardSetCameraNumbersValueResponse")]
        bool ForwardSetCameraNumbersValue(string workerGuid, int[] cameraNumbers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardSetDeviceExtraValues", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardSetDeviceExtraValuesResponse")]
        bool ForwardSetDeviceExtraValues(string workerGuid, string[] extraValues);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardSetCameraQualityValue", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardSetCameraQualityValueResponse")]
        bool ForwardSetCameraQualityValue(string workerGuid, MidaDex.Devices.Quality quality);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardSetStreamingResolutionValue", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardSetStreamingResolutionValueResponse")]
        bool ForwardSetStreamingResolutionValue(string workerGuid, System.Drawing.Size streamingResolution);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardSetCameraPlaybackStartTimeValue", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardSetCameraPlaybackStartTimeValueResponse")]
        bool ForwardSetCameraPlaybackStartTimeValue(string workerGuid, System.Nullable<System.DateTime> cameraPlaybackStartTime);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardSetDeviceConnectionTimeout")]
        void ForwardSetDeviceConnectionTimeout(string workerGuid, int timeout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardGetDeviceConnectionTimeout", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardGetDeviceConnectionTimeoutResponse")]
        int ForwardGetDeviceConnectionTimeout(string workerGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardDeviceConfigurationGet", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardDeviceConfigurationGetResponse")]
        string ForwardDeviceConfigurationGet(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardImplementsIntegrationFunctionality", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardImplementsIntegrationFunctionalityRespo" +
            "nse")]
        bool ForwardImplementsIntegrationFunctionality(string workerGuid, string integrationFunctionality);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardGetImplementedInterfaces", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardGetImplementedInterfacesResponse")]
        string[] ForwardGetImplementedInterfaces(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardGetPrefId", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardGetPrefIdResponse")]
        int ForwardGetPrefId(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardSetPrefValue")]
        void ForwardSetPrefValue(string workerGuid, string prefValue);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardAttachServerConnection", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardAttachServerConnectionResponse")]
        string ForwardAttachServerConnection(string workerGuid, string host, bool sendMediaData);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardCameraStartLive", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardCameraStartLiveResponse")]
        bool ForwardCameraStartLive(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardCameraStop")]
        void ForwardCameraStop(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardSetCameraNumber", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardSetCameraNumberResponse")]
        bool ForwardSetCameraNumber(string workerGuid, int cameraNumber, System.Drawing.Size streamingResolution);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardSetCameraMultiple", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardSetCameraMultipleResponse")]
        bool ForwardSetCameraMultiple(string workerGuid, int[] cameraNumbers, System.Drawing.Size streamingResolution);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardCurrentCameraGetSnapshot", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardCurrentCameraGetSnapshotResponse")]
        byte[] ForwardCurrentCameraGetSnapshot(string workerGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardCameraStartPlayback", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardCameraStartPlaybackResponse")]
        bool ForwardCameraStartPlayback(string workerGuid, System.DateTime cameraPlaybackStartTime, System.Drawing.Size streamingResolution);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardSetCameraQuality", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardSetCameraQualityResponse")]
        bool ForwardSetCameraQuality(string workerGuid, MidaDex.Devices.Quality quality);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardGetOutputNumber", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardGetOutputNumberResponse")]
        int ForwardGetOutputNumber(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardSetOutputNumber")]
        void ForwardSetOutputNumber(string workerGuid, int outputNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardGetOutputExtraId", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardGetOutputExtraIdResponse")]
        int ForwardGetOutputExtraId(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardSetOutputExtraId")]
        void ForwardSetOutputExtraId(string workerGuid, int extraId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardGetOutputState", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardGetOutputStateResponse")]
        MidaDex.Devices.OutputState ForwardGetOutputState(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardSetOutputType")]
        void ForwardSetOutputType(string workerGuid, MidaDex.Devices.OutputType type);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardOutputPulse")]
        void ForwardOutputPulse(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardOutputOn")]
        void ForwardOutputOn(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardOutputOff")]
        void ForwardOutputOff(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardSetTelemetrySpeed")]
        void ForwardSetTelemetrySpeed(string workerGuid, MidaDex.Devices.Speed speed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardGetTelemetrySpeed", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardGetTelemetrySpeedResponse")]
        MidaDex.Devices.Speed ForwardGetTelemetrySpeed(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardTelemetryMove")]
        void ForwardTelemetryMove(string workerGuid, MidaDex.Devices.Direction direction);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardTelemetryMoveStop")]
        void ForwardTelemetryMoveStop(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardTelemetryZoomWide")]
        void ForwardTelemetryZoomWide(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardTelemetryZoomTele")]
        void ForwardTelemetryZoomTele(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardTelemetryZoomStop")]
        void ForwardTelemetryZoomStop(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardPresetSave")]
        void ForwardPresetSave(string workerGuid, int presetNumber);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardPresetGoTo")]
        void ForwardPresetGoTo(string workerGuid, int presetNumber);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardSetAudioNumber")]
        void ForwardSetAudioNumber(string workerGuid, int audioNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/ForwardGetAudioNumber", ReplyAction="http://tempuri.org/IRemoteProxyChannel/ForwardGetAudioNumberResponse")]
        int ForwardGetAudioNumber(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardAudioReceiveOn")]
        void ForwardAudioReceiveOn(string workerGuid, int audioNumber, string savePath, string extraValue);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardAudioReceiveOff")]
        void ForwardAudioReceiveOff(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardAudioTransmitOff")]
        void ForwardAudioTransmitOff(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardAudioTransmitOn")]
        void ForwardAudioTransmitOn(string workerGuid, int channel, string savePath, string extraValue);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardTransmitAudioToDevice")]
        void ForwardTransmitAudioToDevice(string workerGuid, byte[] data);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardPerformRelayAction")]
        void ForwardPerformRelayAction(string workerGuid, DataFactoryResponseActionInfo info, int relayInput1, int relayInput2);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardRecordPreAlarm")]
        void ForwardRecordPreAlarm(string workerGuid, System.Nullable<int> presetNumber, string savePath, System.TimeSpan recordingDuration);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardRecordPostAlarm")]
        void ForwardRecordPostAlarm(string workerGuid, System.Nullable<int> presetNumber, string savePath, System.TimeSpan duration, bool doCameraSwitch, bool doQualitySwitch);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardCameraSettingsSetSingle")]
        void ForwardCameraSettingsSetSingle(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardCameraSettingsClearSingle")]
        void ForwardCameraSettingsClearSingle(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardCameraSettingsSetMultiple")]
        void ForwardCameraSettingsSetMultiple(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardCameraSettingsClearMultiple")]
        void ForwardCameraSettingsClearMultiple(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardCameraSettingsSetQuality")]
        void ForwardCameraSettingsSetQuality(string workerGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardCameraSettingsClearQuality")]
        void ForwardCameraSettingsClearQuality(string workerGuid);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ForwardSetPlaybackState")]
        void ForwardSetPlaybackState(string workerGuid);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute()]
    public interface IRemoteProxyChannelCallback {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=false, Action="http://tempuri.org/IRemoteProxyChannel/RemoteToLocalHeartbeat", ReplyAction="http://tempuri.org/IRemoteProxyChannel/RemoteToLocalHeartbeatResponse")]
        bool RemoteToLocalHeartbeat();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/ClientBroadcastHeartBeat")]
        void ClientBroadcastHeartBeat(string clientGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/DataAvailable")]
        void DataAvailable(byte[] data, DeviceProxyWorker.RalroRo.DataType dataType);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/SendHeaderTag")]
        void SendHeaderTag(byte[] data, MidaDex.Proxy.ProxyDataType dataType);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/SetSessionParams")]
        void SetSessionParams(string dllFilename, string dllTypeName, string host, int port, string username, string password, string extraValue, string[] implementedInterfaces, int cameraNumber, int[] cameraNumbers, System.Drawing.Size resolution, MidaDex.Devices.Quality quality, MidaDex.Proxy.WorkerState state);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteProxyChannel/IsClientInCompleteControl", ReplyAction="http://tempuri.org/IRemoteProxyChannel/IsClientInCompleteControlResponse")]
        bool IsClientInCompleteControl(string clientGuid);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRemoteProxyChannel/InputStreamLost")]
        void InputStreamLost(bool video);
    }
    
    /// <summary>
    /// Server channel data types to be sent to the client channel.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProxyDataType", Namespace="http://schemas.datacontract.org/2004/07/MidaDex.Proxy")]
    public enum ProxyDataType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VIDEO = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AUDIO = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OBJECT = 3,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SessionParameterType", Namespace="http://schemas.datacontract.org/2004/07/MidaDex.Proxy")]
    public enum SessionParameterType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NONE = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CAMERA_NUMBER = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CAMERA_NUMBERS = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QUALITY = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PLAYBACK = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WorkerType", Namespace="http://schemas.datacontract.org/2004/07/MidaDex.Proxy")]
    public enum WorkerType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unicast = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Multicast = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Recorder = 2,
    }
}
namespace MidaDex.Proxy.RalroRoCommander {
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum ClientUsageType : int {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        AlarmProcessing = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EndUser = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VideoWall = 2,
    }
    
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum ConnectionTestResult : int {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FullConnection = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PingTestOnly = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoConnection = 2,
    }
}
