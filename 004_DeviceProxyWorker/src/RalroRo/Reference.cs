namespace DeviceProxyWorker.RalroRo {
    using System.Runtime.Serialization;
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataType", Namespace="http://schemas.datacontract.org/2004/07/DeviceProxyIPC")]
    public enum DataType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Video = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Audio = 2,
    }
}

namespace DeviceProxyWorker.RalroRo {
    using System.Runtime.Serialization;
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RalroRo.IProxyChannel", CallbackContract=typeof(IProxyChannelCallback))]
    public interface IProxyChannel {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/OpenChannel", ReplyAction="http://tempuri.org/IProxyChannel/OpenChannelResponse")]
        void OpenChannel();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IProxyChannel/HeartBeat")]
        void HeartBeat();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/DataAvailable", ReplyAction="http://tempuri.org/IProxyChannel/DataAvailableResponse")]
        void DataAvailable(byte[] data, DeviceProxyWorker.RalroRo.DataType dataType);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute()]
    public interface IProxyChannelCallback {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/LoadDllAndType", ReplyAction="http://tempuri.org/IProxyChannel/LoadDllAndTypeResponse")]
        void LoadDllAndType(string dll, string type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/ImplementsDeviceFunctionality", ReplyAction="http://tempuri.org/IProxyChannel/ImplementsDeviceFunctionalityResponse")]
        bool ImplementsDeviceFunctionality(string interfaceName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/CloseWorker", ReplyAction="http://tempuri.org/IProxyChannel/CloseWorkerResponse")]
        void CloseWorker();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IProxyChannel/WorkerHeartBeat")]
        void WorkerHeartBeat();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/SetServerDetails", ReplyAction="http://tempuri.org/IProxyChannel/SetServerDetailsResponse")]
        void SetServerDetails(string host, int port, string user, string password, string extraValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/DeviceConnect", ReplyAction="http://tempuri.org/IProxyChannel/DeviceConnectResponse")]
        void DeviceConnect();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/DeviceDisconnect", ReplyAction="http://tempuri.org/IProxyChannel/DeviceDisconnectResponse")]
        void DeviceDisconnect();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/SetDeviceConnectionTimeout", ReplyAction="http://tempuri.org/IProxyChannel/SetDeviceConnectionTimeoutResponse")]
        void SetDeviceConnectionTimeout(int timeout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/GetDeviceConnectionTimeout", ReplyAction="http://tempuri.org/IProxyChannel/GetDeviceConnectionTimeoutResponse")]
        int GetDeviceConnectionTimeout();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/DeviceConfigurationGet", ReplyAction="http://tempuri.org/IProxyChannel/DeviceConfigurationGetResponse")]
        string DeviceConfigurationGet();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/CameraStartLive", ReplyAction="http://tempuri.org/IProxyChannel/CameraStartLiveResponse")]
        void CameraStartLive(System.Drawing.Size resolution);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/CameraStop", ReplyAction="http://tempuri.org/IProxyChannel/CameraStopResponse")]
        void CameraStop();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/SetCameraNumber", ReplyAction="http://tempuri.org/IProxyChannel/SetCameraNumberResponse")]
        void SetCameraNumber(int cameraNumber, System.Drawing.Size resolution, string extraValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/SetCameraMultiple", ReplyAction="http://tempuri.org/IProxyChannel/SetCameraMultipleResponse")]
        void SetCameraMultiple(int[] cameraNumbers, System.Drawing.Size resolution, string[] extraValues);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/CurrentCameraGetSnapshot", ReplyAction="http://tempuri.org/IProxyChannel/CurrentCameraGetSnapshotResponse")]
        byte[] CurrentCameraGetSnapshot();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/CameraStartPlayback", ReplyAction="http://tempuri.org/IProxyChannel/CameraStartPlaybackResponse")]
        void CameraStartPlayback(System.DateTime start, System.Drawing.Size resolution);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/SetCameraQuality", ReplyAction="http://tempuri.org/IProxyChannel/SetCameraQualityResponse")]
        void SetCameraQuality(MidaDex.Devices.Quality quality);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/GetPrefId", ReplyAction="http://tempuri.org/IProxyChannel/GetPrefIdResponse")]
        int GetPrefId();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/SetPrefValue", ReplyAction="http://tempuri.org/IProxyChannel/SetPrefValueResponse")]
        void SetPrefValue(string prefValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/GetOutputNumber", ReplyAction="http://tempuri.org/IProxyChannel/GetOutputNumberResponse")]
        int GetOutputNumber();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/SetOutputNumber", ReplyAction="http://tempuri.org/IProxyChannel/SetOutputNumberResponse")]
        void SetOutputNumber(int outputNumber, string extraValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/GetOutputExtraId", ReplyAction="http://tempuri.org/IProxyChannel/GetOutputExtraIdResponse")]
        int GetOutputExtraId();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/SetOutputExtraId", ReplyAction="http://tempuri.org/IProxyChannel/SetOutputExtraIdResponse")]
        void SetOutputExtraId(int extraId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/GetOutputState", ReplyAction="http://tempuri.org/IProxyChannel/GetOutputStateResponse")]
        MidaDex.Devices.OutputState GetOutputState();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/SetOutputType", ReplyAction="http://tempuri.org/IProxyChannel/SetOutputTypeResponse")]
        void SetOutputType(MidaDex.Devices.OutputType type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/OutputPulse", ReplyAction="http://tempuri.org/IProxyChannel/OutputPulseResponse")]
        void OutputPulse();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/OutputOn", ReplyAction="http://tempuri.org/IProxyChannel/OutputOnResponse")]
        void OutputOn();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/OutputOff", ReplyAction="http://tempuri.org/IProxyChannel/OutputOffResponse")]
        void OutputOff();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/SetTelemetrySpeed", ReplyAction="http://tempuri.org/IProxyChannel/SetTelemetrySpeedResponse")]
        void SetTelemetrySpeed(MidaDex.Devices.Speed speed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/GetTelemetrySpeed", ReplyAction="http://tempuri.org/IProxyChannel/GetTelemetrySpeedResponse")]
        MidaDex.Devices.Speed GetTelemetrySpeed();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/TelemetryMove", ReplyAction="http://tempuri.org/IProxyChannel/TelemetryMoveResponse")]
        void TelemetryMove(MidaDex.Devices.Direction direction);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/TelemetryMoveStop", ReplyAction="http://tempuri.org/IProxyChannel/TelemetryMoveStopResponse")]
        void TelemetryMoveStop();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/TelemetryZoomWide", ReplyAction="http://tempuri.org/IProxyChannel/TelemetryZoomWideResponse")]
        void TelemetryZoomWide();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/TelemetryZoomTele", ReplyAction="http://tempuri.org/IProxyChannel/TelemetryZoomTeleResponse")]
        void TelemetryZoomTele();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/TelemetryZoomStop", ReplyAction="http://tempuri.org/IProxyChannel/TelemetryZoomStopResponse")]
        void TelemetryZoomStop();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/PresetSave", ReplyAction="http://tempuri.org/IProxyChannel/PresetSaveResponse")]
        void PresetSave(int presetNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/PresetGoTo", ReplyAction="http://tempuri.org/IProxyChannel/PresetGoToResponse")]
        void PresetGoTo(int presetNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/SetAudioNumber", ReplyAction="http://tempuri.org/IProxyChannel/SetAudioNumberResponse")]
        void SetAudioNumber(int audioNumber, string extraValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/GetAudioNumber", ReplyAction="http://tempuri.org/IProxyChannel/GetAudioNumberResponse")]
        int GetAudioNumber();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/AudioTransmitOn", ReplyAction="http://tempuri.org/IProxyChannel/AudioTransmitOnResponse")]
        void AudioTransmitOn(int channel, string extraValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/AudioTransmitOff", ReplyAction="http://tempuri.org/IProxyChannel/AudioTransmitOffResponse")]
        void AudioTransmitOff();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/TransmitAudioToDevice", ReplyAction="http://tempuri.org/IProxyChannel/TransmitAudioToDeviceResponse")]
        void TransmitAudioToDevice(byte[] data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/AudioReceiveOn", ReplyAction="http://tempuri.org/IProxyChannel/AudioReceiveOnResponse")]
        void AudioReceiveOn(int channel, string extraValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/AudioReceiveOff", ReplyAction="http://tempuri.org/IProxyChannel/AudioReceiveOffResponse")]
        void AudioReceiveOff();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/SetURLTemplate", ReplyAction="http://tempuri.org/IProxyChannel/SetURLTemplateResponse")]
        void SetURLTemplate(string template);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProxyChannel/SendMessage", ReplyAction="http://tempuri.org/IProxyChannel/SendMessageResponse")]
        bool SendMessage(MidaDex.Devices.NotificationMessage Message);
    }
}
