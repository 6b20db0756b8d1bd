namespace MidaDex.Proxy.RemoteProxy {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SessionSettings", Namespace="http://schemas.datacontract.org/2004/07/MidaDex.Proxy.RalroRoCommander")]
    [System.SerializableAttribute()]
    public partial class SessionSettings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MidaDex.Proxy.RalroRoCommander.ClientUsageType ClientUsageField;
        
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
        public MidaDex.Proxy.RalroRoCommander.ClientUsageType ClientUsage {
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataFactory.ResponseActionInfo", Namespace="http://schemas.datacontract.org/2004/07/MidaDex.Proxy")]
    [System.SerializableAttribute()]
    public partial class DataFactoryResponseActionInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ObjectIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int OrderNumField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ResponseActionTypeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ResponseIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SettingsMetaField;
        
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
        public long ObjectId {
            get {
                return this.ObjectIdField;
            }
            set {
                if ((this.ObjectIdField.Equals(value) != true)) {
                    this.ObjectIdField = value;
                    this.RaisePropertyChanged("ObjectId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OrderNum {
            get {
                return this.OrderNumField;
            }
            set {
                if ((this.OrderNumField.Equals(value) != true)) {
                    this.OrderNumField = value;
                    this.RaisePropertyChanged("OrderNum");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ResponseActionTypeId {
            get {
                return this.ResponseActionTypeIdField;
            }
            set {
                if ((this.ResponseActionTypeIdField.Equals(value) != true)) {
                    this.ResponseActionTypeIdField = value;
                    this.RaisePropertyChanged("ResponseActionTypeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ResponseId {
            get {
                return this.ResponseIdField;
            }
            set {
                if ((this.ResponseIdField.Equals(value) != true)) {
                    this.ResponseIdField = value;
                    this.RaisePropertyChanged("ResponseId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SettingsMeta {
            get {
                return this.SettingsMetaField;
            }
            set {
                if ((object.ReferenceEquals(this.SettingsMetaField, value) != true)) {
                    this.SettingsMetaField = value;
                    this.RaisePropertyChanged("SettingsMeta");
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
}

namespace MidaDex.Proxy.RemoteProxy {
    
    
    /// <summary>
    /// RemoteProxyChannelClient
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class RemoteProxyChannelClient : System.ServiceModel.DuplexClientBase<MidaDex.Proxy.RemoteProxy.IRemoteProxyChannel>, MidaDex.Proxy.RemoteProxy.IRemoteProxyChannel {
        
        /// <summary>
        /// Initializes a new instance of the RemoteProxyChannelClient class.
        /// </summary>
        public RemoteProxyChannelClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }
        
        /// <summary>
        /// Initializes a new instance of the RemoteProxyChannelClient class.
        /// </summary>
        public RemoteProxyChannelClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }
        
        /// <summary>
        /// Initializes a new instance of the RemoteProxyChannelClient class.
        /// </summary>
        public RemoteProxyChannelClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Initializes a new instance of the RemoteProxyChannelClient class.
        /// </summary>
        public RemoteProxyChannelClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Initializes a new instance of the RemoteProxyChannelClient class.
        /// </summary>
        public RemoteProxyChannelClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }
        
        public string ForwardCreateController(string dllFileName, string dllTypeName, string host, int port, string username, string password, string extraValue, MidaDex.Proxy.RemoteProxy.SessionSettings sessionSettings, string authInfo, MidaDex.Proxy.RemoteProxy.WorkerType workerType, bool requiresDatabaseAccess, int cameraNumber, string deviceExtraValue, int[] cameraNumbers, string[] deviceExtraValues, System.Drawing.Size resolution, MidaDex.Devices.Quality quality, MidaDex.Proxy.RemoteProxy.SessionParameterType sessionParameterType) {
            return base.Channel.ForwardCreateController(dllFileName, dllTypeName, host, port, username, password, extraValue, sessionSettings, authInfo, workerType, requiresDatabaseAccess, cameraNumber, deviceExtraValue, cameraNumbers, deviceExtraValues, resolution, quality, sessionParameterType);
        }
        
        public void ForwardClientHeartBeat(string workerGuid, string clientGuid) {
            base.Channel.ForwardClientHeartBeat(workerGuid, clientGuid);
        }
        
        public bool LocalToRemoteHeartbeat(string workerGuid) {
            return base.Channel.LocalToRemoteHeartbeat(workerGuid);
        }
        
        public bool ForwardHasCompleteControl(string workerGuid, string clientGuid) {
            return base.Channel.ForwardHasCompleteControl(workerGuid, clientGuid);
        }
        
        public bool ForwardWillHaveCompleteControl(string workerGuid) {
            return base.Channel.ForwardWillHaveCompleteControl(workerGuid);
        }
        
        public void ForwardSetStreamingResolution(string workerGuid, System.Drawing.Size streamingResolution) {
            base.Channel.ForwardSetStreamingResolution(workerGuid, streamingResolution);
        }
        
        public bool ForwardDeviceConnect(string workerGuid) {
            return base.Channel.ForwardDeviceConnect(workerGuid);
        }
        
        public void ForwardDeviceDisconnect(string workerGuid) {
            base.Channel.ForwardDeviceDisconnect(workerGuid);
        }
        
        public bool ForwardCloseController(string workerGuid) {
            return base.Channel.ForwardCloseController(workerGuid);
        }
        
        public void ForwardSetDeviceConnectionTimeout(string workerGuid, int timeout) {
            base.Channel.ForwardSetDeviceConnectionTimeout(workerGuid, timeout);
        }
        
        public int ForwardGetDeviceConnectionTimeout(string workerGuid) {
            return base.Channel.ForwardGetDeviceConnectionTimeout(workerGuid);
        }
        
        public string ForwardDeviceConfigurationGet(string workerGuid) {
            return base.Channel.ForwardDeviceConfigurationGet(workerGuid);
        }
        
        public string[] ForwardGetImplementedInterfaces(string workerGuid) {
            return base.Channel.ForwardGetImplementedInterfaces(workerGuid);
        }
        
        public bool ForwardImplementsIntegrationFunctionality(string workerGuid, string integrationFunctionality) {
            return base.Channel.ForwardImplementsIntegrationFunctionality(workerGuid, integrationFunctionality);
        }
        
        public int ForwardGetPrefId(string workerGuid) {
            return base.Channel.ForwardGetPrefId(workerGuid);
        }
        
        public void ForwardSetPrefValue(string workerGuid, string prefValue) {
            base.Channel.ForwardSetPrefValue(workerGuid, prefValue);
        }
        
        public string ForwardAttachServerConnection(string workerGuid, string host, bool sendMediaData) {
            return base.Channel.ForwardAttachServerConnection(workerGuid, host, sendMediaData);
        }
        
        public bool ForwardCameraStartLive(string workerGuid) {
            return base.Channel.ForwardCameraStartLive(workerGuid);
        }
        
        public void ForwardCameraStop(string workerGuid) {
            base.Channel.ForwardCameraStop(workerGuid);
        }
        
        public bool ForwardSetCameraNumberValue(string workerGuid, int cameraNumber) {
            return base.Channel.ForwardSetCameraNumberValue(workerGuid, cameraNumber);
        }
        
        public bool ForwardSetDeviceExtraValue(string workerGuid, string extraValue) {
            return base.Channel.ForwardSetDeviceExtraValue(workerGuid, extraValue);
        }
        
        public bool ForwardSetCameraNumbersValue(string workerGuid, int[] cameraNumbers) {
            return base.Channel.ForwardSetCameraNumbersValue(workerGuid, cameraNumbers);
        }
        
        public bool ForwardSetDeviceExtraValues(string workerGuid, string[] extraValues) {
            return base.Channel.ForwardSetDeviceExtraValues(workerGuid, extraValues);
        }
        
        public bool ForwardSetCameraQualityValue(string workerGuid, MidaDex.Devices.Quality quality) {
            return base.Channel.ForwardSetCameraQualityValue(workerGuid, quality);
        }
        
        public bool ForwardSetStreamingResolutionValue(string workerGuid, System.Drawing.Size streamingResolution) {
            return base.Channel.ForwardSetStreamingResolutionValue(workerGuid, streamingResolution);
        }
        
        public bool ForwardSetCameraPlaybackStartTimeValue(string workerGuid, System.Nullable<System.DateTime> cameraPlaybackStartTime) {
            return base.Channel.ForwardSetCameraPlaybackStartTimeValue(workerGuid, cameraPlaybackStartTime);
        }
        
        public bool ForwardSetCameraNumber(string workerGuid, int cameraNumber, System.Drawing.Size streamingResolution) {
            return base.Channel.ForwardSetCameraNumber(workerGuid, cameraNumber, streamingResolution);
        }
        
        public bool ForwardSetCameraMultiple(string workerGuid, int[] cameraNumbers, System.Drawing.Size streamingResolution) {
            return base.Channel.ForwardSetCameraMultiple(workerGuid, cameraNumbers, streamingResolution);
        }
        
        public byte[] ForwardCurrentCameraGetSnapshot(string workerGuid) {
            return base.Channel.ForwardCurrentCameraGetSnapshot(workerGuid);
        }
        
        public bool ForwardCameraStartPlayback(string workerGuid, System.DateTime cameraPlaybackStartTime, System.Drawing.Size streamingResolution) {
            return base.Channel.ForwardCameraStartPlayback(workerGuid, cameraPlaybackStartTime, streamingResolution);
        }
        
        public bool ForwardSetCameraQuality(string workerGuid, MidaDex.Devices.Quality quality) {
            return base.Channel.ForwardSetCameraQuality(workerGuid, quality);
        }
        
        public int ForwardGetOutputNumber(string workerGuid) {
            return base.Channel.ForwardGetOutputNumber(workerGuid);
        }
        
        public void ForwardSetOutputNumber(string workerGuid, int outputNumber) {
            base.Channel.ForwardSetOutputNumber(workerGuid, outputNumber);
        }
        
        public int ForwardGetOutputExtraId(string workerGuid) {
            return base.Channel.ForwardGetOutputExtraId(workerGuid);
        }
        
        public void ForwardSetOutputExtraId(string workerGuid, int extraId) {
            base.Channel.ForwardSetOutputExtraId(workerGuid, extraId);
        }
        
        public MidaDex.Devices.OutputState ForwardGetOutputState(string workerGuid) {
            return base.Channel.ForwardGetOutputState(workerGuid);
        }
        
        public void ForwardSetOutputType(string workerGuid, MidaDex.Devices.OutputType type) {
            base.Channel.ForwardSetOutputType(workerGuid, type);
        }
        
        public void ForwardOutputPulse(string workerGuid) {
            base.Channel.ForwardOutputPulse(workerGuid);
        }
        
        public void ForwardOutputOn(string workerGuid) {
            base.Channel.ForwardOutputOn(workerGuid);
        }
        
        public void ForwardOutputOff(string workerGuid) {
            base.Channel.ForwardOutputOff(workerGuid);
        }
        
        public void ForwardSetTelemetrySpeed(string workerGuid, MidaDex.Devices.Speed speed) {
            base.Channel.ForwardSetTelemetrySpeed(workerGuid, speed);
        }
        
        public MidaDex.Devices.Speed ForwardGetTelemetrySpeed(string workerGuid) {
            return base.Channel.ForwardGetTelemetrySpeed(workerGuid);
        }
        
        public void ForwardTelemetryMove(string workerGuid, MidaDex.Devices.Direction direction) {
            base.Channel.ForwardTelemetryMove(workerGuid, direction);
        }
        
        public void ForwardTelemetryMoveStop(string workerGuid) {
            base.Channel.ForwardTelemetryMoveStop(workerGuid);
        }
        
        public void ForwardTelemetryZoomWide(string workerGuid) {
            base.Channel.ForwardTelemetryZoomWide(workerGuid);
        }
        
        public void ForwardTelemetryZoomTele(string workerGuid) {
            base.Channel.ForwardTelemetryZoomTele(workerGuid);
        }
        
        public void ForwardTelemetryZoomStop(string workerGuid) {
            base.Channel.ForwardTelemetryZoomStop(workerGuid);
        }
        
        public void ForwardPresetSave(string workerGuid, int presetNumber) {
            base.Channel.ForwardPresetSave(workerGuid, presetNumber);
        }
        
        public void ForwardPresetGoTo(string workerGuid, int presetNumber) {
            base.Channel.ForwardPresetGoTo(workerGuid, presetNumber);
        }
        
        public void ForwardSetAudioNumber(string workerGuid, int audioNumber) {
            base.Channel.ForwardSetAudioNumber(workerGuid, audioNumber);
        }
        
        public int ForwardGetAudioNumber(string workerGuid) {
            return base.Channel.ForwardGetAudioNumber(workerGuid);
        }
        
        public void ForwardAudioReceiveOn(string workerGuid, int audioNumber, string savePath, string extraValue) {
            base.Channel.ForwardAudioReceiveOn(workerGuid, audioNumber, savePath, extraValue);
        }
        
        public void ForwardAudioReceiveOff(string workerGuid) {
            base.Channel.ForwardAudioReceiveOff(workerGuid);
        }
        
        public void ForwardAudioTransmitOff(string workerGuid) {
            base.Channel.ForwardAudioTransmitOff(workerGuid);
        }
        
        public void ForwardAudioTransmitOn(string workerGuid, int channel, string savePath, string extraValue) {
            base.Channel.ForwardAudioTransmitOn(workerGuid, channel, savePath, extraValue);
        }
        
        public void ForwardTransmitAudioToDevice(string workerGuid, byte[] data) {
            base.Channel.ForwardTransmitAudioToDevice(workerGuid, data);
        }
        
        public void ForwardPerformRelayAction(string workerGuid, MidaDex.Proxy.RemoteProxy.DataFactoryResponseActionInfo info, int relayInput1, int relayInput2) {
            base.Channel.ForwardPerformRelayAction(workerGuid, info, relayInput1, relayInput2);
        }
        
        public void ForwardRecordPreAlarm(string workerGuid, System.Nullable<int> presetNumber, string savePath, System.TimeSpan recordingDuration) {
            base.Channel.ForwardRecordPreAlarm(workerGuid, presetNumber, savePath, recordingDuration);
        }
        
        public void ForwardRecordPostAlarm(string workerGuid, System.Nullable<int> presetNumber, string savePath, System.TimeSpan duration, bool doCameraSwitch, bool doQualitySwitch) {
            base.Channel.ForwardRecordPostAlarm(workerGuid, presetNumber, savePath, duration, doCameraSwitch, doQualitySwitch);
        }
        
        public void ForwardCameraSettingsSetSingle(string workerGuid) {
            base.Channel.ForwardCameraSettingsSetSingle(workerGuid);
        }
        
        public void ForwardCameraSettingsClearSingle(string workerGuid) {
            base.Channel.ForwardCameraSettingsClearSingle(workerGuid);
        }
        
        public void ForwardCameraSettingsSetMultiple(string workerGuid) {
            base.Channel.ForwardCameraSettingsSetMultiple(workerGuid);
        }
        
        public void ForwardCameraSettingsClearMultiple(string workerGuid) {
            base.Channel.ForwardCameraSettingsClearMultiple(workerGuid);
        }
        
        public void ForwardCameraSettingsSetQuality(string workerGuid) {
            base.Channel.ForwardCameraSettingsSetQuality(workerGuid);
        }
        
        public void ForwardCameraSettingsClearQuality(string workerGuid) {
            base.Channel.ForwardCameraSettingsClearQuality(workerGuid);
        }
        
        public void ForwardSetPlaybackState(string workerGuid) {
            base.Channel.ForwardSetPlaybackState(workerGuid);
        }
    }
}
