// Completes the typed DataSet ServerData: the DataSet body, the table classes and the pieces
// the slices ServerData.cs, ServerData.Designer.cs and ServerData1.Designer.cs refer to.
namespace MidaDex.Types {
    public partial class ServerData : global::System.Data.DataSet {
        private ServersDataTable tableServers;
        private ServerTypeDataTable tableServerType;
        private ServerTypeEventsDataTable tableServerTypeEvents;
        private ServerConnectionTypeDataTable tableServerConnectionType;
        private ServerTypeEventProtocolTypeDataTable tableServerTypeEventProtocolType;
        private DeviceTypeDataTable tableDeviceType;
        private DevicesDataTable tableDevices;
        private DeviceSettingTypeDataTable tableDeviceSettingType;
        private DeviceSettingsDataTable tableDeviceSettings;
        private ServerLineProfilesDataTable tableServerLineProfiles;
        private ServerLineProfileEntriesDataTable tableServerLineProfileEntries;
        public ServerData() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        public ServersDataTable Servers {
            get {
                return this.tableServers;
            }
        }
        public ServerTypeDataTable ServerType {
            get {
                return this.tableServerType;
            }
        }
        public ServerTypeEventsDataTable ServerTypeEvents {
            get {
                return this.tableServerTypeEvents;
            }
        }
        public ServerConnectionTypeDataTable ServerConnectionType {
            get {
                return this.tableServerConnectionType;
            }
        }
        public ServerTypeEventProtocolTypeDataTable ServerTypeEventProtocolType {
            get {
                return this.tableServerTypeEventProtocolType;
            }
        }
        public DeviceTypeDataTable DeviceType {
            get {
                return this.tableDeviceType;
            }
        }
        public DevicesDataTable Devices {
            get {
                return this.tableDevices;
            }
        }
        public DeviceSettingTypeDataTable DeviceSettingType {
            get {
                return this.tableDeviceSettingType;
            }
        }
        public DeviceSettingsDataTable DeviceSettings {
            get {
                return this.tableDeviceSettings;
            }
        }
        public ServerLineProfilesDataTable ServerLineProfiles {
            get {
                return this.tableServerLineProfiles;
            }
        }
        public ServerLineProfileEntriesDataTable ServerLineProfileEntries {
            get {
                return this.tableServerLineProfileEntries;
            }
        }
        public override global::System.Data.DataSet Clone() {
            ServerData cln = ((ServerData)(base.Clone()));
            cln.InitVars();
            return cln;
        }
        internal void InitVars() {
            this.tableServers = ((ServersDataTable)(base.Tables["Servers"]));
            if ((this.tableServers != null)) {
                this.tableServers.InitVars();
            }
            this.tableServerType = ((ServerTypeDataTable)(base.Tables["ServerType"]));
            if ((this.tableServerType != null)) {
                this.tableServerType.InitVars();
            }
            this.tableServerTypeEvents = ((ServerTypeEventsDataTable)(base.Tables["ServerTypeEvents"]));
            if ((this.tableServerTypeEvents != null)) {
                this.tableServerTypeEvents.InitVars();
            }
            this.tableServerConnectionType = ((ServerConnectionTypeDataTable)(base.Tables["ServerConnectionType"]));
            if ((this.tableServerConnectionType != null)) {
                this.tableServerConnectionType.InitVars();
            }
            this.tableServerTypeEventProtocolType = ((ServerTypeEventProtocolTypeDataTable)(base.Tables["ServerTypeEventProtocolType"]));
            if ((this.tableServerTypeEventProtocolType != null)) {
                this.tableServerTypeEventProtocolType.InitVars();
            }
            this.tableDeviceType = ((DeviceTypeDataTable)(base.Tables["DeviceType"]));
            if ((this.tableDeviceType != null)) {
                this.tableDeviceType.InitVars();
            }
            this.tableDevices = ((DevicesDataTable)(base.Tables["Devices"]));
            if ((this.tableDevices != null)) {
                this.tableDevices.InitVars();
            }
            this.tableDeviceSettingType = ((DeviceSettingTypeDataTable)(base.Tables["DeviceSettingType"]));
            if ((this.tableDeviceSettingType != null)) {
                this.tableDeviceSettingType.InitVars();
            }
            this.tableDeviceSettings = ((DeviceSettingsDataTable)(base.Tables["DeviceSettings"]));
            if ((this.tableDeviceSettings != null)) {
                this.tableDeviceSettings.InitVars();
            }
            this.tableServerLineProfiles = ((ServerLineProfilesDataTable)(base.Tables["ServerLineProfiles"]));
            if ((this.tableServerLineProfiles != null)) {
                this.tableServerLineProfiles.InitVars();
            }
            this.tableServerLineProfileEntries = ((ServerLineProfileEntriesDataTable)(base.Tables["ServerLineProfileEntries"]));
            if ((this.tableServerLineProfileEntries != null)) {
                this.tableServerLineProfileEntries.InitVars();
            }
        }
        private void InitClass() {
            this.DataSetName = "ServerData";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/ServerData.xsd";
            this.EnforceConstraints = true;
            this.tableServers = new ServersDataTable();
            base.Tables.Add(this.tableServers);
            this.tableServerType = new ServerTypeDataTable();
            base.Tables.Add(this.tableServerType);
            this.tableServerTypeEvents = new ServerTypeEventsDataTable();
            base.Tables.Add(this.tableServerTypeEvents);
            this.tableServerConnectionType = new ServerConnectionTypeDataTable();
            base.Tables.Add(this.tableServerConnectionType);
            this.tableServerTypeEventProtocolType = new ServerTypeEventProtocolTypeDataTable();
            base.Tables.Add(this.tableServerTypeEventProtocolType);
            this.tableDeviceType = new DeviceTypeDataTable();
            base.Tables.Add(this.tableDeviceType);
            this.tableDevices = new DevicesDataTable();
            base.Tables.Add(this.tableDevices);
            this.tableDeviceSettingType = new DeviceSettingTypeDataTable();
            base.Tables.Add(this.tableDeviceSettingType);
            this.tableDeviceSettings = new DeviceSettingsDataTable();
            base.Tables.Add(this.tableDeviceSettings);
            this.tableServerLineProfiles = new ServerLineProfilesDataTable();
            base.Tables.Add(this.tableServerLineProfiles);
            this.tableServerLineProfileEntries = new ServerLineProfileEntriesDataTable();
            base.Tables.Add(this.tableServerLineProfileEntries);
            this.Relations.Add(new global::System.Data.DataRelation("FK_Servers_ServerType", new global::System.Data.DataColumn[] {
                        this.tableServerType.ServerTypeIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableServers.ServerTypeIDColumn}, false));
            this.Relations.Add(new global::System.Data.DataRelation("ServerConnectionType_Servers", new global::System.Data.DataColumn[] {
                        this.tableServerConnectionType.ServerConnectionTypeIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableServers.ServerConnectionTypeIdColumn}, false));
            this.Relations.Add(new global::System.Data.DataRelation("ServerLineProfiles_Servers", new global::System.Data.DataColumn[] {
                        this.tableServerLineProfiles.ServerLineProfileIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableServers.ServerLineProfileIDColumn}, false));
            this.Relations.Add(new global::System.Data.DataRelation("FK_Devices_Servers", new global::System.Data.DataColumn[] {
                        this.tableServers.ServerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableDevices.ServerIDColumn}, false));
            this.Relations.Add(new global::System.Data.DataRelation("FK_ServerTypeEvents_ServerType", new global::System.Data.DataColumn[] {
                        this.tableServerType.ServerTypeIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableServerTypeEvents.ServerTypeIDColumn}, false));
            this.Relations.Add(new global::System.Data.DataRelation("ServerTypeEventProtocolType_ServerTypeEvents", new global::System.Data.DataColumn[] {
                        this.tableServerTypeEventProtocolType.ServerTypeEventProtocolTypeIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableServerTypeEvents.ServerTypeEventProtocolTypeIDColumn}, false));
            this.Relations.Add(new global::System.Data.DataRelation("DeviceType_Devices", new global::System.Data.DataColumn[] {
                        this.tableDeviceType.DeviceTypeIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableDevices.DeviceTypeIDColumn}, false));
            this.Relations.Add(new global::System.Data.DataRelation("Devices_DeviceSettings", new global::System.Data.DataColumn[] {
                        this.tableDevices.DeviceIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableDeviceSettings.DeviceIDColumn}, false));
            this.Relations.Add(new global::System.Data.DataRelation("DeviceSettingType_DeviceSettings", new global::System.Data.DataColumn[] {
                        this.tableDeviceSettingType.DeviceSettingTypeIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableDeviceSettings.DeviceSettingTypeIDColumn}, false));
            this.Relations.Add(new global::System.Data.DataRelation("ServerLineProfiles_ServerLineProfileEntries", new global::System.Data.DataColumn[] {
                        this.tableServerLineProfiles.ServerLineProfileIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableServerLineProfileEntries.ServerLineProfileIDColumn}, false));
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ServersDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            private global::System.Data.DataColumn columnServerID;
            private global::System.Data.DataColumn columnServerTypeID;
            private global::System.Data.DataColumn columnTitle;
            private global::System.Data.DataColumn columnGroupID;
            private global::System.Data.DataColumn columnHost;
            private global::System.Data.DataColumn columnPort;
            private global::System.Data.DataColumn columnUsername;
            private global::System.Data.DataColumn columnPassword;
            private global::System.Data.DataColumn columnExtraValue;
            private global::System.Data.DataColumn columnReceiveUndefinedAlarms;
            private global::System.Data.DataColumn columnComment;
            private global::System.Data.DataColumn columnBackupHost;
            private global::System.Data.DataColumn columnBackupPort;
            private global::System.Data.DataColumn columnHeartbeatEnabled;
            private global::System.Data.DataColumn columnHeartbeatFailCount;
            private global::System.Data.DataColumn columnHeartbeatFailThreshold;
            private global::System.Data.DataColumn columnHeartbeatCheckedAt;
            private global::System.Data.DataColumn columnHeartbeatInterval;
            private global::System.Data.DataColumn columnAccountNumber;
            private global::System.Data.DataColumn columnLineNumber;
            private global::System.Data.DataColumn columnServerConnectionTypeId;
            private global::System.Data.DataColumn columnServerLineProfileID;
            private global::System.Data.DataColumn columnLogDisarmedAlarms;
            public ServersDataTable() {
                this.TableName = "Servers";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public global::System.Data.DataColumn ServerIDColumn {
                get {
                    return this.columnServerID;
                }
            }
            public global::System.Data.DataColumn ServerTypeIDColumn {
                get {
                    return this.columnServerTypeID;
                }
            }
            public global::System.Data.DataColumn TitleColumn {
                get {
                    return this.columnTitle;
                }
            }
            public global::System.Data.DataColumn GroupIDColumn {
                get {
                    return this.columnGroupID;
                }
            }
            public global::System.Data.DataColumn HostColumn {
                get {
                    return this.columnHost;
                }
            }
            public global::System.Data.DataColumn PortColumn {
                get {
                    return this.columnPort;
                }
            }
            public global::System.Data.DataColumn UsernameColumn {
                get {
                    return this.columnUsername;
                }
            }
            public global::System.Data.DataColumn PasswordColumn {
                get {
                    return this.columnPassword;
                }
            }
            public global::System.Data.DataColumn ExtraValueColumn {
                get {
                    return this.columnExtraValue;
                }
            }
            public global::System.Data.DataColumn ReceiveUndefinedAlarmsColumn {
                get {
                    return this.columnReceiveUndefinedAlarms;
                }
            }
            public global::System.Data.DataColumn CommentColumn {
                get {
                    return this.columnComment;
                }
            }
            public global::System.Data.DataColumn BackupHostColumn {
                get {
                    return this.columnBackupHost;
                }
            }
            public global::System.Data.DataColumn BackupPortColumn {
                get {
                    return this.columnBackupPort;
                }
            }
            public global::System.Data.DataColumn HeartbeatEnabledColumn {
                get {
                    return this.columnHeartbeatEnabled;
                }
            }
            public global::System.Data.DataColumn HeartbeatFailCountColumn {
                get {
                    return this.columnHeartbeatFailCount;
                }
            }
            public global::System.Data.DataColumn HeartbeatFailThresholdColumn {
                get {
                    return this.columnHeartbeatFailThreshold;
                }
            }
            public global::System.Data.DataColumn HeartbeatCheckedAtColumn {
                get {
                    return this.columnHeartbeatCheckedAt;
                }
            }
            public global::System.Data.DataColumn HeartbeatIntervalColumn {
                get {
                    return this.columnHeartbeatInterval;
                }
            }
            public global::System.Data.DataColumn AccountNumberColumn {
                get {
                    return this.columnAccountNumber;
                }
            }
            public global::System.Data.DataColumn LineNumberColumn {
                get {
                    return this.columnLineNumber;
                }
            }
            public global::System.Data.DataColumn ServerConnectionTypeIdColumn {
                get {
                    return this.columnServerConnectionTypeId;
                }
            }
            public global::System.Data.DataColumn ServerLineProfileIDColumn {
                get {
                    return this.columnServerLineProfileID;
                }
            }
            public global::System.Data.DataColumn LogDisarmedAlarmsColumn {
                get {
                    return this.columnLogDisarmedAlarms;
                }
            }
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            public ServersRow this[int index] {
                get {
                    return ((ServersRow)(this.Rows[index]));
                }
            }
            public void AddServersRow(ServersRow row) {
                this.Rows.Add(row);
            }
            public ServersRow NewServersRow() {
                return ((ServersRow)(this.NewRow()));
            }
            public ServersRow FindByServerID(int ServerID) {
                return ((ServersRow)(this.Rows.Find(new object[] {
                            ServerID})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            public override global::System.Data.DataTable Clone() {
                ServersDataTable cln = ((ServersDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override global::System.Data.DataTable CreateInstance() {
                return new ServersDataTable();
            }
            internal void InitVars() {
                this.columnServerID = base.Columns["ServerID"];
                this.columnServerTypeID = base.Columns["ServerTypeID"];
                this.columnTitle = base.Columns["Title"];
                this.columnGroupID = base.Columns["GroupID"];
                this.columnHost = base.Columns["Host"];
                this.columnPort = base.Columns["Port"];
                this.columnUsername = base.Columns["Username"];
                this.columnPassword = base.Columns["Password"];
                this.columnExtraValue = base.Columns["ExtraValue"];
                this.columnReceiveUndefinedAlarms = base.Columns["ReceiveUndefinedAlarms"];
                this.columnComment = base.Columns["Comment"];
                this.columnBackupHost = base.Columns["BackupHost"];
                this.columnBackupPort = base.Columns["BackupPort"];
                this.columnHeartbeatEnabled = base.Columns["HeartbeatEnabled"];
                this.columnHeartbeatFailCount = base.Columns["HeartbeatFailCount"];
                this.columnHeartbeatFailThreshold = base.Columns["HeartbeatFailThreshold"];
                this.columnHeartbeatCheckedAt = base.Columns["HeartbeatCheckedAt"];
                this.columnHeartbeatInterval = base.Columns["HeartbeatInterval"];
                this.columnAccountNumber = base.Columns["AccountNumber"];
                this.columnLineNumber = base.Columns["LineNumber"];
                this.columnServerConnectionTypeId = base.Columns["ServerConnectionTypeId"];
                this.columnServerLineProfileID = base.Columns["ServerLineProfileID"];
                this.columnLogDisarmedAlarms = base.Columns["LogDisarmedAlarms"];
            }
            private void InitClass() {
                this.columnServerID = new global::System.Data.DataColumn("ServerID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnServerID);
                this.columnServerTypeID = new global::System.Data.DataColumn("ServerTypeID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnServerTypeID);
                this.columnTitle = new global::System.Data.DataColumn("Title", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnGroupID = new global::System.Data.DataColumn("GroupID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGroupID);
                this.columnHost = new global::System.Data.DataColumn("Host", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHost);
                this.columnPort = new global::System.Data.DataColumn("Port", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPort);
                this.columnUsername = new global::System.Data.DataColumn("Username", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUsername);
                this.columnPassword = new global::System.Data.DataColumn("Password", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPassword);
                this.columnExtraValue = new global::System.Data.DataColumn("ExtraValue", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnExtraValue);
                this.columnReceiveUndefinedAlarms = new global::System.Data.DataColumn("ReceiveUndefinedAlarms", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnReceiveUndefinedAlarms);
                this.columnComment = new global::System.Data.DataColumn("Comment", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnComment);
                this.columnBackupHost = new global::System.Data.DataColumn("BackupHost", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBackupHost);
                this.columnBackupPort = new global::System.Data.DataColumn("BackupPort", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBackupPort);
                this.columnHeartbeatEnabled = new global::System.Data.DataColumn("HeartbeatEnabled", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHeartbeatEnabled);
                this.columnHeartbeatFailCount = new global::System.Data.DataColumn("HeartbeatFailCount", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHeartbeatFailCount);
                this.columnHeartbeatFailThreshold = new global::System.Data.DataColumn("HeartbeatFailThreshold", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHeartbeatFailThreshold);
                this.columnHeartbeatCheckedAt = new global::System.Data.DataColumn("HeartbeatCheckedAt", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHeartbeatCheckedAt);
                this.columnHeartbeatInterval = new global::System.Data.DataColumn("HeartbeatInterval", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHeartbeatInterval);
                this.columnAccountNumber = new global::System.Data.DataColumn("AccountNumber", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccountNumber);
                this.columnLineNumber = new global::System.Data.DataColumn("LineNumber", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLineNumber);
                this.columnServerConnectionTypeId = new global::System.Data.DataColumn("ServerConnectionTypeId", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnServerConnectionTypeId);
                this.columnServerLineProfileID = new global::System.Data.DataColumn("ServerLineProfileID", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnServerLineProfileID);
                this.columnLogDisarmedAlarms = new global::System.Data.DataColumn("LogDisarmedAlarms", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLogDisarmedAlarms);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnServerID}, true));
                this.columnServerID.AllowDBNull = false;
                this.columnServerTypeID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                this.columnPort.AllowDBNull = false;
                this.columnUsername.AllowDBNull = false;
                this.columnPassword.AllowDBNull = false;
                this.columnReceiveUndefinedAlarms.AllowDBNull = false;
                this.columnComment.AllowDBNull = false;
                this.columnBackupHost.AllowDBNull = false;
                this.columnBackupPort.AllowDBNull = false;
                this.columnHeartbeatFailCount.AllowDBNull = false;
                this.columnHeartbeatFailThreshold.AllowDBNull = false;
                this.columnHeartbeatInterval.AllowDBNull = false;
                this.columnAccountNumber.AllowDBNull = false;
                this.columnLogDisarmedAlarms.AllowDBNull = false;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ServersRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(ServersRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ServerTypeDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            private global::System.Data.DataColumn columnServerTypeID;
            private global::System.Data.DataColumn columnTitle;
            private global::System.Data.DataColumn columnDLL;
            private global::System.Data.DataColumn columnDLLDeviceType;
            private global::System.Data.DataColumn columnDLLEventType;
            private global::System.Data.DataColumn columnDLLRecorderType;
            private global::System.Data.DataColumn columnNumCameras;
            private global::System.Data.DataColumn columnNumRelays;
            private global::System.Data.DataColumn columnNumAudioInputs;
            private global::System.Data.DataColumn columnNumAudioOutputs;
            private global::System.Data.DataColumn columnNumAlarmInputs;
            private global::System.Data.DataColumn columnHasMatrixBuiltIn;
            private global::System.Data.DataColumn columnHasSerialPort;
            private global::System.Data.DataColumn columnIsSerialPTZ;
            private global::System.Data.DataColumn columnIsDVR;
            private global::System.Data.DataColumn columnIsAlarmPanel;
            private global::System.Data.DataColumn columnIsAccessControl;
            private global::System.Data.DataColumn columnUsesExtraCameraIDs;
            private global::System.Data.DataColumn columnUsesExtraRelayIDs;
            private global::System.Data.DataColumn columnUsesExtraAudioIDs;
            private global::System.Data.DataColumn columnUsesExtraAlarmIDs;
            private global::System.Data.DataColumn columnSupportsAnalytics;
            private global::System.Data.DataColumn columnCannotRunAsSystem;
            private global::System.Data.DataColumn columnPorts;
            private global::System.Data.DataColumn columnExtraValueName;
            private global::System.Data.DataColumn columnHidden;
            private global::System.Data.DataColumn columnEdgePath;
            private global::System.Data.DataColumn columnComment;
            private global::System.Data.DataColumn columnAlarmsCanBeSMTP;
            private global::System.Data.DataColumn columnAlarmPort;
            private global::System.Data.DataColumn columnAlarmAddress;
            private global::System.Data.DataColumn columnSupportsSplitCamera;
            private global::System.Data.DataColumn columnCanMultiview;
            private global::System.Data.DataColumn columnIsParentable;
            private global::System.Data.DataColumn columnWebNonFunctional;
            private global::System.Data.DataColumn columnAllowsMultipleAddresses;
            private global::System.Data.DataColumn columnExtraValueRegex;
            private global::System.Data.DataColumn columnRelaysShowState;
            private global::System.Data.DataColumn columnCanTimeTravel;
            private global::System.Data.DataColumn columnOutofProcessMode;
            private global::System.Data.DataColumn columnControlType;
            public ServerTypeDataTable() {
                this.TableName = "ServerType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public global::System.Data.DataColumn ServerTypeIDColumn {
                get {
                    return this.columnServerTypeID;
                }
            }
            public global::System.Data.DataColumn TitleColumn {
                get {
                    return this.columnTitle;
                }
            }
            public global::System.Data.DataColumn DLLColumn {
                get {
                    return this.columnDLL;
                }
            }
            public global::System.Data.DataColumn DLLDeviceTypeColumn {
                get {
                    return this.columnDLLDeviceType;
                }
            }
            public global::System.Data.DataColumn DLLEventTypeColumn {
                get {
                    return this.columnDLLEventType;
                }
            }
            public global::System.Data.DataColumn DLLRecorderTypeColumn {
                get {
                    return this.columnDLLRecorderType;
                }
            }
            public global::System.Data.DataColumn NumCamerasColumn {
                get {
                    return this.columnNumCameras;
                }
            }
            public global::System.Data.DataColumn NumRelaysColumn {
                get {
                    return this.columnNumRelays;
                }
            }
            public global::System.Data.DataColumn NumAudioInputsColumn {
                get {
                    return this.columnNumAudioInputs;
                }
            }
            public global::System.Data.DataColumn NumAudioOutputsColumn {
                get {
                    return this.columnNumAudioOutputs;
                }
            }
            public global::System.Data.DataColumn NumAlarmInputsColumn {
                get {
                    return this.columnNumAlarmInputs;
                }
            }
            public global::System.Data.DataColumn HasMatrixBuiltInColumn {
                get {
                    return this.columnHasMatrixBuiltIn;
                }
            }
            public global::System.Data.DataColumn HasSerialPortColumn {
                get {
                    return this.columnHasSerialPort;
                }
            }
            public global::System.Data.DataColumn IsSerialPTZColumn {
                get {
                    return this.columnIsSerialPTZ;
                }
            }
            public global::System.Data.DataColumn IsDVRColumn {
                get {
                    return this.columnIsDVR;
                }
            }
            public global::System.Data.DataColumn IsAlarmPanelColumn {
                get {
                    return this.columnIsAlarmPanel;
                }
            }
            public global::System.Data.DataColumn IsAccessControlColumn {
                get {
                    return this.columnIsAccessControl;
                }
            }
            public global::System.Data.DataColumn UsesExtraCameraIDsColumn {
                get {
                    return this.columnUsesExtraCameraIDs;
                }
            }
            public global::System.Data.DataColumn UsesExtraRelayIDsColumn {
                get {
                    return this.columnUsesExtraRelayIDs;
                }
            }
            public global::System.Data.DataColumn UsesExtraAudioIDsColumn {
                get {
                    return this.columnUsesExtraAudioIDs;
                }
            }
            public global::System.Data.DataColumn UsesExtraAlarmIDsColumn {
                get {
                    return this.columnUsesExtraAlarmIDs;
                }
            }
            public global::System.Data.DataColumn SupportsAnalyticsColumn {
                get {
                    return this.columnSupportsAnalytics;
                }
            }
            public global::System.Data.DataColumn CannotRunAsSystemColumn {
                get {
                    return this.columnCannotRunAsSystem;
                }
            }
            public global::System.Data.DataColumn PortsColumn {
                get {
                    return this.columnPorts;
                }
            }
            public global::System.Data.DataColumn ExtraValueNameColumn {
                get {
                    return this.columnExtraValueName;
                }
            }
            public global::System.Data.DataColumn HiddenColumn {
                get {
                    return this.columnHidden;
                }
            }
            public global::System.Data.DataColumn EdgePathColumn {
                get {
                    return this.columnEdgePath;
                }
            }
            public global::System.Data.DataColumn CommentColumn {
                get {
                    return this.columnComment;
                }
            }
            public global::System.Data.DataColumn AlarmsCanBeSMTPColumn {
                get {
                    return this.columnAlarmsCanBeSMTP;
                }
            }
            public global::System.Data.DataColumn AlarmPortColumn {
                get {
                    return this.columnAlarmPort;
                }
            }
            public global::System.Data.DataColumn AlarmAddressColumn {
                get {
                    return this.columnAlarmAddress;
                }
            }
            public global::System.Data.DataColumn SupportsSplitCameraColumn {
                get {
                    return this.columnSupportsSplitCamera;
                }
            }
            public global::System.Data.DataColumn CanMultiviewColumn {
                get {
                    return this.columnCanMultiview;
                }
            }
            public global::System.Data.DataColumn IsParentableColumn {
                get {
                    return this.columnIsParentable;
                }
            }
            public global::System.Data.DataColumn WebNonFunctionalColumn {
                get {
                    return this.columnWebNonFunctional;
                }
            }
            public global::System.Data.DataColumn AllowsMultipleAddressesColumn {
                get {
                    return this.columnAllowsMultipleAddresses;
                }
            }
            public global::System.Data.DataColumn ExtraValueRegexColumn {
                get {
                    return this.columnExtraValueRegex;
                }
            }
            public global::System.Data.DataColumn RelaysShowStateColumn {
                get {
                    return this.columnRelaysShowState;
                }
            }
            public global::System.Data.DataColumn CanTimeTravelColumn {
                get {
                    return this.columnCanTimeTravel;
                }
            }
            public global::System.Data.DataColumn OutofProcessModeColumn {
                get {
                    return this.columnOutofProcessMode;
                }
            }
            public global::System.Data.DataColumn ControlTypeColumn {
                get {
                    return this.columnControlType;
                }
            }
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            public ServerTypeRow this[int index] {
                get {
                    return ((ServerTypeRow)(this.Rows[index]));
                }
            }
            public void AddServerTypeRow(ServerTypeRow row) {
                this.Rows.Add(row);
            }
            public ServerTypeRow NewServerTypeRow() {
                return ((ServerTypeRow)(this.NewRow()));
            }
            public ServerTypeRow FindByServerTypeID(int ServerTypeID) {
                return ((ServerTypeRow)(this.Rows.Find(new object[] {
                            ServerTypeID})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            public override global::System.Data.DataTable Clone() {
                ServerTypeDataTable cln = ((ServerTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override global::System.Data.DataTable CreateInstance() {
                return new ServerTypeDataTable();
            }
            internal void InitVars() {
                this.columnServerTypeID = base.Columns["ServerTypeID"];
                this.columnTitle = base.Columns["Title"];
                this.columnDLL = base.Columns["DLL"];
                this.columnDLLDeviceType = base.Columns["DLLDeviceType"];
                this.columnDLLEventType = base.Columns["DLLEventType"];
                this.columnDLLRecorderType = base.Columns["DLLRecorderType"];
                this.columnNumCameras = base.Columns["NumCameras"];
                this.columnNumRelays = base.Columns["NumRelays"];
                this.columnNumAudioInputs = base.Columns["NumAudioInputs"];
                this.columnNumAudioOutputs = base.Columns["NumAudioOutputs"];
                this.columnNumAlarmInputs = base.Columns["NumAlarmInputs"];
                this.columnHasMatrixBuiltIn = base.Columns["HasMatrixBuiltIn"];
                this.columnHasSerialPort = base.Columns["HasSerialPort"];
                this.columnIsSerialPTZ = base.Columns["IsSerialPTZ"];
                this.columnIsDVR = base.Columns["IsDVR"];
                this.columnIsAlarmPanel = base.Columns["IsAlarmPanel"];
                this.columnIsAccessControl = base.Columns["IsAccessControl"];
                this.columnUsesExtraCameraIDs = base.Columns["UsesExtraCameraIDs"];
                this.columnUsesExtraRelayIDs = base.Columns["UsesExtraRelayIDs"];
                this.columnUsesExtraAudioIDs = base.Columns["UsesExtraAudioIDs"];
                this.columnUsesExtraAlarmIDs = base.Columns["UsesExtraAlarmIDs"];
                this.columnSupportsAnalytics = base.Columns["SupportsAnalytics"];
                this.columnCannotRunAsSystem = base.Columns["CannotRunAsSystem"];
                this.columnPorts = base.Columns["Ports"];
                this.columnExtraValueName = base.Columns["ExtraValueName"];
                this.columnHidden = base.Columns["Hidden"];
                this.columnEdgePath = base.Columns["EdgePath"];
                this.columnComment = base.Columns["Comment"];
                this.columnAlarmsCanBeSMTP = base.Columns["AlarmsCanBeSMTP"];
                this.columnAlarmPort = base.Columns["AlarmPort"];
                this.columnAlarmAddress = base.Columns["AlarmAddress"];
                this.columnSupportsSplitCamera = base.Columns["SupportsSplitCamera"];
                this.columnCanMultiview = base.Columns["CanMultiview"];
                this.columnIsParentable = base.Columns["IsParentable"];
                this.columnWebNonFunctional = base.Columns["WebNonFunctional"];
                this.columnAllowsMultipleAddresses = base.Columns["AllowsMultipleAddresses"];
                this.columnExtraValueRegex = base.Columns["ExtraValueRegex"];
                this.columnRelaysShowState = base.Columns["RelaysShowState"];
                this.columnCanTimeTravel = base.Columns["CanTimeTravel"];
                this.columnOutofProcessMode = base.Columns["OutofProcessMode"];
                this.columnControlType = base.Columns["ControlType"];
            }
            private void InitClass() {
                this.columnServerTypeID = new global::System.Data.DataColumn("ServerTypeID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnServerTypeID);
                this.columnTitle = new global::System.Data.DataColumn("Title", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnDLL = new global::System.Data.DataColumn("DLL", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDLL);
                this.columnDLLDeviceType = new global::System.Data.DataColumn("DLLDeviceType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDLLDeviceType);
                this.columnDLLEventType = new global::System.Data.DataColumn("DLLEventType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDLLEventType);
                this.columnDLLRecorderType = new global::System.Data.DataColumn("DLLRecorderType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDLLRecorderType);
                this.columnNumCameras = new global::System.Data.DataColumn("NumCameras", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumCameras);
                this.columnNumRelays = new global::System.Data.DataColumn("NumRelays", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumRelays);
                this.columnNumAudioInputs = new global::System.Data.DataColumn("NumAudioInputs", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumAudioInputs);
                this.columnNumAudioOutputs = new global::System.Data.DataColumn("NumAudioOutputs", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumAudioOutputs);
                this.columnNumAlarmInputs = new global::System.Data.DataColumn("NumAlarmInputs", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumAlarmInputs);
                this.columnHasMatrixBuiltIn = new global::System.Data.DataColumn("HasMatrixBuiltIn", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHasMatrixBuiltIn);
                this.columnHasSerialPort = new global::System.Data.DataColumn("HasSerialPort", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHasSerialPort);
                this.columnIsSerialPTZ = new global::System.Data.DataColumn("IsSerialPTZ", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsSerialPTZ);
                this.columnIsDVR = new global::System.Data.DataColumn("IsDVR", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsDVR);
                this.columnIsAlarmPanel = new global::System.Data.DataColumn("IsAlarmPanel", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsAlarmPanel);
                this.columnIsAccessControl = new global::System.Data.DataColumn("IsAccessControl", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsAccessControl);
                this.columnUsesExtraCameraIDs = new global::System.Data.DataColumn("UsesExtraCameraIDs", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUsesExtraCameraIDs);
                this.columnUsesExtraRelayIDs = new global::System.Data.DataColumn("UsesExtraRelayIDs", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUsesExtraRelayIDs);
                this.columnUsesExtraAudioIDs = new global::System.Data.DataColumn("UsesExtraAudioIDs", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUsesExtraAudioIDs);
                this.columnUsesExtraAlarmIDs = new global::System.Data.DataColumn("UsesExtraAlarmIDs", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUsesExtraAlarmIDs);
                this.columnSupportsAnalytics = new global::System.Data.DataColumn("SupportsAnalytics", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSupportsAnalytics);
                this.columnCannotRunAsSystem = new global::System.Data.DataColumn("CannotRunAsSystem", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCannotRunAsSystem);
                this.columnPorts = new global::System.Data.DataColumn("Ports", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPorts);
                this.columnExtraValueName = new global::System.Data.DataColumn("ExtraValueName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnExtraValueName);
                this.columnHidden = new global::System.Data.DataColumn("Hidden", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHidden);
                this.columnEdgePath = new global::System.Data.DataColumn("EdgePath", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEdgePath);
                this.columnComment = new global::System.Data.DataColumn("Comment", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnComment);
                this.columnAlarmsCanBeSMTP = new global::System.Data.DataColumn("AlarmsCanBeSMTP", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAlarmsCanBeSMTP);
                this.columnAlarmPort = new global::System.Data.DataColumn("AlarmPort", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAlarmPort);
                this.columnAlarmAddress = new global::System.Data.DataColumn("AlarmAddress", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAlarmAddress);
                this.columnSupportsSplitCamera = new global::System.Data.DataColumn("SupportsSplitCamera", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSupportsSplitCamera);
                this.columnCanMultiview = new global::System.Data.DataColumn("CanMultiview", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCanMultiview);
                this.columnIsParentable = new global::System.Data.DataColumn("IsParentable", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsParentable);
                this.columnWebNonFunctional = new global::System.Data.DataColumn("WebNonFunctional", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWebNonFunctional);
                this.columnAllowsMultipleAddresses = new global::System.Data.DataColumn("AllowsMultipleAddresses", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAllowsMultipleAddresses);
                this.columnExtraValueRegex = new global::System.Data.DataColumn("ExtraValueRegex", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnExtraValueRegex);
                this.columnRelaysShowState = new global::System.Data.DataColumn("RelaysShowState", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRelaysShowState);
                this.columnCanTimeTravel = new global::System.Data.DataColumn("CanTimeTravel", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCanTimeTravel);
                this.columnOutofProcessMode = new global::System.Data.DataColumn("OutofProcessMode", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOutofProcessMode);
                this.columnControlType = new global::System.Data.DataColumn("ControlType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnControlType);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnServerTypeID}, true));
                this.columnServerTypeID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                this.columnDLL.AllowDBNull = false;
                this.columnDLLRecorderType.AllowDBNull = false;
                this.columnNumCameras.AllowDBNull = false;
                this.columnNumRelays.AllowDBNull = false;
                this.columnNumAudioInputs.AllowDBNull = false;
                this.columnNumAudioOutputs.AllowDBNull = false;
                this.columnNumAlarmInputs.AllowDBNull = false;
                this.columnHasMatrixBuiltIn.AllowDBNull = false;
                this.columnHasSerialPort.AllowDBNull = false;
                this.columnIsSerialPTZ.AllowDBNull = false;
                this.columnIsDVR.AllowDBNull = false;
                this.columnIsAlarmPanel.AllowDBNull = false;
                this.columnIsAccessControl.AllowDBNull = false;
                this.columnUsesExtraCameraIDs.AllowDBNull = false;
                this.columnUsesExtraRelayIDs.AllowDBNull = false;
                this.columnUsesExtraAudioIDs.AllowDBNull = false;
                this.columnUsesExtraAlarmIDs.AllowDBNull = false;
                this.columnSupportsAnalytics.AllowDBNull = false;
                this.columnCannotRunAsSystem.AllowDBNull = false;
                this.columnPorts.AllowDBNull = false;
                this.columnExtraValueName.AllowDBNull = false;
                this.columnHidden.AllowDBNull = false;
                this.columnEdgePath.AllowDBNull = false;
                this.columnComment.AllowDBNull = false;
                this.columnAlarmsCanBeSMTP.AllowDBNull = false;
                this.columnAlarmAddress.AllowDBNull = false;
                this.columnWebNonFunctional.AllowDBNull = false;
                this.columnAllowsMultipleAddresses.AllowDBNull = false;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ServerTypeRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(ServerTypeRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ServerTypeEventsDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            private global::System.Data.DataColumn columnServerTypeID;
            private global::System.Data.DataColumn columnEventNum;
            private global::System.Data.DataColumn columnTitle;
            private global::System.Data.DataColumn columnIsDefault;
            private global::System.Data.DataColumn columnDescription;
            private global::System.Data.DataColumn columnEventCode;
            private global::System.Data.DataColumn columnRestoreCode;
            private global::System.Data.DataColumn columnIsRestorable;
            private global::System.Data.DataColumn columnIsRestore;
            private global::System.Data.DataColumn columnIsIncident;
            private global::System.Data.DataColumn columnIsInput;
            private global::System.Data.DataColumn columnIsSystem;
            private global::System.Data.DataColumn columnDefaultAutoHandle;
            private global::System.Data.DataColumn columnDefaultPriority;
            private global::System.Data.DataColumn columnServerTypeEventProtocolTypeID;
            private global::System.Data.DataColumn columnInput1Label;
            private global::System.Data.DataColumn columnInput2Label;
            public ServerTypeEventsDataTable() {
                this.TableName = "ServerTypeEvents";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public global::System.Data.DataColumn ServerTypeIDColumn {
                get {
                    return this.columnServerTypeID;
                }
            }
            public global::System.Data.DataColumn EventNumColumn {
                get {
                    return this.columnEventNum;
                }
            }
            public global::System.Data.DataColumn TitleColumn {
                get {
                    return this.columnTitle;
                }
            }
            public global::System.Data.DataColumn IsDefaultColumn {
                get {
                    return this.columnIsDefault;
                }
            }
            public global::System.Data.DataColumn DescriptionColumn {
                get {
                    return this.columnDescription;
                }
            }
            public global::System.Data.DataColumn EventCodeColumn {
                get {
                    return this.columnEventCode;
                }
            }
            public global::System.Data.DataColumn RestoreCodeColumn {
                get {
                    return this.columnRestoreCode;
                }
            }
            public global::System.Data.DataColumn IsRestorableColumn {
                get {
                    return this.columnIsRestorable;
                }
            }
            public global::System.Data.DataColumn IsRestoreColumn {
                get {
                    return this.columnIsRestore;
                }
            }
            public global::System.Data.DataColumn IsIncidentColumn {
                get {
                    return this.columnIsIncident;
                }
            }
            public global::System.Data.DataColumn IsInputColumn {
                get {
                    return this.columnIsInput;
                }
            }
            public global::System.Data.DataColumn IsSystemColumn {
                get {
                    return this.columnIsSystem;
                }
            }
            public global::System.Data.DataColumn DefaultAutoHandleColumn {
                get {
                    return this.columnDefaultAutoHandle;
                }
            }
            public global::System.Data.DataColumn DefaultPriorityColumn {
                get {
                    return this.columnDefaultPriority;
                }
            }
            public global::System.Data.DataColumn ServerTypeEventProtocolTypeIDColumn {
                get {
                    return this.columnServerTypeEventProtocolTypeID;
                }
            }
            public global::System.Data.DataColumn Input1LabelColumn {
                get {
                    return this.columnInput1Label;
                }
            }
            public global::System.Data.DataColumn Input2LabelColumn {
                get {
                    return this.columnInput2Label;
                }
            }
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            public ServerTypeEventsRow this[int index] {
                get {
                    return ((ServerTypeEventsRow)(this.Rows[index]));
                }
            }
            public void AddServerTypeEventsRow(ServerTypeEventsRow row) {
                this.Rows.Add(row);
            }
            public ServerTypeEventsRow NewServerTypeEventsRow() {
                return ((ServerTypeEventsRow)(this.NewRow()));
            }
            public ServerTypeEventsRow FindByServerTypeIDEventNum(int ServerTypeID, int EventNum) {
                return ((ServerTypeEventsRow)(this.Rows.Find(new object[] {
                            ServerTypeID,
                            EventNum})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            public override global::System.Data.DataTable Clone() {
                ServerTypeEventsDataTable cln = ((ServerTypeEventsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override global::System.Data.DataTable CreateInstance() {
                return new ServerTypeEventsDataTable();
            }
            internal void InitVars() {
                this.columnServerTypeID = base.Columns["ServerTypeID"];
                this.columnEventNum = base.Columns["EventNum"];
                this.columnTitle = base.Columns["Title"];
                this.columnIsDefault = base.Columns["IsDefault"];
                this.columnDescription = base.Columns["Description"];
                this.columnEventCode = base.Columns["EventCode"];
                this.columnRestoreCode = base.Columns["RestoreCode"];
                this.columnIsRestorable = base.Columns["IsRestorable"];
                this.columnIsRestore = base.Columns["IsRestore"];
                this.columnIsIncident = base.Columns["IsIncident"];
                this.columnIsInput = base.Columns["IsInput"];
                this.columnIsSystem = base.Columns["IsSystem"];
                this.columnDefaultAutoHandle = base.Columns["DefaultAutoHandle"];
                this.columnDefaultPriority = base.Columns["DefaultPriority"];
                this.columnServerTypeEventProtocolTypeID = base.Columns["ServerTypeEventProtocolTypeID"];
                this.columnInput1Label = base.Columns["Input1Label"];
                this.columnInput2Label = base.Columns["Input2Label"];
            }
            private void InitClass() {
                this.columnServerTypeID = new global::System.Data.DataColumn("ServerTypeID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnServerTypeID);
                this.columnEventNum = new global::System.Data.DataColumn("EventNum", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEventNum);
                this.columnTitle = new global::System.Data.DataColumn("Title", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnIsDefault = new global::System.Data.DataColumn("IsDefault", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsDefault);
                this.columnDescription = new global::System.Data.DataColumn("Description", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDescription);
                this.columnEventCode = new global::System.Data.DataColumn("EventCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEventCode);
                this.columnRestoreCode = new global::System.Data.DataColumn("RestoreCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRestoreCode);
                this.columnIsRestorable = new global::System.Data.DataColumn("IsRestorable", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsRestorable);
                this.columnIsRestore = new global::System.Data.DataColumn("IsRestore", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsRestore);
                this.columnIsIncident = new global::System.Data.DataColumn("IsIncident", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsIncident);
                this.columnIsInput = new global::System.Data.DataColumn("IsInput", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsInput);
                this.columnIsSystem = new global::System.Data.DataColumn("IsSystem", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsSystem);
                this.columnDefaultAutoHandle = new global::System.Data.DataColumn("DefaultAutoHandle", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefaultAutoHandle);
                this.columnDefaultPriority = new global::System.Data.DataColumn("DefaultPriority", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefaultPriority);
                this.columnServerTypeEventProtocolTypeID = new global::System.Data.DataColumn("ServerTypeEventProtocolTypeID", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnServerTypeEventProtocolTypeID);
                this.columnInput1Label = new global::System.Data.DataColumn("Input1Label", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInput1Label);
                this.columnInput2Label = new global::System.Data.DataColumn("Input2Label", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInput2Label);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnServerTypeID,
                                this.columnEventNum}, true));
                this.columnServerTypeID.AllowDBNull = false;
                this.columnEventNum.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                this.columnIsDefault.AllowDBNull = false;
                this.columnDescription.AllowDBNull = false;
                this.columnEventCode.AllowDBNull = false;
                this.columnRestoreCode.AllowDBNull = false;
                this.columnIsRestorable.AllowDBNull = false;
                this.columnIsRestore.AllowDBNull = false;
                this.columnIsIncident.AllowDBNull = false;
                this.columnIsInput.AllowDBNull = false;
                this.columnIsSystem.AllowDBNull = false;
                this.columnDefaultAutoHandle.AllowDBNull = false;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ServerTypeEventsRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(ServerTypeEventsRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ServerConnectionTypeDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            private global::System.Data.DataColumn columnServerConnectionTypeId;
            private global::System.Data.DataColumn columnTitle;
            public ServerConnectionTypeDataTable() {
                this.TableName = "ServerConnectionType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public global::System.Data.DataColumn ServerConnectionTypeIdColumn {
                get {
                    return this.columnServerConnectionTypeId;
                }
            }
            public global::System.Data.DataColumn TitleColumn {
                get {
                    return this.columnTitle;
                }
            }
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            public ServerConnectionTypeRow this[int index] {
                get {
                    return ((ServerConnectionTypeRow)(this.Rows[index]));
                }
            }
            public void AddServerConnectionTypeRow(ServerConnectionTypeRow row) {
                this.Rows.Add(row);
            }
            public ServerConnectionTypeRow NewServerConnectionTypeRow() {
                return ((ServerConnectionTypeRow)(this.NewRow()));
            }
            public ServerConnectionTypeRow FindByServerConnectionTypeId(byte ServerConnectionTypeId) {
                return ((ServerConnectionTypeRow)(this.Rows.Find(new object[] {
                            ServerConnectionTypeId})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            public override global::System.Data.DataTable Clone() {
                ServerConnectionTypeDataTable cln = ((ServerConnectionTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override global::System.Data.DataTable CreateInstance() {
                return new ServerConnectionTypeDataTable();
            }
            internal void InitVars() {
                this.columnServerConnectionTypeId = base.Columns["ServerConnectionTypeId"];
                this.columnTitle = base.Columns["Title"];
            }
            private void InitClass() {
                this.columnServerConnectionTypeId = new global::System.Data.DataColumn("ServerConnectionTypeId", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnServerConnectionTypeId);
                this.columnTitle = new global::System.Data.DataColumn("Title", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnServerConnectionTypeId}, true));
                this.columnServerConnectionTypeId.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ServerConnectionTypeRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(ServerConnectionTypeRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ServerTypeEventProtocolTypeDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            private global::System.Data.DataColumn columnServerTypeEventProtocolTypeID;
            private global::System.Data.DataColumn columnTitle;
            public ServerTypeEventProtocolTypeDataTable() {
                this.TableName = "ServerTypeEventProtocolType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public global::System.Data.DataColumn ServerTypeEventProtocolTypeIDColumn {
                get {
                    return this.columnServerTypeEventProtocolTypeID;
                }
            }
            public global::System.Data.DataColumn TitleColumn {
                get {
                    return this.columnTitle;
                }
            }
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            public ServerTypeEventProtocolTypeRow this[int index] {
                get {
                    return ((ServerTypeEventProtocolTypeRow)(this.Rows[index]));
                }
            }
            public void AddServerTypeEventProtocolTypeRow(ServerTypeEventProtocolTypeRow row) {
                this.Rows.Add(row);
            }
            public ServerTypeEventProtocolTypeRow NewServerTypeEventProtocolTypeRow() {
                return ((ServerTypeEventProtocolTypeRow)(this.NewRow()));
            }
            public ServerTypeEventProtocolTypeRow FindByServerTypeEventProtocolTypeID(byte ServerTypeEventProtocolTypeID) {
                return ((ServerTypeEventProtocolTypeRow)(this.Rows.Find(new object[] {
                            ServerTypeEventProtocolTypeID})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            public override global::System.Data.DataTable Clone() {
                ServerTypeEventProtocolTypeDataTable cln = ((ServerTypeEventProtocolTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override global::System.Data.DataTable CreateInstance() {
                return new ServerTypeEventProtocolTypeDataTable();
            }
            internal void InitVars() {
                this.columnServerTypeEventProtocolTypeID = base.Columns["ServerTypeEventProtocolTypeID"];
                this.columnTitle = base.Columns["Title"];
            }
            private void InitClass() {
                this.columnServerTypeEventProtocolTypeID = new global::System.Data.DataColumn("ServerTypeEventProtocolTypeID", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnServerTypeEventProtocolTypeID);
                this.columnTitle = new global::System.Data.DataColumn("Title", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnServerTypeEventProtocolTypeID}, true));
                this.columnServerTypeEventProtocolTypeID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ServerTypeEventProtocolTypeRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(ServerTypeEventProtocolTypeRow);
            }
        }
        public partial class DeviceTypeDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
        }
        public partial class DevicesDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            private global::System.Data.DataColumn columnDeviceID;
            private global::System.Data.DataColumn columnServerID;
            private global::System.Data.DataColumn columnDeviceTypeID;
            private global::System.Data.DataColumn columnInput1;
            private global::System.Data.DataColumn columnInput2;
            private global::System.Data.DataColumn columnTitle;
            private global::System.Data.DataColumn columnGroupID;
            private global::System.Data.DataColumn columnSettingsMeta;
            private global::System.Data.DataColumn columnComment;
            private global::System.Data.DataColumn columnAnalyticsTypeID;
            private global::System.Data.DataColumn columnWebStartedAt;
            private global::System.Data.DataColumn columnWebRefreshedAt;
            private global::System.Data.DataColumn columnWebRecording;
            private global::System.Data.DataColumn columnWebHidden;
            private global::System.Data.DataColumn columnOrderNum;
            private global::System.Data.DataColumn columnConnectedDeviceID;
            private global::System.Data.DataColumn columnWorkstationHidden;
            private DevicesRowChangeEventHandler ac;
            private DevicesRowChangeEventHandler ad;
            private DevicesRowChangeEventHandler ae;
            private DevicesRowChangeEventHandler af;
            public DevicesDataTable() {
                this.TableName = "Devices";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public global::System.Data.DataColumn DeviceIDColumn {
                get {
                    return this.columnDeviceID;
                }
            }
            public global::System.Data.DataColumn ServerIDColumn {
                get {
                    return this.columnServerID;
                }
            }
            public global::System.Data.DataColumn DeviceTypeIDColumn {
                get {
                    return this.columnDeviceTypeID;
                }
            }
            public global::System.Data.DataColumn Input1Column {
                get {
                    return this.columnInput1;
                }
            }
            public global::System.Data.DataColumn Input2Column {
                get {
                    return this.columnInput2;
                }
            }
            public global::System.Data.DataColumn TitleColumn {
                get {
                    return this.columnTitle;
                }
            }
            public global::System.Data.DataColumn GroupIDColumn {
                get {
                    return this.columnGroupID;
                }
            }
            public global::System.Data.DataColumn SettingsMetaColumn {
                get {
                    return this.columnSettingsMeta;
                }
            }
            public global::System.Data.DataColumn CommentColumn {
                get {
                    return this.columnComment;
                }
            }
            public global::System.Data.DataColumn AnalyticsTypeIDColumn {
                get {
                    return this.columnAnalyticsTypeID;
                }
            }
            public global::System.Data.DataColumn WebStartedAtColumn {
                get {
                    return this.columnWebStartedAt;
                }
            }
            public global::System.Data.DataColumn WebRefreshedAtColumn {
                get {
                    return this.columnWebRefreshedAt;
                }
            }
            public global::System.Data.DataColumn WebRecordingColumn {
                get {
                    return this.columnWebRecording;
                }
            }
            public global::System.Data.DataColumn WebHiddenColumn {
                get {
                    return this.columnWebHidden;
                }
            }
            public global::System.Data.DataColumn OrderNumColumn {
                get {
                    return this.columnOrderNum;
                }
            }
            public global::System.Data.DataColumn ConnectedDeviceIDColumn {
                get {
                    return this.columnConnectedDeviceID;
                }
            }
            public global::System.Data.DataColumn WorkstationHiddenColumn {
                get {
                    return this.columnWorkstationHidden;
                }
            }
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            public DevicesRow this[int index] {
                get {
                    return ((DevicesRow)(this.Rows[index]));
                }
            }
            public event DevicesRowChangeEventHandler DevicesRowChanging {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.ac += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.ac -= value;
                }
            }
            public event DevicesRowChangeEventHandler DevicesRowChanged {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.ad += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.ad -= value;
                }
            }
            public event DevicesRowChangeEventHandler DevicesRowDeleting {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.ae += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.ae -= value;
                }
            }
            public event DevicesRowChangeEventHandler DevicesRowDeleted {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.af += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.af -= value;
                }
            }
            public void AddDevicesRow(DevicesRow row) {
                this.Rows.Add(row);
            }
            public DevicesRow FindByDeviceID(long DeviceID) {
                return ((DevicesRow)(this.Rows.Find(new object[] {
                            DeviceID})));
            }
            public DevicesRow[] FindByServerID(int serverID) {
                return ((DevicesRow[])(this.Select("ServerID = " + serverID.ToString())));
            }
            public DevicesRow[] FindByGroupID(int groupID, bool sort) {
                string filterExpr = (groupID == -1) ? "GroupID IS NULL" : ("GroupID = " + groupID.ToString());
                return ((DevicesRow[])(this.Select(filterExpr, sort ? "OrderNum, Title" : "")));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            public override global::System.Data.DataTable Clone() {
                DevicesDataTable cln = ((DevicesDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override global::System.Data.DataTable CreateInstance() {
                return new DevicesDataTable();
            }
            internal void InitVars() {
                this.columnDeviceID = base.Columns["DeviceID"];
                this.columnServerID = base.Columns["ServerID"];
                this.columnDeviceTypeID = base.Columns["DeviceTypeID"];
                this.columnInput1 = base.Columns["Input1"];
                this.columnInput2 = base.Columns["Input2"];
                this.columnTitle = base.Columns["Title"];
                this.columnGroupID = base.Columns["GroupID"];
                this.columnSettingsMeta = base.Columns["SettingsMeta"];
                this.columnComment = base.Columns["Comment"];
                this.columnAnalyticsTypeID = base.Columns["AnalyticsTypeID"];
                this.columnWebStartedAt = base.Columns["WebStartedAt"];
                this.columnWebRefreshedAt = base.Columns["WebRefreshedAt"];
                this.columnWebRecording = base.Columns["WebRecording"];
                this.columnWebHidden = base.Columns["WebHidden"];
                this.columnOrderNum = base.Columns["OrderNum"];
                this.columnConnectedDeviceID = base.Columns["ConnectedDeviceID"];
                this.columnWorkstationHidden = base.Columns["WorkstationHidden"];
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class DeviceSettingTypeDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            private global::System.Data.DataColumn columnDeviceSettingTypeID;
            private global::System.Data.DataColumn columnTitle;
            public DeviceSettingTypeDataTable() {
                this.TableName = "DeviceSettingType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public global::System.Data.DataColumn DeviceSettingTypeIDColumn {
                get {
                    return this.columnDeviceSettingTypeID;
                }
            }
            public global::System.Data.DataColumn TitleColumn {
                get {
                    return this.columnTitle;
                }
            }
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            public DeviceSettingTypeRow this[int index] {
                get {
                    return ((DeviceSettingTypeRow)(this.Rows[index]));
                }
            }
            public void AddDeviceSettingTypeRow(DeviceSettingTypeRow row) {
                this.Rows.Add(row);
            }
            public DeviceSettingTypeRow NewDeviceSettingTypeRow() {
                return ((DeviceSettingTypeRow)(this.NewRow()));
            }
            public DeviceSettingTypeRow FindByDeviceSettingTypeID(short DeviceSettingTypeID) {
                return ((DeviceSettingTypeRow)(this.Rows.Find(new object[] {
                            DeviceSettingTypeID})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            public override global::System.Data.DataTable Clone() {
                DeviceSettingTypeDataTable cln = ((DeviceSettingTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override global::System.Data.DataTable CreateInstance() {
                return new DeviceSettingTypeDataTable();
            }
            internal void InitVars() {
                this.columnDeviceSettingTypeID = base.Columns["DeviceSettingTypeID"];
                this.columnTitle = base.Columns["Title"];
            }
            private void InitClass() {
                this.columnDeviceSettingTypeID = new global::System.Data.DataColumn("DeviceSettingTypeID", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeviceSettingTypeID);
                this.columnTitle = new global::System.Data.DataColumn("Title", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnDeviceSettingTypeID}, true));
                this.columnDeviceSettingTypeID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new DeviceSettingTypeRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(DeviceSettingTypeRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class DeviceSettingsDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            private global::System.Data.DataColumn columnDeviceID;
            private global::System.Data.DataColumn columnDeviceSettingTypeID;
            private global::System.Data.DataColumn columnSettingNumber;
            private global::System.Data.DataColumn columnTitle;
            private global::System.Data.DataColumn columnSetting;
            public DeviceSettingsDataTable() {
                this.TableName = "DeviceSettings";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public global::System.Data.DataColumn DeviceIDColumn {
                get {
                    return this.columnDeviceID;
                }
            }
            public global::System.Data.DataColumn DeviceSettingTypeIDColumn {
                get {
                    return this.columnDeviceSettingTypeID;
                }
            }
            public global::System.Data.DataColumn SettingNumberColumn {
                get {
                    return this.columnSettingNumber;
                }
            }
            public global::System.Data.DataColumn TitleColumn {
                get {
                    return this.columnTitle;
                }
            }
            public global::System.Data.DataColumn SettingColumn {
                get {
                    return this.columnSetting;
                }
            }
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            public DeviceSettingsRow this[int index] {
                get {
                    return ((DeviceSettingsRow)(this.Rows[index]));
                }
            }
            public void AddDeviceSettingsRow(DeviceSettingsRow row) {
                this.Rows.Add(row);
            }
            public DeviceSettingsRow NewDeviceSettingsRow() {
                return ((DeviceSettingsRow)(this.NewRow()));
            }
            public DeviceSettingsRow FindByDeviceIDDeviceSettingTypeIDSettingNumber(long DeviceID, short DeviceSettingTypeID, int SettingNumber) {
                return ((DeviceSettingsRow)(this.Rows.Find(new object[] {
                            DeviceID,
                            DeviceSettingTypeID,
                            SettingNumber})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            public override global::System.Data.DataTable Clone() {
                DeviceSettingsDataTable cln = ((DeviceSettingsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override global::System.Data.DataTable CreateInstance() {
                return new DeviceSettingsDataTable();
            }
            internal void InitVars() {
                this.columnDeviceID = base.Columns["DeviceID"];
                this.columnDeviceSettingTypeID = base.Columns["DeviceSettingTypeID"];
                this.columnSettingNumber = base.Columns["SettingNumber"];
                this.columnTitle = base.Columns["Title"];
                this.columnSetting = base.Columns["Setting"];
            }
            private void InitClass() {
                this.columnDeviceID = new global::System.Data.DataColumn("DeviceID", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeviceID);
                this.columnDeviceSettingTypeID = new global::System.Data.DataColumn("DeviceSettingTypeID", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeviceSettingTypeID);
                this.columnSettingNumber = new global::System.Data.DataColumn("SettingNumber", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSettingNumber);
                this.columnTitle = new global::System.Data.DataColumn("Title", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnSetting = new global::System.Data.DataColumn("Setting", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSetting);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnDeviceID,
                                this.columnDeviceSettingTypeID,
                                this.columnSettingNumber}, true));
                this.columnDeviceID.AllowDBNull = false;
                this.columnDeviceSettingTypeID.AllowDBNull = false;
                this.columnSettingNumber.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                this.columnSetting.AllowDBNull = false;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new DeviceSettingsRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(DeviceSettingsRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ServerLineProfilesDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            private global::System.Data.DataColumn columnServerLineProfileID;
            private global::System.Data.DataColumn columnTitle;
            public ServerLineProfilesDataTable() {
                this.TableName = "ServerLineProfiles";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public global::System.Data.DataColumn ServerLineProfileIDColumn {
                get {
                    return this.columnServerLineProfileID;
                }
            }
            public global::System.Data.DataColumn TitleColumn {
                get {
                    return this.columnTitle;
                }
            }
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            public ServerLineProfilesRow this[int index] {
                get {
                    return ((ServerLineProfilesRow)(this.Rows[index]));
                }
            }
            public void AddServerLineProfilesRow(ServerLineProfilesRow row) {
                this.Rows.Add(row);
            }
            public ServerLineProfilesRow NewServerLineProfilesRow() {
                return ((ServerLineProfilesRow)(this.NewRow()));
            }
            public ServerLineProfilesRow FindByServerLineProfileID(short ServerLineProfileID) {
                return ((ServerLineProfilesRow)(this.Rows.Find(new object[] {
                            ServerLineProfileID})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            public override global::System.Data.DataTable Clone() {
                ServerLineProfilesDataTable cln = ((ServerLineProfilesDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override global::System.Data.DataTable CreateInstance() {
                return new ServerLineProfilesDataTable();
            }
            internal void InitVars() {
                this.columnServerLineProfileID = base.Columns["ServerLineProfileID"];
                this.columnTitle = base.Columns["Title"];
            }
            private void InitClass() {
                this.columnServerLineProfileID = new global::System.Data.DataColumn("ServerLineProfileID", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnServerLineProfileID);
                this.columnTitle = new global::System.Data.DataColumn("Title", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnServerLineProfileID}, true));
                this.columnServerLineProfileID.AllowDBNull = false;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ServerLineProfilesRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(ServerLineProfilesRow);
            }
        }
        public partial class ServerLineProfileEntriesDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            private global::System.Data.DataColumn columnServerLineProfileID;
            private global::System.Data.DataColumn columnServerID;
            private global::System.Data.DataColumn columnLineNumber;
            private ServerLineProfileEntriesRowChangeEventHandler bb;
            private ServerLineProfileEntriesRowChangeEventHandler bc;
            private ServerLineProfileEntriesRowChangeEventHandler bd;
            private ServerLineProfileEntriesRowChangeEventHandler be;
            public ServerLineProfileEntriesDataTable() {
                this.TableName = "ServerLineProfileEntries";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public global::System.Data.DataColumn ServerLineProfileIDColumn {
                get {
                    return this.columnServerLineProfileID;
                }
            }
            public global::System.Data.DataColumn ServerIDColumn {
                get {
                    return this.columnServerID;
                }
            }
            public global::System.Data.DataColumn LineNumberColumn {
                get {
                    return this.columnLineNumber;
                }
            }
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            public ServerLineProfileEntriesRow this[int index] {
                get {
                    return ((ServerLineProfileEntriesRow)(this.Rows[index]));
                }
            }
            public event ServerLineProfileEntriesRowChangeEventHandler ServerLineProfileEntriesRowChanging {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.bb += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.bb -= value;
                }
            }
            public ServerLineProfileEntriesRow FindByServerLineProfileID(short ServerLineProfileID) {
                return ((ServerLineProfileEntriesRow)(this.Rows.Find(new object[] {
                            ServerLineProfileID})));
            }
        }
        public delegate void DeviceTypeRowChangeEventHandler(object sender, DeviceTypeRowChangeEvent e);
        public class DeviceTypeRowChangeEvent : global::System.EventArgs {
            private DeviceTypeRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public DeviceTypeRowChangeEvent(DeviceTypeRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public DeviceTypeRow Row {
                get {
                    return this.eventRow;
                }
            }
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        public delegate void DevicesRowChangeEventHandler(object sender, DevicesRowChangeEvent e);
        public class DevicesRowChangeEvent : global::System.EventArgs {
            private DevicesRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public DevicesRowChangeEvent(DevicesRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public DevicesRow Row {
                get {
                    return this.eventRow;
                }
            }
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        public delegate void ServerLineProfileEntriesRowChangeEventHandler(object sender, ServerLineProfileEntriesRowChangeEvent e);
        public class ServerLineProfileEntriesRowChangeEvent : global::System.EventArgs {
            private ServerLineProfileEntriesRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public ServerLineProfileEntriesRowChangeEvent(ServerLineProfileEntriesRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public ServerLineProfileEntriesRow Row {
                get {
                    return this.eventRow;
                }
            }
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
    }
}
