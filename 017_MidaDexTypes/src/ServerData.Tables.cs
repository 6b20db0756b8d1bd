// Completes the typed DataSet ServerData: the DataSet body, the table classes and the pieces
// the slices ServerData.cs, ServerData.Designer.cs and ServerData.DevicesTableAndTypeRows.Designer.cs refer to.
using System.Data;

namespace MidaDex.Types {
    public partial class ServerData : DataSet {
        /// <summary>
        /// The eleven table fields cache the typed tables so that each property can return its
        /// table without a lookup by name. InitClass fills them when the set is built. InitVars
        /// refills them by name after Clone, because a field still pointing at another set's table
        /// would make its property return a table that is not in this set's Tables collection.
        /// </summary>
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
        /// <summary>
        /// Builds the empty schema by running InitClass between BeginInit and EndInit, so the
        /// eleven tables and ten relations are set up as one initialisation. A new ServerData holds
        /// no rows; data arrives through the typed Add methods or a fill or load into its tables.
        /// </summary>
        public ServerData() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        /// <summary>
        /// Every typed table property returns its cached field without searching Tables. On a set
        /// rebuilt by InitVars, a property returns null when no table of that name was present.
        /// </summary>
        public ServersDataTable Servers { get { return this.tableServers; } }
        public ServerTypeDataTable ServerType { get { return this.tableServerType; } }
        public ServerTypeEventsDataTable ServerTypeEvents { get { return this.tableServerTypeEvents; } }
        public ServerConnectionTypeDataTable ServerConnectionType { get { return this.tableServerConnectionType; } }
        public ServerTypeEventProtocolTypeDataTable ServerTypeEventProtocolType { get { return this.tableServerTypeEventProtocolType; } }
        public DeviceTypeDataTable DeviceType { get { return this.tableDeviceType; } }
        public DevicesDataTable Devices { get { return this.tableDevices; } }
        public DeviceSettingTypeDataTable DeviceSettingType { get { return this.tableDeviceSettingType; } }
        public DeviceSettingsDataTable DeviceSettings { get { return this.tableDeviceSettings; } }
        public ServerLineProfilesDataTable ServerLineProfiles { get { return this.tableServerLineProfiles; } }
        public ServerLineProfileEntriesDataTable ServerLineProfileEntries { get { return this.tableServerLineProfileEntries; } }
        /// <summary>
        /// The cast relies on base.Clone creating an instance of this runtime type. The copy gets
        /// the schema (tables, columns, constraints and relations) but no rows. InitVars then
        /// rebinds the typed fields to the copy's own tables, so Servers and the other properties
        /// on the clone reach the clone's tables and not those of this instance.
        /// </summary>
        public override DataSet Clone() {
            ServerData cln = ((ServerData)(base.Clone()));
            cln.InitVars();
            return cln;
        }
        /// <summary>
        /// Looks each table up in base.Tables by the exact name its constructor assigns, casts it
        /// to the typed class and lets that table rebind its own column fields. A name absent from
        /// the collection gives null, which leaves the field null and skips that table's InitVars.
        /// A table present under that name but of another class makes the cast throw
        /// InvalidCastException. Renaming a table means changing both its constructor's TableName
        /// and the string used here.
        /// </summary>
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
            // Devices is rebound the same way, and its InitVars also resets the column fields that
            // FindByServerID and FindByGroupID depend on through their filter expressions.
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
        /// <summary>
        /// Sets the set-level XML identity, turns on constraint checking, creates each table and
        /// adds it to Tables, and only then adds the relations. A DataRelation can only join
        /// columns of tables that already belong to the same DataSet, so moving a relation above
        /// the Add call of one of its tables would make Relations.Add throw.
        /// </summary>
        private void InitClass() {
            // DataSetName becomes the root element name when the set is written as XML, and
            // Namespace becomes its XML namespace. The empty Prefix writes elements without a
            // namespace prefix. XML read into this set matches elements against these values.
            this.DataSetName = "ServerData";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/ServerData.xsd";
            // With EnforceConstraints true, adding or changing a row that breaks a unique key
            // throws ConstraintException at once; for example, a second Servers row with ServerID
            // 7 throws. Setting it false for a bulk load defers the check. Setting it back to true
            // checks every row and throws if any row breaks a constraint.
            this.EnforceConstraints = true;
            // Tables are added in this order, so Tables[0] is Servers and Tables[10] is
            // ServerLineProfileEntries. Code that reaches tables by index depends on this order.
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
            // The final false on every relation means no ForeignKeyConstraint is created. A child
            // row may therefore hold a key that matches no parent row, and deleting or changing a
            // parent row does not cascade to its children. The relation serves navigation, such as
            // GetChildRows and GetParentRow, and can be looked up by its name string. Parent and
            // child columns must share one data type or the DataRelation constructor throws; here
            // both ServerTypeID columns are int.
            this.Relations.Add(new DataRelation("FK_Servers_ServerType", new DataColumn[] {
                        this.tableServerType.ServerTypeIDColumn}, new DataColumn[] {
                        this.tableServers.ServerTypeIDColumn}, false));
            // Links each server to its connection type through byte columns on both sides.
            // Servers.ServerConnectionTypeId allows DBNull, and a server whose value is DBNull has
            // no parent row in this relation.
            this.Relations.Add(new DataRelation("ServerConnectionType_Servers", new DataColumn[] {
                        this.tableServerConnectionType.ServerConnectionTypeIdColumn}, new DataColumn[] {
                        this.tableServers.ServerConnectionTypeIdColumn}, false));
            // Both ServerLineProfileID columns are short. Because the Servers column allows
            // DBNull, a server need not belong to a line profile. Since no constraint is created,
            // a profile ID that matches no ServerLineProfiles row is also accepted.
            this.Relations.Add(new DataRelation("ServerLineProfiles_Servers", new DataColumn[] {
                        this.tableServerLineProfiles.ServerLineProfileIDColumn}, new DataColumn[] {
                        this.tableServers.ServerLineProfileIDColumn}, false));
            // Servers is the parent and Devices the child, joined on ServerID, so a server's
            // devices are its child rows in this relation. The parent side is the int primary key
            // of Servers, so the Devices ServerID column must be int as well for this constructor
            // to succeed.
            this.Relations.Add(new DataRelation("FK_Devices_Servers", new DataColumn[] {
                        this.tableServers.ServerIDColumn}, new DataColumn[] {
                        this.tableDevices.ServerIDColumn}, false));
            // ServerType is the parent of both Servers and ServerTypeEvents through ServerTypeID.
            // In ServerTypeEvents that column is only the first part of a two-column key, so one
            // server type can own many event rows that differ by EventNum.
            this.Relations.Add(new DataRelation("FK_ServerTypeEvents_ServerType", new DataColumn[] {
                        this.tableServerType.ServerTypeIDColumn}, new DataColumn[] {
                        this.tableServerTypeEvents.ServerTypeIDColumn}, false));
            // Byte on both sides. ServerTypeEvents.ServerTypeEventProtocolTypeID allows DBNull, so
            // an event row without a protocol type has no parent row in this relation.
            this.Relations.Add(new DataRelation("ServerTypeEventProtocolType_ServerTypeEvents", new DataColumn[] {
                        this.tableServerTypeEventProtocolType.ServerTypeEventProtocolTypeIDColumn}, new DataColumn[] {
                        this.tableServerTypeEvents.ServerTypeEventProtocolTypeIDColumn}, false));
            // Joins the DeviceTypeID key of DeviceType to the DeviceTypeID of Devices. The two
            // columns must have the same data type for this relation to be built when the set is
            // constructed.
            this.Relations.Add(new DataRelation("DeviceType_Devices", new DataColumn[] {
                        this.tableDeviceType.DeviceTypeIDColumn}, new DataColumn[] {
                        this.tableDevices.DeviceTypeIDColumn}, false));
            // Device settings are children of a device through long DeviceID columns. DeviceID is
            // the first of the three key columns of DeviceSettings, so one device owns many
            // setting rows.
            this.Relations.Add(new DataRelation("Devices_DeviceSettings", new DataColumn[] {
                        this.tableDevices.DeviceIDColumn}, new DataColumn[] {
                        this.tableDeviceSettings.DeviceIDColumn}, false));
            // Joins on short DeviceSettingTypeID columns on both sides. In DeviceSettings this is
            // the second key column, so one setting type can appear under many devices and setting
            // numbers.
            this.Relations.Add(new DataRelation("DeviceSettingType_DeviceSettings", new DataColumn[] {
                        this.tableDeviceSettingType.DeviceSettingTypeIDColumn}, new DataColumn[] {
                        this.tableDeviceSettings.DeviceSettingTypeIDColumn}, false));
            // ServerLineProfiles is the parent both of Servers and of ServerLineProfileEntries. A
            // profile's servers and its entry rows are reached through two separate relations with
            // different names.
            this.Relations.Add(new DataRelation("ServerLineProfiles_ServerLineProfileEntries", new DataColumn[] {
                        this.tableServerLineProfiles.ServerLineProfileIDColumn}, new DataColumn[] {
                        this.tableServerLineProfileEntries.ServerLineProfileIDColumn}, false));
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ServersDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// The column fields are set in InitClass when the table builds its schema and reset by
            /// name in InitVars after Clone. The Column properties return them for code that needs
            /// the DataColumn itself, for example to build a relation or to read a row value by
            /// column rather than by name.
            /// </summary>
            private DataColumn columnServerID;
            private DataColumn columnServerTypeID;
            private DataColumn columnTitle;
            private DataColumn columnGroupID;
            private DataColumn columnHost;
            private DataColumn columnPort;
            private DataColumn columnUsername;
            private DataColumn columnPassword;
            private DataColumn columnExtraValue;
            private DataColumn columnReceiveUndefinedAlarms;
            private DataColumn columnComment;
            private DataColumn columnBackupHost;
            private DataColumn columnBackupPort;
            private DataColumn columnHeartbeatEnabled;
            private DataColumn columnHeartbeatFailCount;
            private DataColumn columnHeartbeatFailThreshold;
            private DataColumn columnHeartbeatCheckedAt;
            private DataColumn columnHeartbeatInterval;
            private DataColumn columnAccountNumber;
            private DataColumn columnLineNumber;
            private DataColumn columnServerConnectionTypeId;
            private DataColumn columnServerLineProfileID;
            private DataColumn columnLogDisarmedAlarms;
            /// <summary>
            /// TableName is set before InitClass, so it is in place when the table is added to
            /// ServerData, whose InitVars later finds this table by the same "Servers" string.
            /// BeginInit and EndInit bracket the column and constraint setup.
            /// </summary>
            public ServersDataTable() {
                this.TableName = "Servers";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ServerIDColumn { get { return this.columnServerID; } }
            public DataColumn ServerTypeIDColumn { get { return this.columnServerTypeID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            public DataColumn GroupIDColumn { get { return this.columnGroupID; } }
            public DataColumn HostColumn { get { return this.columnHost; } }
            public DataColumn PortColumn { get { return this.columnPort; } }
            public DataColumn UsernameColumn { get { return this.columnUsername; } }
            public DataColumn PasswordColumn { get { return this.columnPassword; } }
            public DataColumn ExtraValueColumn { get { return this.columnExtraValue; } }
            public DataColumn ReceiveUndefinedAlarmsColumn { get { return this.columnReceiveUndefinedAlarms; } }
            public DataColumn CommentColumn { get { return this.columnComment; } }
            public DataColumn BackupHostColumn { get { return this.columnBackupHost; } }
            public DataColumn BackupPortColumn { get { return this.columnBackupPort; } }
            public DataColumn HeartbeatEnabledColumn { get { return this.columnHeartbeatEnabled; } }
            public DataColumn HeartbeatFailCountColumn { get { return this.columnHeartbeatFailCount; } }
            public DataColumn HeartbeatFailThresholdColumn { get { return this.columnHeartbeatFailThreshold; } }
            public DataColumn HeartbeatCheckedAtColumn { get { return this.columnHeartbeatCheckedAt; } }
            public DataColumn HeartbeatIntervalColumn { get { return this.columnHeartbeatInterval; } }
            public DataColumn AccountNumberColumn { get { return this.columnAccountNumber; } }
            public DataColumn LineNumberColumn { get { return this.columnLineNumber; } }
            public DataColumn ServerConnectionTypeIdColumn { get { return this.columnServerConnectionTypeId; } }
            public DataColumn ServerLineProfileIDColumn { get { return this.columnServerLineProfileID; } }
            public DataColumn LogDisarmedAlarmsColumn { get { return this.columnLogDisarmedAlarms; } }
            /// <summary>
            /// Rows.Count counts every row in the collection, including rows marked Deleted whose
            /// deletion has not yet been accepted. It can therefore exceed the number of rows a
            /// Select returns.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Casts the row at that position. An index below zero, or at or past Count, throws
            /// IndexOutOfRangeException. Positions follow the order in which rows were added or
            /// loaded, not ServerID order.
            /// </summary>
            public ServersRow this[int index] { get { return ((ServersRow)(this.Rows[index])); } }
            /// <summary>
            /// Attaching checks the row against the table's rules. A non-null column left without a
            /// value, such as ServerTypeID or Port, makes the call throw NoNullAllowedException. A
            /// ServerID already present throws ConstraintException. A row that already belongs to
            /// another table cannot be added here.
            /// </summary>
            public void AddServersRow(ServersRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// NewRow builds a detached ServersRow through NewRowFromBuilder and fills in each
            /// column's DefaultValue. Title, Username, Password, Comment, BackupHost and
            /// AccountNumber start as "". ReceiveUndefinedAlarms and LogDisarmedAlarms start as
            /// false. Every other column starts as DBNull. The row joins the table only when
            /// AddServersRow is called.
            /// </summary>
            public ServersRow NewServersRow() {
                return ((ServersRow)(this.NewRow()));
            }
            /// <summary>
            /// Rows.Find searches the primary key set by the unique constraint in InitClass and
            /// returns null when no row has that ServerID. For example, FindByServerID(7) on a
            /// table holding ServerIDs 1 and 2 returns null.
            /// </summary>
            public ServersRow FindByServerID(int ServerID) {
                return ((ServersRow)(this.Rows.Find(new object[] {
                            ServerID})));
            }
            /// <summary>
            /// Enumerates Rows, so a foreach over the table yields each row as a DataRow, which a
            /// typed loop variable casts to ServersRow. Adding or removing rows during the loop
            /// makes the enumerator throw.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// base.Clone copies columns and constraints but no rows, and obtains the new table
            /// from CreateInstance, which is why the cast to ServersDataTable holds. InitVars then
            /// repoints the column fields at the copy's own columns, so the copy's Column
            /// properties do not return this table's columns.
            /// </summary>
            public override DataTable Clone() {
                ServersDataTable cln = ((ServersDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Returns a fresh ServersDataTable, so DataTable operations that create a table of the
            /// same kind, such as Clone and Copy, produce the typed class.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new ServersDataTable();
            }
            /// <summary>
            /// Looks each column up by the name used in InitClass. A name not present yields null,
            /// so after a schema change the matching Column property returns null rather than
            /// throwing.
            /// </summary>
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
            /// <summary>
            /// Adds the 23 columns in the fixed order that ItemArray and positional column access
            /// follow, then declares the key and the null and default rules. The key constraint is
            /// added after the columns exist, because a constraint can only reference columns
            /// already in the table.
            /// </summary>
            private void InitClass() {
                // MappingType.Element writes the column as a child element when the table is
                // written as XML. The null expression makes the column a plain stored value rather
                // than a computed one.
                this.columnServerID = new DataColumn("ServerID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnServerID);
                this.columnServerTypeID = new DataColumn("ServerTypeID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnServerTypeID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnGroupID = new DataColumn("GroupID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnGroupID);
                this.columnHost = new DataColumn("Host", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnHost);
                this.columnPort = new DataColumn("Port", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnPort);
                this.columnUsername = new DataColumn("Username", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnUsername);
                this.columnPassword = new DataColumn("Password", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnPassword);
                this.columnExtraValue = new DataColumn("ExtraValue", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnExtraValue);
                this.columnReceiveUndefinedAlarms = new DataColumn("ReceiveUndefinedAlarms", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnReceiveUndefinedAlarms);
                this.columnComment = new DataColumn("Comment", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnComment);
                this.columnBackupHost = new DataColumn("BackupHost", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnBackupHost);
                this.columnBackupPort = new DataColumn("BackupPort", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnBackupPort);
                this.columnHeartbeatEnabled = new DataColumn("HeartbeatEnabled", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnHeartbeatEnabled);
                this.columnHeartbeatFailCount = new DataColumn("HeartbeatFailCount", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnHeartbeatFailCount);
                this.columnHeartbeatFailThreshold = new DataColumn("HeartbeatFailThreshold", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnHeartbeatFailThreshold);
                // HeartbeatCheckedAt holds a DateTime and is left nullable, so a server that has
                // never been checked can keep DBNull here.
                this.columnHeartbeatCheckedAt = new DataColumn("HeartbeatCheckedAt", typeof(global::System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnHeartbeatCheckedAt);
                this.columnHeartbeatInterval = new DataColumn("HeartbeatInterval", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnHeartbeatInterval);
                this.columnAccountNumber = new DataColumn("AccountNumber", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnAccountNumber);
                this.columnLineNumber = new DataColumn("LineNumber", typeof(short), null, MappingType.Element);
                base.Columns.Add(this.columnLineNumber);
                // The byte type here and the short type of ServerLineProfileID match the key
                // columns of ServerConnectionType and ServerLineProfiles. Changing the type on
                // only one side makes building the ServerData relations throw.
                this.columnServerConnectionTypeId = new DataColumn("ServerConnectionTypeId", typeof(byte), null, MappingType.Element);
                base.Columns.Add(this.columnServerConnectionTypeId);
                this.columnServerLineProfileID = new DataColumn("ServerLineProfileID", typeof(short), null, MappingType.Element);
                base.Columns.Add(this.columnServerLineProfileID);
                this.columnLogDisarmedAlarms = new DataColumn("LogDisarmedAlarms", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnLogDisarmedAlarms);
                // The true argument makes ServerID the primary key as well as unique.
                // FindByServerID relies on that key, and the set's EnforceConstraints rejects a
                // second row with the same ServerID.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnServerID}, true));
                // Columns that are non-null and carry a DefaultValue can be left unset on a new
                // row. ServerID, ServerTypeID, Port, BackupPort, HeartbeatFailCount,
                // HeartbeatFailThreshold and HeartbeatInterval have no default and must be given
                // values before the row is added. GroupID, Host, ExtraValue, HeartbeatEnabled,
                // HeartbeatCheckedAt, LineNumber, ServerConnectionTypeId and ServerLineProfileID
                // stay nullable.
                this.columnServerID.AllowDBNull = false;
                this.columnServerTypeID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                this.columnTitle.DefaultValue = ((object)(""));
                this.columnPort.AllowDBNull = false;
                this.columnUsername.AllowDBNull = false;
                this.columnUsername.DefaultValue = ((object)(""));
                this.columnPassword.AllowDBNull = false;
                this.columnPassword.DefaultValue = ((object)(""));
                this.columnReceiveUndefinedAlarms.AllowDBNull = false;
                this.columnReceiveUndefinedAlarms.DefaultValue = ((object)(false));
                this.columnComment.AllowDBNull = false;
                this.columnComment.DefaultValue = ((object)(""));
                this.columnBackupHost.AllowDBNull = false;
                this.columnBackupHost.DefaultValue = ((object)(""));
                this.columnBackupPort.AllowDBNull = false;
                this.columnHeartbeatFailCount.AllowDBNull = false;
                this.columnHeartbeatFailThreshold.AllowDBNull = false;
                this.columnHeartbeatInterval.AllowDBNull = false;
                this.columnAccountNumber.AllowDBNull = false;
                this.columnAccountNumber.DefaultValue = ((object)(""));
                this.columnLogDisarmedAlarms.AllowDBNull = false;
                this.columnLogDisarmedAlarms.DefaultValue = ((object)(false));
            }
            /// <summary>
            /// Called whenever the table makes a row, through NewRow or while rows are loaded or
            /// imported. Every row this table holds is therefore a ServersRow, and the casts in the
            /// indexer and in FindByServerID succeed.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ServersRow(builder);
            }
            /// <summary>
            /// Reports ServersRow as the row type, which the table uses when it creates row arrays,
            /// such as the result of Select, so those arrays can be cast to ServersRow[].
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(ServersRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ServerTypeDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Forty-one column fields, filled in InitClass and reset by name in InitVars. Most are
            /// bool flags or string settings describing one server type; the five Num columns hold
            /// int counts.
            /// </summary>
            private DataColumn columnServerTypeID;
            private DataColumn columnTitle;
            private DataColumn columnDLL;
            private DataColumn columnDLLDeviceType;
            private DataColumn columnDLLEventType;
            private DataColumn columnDLLRecorderType;
            private DataColumn columnNumCameras;
            private DataColumn columnNumRelays;
            private DataColumn columnNumAudioInputs;
            private DataColumn columnNumAudioOutputs;
            private DataColumn columnNumAlarmInputs;
            private DataColumn columnHasMatrixBuiltIn;
            private DataColumn columnHasSerialPort;
            private DataColumn columnIsSerialPTZ;
            private DataColumn columnIsDVR;
            private DataColumn columnIsAlarmPanel;
            private DataColumn columnIsAccessControl;
            private DataColumn columnUsesExtraCameraIDs;
            private DataColumn columnUsesExtraRelayIDs;
            private DataColumn columnUsesExtraAudioIDs;
            private DataColumn columnUsesExtraAlarmIDs;
            private DataColumn columnSupportsAnalytics;
            private DataColumn columnCannotRunAsSystem;
            private DataColumn columnPorts;
            private DataColumn columnExtraValueName;
            private DataColumn columnHidden;
            private DataColumn columnEdgePath;
            private DataColumn columnComment;
            private DataColumn columnAlarmsCanBeSMTP;
            private DataColumn columnAlarmPort;
            private DataColumn columnAlarmAddress;
            private DataColumn columnSupportsSplitCamera;
            private DataColumn columnCanMultiview;
            private DataColumn columnIsParentable;
            private DataColumn columnWebNonFunctional;
            private DataColumn columnAllowsMultipleAddresses;
            private DataColumn columnExtraValueRegex;
            private DataColumn columnRelaysShowState;
            private DataColumn columnCanTimeTravel;
            private DataColumn columnOutofProcessMode;
            private DataColumn columnControlType;
            /// <summary>
            /// "ServerType" is the name ServerData.InitVars uses to find this table after a clone,
            /// so this string and that lookup must stay equal.
            /// </summary>
            public ServerTypeDataTable() {
                this.TableName = "ServerType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ServerTypeIDColumn { get { return this.columnServerTypeID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            public DataColumn DLLColumn { get { return this.columnDLL; } }
            public DataColumn DLLDeviceTypeColumn { get { return this.columnDLLDeviceType; } }
            public DataColumn DLLEventTypeColumn { get { return this.columnDLLEventType; } }
            public DataColumn DLLRecorderTypeColumn { get { return this.columnDLLRecorderType; } }
            public DataColumn NumCamerasColumn { get { return this.columnNumCameras; } }
            public DataColumn NumRelaysColumn { get { return this.columnNumRelays; } }
            public DataColumn NumAudioInputsColumn { get { return this.columnNumAudioInputs; } }
            public DataColumn NumAudioOutputsColumn { get { return this.columnNumAudioOutputs; } }
            public DataColumn NumAlarmInputsColumn { get { return this.columnNumAlarmInputs; } }
            public DataColumn HasMatrixBuiltInColumn { get { return this.columnHasMatrixBuiltIn; } }
            public DataColumn HasSerialPortColumn { get { return this.columnHasSerialPort; } }
            public DataColumn IsSerialPTZColumn { get { return this.columnIsSerialPTZ; } }
            public DataColumn IsDVRColumn { get { return this.columnIsDVR; } }
            public DataColumn IsAlarmPanelColumn { get { return this.columnIsAlarmPanel; } }
            public DataColumn IsAccessControlColumn { get { return this.columnIsAccessControl; } }
            public DataColumn UsesExtraCameraIDsColumn { get { return this.columnUsesExtraCameraIDs; } }
            public DataColumn UsesExtraRelayIDsColumn { get { return this.columnUsesExtraRelayIDs; } }
            public DataColumn UsesExtraAudioIDsColumn { get { return this.columnUsesExtraAudioIDs; } }
            public DataColumn UsesExtraAlarmIDsColumn { get { return this.columnUsesExtraAlarmIDs; } }
            public DataColumn SupportsAnalyticsColumn { get { return this.columnSupportsAnalytics; } }
            public DataColumn CannotRunAsSystemColumn { get { return this.columnCannotRunAsSystem; } }
            public DataColumn PortsColumn { get { return this.columnPorts; } }
            public DataColumn ExtraValueNameColumn { get { return this.columnExtraValueName; } }
            public DataColumn HiddenColumn { get { return this.columnHidden; } }
            public DataColumn EdgePathColumn { get { return this.columnEdgePath; } }
            public DataColumn CommentColumn { get { return this.columnComment; } }
            public DataColumn AlarmsCanBeSMTPColumn { get { return this.columnAlarmsCanBeSMTP; } }
            public DataColumn AlarmPortColumn { get { return this.columnAlarmPort; } }
            public DataColumn AlarmAddressColumn { get { return this.columnAlarmAddress; } }
            public DataColumn SupportsSplitCameraColumn { get { return this.columnSupportsSplitCamera; } }
            public DataColumn CanMultiviewColumn { get { return this.columnCanMultiview; } }
            public DataColumn IsParentableColumn { get { return this.columnIsParentable; } }
            public DataColumn WebNonFunctionalColumn { get { return this.columnWebNonFunctional; } }
            public DataColumn AllowsMultipleAddressesColumn { get { return this.columnAllowsMultipleAddresses; } }
            public DataColumn ExtraValueRegexColumn { get { return this.columnExtraValueRegex; } }
            public DataColumn RelaysShowStateColumn { get { return this.columnRelaysShowState; } }
            public DataColumn CanTimeTravelColumn { get { return this.columnCanTimeTravel; } }
            public DataColumn OutofProcessModeColumn { get { return this.columnOutofProcessMode; } }
            public DataColumn ControlTypeColumn { get { return this.columnControlType; } }
            /// <summary>
            /// Counts all rows in the collection, including rows marked Deleted but not yet
            /// accepted.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            public ServerTypeRow this[int index] { get { return ((ServerTypeRow)(this.Rows[index])); } }
            /// <summary>
            /// Adding checks the row: ServerTypeID and the five Num columns have no default, so
            /// leaving any of them unset throws NoNullAllowedException, and a repeated ServerTypeID
            /// throws ConstraintException.
            /// </summary>
            public void AddServerTypeRow(ServerTypeRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// The new row is detached and starts with the defaults set in InitClass: "" for the
            /// defaulted strings and false for the defaulted flags. Nullable columns start as
            /// DBNull.
            /// </summary>
            public ServerTypeRow NewServerTypeRow() {
                return ((ServerTypeRow)(this.NewRow()));
            }
            /// <summary>
            /// Searches the single-column int primary key and returns null when no server type has
            /// that ID. This key is also the parent side of both relations from ServerType.
            /// </summary>
            public ServerTypeRow FindByServerTypeID(int ServerTypeID) {
                return ((ServerTypeRow)(this.Rows.Find(new object[] {
                            ServerTypeID})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// As for the other tables: the schema is copied without rows through CreateInstance,
            /// then InitVars rebinds the 41 column fields to the copy's columns.
            /// </summary>
            public override DataTable Clone() {
                ServerTypeDataTable cln = ((ServerTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() {
                return new ServerTypeDataTable();
            }
            /// <summary>
            /// Each lookup uses the same name as in InitClass; a name missing from Columns leaves
            /// its field and property null.
            /// </summary>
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
            /// <summary>
            /// Adds the columns in the order that ItemArray follows, then sets the key and null
            /// rules. DLLDeviceType and DLLEventType are strings that stay nullable, while DLL and
            /// DLLRecorderType are required with "" as their default.
            /// </summary>
            private void InitClass() {
                this.columnServerTypeID = new DataColumn("ServerTypeID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnServerTypeID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnDLL = new DataColumn("DLL", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnDLL);
                this.columnDLLDeviceType = new DataColumn("DLLDeviceType", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnDLLDeviceType);
                this.columnDLLEventType = new DataColumn("DLLEventType", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnDLLEventType);
                this.columnDLLRecorderType = new DataColumn("DLLRecorderType", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnDLLRecorderType);
                this.columnNumCameras = new DataColumn("NumCameras", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnNumCameras);
                this.columnNumRelays = new DataColumn("NumRelays", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnNumRelays);
                this.columnNumAudioInputs = new DataColumn("NumAudioInputs", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnNumAudioInputs);
                this.columnNumAudioOutputs = new DataColumn("NumAudioOutputs", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnNumAudioOutputs);
                this.columnNumAlarmInputs = new DataColumn("NumAlarmInputs", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnNumAlarmInputs);
                this.columnHasMatrixBuiltIn = new DataColumn("HasMatrixBuiltIn", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnHasMatrixBuiltIn);
                this.columnHasSerialPort = new DataColumn("HasSerialPort", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnHasSerialPort);
                this.columnIsSerialPTZ = new DataColumn("IsSerialPTZ", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsSerialPTZ);
                this.columnIsDVR = new DataColumn("IsDVR", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsDVR);
                this.columnIsAlarmPanel = new DataColumn("IsAlarmPanel", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsAlarmPanel);
                this.columnIsAccessControl = new DataColumn("IsAccessControl", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsAccessControl);
                this.columnUsesExtraCameraIDs = new DataColumn("UsesExtraCameraIDs", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnUsesExtraCameraIDs);
                this.columnUsesExtraRelayIDs = new DataColumn("UsesExtraRelayIDs", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnUsesExtraRelayIDs);
                this.columnUsesExtraAudioIDs = new DataColumn("UsesExtraAudioIDs", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnUsesExtraAudioIDs);
                this.columnUsesExtraAlarmIDs = new DataColumn("UsesExtraAlarmIDs", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnUsesExtraAlarmIDs);
                this.columnSupportsAnalytics = new DataColumn("SupportsAnalytics", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnSupportsAnalytics);
                this.columnCannotRunAsSystem = new DataColumn("CannotRunAsSystem", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnCannotRunAsSystem);
                this.columnPorts = new DataColumn("Ports", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnPorts);
                this.columnExtraValueName = new DataColumn("ExtraValueName", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnExtraValueName);
                this.columnHidden = new DataColumn("Hidden", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnHidden);
                this.columnEdgePath = new DataColumn("EdgePath", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnEdgePath);
                this.columnComment = new DataColumn("Comment", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnComment);
                this.columnAlarmsCanBeSMTP = new DataColumn("AlarmsCanBeSMTP", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAlarmsCanBeSMTP);
                // AlarmPort is an int column with no AllowDBNull setting, so a server type without
                // an alarm port keeps DBNull here.
                this.columnAlarmPort = new DataColumn("AlarmPort", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnAlarmPort);
                this.columnAlarmAddress = new DataColumn("AlarmAddress", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnAlarmAddress);
                this.columnSupportsSplitCamera = new DataColumn("SupportsSplitCamera", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnSupportsSplitCamera);
                this.columnCanMultiview = new DataColumn("CanMultiview", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnCanMultiview);
                this.columnIsParentable = new DataColumn("IsParentable", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsParentable);
                this.columnWebNonFunctional = new DataColumn("WebNonFunctional", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnWebNonFunctional);
                this.columnAllowsMultipleAddresses = new DataColumn("AllowsMultipleAddresses", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAllowsMultipleAddresses);
                this.columnExtraValueRegex = new DataColumn("ExtraValueRegex", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnExtraValueRegex);
                this.columnRelaysShowState = new DataColumn("RelaysShowState", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnRelaysShowState);
                this.columnCanTimeTravel = new DataColumn("CanTimeTravel", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnCanTimeTravel);
                // OutofProcessMode is a byte, so it holds values from 0 to 255, and it stays
                // nullable.
                this.columnOutofProcessMode = new DataColumn("OutofProcessMode", typeof(byte), null, MappingType.Element);
                base.Columns.Add(this.columnOutofProcessMode);
                this.columnControlType = new DataColumn("ControlType", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnControlType);
                // Declares ServerTypeID as primary key and unique. FindByServerTypeID needs this
                // key, and ServerData's relations use this column as their parent side.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnServerTypeID}, true));
                // ServerTypeID and NumCameras, NumRelays, NumAudioInputs, NumAudioOutputs and
                // NumAlarmInputs are non-null with no default and must be set before the row is
                // added. The other non-null columns default to "" or false. AlarmPort,
                // DLLDeviceType, DLLEventType, SupportsSplitCamera, CanMultiview, IsParentable,
                // ExtraValueRegex, RelaysShowState, CanTimeTravel, OutofProcessMode and
                // ControlType accept DBNull.
                this.columnServerTypeID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                this.columnTitle.DefaultValue = ((object)(""));
                this.columnDLL.AllowDBNull = false;
                this.columnDLL.DefaultValue = ((object)(""));
                this.columnDLLRecorderType.AllowDBNull = false;
                this.columnDLLRecorderType.DefaultValue = ((object)(""));
                this.columnNumCameras.AllowDBNull = false;
                this.columnNumRelays.AllowDBNull = false;
                this.columnNumAudioInputs.AllowDBNull = false;
                this.columnNumAudioOutputs.AllowDBNull = false;
                this.columnNumAlarmInputs.AllowDBNull = false;
                this.columnHasMatrixBuiltIn.AllowDBNull = false;
                this.columnHasMatrixBuiltIn.DefaultValue = ((object)(false));
                this.columnHasSerialPort.AllowDBNull = false;
                this.columnHasSerialPort.DefaultValue = ((object)(false));
                this.columnIsSerialPTZ.AllowDBNull = false;
                this.columnIsSerialPTZ.DefaultValue = ((object)(false));
                this.columnIsDVR.AllowDBNull = false;
                this.columnIsDVR.DefaultValue = ((object)(false));
                this.columnIsAlarmPanel.AllowDBNull = false;
                this.columnIsAlarmPanel.DefaultValue = ((object)(false));
                this.columnIsAccessControl.AllowDBNull = false;
                this.columnIsAccessControl.DefaultValue = ((object)(false));
                this.columnUsesExtraCameraIDs.AllowDBNull = false;
                this.columnUsesExtraCameraIDs.DefaultValue = ((object)(false));
                this.columnUsesExtraRelayIDs.AllowDBNull = false;
                this.columnUsesExtraRelayIDs.DefaultValue = ((object)(false));
                this.columnUsesExtraAudioIDs.AllowDBNull = false;
                this.columnUsesExtraAudioIDs.DefaultValue = ((object)(false));
                this.columnUsesExtraAlarmIDs.AllowDBNull = false;
                this.columnUsesExtraAlarmIDs.DefaultValue = ((object)(false));
                this.columnSupportsAnalytics.AllowDBNull = false;
                this.columnSupportsAnalytics.DefaultValue = ((object)(false));
                this.columnCannotRunAsSystem.AllowDBNull = false;
                this.columnCannotRunAsSystem.DefaultValue = ((object)(false));
                this.columnPorts.AllowDBNull = false;
                this.columnPorts.DefaultValue = ((object)(""));
                this.columnExtraValueName.AllowDBNull = false;
                this.columnExtraValueName.DefaultValue = ((object)(""));
                this.columnHidden.AllowDBNull = false;
                this.columnHidden.DefaultValue = ((object)(false));
                this.columnEdgePath.AllowDBNull = false;
                this.columnEdgePath.DefaultValue = ((object)(""));
                this.columnComment.AllowDBNull = false;
                this.columnComment.DefaultValue = ((object)(""));
                this.columnAlarmsCanBeSMTP.AllowDBNull = false;
                this.columnAlarmsCanBeSMTP.DefaultValue = ((object)(false));
                this.columnAlarmAddress.AllowDBNull = false;
                this.columnAlarmAddress.DefaultValue = ((object)(""));
                this.columnWebNonFunctional.AllowDBNull = false;
                this.columnWebNonFunctional.DefaultValue = ((object)(false));
                this.columnAllowsMultipleAddresses.AllowDBNull = false;
                this.columnAllowsMultipleAddresses.DefaultValue = ((object)(false));
            }
            /// <summary>
            /// Makes every row of this table a ServerTypeRow, so the casts in the indexer and in
            /// FindByServerTypeID succeed.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ServerTypeRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(ServerTypeRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ServerTypeEventsDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Seventeen column fields. ServerTypeID and EventNum together identify a row, and the
            /// rest describe the event with codes, flags and input labels.
            /// </summary>
            private DataColumn columnServerTypeID;
            private DataColumn columnEventNum;
            private DataColumn columnTitle;
            private DataColumn columnIsDefault;
            private DataColumn columnDescription;
            private DataColumn columnEventCode;
            private DataColumn columnRestoreCode;
            private DataColumn columnIsRestorable;
            private DataColumn columnIsRestore;
            private DataColumn columnIsIncident;
            private DataColumn columnIsInput;
            private DataColumn columnIsSystem;
            private DataColumn columnDefaultAutoHandle;
            private DataColumn columnDefaultPriority;
            private DataColumn columnServerTypeEventProtocolTypeID;
            private DataColumn columnInput1Label;
            private DataColumn columnInput2Label;
            /// <summary>
            /// The name "ServerTypeEvents" must match the lookup string in ServerData.InitVars.
            /// </summary>
            public ServerTypeEventsDataTable() {
                this.TableName = "ServerTypeEvents";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ServerTypeIDColumn { get { return this.columnServerTypeID; } }
            public DataColumn EventNumColumn { get { return this.columnEventNum; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            public DataColumn IsDefaultColumn { get { return this.columnIsDefault; } }
            public DataColumn DescriptionColumn { get { return this.columnDescription; } }
            public DataColumn EventCodeColumn { get { return this.columnEventCode; } }
            public DataColumn RestoreCodeColumn { get { return this.columnRestoreCode; } }
            public DataColumn IsRestorableColumn { get { return this.columnIsRestorable; } }
            public DataColumn IsRestoreColumn { get { return this.columnIsRestore; } }
            public DataColumn IsIncidentColumn { get { return this.columnIsIncident; } }
            public DataColumn IsInputColumn { get { return this.columnIsInput; } }
            public DataColumn IsSystemColumn { get { return this.columnIsSystem; } }
            public DataColumn DefaultAutoHandleColumn { get { return this.columnDefaultAutoHandle; } }
            public DataColumn DefaultPriorityColumn { get { return this.columnDefaultPriority; } }
            public DataColumn ServerTypeEventProtocolTypeIDColumn { get { return this.columnServerTypeEventProtocolTypeID; } }
            public DataColumn Input1LabelColumn { get { return this.columnInput1Label; } }
            public DataColumn Input2LabelColumn { get { return this.columnInput2Label; } }
            public int Count { get { return this.Rows.Count; } }
            public ServerTypeEventsRow this[int index] { get { return ((ServerTypeEventsRow)(this.Rows[index])); } }
            /// <summary>
            /// Adding throws NoNullAllowedException when ServerTypeID or EventNum is unset, since
            /// neither has a default. It throws ConstraintException when the pair already exists.
            /// </summary>
            public void AddServerTypeEventsRow(ServerTypeEventsRow row) {
                this.Rows.Add(row);
            }
            public ServerTypeEventsRow NewServerTypeEventsRow() {
                return ((ServerTypeEventsRow)(this.NewRow()));
            }
            /// <summary>
            /// The values go to Rows.Find in key order, ServerTypeID first and EventNum second. For
            /// example, FindByServerTypeIDEventNum(5, 12) finds the row whose ServerTypeID is 5 and
            /// EventNum is 12, while swapping the arguments searches for ServerTypeID 12 and
            /// EventNum 5. The method returns null when no row has that pair.
            /// </summary>
            public ServerTypeEventsRow FindByServerTypeIDEventNum(int ServerTypeID, int EventNum) {
                return ((ServerTypeEventsRow)(this.Rows.Find(new object[] {
                            ServerTypeID,
                            EventNum})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies schema without rows and rebinds the column fields to the copy, as for the
            /// other tables.
            /// </summary>
            public override DataTable Clone() {
                ServerTypeEventsDataTable cln = ((ServerTypeEventsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() {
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
            /// <summary>
            /// Adds the seventeen columns, then declares the two-column key and the null and
            /// default rules. The key constraint must come after both key columns exist.
            /// </summary>
            private void InitClass() {
                this.columnServerTypeID = new DataColumn("ServerTypeID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnServerTypeID);
                this.columnEventNum = new DataColumn("EventNum", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnEventNum);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnIsDefault = new DataColumn("IsDefault", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsDefault);
                this.columnDescription = new DataColumn("Description", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnDescription);
                this.columnEventCode = new DataColumn("EventCode", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnEventCode);
                this.columnRestoreCode = new DataColumn("RestoreCode", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnRestoreCode);
                this.columnIsRestorable = new DataColumn("IsRestorable", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsRestorable);
                this.columnIsRestore = new DataColumn("IsRestore", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsRestore);
                this.columnIsIncident = new DataColumn("IsIncident", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsIncident);
                this.columnIsInput = new DataColumn("IsInput", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsInput);
                this.columnIsSystem = new DataColumn("IsSystem", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsSystem);
                this.columnDefaultAutoHandle = new DataColumn("DefaultAutoHandle", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnDefaultAutoHandle);
                // DefaultPriority is an int with no default and no AllowDBNull setting, so a new
                // event row holds DBNull here until one is set.
                this.columnDefaultPriority = new DataColumn("DefaultPriority", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnDefaultPriority);
                // The byte type matches the key of ServerTypeEventProtocolType; the relation in
                // ServerData needs both sides to have the same type.
                this.columnServerTypeEventProtocolTypeID = new DataColumn("ServerTypeEventProtocolTypeID", typeof(byte), null, MappingType.Element);
                base.Columns.Add(this.columnServerTypeEventProtocolTypeID);
                this.columnInput1Label = new DataColumn("Input1Label", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnInput1Label);
                this.columnInput2Label = new DataColumn("Input2Label", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnInput2Label);
                // ServerTypeID and EventNum together form the primary key, so uniqueness applies
                // to the pair. For example, rows (5, 1) and (6, 1) may both exist, but a second
                // (5, 1) is rejected.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnServerTypeID,
                                this.columnEventNum}, true));
                // Both key columns are non-null with no default, so each new row needs them set
                // explicitly. Every other non-null column defaults to "" or false.
                // DefaultPriority, ServerTypeEventProtocolTypeID, Input1Label and Input2Label
                // accept DBNull.
                this.columnServerTypeID.AllowDBNull = false;
                this.columnEventNum.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                this.columnTitle.DefaultValue = ((object)(""));
                this.columnIsDefault.AllowDBNull = false;
                this.columnIsDefault.DefaultValue = ((object)(false));
                this.columnDescription.AllowDBNull = false;
                this.columnDescription.DefaultValue = ((object)(""));
                this.columnEventCode.AllowDBNull = false;
                this.columnEventCode.DefaultValue = ((object)(""));
                this.columnRestoreCode.AllowDBNull = false;
                this.columnRestoreCode.DefaultValue = ((object)(""));
                this.columnIsRestorable.AllowDBNull = false;
                this.columnIsRestorable.DefaultValue = ((object)(false));
                this.columnIsRestore.AllowDBNull = false;
                this.columnIsRestore.DefaultValue = ((object)(false));
                this.columnIsIncident.AllowDBNull = false;
                this.columnIsIncident.DefaultValue = ((object)(false));
                this.columnIsInput.AllowDBNull = false;
                this.columnIsInput.DefaultValue = ((object)(false));
                this.columnIsSystem.AllowDBNull = false;
                this.columnIsSystem.DefaultValue = ((object)(false));
                this.columnDefaultAutoHandle.AllowDBNull = false;
                this.columnDefaultAutoHandle.DefaultValue = ((object)(false));
            }
            /// <summary>
            /// Makes every row of this table a ServerTypeEventsRow for the typed indexer and
            /// finder.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ServerTypeEventsRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(ServerTypeEventsRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ServerConnectionTypeDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Two column fields: a byte key and a required title.
            /// </summary>
            private DataColumn columnServerConnectionTypeId;
            private DataColumn columnTitle;
            public ServerConnectionTypeDataTable() {
                this.TableName = "ServerConnectionType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ServerConnectionTypeIdColumn { get { return this.columnServerConnectionTypeId; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            public int Count { get { return this.Rows.Count; } }
            public ServerConnectionTypeRow this[int index] { get { return ((ServerConnectionTypeRow)(this.Rows[index])); } }
            /// <summary>
            /// Adding throws ConstraintException when the byte ID is already present and
            /// NoNullAllowedException when the ID is unset.
            /// </summary>
            public void AddServerConnectionTypeRow(ServerConnectionTypeRow row) {
                this.Rows.Add(row);
            }
            public ServerConnectionTypeRow NewServerConnectionTypeRow() {
                return ((ServerConnectionTypeRow)(this.NewRow()));
            }
            /// <summary>
            /// The parameter is byte, matching the column, so callers holding an int must convert
            /// it. The search returns null when no connection type has that ID.
            /// </summary>
            public ServerConnectionTypeRow FindByServerConnectionTypeId(byte ServerConnectionTypeId) {
                return ((ServerConnectionTypeRow)(this.Rows.Find(new object[] {
                            ServerConnectionTypeId})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies schema without rows and rebinds both column fields to the copy.
            /// </summary>
            public override DataTable Clone() {
                ServerConnectionTypeDataTable cln = ((ServerConnectionTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() {
                return new ServerConnectionTypeDataTable();
            }
            internal void InitVars() {
                this.columnServerConnectionTypeId = base.Columns["ServerConnectionTypeId"];
                this.columnTitle = base.Columns["Title"];
            }
            private void InitClass() {
                // The key is a byte, which limits IDs to 0 through 255.
                // Servers.ServerConnectionTypeId uses the same type so that the relation can be
                // built.
                this.columnServerConnectionTypeId = new DataColumn("ServerConnectionTypeId", typeof(byte), null, MappingType.Element);
                base.Columns.Add(this.columnServerConnectionTypeId);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                // The single key column is primary and unique, which FindByServerConnectionTypeId
                // depends on.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnServerConnectionTypeId}, true));
                // Title is required but defaults to "", so a new row needs only its ID before
                // being added.
                this.columnServerConnectionTypeId.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                this.columnTitle.DefaultValue = ((object)(""));
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ServerConnectionTypeRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(ServerConnectionTypeRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ServerTypeEventProtocolTypeDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// A byte key and a required title, with the same layout as ServerConnectionType.
            /// </summary>
            private DataColumn columnServerTypeEventProtocolTypeID;
            private DataColumn columnTitle;
            public ServerTypeEventProtocolTypeDataTable() {
                this.TableName = "ServerTypeEventProtocolType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ServerTypeEventProtocolTypeIDColumn { get { return this.columnServerTypeEventProtocolTypeID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            public int Count { get { return this.Rows.Count; } }
            public ServerTypeEventProtocolTypeRow this[int index] { get { return ((ServerTypeEventProtocolTypeRow)(this.Rows[index])); } }
            /// <summary>
            /// Adding checks the unique byte key and the non-null ID, and throws when either is
            /// broken.
            /// </summary>
            public void AddServerTypeEventProtocolTypeRow(ServerTypeEventProtocolTypeRow row) {
                this.Rows.Add(row);
            }
            public ServerTypeEventProtocolTypeRow NewServerTypeEventProtocolTypeRow() {
                return ((ServerTypeEventProtocolTypeRow)(this.NewRow()));
            }
            /// <summary>
            /// Takes a byte to match the key column, and returns null when no protocol type has
            /// that ID.
            /// </summary>
            public ServerTypeEventProtocolTypeRow FindByServerTypeEventProtocolTypeID(byte ServerTypeEventProtocolTypeID) {
                return ((ServerTypeEventProtocolTypeRow)(this.Rows.Find(new object[] {
                            ServerTypeEventProtocolTypeID})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies schema without rows and rebinds both column fields to the copy.
            /// </summary>
            public override DataTable Clone() {
                ServerTypeEventProtocolTypeDataTable cln = ((ServerTypeEventProtocolTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() {
                return new ServerTypeEventProtocolTypeDataTable();
            }
            internal void InitVars() {
                this.columnServerTypeEventProtocolTypeID = base.Columns["ServerTypeEventProtocolTypeID"];
                this.columnTitle = base.Columns["Title"];
            }
            private void InitClass() {
                // The byte key type must equal that of
                // ServerTypeEvents.ServerTypeEventProtocolTypeID for the relation in ServerData to
                // be built.
                this.columnServerTypeEventProtocolTypeID = new DataColumn("ServerTypeEventProtocolTypeID", typeof(byte), null, MappingType.Element);
                base.Columns.Add(this.columnServerTypeEventProtocolTypeID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                // Primary and unique key on the ID; FindByServerTypeEventProtocolTypeID searches
                // it.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnServerTypeEventProtocolTypeID}, true));
                this.columnServerTypeEventProtocolTypeID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                this.columnTitle.DefaultValue = ((object)(""));
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ServerTypeEventProtocolTypeRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(ServerTypeEventProtocolTypeRow);
            }
        }
        public partial class DeviceTypeDataTable : DataTable, global::System.Collections.IEnumerable {
        }
        public partial class DevicesDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Seventeen column fields for device rows, set by InitVars after a clone.
            /// </summary>
            private DataColumn columnDeviceID;
            private DataColumn columnServerID;
            private DataColumn columnDeviceTypeID;
            private DataColumn columnInput1;
            private DataColumn columnInput2;
            private DataColumn columnTitle;
            private DataColumn columnGroupID;
            private DataColumn columnSettingsMeta;
            private DataColumn columnComment;
            private DataColumn columnAnalyticsTypeID;
            private DataColumn columnWebStartedAt;
            private DataColumn columnWebRefreshedAt;
            private DataColumn columnWebRecording;
            private DataColumn columnWebHidden;
            private DataColumn columnOrderNum;
            private DataColumn columnConnectedDeviceID;
            private DataColumn columnWorkstationHidden;
            /// <summary>
            /// The four delegate fields hold the handlers subscribed through the matching public
            /// events. Each field is null until a handler is added.
            /// </summary>
            private DevicesRowChangeEventHandler devicesRowChanging;
            private DevicesRowChangeEventHandler devicesRowChanged;
            private DevicesRowChangeEventHandler devicesRowDeleting;
            private DevicesRowChangeEventHandler devicesRowDeleted;
            /// <summary>
            /// "Devices" is the name ServerData.InitVars uses to find this table after Clone.
            /// </summary>
            public DevicesDataTable() {
                this.TableName = "Devices";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn DeviceIDColumn { get { return this.columnDeviceID; } }
            public DataColumn ServerIDColumn { get { return this.columnServerID; } }
            public DataColumn DeviceTypeIDColumn { get { return this.columnDeviceTypeID; } }
            public DataColumn Input1Column { get { return this.columnInput1; } }
            public DataColumn Input2Column { get { return this.columnInput2; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            public DataColumn GroupIDColumn { get { return this.columnGroupID; } }
            public DataColumn SettingsMetaColumn { get { return this.columnSettingsMeta; } }
            public DataColumn CommentColumn { get { return this.columnComment; } }
            public DataColumn AnalyticsTypeIDColumn { get { return this.columnAnalyticsTypeID; } }
            public DataColumn WebStartedAtColumn { get { return this.columnWebStartedAt; } }
            public DataColumn WebRefreshedAtColumn { get { return this.columnWebRefreshedAt; } }
            public DataColumn WebRecordingColumn { get { return this.columnWebRecording; } }
            public DataColumn WebHiddenColumn { get { return this.columnWebHidden; } }
            public DataColumn OrderNumColumn { get { return this.columnOrderNum; } }
            public DataColumn ConnectedDeviceIDColumn { get { return this.columnConnectedDeviceID; } }
            public DataColumn WorkstationHiddenColumn { get { return this.columnWorkstationHidden; } }
            /// <summary>
            /// Counts all rows in the collection, including rows marked Deleted but not yet
            /// accepted.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Position follows the order rows were added or loaded; an index out of range throws
            /// IndexOutOfRangeException.
            /// </summary>
            public DevicesRow this[int index] { get { return ((DevicesRow)(this.Rows[index])); } }
            /// <summary>
            /// MethodImplOptions.Synchronized on add and remove locks the table instance for each
            /// call, so concurrent subscribe and unsubscribe calls on one table are serialized.
            /// Removing a handler that was never added leaves the list unchanged.
            /// </summary>
            public event DevicesRowChangeEventHandler DevicesRowChanging {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.devicesRowChanging += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.devicesRowChanging -= value;
                }
            }
            /// <summary>
            /// Same locking pattern as DevicesRowChanging, backed by its own delegate field.
            /// </summary>
            public event DevicesRowChangeEventHandler DevicesRowChanged {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.devicesRowChanged += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.devicesRowChanged -= value;
                }
            }
            /// <summary>
            /// Same locking pattern, backed by the devicesRowDeleting field.
            /// </summary>
            public event DevicesRowChangeEventHandler DevicesRowDeleting {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.devicesRowDeleting += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.devicesRowDeleting -= value;
                }
            }
            /// <summary>
            /// Same locking pattern, backed by the devicesRowDeleted field.
            /// </summary>
            public event DevicesRowChangeEventHandler DevicesRowDeleted {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.devicesRowDeleted += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.devicesRowDeleted -= value;
                }
            }
            /// <summary>
            /// Rows.Add enforces the table's key and null rules and throws when the row breaks
            /// them.
            /// </summary>
            public void AddDevicesRow(DevicesRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// The parameter is long, matching the key type that DeviceSettings.DeviceID also uses.
            /// The search returns null when no device has that ID.
            /// </summary>
            public DevicesRow FindByDeviceID(long DeviceID) {
                return ((DevicesRow)(this.Rows.Find(new object[] {
                            DeviceID})));
            }
            /// <summary>
            /// Unlike the key finders, this returns every matching device through a filter rather
            /// than a primary key search. For example, serverID 42 builds the filter "ServerID =
            /// 42". Select skips rows marked Deleted, returns an empty array when nothing matches,
            /// and applies no sort order. The cast to DevicesRow[] holds because Select builds its
            /// array from the row type the table reports.
            /// </summary>
            public DevicesRow[] FindByServerID(int serverID) {
                return ((DevicesRow[])(this.Select("ServerID = " + serverID.ToString())));
            }
            /// <summary>
            /// A groupID of -1 selects devices whose GroupID is DBNull, so -1 cannot stand for a
            /// real group here. When sort is true, rows are ordered by OrderNum and then by Title
            /// for equal OrderNum. When sort is false, the empty sort string leaves Select's
            /// default order.
            /// </summary>
            public DevicesRow[] FindByGroupID(int groupID, bool sort) {
                // For example, groupID 3 gives "GroupID = 3" and groupID -1 gives "GroupID IS
                // NULL". An equality test on DBNull matches nothing, which is why the null case
                // needs IS NULL.
                string filterExpr = (groupID == -1) ? "GroupID IS NULL" : ("GroupID = " + groupID.ToString());
                // Both sort keys are ascending. Two devices with OrderNum 2 titled "B" and "A"
                // come out as "A" then "B".
                return ((DevicesRow[])(this.Select(filterExpr, sort ? "OrderNum, Title" : "")));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies schema without rows and calls InitVars, so the copy's Column properties and
            /// filters refer to its own columns.
            /// </summary>
            public override DataTable Clone() {
                DevicesDataTable cln = ((DevicesDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() {
                return new DevicesDataTable();
            }
            /// <summary>
            /// Each name must match a column in the table; a missing one leaves that field and
            /// property null.
            /// </summary>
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
        public partial class DeviceSettingTypeDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// A short key and a required title.
            /// </summary>
            private DataColumn columnDeviceSettingTypeID;
            private DataColumn columnTitle;
            public DeviceSettingTypeDataTable() {
                this.TableName = "DeviceSettingType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn DeviceSettingTypeIDColumn { get { return this.columnDeviceSettingTypeID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            public int Count { get { return this.Rows.Count; } }
            public DeviceSettingTypeRow this[int index] { get { return ((DeviceSettingTypeRow)(this.Rows[index])); } }
            /// <summary>
            /// Adding throws when the short ID repeats or is unset.
            /// </summary>
            public void AddDeviceSettingTypeRow(DeviceSettingTypeRow row) {
                this.Rows.Add(row);
            }
            public DeviceSettingTypeRow NewDeviceSettingTypeRow() {
                return ((DeviceSettingTypeRow)(this.NewRow()));
            }
            /// <summary>
            /// Takes a short to match the key column, and returns null when no setting type has
            /// that ID.
            /// </summary>
            public DeviceSettingTypeRow FindByDeviceSettingTypeID(short DeviceSettingTypeID) {
                return ((DeviceSettingTypeRow)(this.Rows.Find(new object[] {
                            DeviceSettingTypeID})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies schema without rows and rebinds both column fields to the copy.
            /// </summary>
            public override DataTable Clone() {
                DeviceSettingTypeDataTable cln = ((DeviceSettingTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() {
                return new DeviceSettingTypeDataTable();
            }
            internal void InitVars() {
                this.columnDeviceSettingTypeID = base.Columns["DeviceSettingTypeID"];
                this.columnTitle = base.Columns["Title"];
            }
            private void InitClass() {
                // The short key type must match DeviceSettings.DeviceSettingTypeID for the
                // relation to be built.
                this.columnDeviceSettingTypeID = new DataColumn("DeviceSettingTypeID", typeof(short), null, MappingType.Element);
                base.Columns.Add(this.columnDeviceSettingTypeID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnDeviceSettingTypeID}, true));
                this.columnDeviceSettingTypeID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                this.columnTitle.DefaultValue = ((object)(""));
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new DeviceSettingTypeRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(DeviceSettingTypeRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class DeviceSettingsDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Five column fields. DeviceID, DeviceSettingTypeID and SettingNumber identify a row,
            /// and Title and Setting hold its text.
            /// </summary>
            private DataColumn columnDeviceID;
            private DataColumn columnDeviceSettingTypeID;
            private DataColumn columnSettingNumber;
            private DataColumn columnTitle;
            private DataColumn columnSetting;
            public DeviceSettingsDataTable() {
                this.TableName = "DeviceSettings";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn DeviceIDColumn { get { return this.columnDeviceID; } }
            public DataColumn DeviceSettingTypeIDColumn { get { return this.columnDeviceSettingTypeID; } }
            public DataColumn SettingNumberColumn { get { return this.columnSettingNumber; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            public DataColumn SettingColumn { get { return this.columnSetting; } }
            public int Count { get { return this.Rows.Count; } }
            public DeviceSettingsRow this[int index] { get { return ((DeviceSettingsRow)(this.Rows[index])); } }
            /// <summary>
            /// Adding throws ConstraintException when the three-part key already exists and
            /// NoNullAllowedException when any key column is unset.
            /// </summary>
            public void AddDeviceSettingsRow(DeviceSettingsRow row) {
                this.Rows.Add(row);
            }
            public DeviceSettingsRow NewDeviceSettingsRow() {
                return ((DeviceSettingsRow)(this.NewRow()));
            }
            /// <summary>
            /// Values go to Rows.Find in key order: device, then setting type, then setting number.
            /// For example, (10, 3, 0) finds the setting numbered 0 of type 3 on device 10. The
            /// method returns null when no row matches all three.
            /// </summary>
            public DeviceSettingsRow FindByDeviceIDDeviceSettingTypeIDSettingNumber(long DeviceID, short DeviceSettingTypeID, int SettingNumber) {
                return ((DeviceSettingsRow)(this.Rows.Find(new object[] {
                            DeviceID,
                            DeviceSettingTypeID,
                            SettingNumber})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies schema without rows and rebinds the five column fields to the copy.
            /// </summary>
            public override DataTable Clone() {
                DeviceSettingsDataTable cln = ((DeviceSettingsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() {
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
                // DeviceID is long so that it can relate to the long DeviceID that FindByDeviceID
                // takes on Devices.
                this.columnDeviceID = new DataColumn("DeviceID", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnDeviceID);
                this.columnDeviceSettingTypeID = new DataColumn("DeviceSettingTypeID", typeof(short), null, MappingType.Element);
                base.Columns.Add(this.columnDeviceSettingTypeID);
                this.columnSettingNumber = new DataColumn("SettingNumber", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnSettingNumber);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnSetting = new DataColumn("Setting", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnSetting);
                // The primary key spans all three columns, so one device may hold several settings
                // of one type that differ by SettingNumber. For example, (10, 3, 0) and (10, 3, 1)
                // may coexist, but a second (10, 3, 0) is rejected.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnDeviceID,
                                this.columnDeviceSettingTypeID,
                                this.columnSettingNumber}, true));
                // All five columns are non-null. The three key columns have no default and must be
                // set; Title and Setting default to "".
                this.columnDeviceID.AllowDBNull = false;
                this.columnDeviceSettingTypeID.AllowDBNull = false;
                this.columnSettingNumber.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                this.columnTitle.DefaultValue = ((object)(""));
                this.columnSetting.AllowDBNull = false;
                this.columnSetting.DefaultValue = ((object)(""));
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new DeviceSettingsRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(DeviceSettingsRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ServerLineProfilesDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// A short key and a title.
            /// </summary>
            private DataColumn columnServerLineProfileID;
            private DataColumn columnTitle;
            public ServerLineProfilesDataTable() {
                this.TableName = "ServerLineProfiles";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ServerLineProfileIDColumn { get { return this.columnServerLineProfileID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            public int Count { get { return this.Rows.Count; } }
            public ServerLineProfilesRow this[int index] { get { return ((ServerLineProfilesRow)(this.Rows[index])); } }
            /// <summary>
            /// Adding throws when the short ID repeats or is unset.
            /// </summary>
            public void AddServerLineProfilesRow(ServerLineProfilesRow row) {
                this.Rows.Add(row);
            }
            public ServerLineProfilesRow NewServerLineProfilesRow() {
                return ((ServerLineProfilesRow)(this.NewRow()));
            }
            /// <summary>
            /// Takes a short to match the key column, and returns null when no profile has that ID.
            /// </summary>
            public ServerLineProfilesRow FindByServerLineProfileID(short ServerLineProfileID) {
                return ((ServerLineProfilesRow)(this.Rows.Find(new object[] {
                            ServerLineProfileID})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies schema without rows and rebinds both column fields to the copy.
            /// </summary>
            public override DataTable Clone() {
                ServerLineProfilesDataTable cln = ((ServerLineProfilesDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() {
                return new ServerLineProfilesDataTable();
            }
            internal void InitVars() {
                this.columnServerLineProfileID = base.Columns["ServerLineProfileID"];
                this.columnTitle = base.Columns["Title"];
            }
            private void InitClass() {
                // The short key type matches Servers.ServerLineProfileID so that the ServerData
                // relation can be built.
                this.columnServerLineProfileID = new DataColumn("ServerLineProfileID", typeof(short), null, MappingType.Element);
                base.Columns.Add(this.columnServerLineProfileID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnServerLineProfileID}, true));
                // Only the ID is declared non-null; unlike the other lookup tables, Title has no
                // default and accepts DBNull.
                this.columnServerLineProfileID.AllowDBNull = false;
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ServerLineProfilesRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(ServerLineProfilesRow);
            }
        }
        public partial class ServerLineProfileEntriesDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Three column fields: the profile ID, the server ID and the line number of an entry.
            /// </summary>
            private DataColumn columnServerLineProfileID;
            private DataColumn columnServerID;
            private DataColumn columnLineNumber;
            /// <summary>
            /// Delegate fields holding subscribed handlers; each stays null until a handler is
            /// added.
            /// </summary>
            private ServerLineProfileEntriesRowChangeEventHandler serverLineProfileEntriesRowChanging;
            private ServerLineProfileEntriesRowChangeEventHandler serverLineProfileEntriesRowChanged;
            private ServerLineProfileEntriesRowChangeEventHandler serverLineProfileEntriesRowDeleting;
            private ServerLineProfileEntriesRowChangeEventHandler serverLineProfileEntriesRowDeleted;
            /// <summary>
            /// "ServerLineProfileEntries" is the name ServerData.InitVars looks up after Clone.
            /// </summary>
            public ServerLineProfileEntriesDataTable() {
                this.TableName = "ServerLineProfileEntries";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ServerLineProfileIDColumn { get { return this.columnServerLineProfileID; } }
            public DataColumn ServerIDColumn { get { return this.columnServerID; } }
            public DataColumn LineNumberColumn { get { return this.columnLineNumber; } }
            /// <summary>
            /// Counts all rows in the collection, including rows marked Deleted but not yet
            /// accepted.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            public ServerLineProfileEntriesRow this[int index] { get { return ((ServerLineProfileEntriesRow)(this.Rows[index])); } }
            /// <summary>
            /// Add and remove lock the table instance through MethodImplOptions.Synchronized, so
            /// concurrent subscriptions on one table are serialized.
            /// </summary>
            public event ServerLineProfileEntriesRowChangeEventHandler ServerLineProfileEntriesRowChanging {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.serverLineProfileEntriesRowChanging += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.serverLineProfileEntriesRowChanging -= value;
                }
            }
            /// <summary>
            /// Rows.Find searches the table's primary key with this one short value, so the key
            /// must consist of a single column. It returns null when no row matches.
            /// </summary>
            public ServerLineProfileEntriesRow FindByServerLineProfileID(short ServerLineProfileID) {
                return ((ServerLineProfileEntriesRow)(this.Rows.Find(new object[] {
                            ServerLineProfileID})));
            }
        }
        /// <summary>
        /// Handler signature for DeviceTypeRow change notifications; the sender is the object that
        /// raises the event.
        /// </summary>
        public delegate void DeviceTypeRowChangeEventHandler(object sender, DeviceTypeRowChangeEvent e);
        /// <summary>
        /// Carries the affected DeviceTypeRow and the DataRowAction that happened to it. Both are
        /// fixed in the constructor and exposed read-only.
        /// </summary>
        public class DeviceTypeRowChangeEvent : global::System.EventArgs {
            private DeviceTypeRow eventRow;
            private DataRowAction eventAction;
            /// <summary>
            /// Stores the row and action unchanged; no check is made, so a null row is kept as
            /// null.
            /// </summary>
            public DeviceTypeRowChangeEvent(DeviceTypeRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public DeviceTypeRow Row {
                get {
                    return this.eventRow;
                }
            }
            /// <summary>
            /// DataRowAction tells handlers what happened to the row, for example Add, Change or
            /// Delete.
            /// </summary>
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        /// <summary>
        /// Handler signature used by the four Devices events declared on DevicesDataTable.
        /// </summary>
        public delegate void DevicesRowChangeEventHandler(object sender, DevicesRowChangeEvent e);
        /// <summary>
        /// Pairs the changed DevicesRow with its DataRowAction. Neither value can be changed after
        /// construction.
        /// </summary>
        public class DevicesRowChangeEvent : global::System.EventArgs {
            private DevicesRow eventRow;
            private DataRowAction eventAction;
            /// <summary>
            /// Keeps both arguments as given, without validation.
            /// </summary>
            public DevicesRowChangeEvent(DevicesRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public DevicesRow Row {
                get {
                    return this.eventRow;
                }
            }
            /// <summary>
            /// For example, a handler of DevicesRowDeleting can test for DataRowAction.Delete
            /// before acting on the row.
            /// </summary>
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        /// <summary>
        /// Handler signature used by the ServerLineProfileEntries row events.
        /// </summary>
        public delegate void ServerLineProfileEntriesRowChangeEventHandler(object sender, ServerLineProfileEntriesRowChangeEvent e);
        /// <summary>
        /// Holds the affected ServerLineProfileEntriesRow and its DataRowAction, both read-only
        /// once constructed.
        /// </summary>
        public class ServerLineProfileEntriesRowChangeEvent : global::System.EventArgs {
            private ServerLineProfileEntriesRow eventRow;
            private DataRowAction eventAction;
            /// <summary>
            /// Stores the row and action exactly as passed.
            /// </summary>
            public ServerLineProfileEntriesRowChangeEvent(ServerLineProfileEntriesRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public ServerLineProfileEntriesRow Row {
                get {
                    return this.eventRow;
                }
            }
            /// <summary>
            /// Reports the action taken on the row, for example Add, Change or Delete.
            /// </summary>
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
    }
}
