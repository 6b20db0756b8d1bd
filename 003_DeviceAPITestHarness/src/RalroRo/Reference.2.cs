namespace DeviceAPITestHarness.RalroRo {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Recipient", Namespace="http://schemas.datacontract.org/2004/07/MidaDex.Devices")]
    public class Recipient : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExternalIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FullnameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TelephoneField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Email {
            get {
                return this.EmailField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailField, value) != true)) {
                    this.EmailField = value;
                    this.RaisePropertyChanged("Email");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExternalID {
            get {
                return this.ExternalIDField;
            }
            set {
                if ((object.ReferenceEquals(this.ExternalIDField, value) != true)) {
                    this.ExternalIDField = value;
                    this.RaisePropertyChanged("ExternalID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Fullname {
            get {
                return this.FullnameField;
            }
            set {
                if ((object.ReferenceEquals(this.FullnameField, value) != true)) {
                    this.FullnameField = value;
                    this.RaisePropertyChanged("Fullname");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Telephone {
            get {
                return this.TelephoneField;
            }
            set {
                if ((object.ReferenceEquals(this.TelephoneField, value) != true)) {
                    this.TelephoneField = value;
                    this.RaisePropertyChanged("Telephone");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SessionSettings", Namespace="http://schemas.datacontract.org/2004/07/MidaDex.Proxy.RalroRoCommander")]
    public class SessionSettings : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ClientUsageType ClientUsageField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ClientUsageType ClientUsage {
            get {
                return this.ClientUsageField;
            }
            set {
                if ((this.ClientUsageField.Equals(value) != true)) {
                    this.ClientUsageField = value;
                    this.RaisePropertyChanged("ClientUsage");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class PolicyRetrieverClient : System.ServiceModel.ClientBase<IPolicyRetriever>, IPolicyRetriever {
        
        public PolicyRetrieverClient() {
        }
        
        public PolicyRetrieverClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PolicyRetrieverClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PolicyRetrieverClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PolicyRetrieverClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.IO.Stream GetFlashPolicy() {
            return base.Channel.GetFlashPolicy();
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class CommandHandlerClient : System.ServiceModel.ClientBase<ICommandHandler>, ICommandHandler {
        
        public CommandHandlerClient() {
        }
        
        public CommandHandlerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CommandHandlerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CommandHandlerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CommandHandlerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public int GetTelemetryNumber(string sessionId) {
            return base.Channel.GetTelemetryNumber(sessionId);
        }
        
        public void SetTelemetrySpeed(string sessionId, Speed speed) {
            base.Channel.SetTelemetrySpeed(sessionId, speed);
        }
        
        public Speed GetTelemetrySpeed(string sessionId) {
            return base.Channel.GetTelemetrySpeed(sessionId);
        }
        
        public void TelemetryMove(string sessionId, Direction direction) {
            base.Channel.TelemetryMove(sessionId, direction);
        }
        
        public void TelemetryMoveStop(string sessionId) {
            base.Channel.TelemetryMoveStop(sessionId);
        }
        
        public void TelemetryZoomWide(string sessionId) {
            base.Channel.TelemetryZoomWide(sessionId);
        }
        
        public void TelemetryZoomTele(string sessionId) {
            base.Channel.TelemetryZoomTele(sessionId);
        }
        
        public void TelemetryZoomStop(string sessionId) {
            base.Channel.TelemetryZoomStop(sessionId);
        }
        
        public bool SupportsPresetGoto(string sessionId) {
            return base.Channel.SupportsPresetGoto(sessionId);
        }
        
        public bool SupportsPresetSave(string sessionId) {
            return base.Channel.SupportsPresetSave(sessionId);
        }
        
        public void PresetSave(string sessionId, int presetNumber) {
            base.Channel.PresetSave(sessionId, presetNumber);
        }
        
        public void PresetGoTo(string sessionId, int presetNumber) {
            base.Channel.PresetGoTo(sessionId, presetNumber);
        }
        
        public bool SupportsAudioMultipleNumbers(string sessionId) {
            return base.Channel.SupportsAudioMultipleNumbers(sessionId);
        }
        
        public bool SupportsAudioTransmit(string sessionId) {
            return base.Channel.SupportsAudioTransmit(sessionId);
        }
        
        public bool SupportsAudioReceive(string sessionId) {
            return base.Channel.SupportsAudioReceive(sessionId);
        }
        
        public void AudioTransmitOn(string sessiondId, int audioNumber, System.Nullable<long> eventRecordId, string[] args) {
            base.Channel.AudioTransmitOn(sessiondId, audioNumber, eventRecordId, args);
        }
        
        public void AudioTransmitOnExtraValue(string sessiondId, int audioNumber, string extraValue, System.Nullable<long> eventRecordId, string[] args) {
            base.Channel.AudioTransmitOnExtraValue(sessiondId, audioNumber, extraValue, eventRecordId, args);
        }
        
        public void AudioTransmitOff(string sessionId) {
            base.Channel.AudioTransmitOff(sessionId);
        }
        
        public void AudioReceiveOn(string sessionId, int audioNumber, System.Nullable<long> eventRecordId, string[] args) {
            base.Channel.AudioReceiveOn(sessionId, audioNumber, eventRecordId, args);
        }
        
        public void AudioReceiveOnExtraValue(string sessionId, int audioNumber, string extraValue, System.Nullable<long> eventRecordId, string[] args) {
            base.Channel.AudioReceiveOnExtraValue(sessionId, audioNumber, extraValue, eventRecordId, args);
        }
        
        public void AudioReceiveOff(string sessionId) {
            base.Channel.AudioReceiveOff(sessionId);
        }
        
        public void TransmitAudio(string sessionId, byte[] audioData) {
            base.Channel.TransmitAudio(sessionId, audioData);
        }
        
        public bool SupportsDeviceConfigGet(string sessionId) {
            return base.Channel.SupportsDeviceConfigGet(sessionId);
        }
        
        public string DeviceConfigGet(string sessionId) {
            return base.Channel.DeviceConfigGet(sessionId);
        }
        
        public ConnectionTestResult ConnectionTest(string host, int port) {
            return base.Channel.ConnectionTest(host, port);
        }
        
        public string[] GetImplementedInterfaces(string clientGuid) {
            return base.Channel.GetImplementedInterfaces(clientGuid);
        }
        
        public string GetDebugInformation(string username, string password) {
            return base.Channel.GetDebugInformation(username, password);
        }
        
        public bool SendMessage(string clientGuid, NotificationMessage notificationMessage) {
            return base.Channel.SendMessage(clientGuid, notificationMessage);
        }
        
        public bool SendMessageTemplate(string clientGuid, long NotificationMessageTemplateID) {
            return base.Channel.SendMessageTemplate(clientGuid, NotificationMessageTemplateID);
        }
        
        public void StartNotifyRadio(string clientGuid, Recipient[] users) {
            base.Channel.StartNotifyRadio(clientGuid, users);
        }
        
        public void StopNotifyRadio(string clientGuid) {
            base.Channel.StopNotifyRadio(clientGuid);
        }
        
        public void TransmitNotifyAudio(string clientGuid, byte[] data) {
            base.Channel.TransmitNotifyAudio(clientGuid, data);
        }
        
        public string CreateSession(long serverId, SessionSettings settings, string authInfo) {
            return base.Channel.CreateSession(serverId, settings, authInfo);
        }
        
        public string CreateSessionEx(int serverTypeId, string host, int port, string userName, string password, string extraValue, string authInfo, SessionSettings settings) {
            return base.Channel.CreateSessionEx(serverTypeId, host, port, userName, password, extraValue, authInfo, settings);
        }
        
        public string CreateSessionEx2(string dllFileName, string dllTypeName, string host, int port, string userName, string password, string extraValue, string authInfo, SessionSettings settings, string urlTemplate) {
            return base.Channel.CreateSessionEx2(dllFileName, dllTypeName, host, port, userName, password, extraValue, authInfo, settings, urlTemplate);
        }
        
        public string CreateMulticastVideoSession(long deviceId, string authInfo) {
            return base.Channel.CreateMulticastVideoSession(deviceId, authInfo);
        }
        
        public void StartMultiCastVideoSession(string clientId, long deviceId) {
            base.Channel.StartMultiCastVideoSession(clientId, deviceId);
        }
        
        public string CreateMobileVideoSession(long deviceId, string authInfo) {
            return base.Channel.CreateMobileVideoSession(deviceId, authInfo);
        }
        
        public void StartMobileVideoSession(string clientId, long deviceId) {
            base.Channel.StartMobileVideoSession(clientId, deviceId);
        }
        
        public void CreateRecorderSession(long responseActionId, long eventRecordId, string authInfo) {
            base.Channel.CreateRecorderSession(responseActionId, eventRecordId, authInfo);
        }
        
        public void DestroySession(string sessionId) {
            base.Channel.DestroySession(sessionId);
        }
        
        public void DestroyWorker(string workerId) {
            base.Channel.DestroyWorker(workerId);
        }
        
        public void HeartBeat(string sessionId) {
            base.Channel.HeartBeat(sessionId);
        }
        
        public bool IsVideoStreamConnected(string clientGuid) {
            return base.Channel.IsVideoStreamConnected(clientGuid);
        }
        
        public bool SupportsDeviceConnectDisconnect(string sessionId) {
            return base.Channel.SupportsDeviceConnectDisconnect(sessionId);
        }
        
        public void SetDeviceTimeout(string sessionId, int timeout) {
            base.Channel.SetDeviceTimeout(sessionId, timeout);
        }
        
        public int GetDeviceTimeout(string sessionId) {
            return base.Channel.GetDeviceTimeout(sessionId);
        }
        
        public void DeviceConnect(string sessionId) {
            base.Channel.DeviceConnect(sessionId);
        }
        
        public void DeviceDisconnect(string sessionId) {
            base.Channel.DeviceDisconnect(sessionId);
        }
        
        public bool SupportsCameraLive(string sessionId) {
            return base.Channel.SupportsCameraLive(sessionId);
        }
        
        public void CameraStartLive(string sessionId, System.Nullable<long> eventRecordId, long deviceId, string[] args) {
            base.Channel.CameraStartLive(sessionId, eventRecordId, deviceId, args);
        }
        
        public void CameraStop(string sessionId) {
            base.Channel.CameraStop(sessionId);
        }
        
        public bool SupportsCameraSwitching(string sessionId) {
            return base.Channel.SupportsCameraSwitching(sessionId);
        }
        
        public void SetCameraNumber(string sessionId, int cameraNumber, System.Nullable<long> eventRecordId, long deviceId, string[] args) {
            base.Channel.SetCameraNumber(sessionId, cameraNumber, eventRecordId, deviceId, args);
        }
        
        public void SetCameraNumberExtraValue(string sessionId, int cameraNumber, string extraValue, System.Nullable<long> eventRecordId, long deviceId, string[] args) {
            base.Channel.SetCameraNumberExtraValue(sessionId, cameraNumber, extraValue, eventRecordId, deviceId, args);
        }
        
        public int GetCameraNumber(string sessionId) {
            return base.Channel.GetCameraNumber(sessionId);
        }
        
        public int GetCameraNumberForWorker(string workerId) {
            return base.Channel.GetCameraNumberForWorker(workerId);
        }
        
        public void SetCameraMultiple(string sessionId, int[] cameraNumbers, System.Nullable<long> eventRecordId, long deviceId, string[] args) {
            base.Channel.SetCameraMultiple(sessionId, cameraNumbers, eventRecordId, deviceId, args);
        }
        
        public void SetCameraMultipleExtraValue(string sessionId, int[] cameraNumbers, string[] extraValues, System.Nullable<long> eventRecordId, long deviceId, string[] args) {
            base.Channel.SetCameraMultipleExtraValue(sessionId, cameraNumbers, extraValues, eventRecordId, deviceId, args);
        }
        
        public int[] GetCameraMultiple(string sessionId) {
            return base.Channel.GetCameraMultiple(sessionId);
        }
        
        public bool SupportsCameraSplits(string sessionId) {
            return base.Channel.SupportsCameraSplits(sessionId);
        }
        
        public void SetCameraQuality(string sessionId, Quality quality) {
            base.Channel.SetCameraQuality(sessionId, quality);
        }
        
        public Quality GetCameraQuality(string sessionId) {
            return base.Channel.GetCameraQuality(sessionId);
        }
        
        public bool SupportsCameraQualityChange(string sessionId) {
            return base.Channel.SupportsCameraQualityChange(sessionId);
        }
        
        public void CameraSaveImage(string sessionId, string fileName) {
            base.Channel.CameraSaveImage(sessionId, fileName);
        }
        
        public bool SupportsCameraSaveImage(string sessionId) {
            return base.Channel.SupportsCameraSaveImage(sessionId);
        }
        
        public void CameraSaveRefShot(string sessionId, int deviceId, int settingNumber) {
            base.Channel.CameraSaveRefShot(sessionId, deviceId, settingNumber);
        }
        
        public void CameraSaveNewRefShot(string sessionId, int deviceId, bool isDefault) {
            base.Channel.CameraSaveNewRefShot(sessionId, deviceId, isDefault);
        }
        
        public bool SupportsBackInTime(string sessionId) {
            return base.Channel.SupportsBackInTime(sessionId);
        }
        
        public void CameraBackInTimeStart(string sessionId, System.DateTime start, System.Nullable<long> eventRecordId, long deviceId, string[] args) {
            base.Channel.CameraBackInTimeStart(sessionId, start, eventRecordId, deviceId, args);
        }
        
        public bool SupportsOutputType(string sessionId) {
            return base.Channel.SupportsOutputType(sessionId);
        }
        
        public bool SupportsMultipleRelays(string sessionId) {
            return base.Channel.SupportsMultipleRelays(sessionId);
        }
        
        public bool SupportsRelayOnOff(string sessionId) {
            return base.Channel.SupportsRelayOnOff(sessionId);
        }
        
        public bool SupportsRelayPulse(string sessionId) {
            return base.Channel.SupportsRelayPulse(sessionId);
        }
        
        public bool SupportsOutputStateReporting(string sessionId) {
            return base.Channel.SupportsOutputStateReporting(sessionId);
        }
        
        public void SetOutputNumber(string sessionId, int outputNumber) {
            base.Channel.SetOutputNumber(sessionId, outputNumber);
        }
        
        public void SetOutputNumberExtraValue(string sessionId, int outputNumber, string extraValue) {
            base.Channel.SetOutputNumberExtraValue(sessionId, outputNumber, extraValue);
        }
        
        public bool SupportsExtraOutputId(string sessionId) {
            return base.Channel.SupportsExtraOutputId(sessionId);
        }
        
        public void SetExtraOutputNumber(string sessionId, int outputNumber) {
            base.Channel.SetExtraOutputNumber(sessionId, outputNumber);
        }
        
        public void SetOutputType(string sesionId, OutputType type) {
            base.Channel.SetOutputType(sesionId, type);
        }

        public int GetOutputNumber(string sessionId) {
            return base.Channel.GetOutputNumber(sessionId);
        }
        
        public void OutputPulse(string sessionId) {
            base.Channel.OutputPulse(sessionId);
        }
        
        public void OutputPulseExt(string sessionId, int input1, int input2, OutputType outputType) {
            base.Channel.OutputPulseExt(sessionId, input1, input2, outputType);
        }
        
        public void OutputPulseExtraValue(string sessionId, int input1, int input2, string extraValue, OutputType outputType) {
            base.Channel.OutputPulseExtraValue(sessionId, input1, input2, extraValue, outputType);
        }
        
        public void OutputOn(string sessionId) {
            base.Channel.OutputOn(sessionId);
        }
        
        public void OutputOnExt(string sessionId, int input1, int input2, OutputType outputType) {
            base.Channel.OutputOnExt(sessionId, input1, input2, outputType);
        }
        
        public void OutputOnExtraValue(string sessionId, int input1, int input2, string extraValue, OutputType outputType) {
            base.Channel.OutputOnExtraValue(sessionId, input1, input2, extraValue, outputType);
        }
        
        public void OutputOff(string sessionId) {
            base.Channel.OutputOff(sessionId);
        }
        
        public void OutputOffExt(string sessionId, int input1, int input2, OutputType outputType) {
            base.Channel.OutputOffExt(sessionId, input1, input2, outputType);
        }
        
        public void OutputOffExtraValue(string sessionId, int input1, int input2, string extraValue, OutputType outputType) {
            base.Channel.OutputOffExtraValue(sessionId, input1, input2, extraValue, outputType);
        }
        
        public OutputState OutputGetState(string sessionId) {
            return base.Channel.OutputGetState(sessionId);
        }
        
        public bool SupportsPTZSpeed(string sessionId) {
            return base.Channel.SupportsPTZSpeed(sessionId);
        }
        
        public bool SupportsTelemetryMove(string sessionId) {
            return base.Channel.SupportsTelemetryMove(sessionId);
        }
        
        public bool SupportsTelemetryZoom(string sessionId) {
            return base.Channel.SupportsTelemetryZoom(sessionId);
        }
        
        public bool SupportsTelemetryMultiple(string sessionId) {
            return base.Channel.SupportsTelemetryMultiple(sessionId);
        }
        
        public void SetTelemetryNumber(string sessionId, int telemetryNumber) {
            base.Channel.SetTelemetryNumber(sessionId, telemetryNumber);
        }
    }
}
