/*
 * Strongly typed in-memory tables for servers, devices and device types, built on System.Data.
 * ServersRow and DevicesRow wrap rows of their tables with typed properties that cast the stored
 * column value. For nullable columns those properties turn a DBNull into a StrongTypingException,
 * and each such column has an Is...Null and Set...Null pair. Rows are linked through named
 * DataRelations: a device reaches its server through "FK_Devices_Servers", and a server lists its
 * devices through the same relation, while other relations lead to type, connection-type,
 * line-profile and device-type rows. DeviceTypeDataTable builds the DeviceType schema with a byte
 * primary key so rows can be found by ID, and forwards row changes to a typed event; its column
 * fields must be set by InitClass or InitVars before any row accessor works.
 */
namespace MidaDex.Types {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ServerData : global::System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class ServersRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Builds a one-line summary such as {ID=3, TypeID=1, Host=srv1, Port=4000, Username=u,
            /// Password=p, ReceiveUndefined=True, GroupID=7}. Host and GroupID are checked for
            /// DBNull first and left out entirely when null, because their getters would throw.
            /// Every other column it reads is cast without a null check, so a DBNull in ServerID,
            /// ServerTypeID, Port, Username, Password or ReceiveUndefinedAlarms makes ToString
            /// itself throw. Title, ExtraValue, Comment and the backup, heartbeat and line columns
            /// are not part of the text.
            /// </summary>
            [global::System.Diagnostics.DebuggerStepThroughAttribute()]
            public override string ToString() {
                // Stays empty when GroupID is DBNull, so a server without a group gets neither the
                // label nor a value, unlike DevicesRow.ToString, which always writes the label.
                string groupText = "";
                if (!this.IsGroupIDNull()) groupText = ", GroupID=" + this.GroupID.ToString();

                // Same guard for Host: with a null host the text goes straight from TypeID to
                // Port.
                string hostText = "";
                if (!this.IsHostNull()) hostText = ", Host=" + this.Host;

                return "{ID=" + this.ServerID.ToString()
                    + ", TypeID=" + this.ServerTypeID.ToString()
                    + hostText
                    + ", Port=" + this.Port.ToString()
                    + ", Username=" + this.Username
                    + ", Password=" + this.Password
                    + ", ReceiveUndefined=" + this.ReceiveUndefinedAlarms.ToString()
                    + groupText + "}";
            }

            /// <summary>
            /// Rows are built by the owning table through a DataRowBuilder, not by callers
            /// directly. The table is cast once here and kept in tableServers, so every accessor
            /// below reaches its DataColumn object without a lookup by name. The cast throws
            /// InvalidCastException if the row's table is not a ServersDataTable.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ServersRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableServers = ((ServersDataTable)(this.Table));
            }
            
            /// <summary>
            /// Read with a plain unboxing cast and no null guard, like ServerTypeID, Title, Port,
            /// Username, Password, ReceiveUndefinedAlarms, Comment, BackupHost, BackupPort, the
            /// heartbeat counters, AccountNumber and LogDisarmedAlarms. A DBNull in any of these
            /// surfaces as InvalidCastException rather than StrongTypingException. Setters go
            /// through the DataRow indexer, which checks the value against the column before
            /// storing it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ServerID {
                get {
                    return ((int)(this[this.tableServers.ServerIDColumn]));
                }
                set {
                    this[this.tableServers.ServerIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ServerTypeID {
                get {
                    return ((int)(this[this.tableServers.ServerTypeIDColumn]));
                }
                set {
                    this[this.tableServers.ServerTypeIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Title {
                get {
                    return ((string)(this[this.tableServers.TitleColumn]));
                }
                set {
                    this[this.tableServers.TitleColumn] = value;
                }
            }
            
            /// <summary>
            /// Nullable column: casting DBNull to int throws InvalidCastException, which is
            /// rethrown as StrongTypingException naming the column and table, with the original
            /// kept as inner exception. Callers should test IsGroupIDNull first, as ToString does.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int GroupID {
                get {
                    try {
                        return ((int)(this[this.tableServers.GroupIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GroupID\' in table \'Servers\' is DBNull.", e);
                    }
                }
                // An int can never carry null, so the only way to clear the group is
                // SetGroupIDNull.
                set {
                    this[this.tableServers.GroupIDColumn] = value;
                }
            }
            
            /// <summary>
            /// Same wrapping as GroupID; a DBNull host throws StrongTypingException, so check
            /// IsHostNull before reading.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Host {
                get {
                    try {
                        return ((string)(this[this.tableServers.HostColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Host\' in table \'Servers\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServers.HostColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Port {
                get {
                    return ((int)(this[this.tableServers.PortColumn]));
                }
                set {
                    this[this.tableServers.PortColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Username {
                get {
                    return ((string)(this[this.tableServers.UsernameColumn]));
                }
                set {
                    this[this.tableServers.UsernameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Password {
                get {
                    return ((string)(this[this.tableServers.PasswordColumn]));
                }
                set {
                    this[this.tableServers.PasswordColumn] = value;
                }
            }
            
            /// <summary>
            /// Unlike the other nullable getters, this one does not throw on DBNull: it returns
            /// string.Empty instead. An empty stored string and a null column therefore read the
            /// same here, and IsExtraValueNull is the only way to tell them apart.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ExtraValue {
                get {
                    if (this.IsExtraValueNull()) {
                        return string.Empty;
                    }
                    else {
                        return ((string)(this[this.tableServers.ExtraValueColumn]));
                    }
                }
                set {
                    this[this.tableServers.ExtraValueColumn] = value;
                }
            }
            
            /// <summary>
            /// Plain bool cast; ToString reads this value unguarded, so a DBNull here breaks the
            /// summary text too.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool ReceiveUndefinedAlarms {
                get {
                    return ((bool)(this[this.tableServers.ReceiveUndefinedAlarmsColumn]));
                }
                set {
                    this[this.tableServers.ReceiveUndefinedAlarmsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Comment {
                get {
                    return ((string)(this[this.tableServers.CommentColumn]));
                }
                set {
                    this[this.tableServers.CommentColumn] = value;
                }
            }
            
            /// <summary>
            /// BackupHost and BackupPort have no Is...Null pair and no guard, unlike Host, so a row
            /// must hold real values in both before they are read.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string BackupHost {
                get {
                    return ((string)(this[this.tableServers.BackupHostColumn]));
                }
                set {
                    this[this.tableServers.BackupHostColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int BackupPort {
                get {
                    return ((int)(this[this.tableServers.BackupPortColumn]));
                }
                set {
                    this[this.tableServers.BackupPortColumn] = value;
                }
            }
            
            /// <summary>
            /// Nullable flag wrapped like GroupID; test IsHeartbeatEnabledNull before reading,
            /// since a DBNull throws StrongTypingException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool HeartbeatEnabled {
                get {
                    try {
                        return ((bool)(this[this.tableServers.HeartbeatEnabledColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'HeartbeatEnabled\' in table \'Servers\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServers.HeartbeatEnabledColumn] = value;
                }
            }
            
            /// <summary>
            /// HeartbeatFailCount, HeartbeatFailThreshold and HeartbeatInterval are plain int
            /// columns with no null helpers, so each must hold a value whenever it is read.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int HeartbeatFailCount {
                get {
                    return ((int)(this[this.tableServers.HeartbeatFailCountColumn]));
                }
                set {
                    this[this.tableServers.HeartbeatFailCountColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int HeartbeatFailThreshold {
                get {
                    return ((int)(this[this.tableServers.HeartbeatFailThresholdColumn]));
                }
                set {
                    this[this.tableServers.HeartbeatFailThresholdColumn] = value;
                }
            }
            
            /// <summary>
            /// DateTime is a value type, so "not yet checked" can only be stored as DBNull through
            /// SetHeartbeatCheckedAtNull, and read back only after IsHeartbeatCheckedAtNull returns
            /// false.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime HeartbeatCheckedAt {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableServers.HeartbeatCheckedAtColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'HeartbeatCheckedAt\' in table \'Servers\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServers.HeartbeatCheckedAtColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int HeartbeatInterval {
                get {
                    return ((int)(this[this.tableServers.HeartbeatIntervalColumn]));
                }
                set {
                    this[this.tableServers.HeartbeatIntervalColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AccountNumber {
                get {
                    return ((string)(this[this.tableServers.AccountNumberColumn]));
                }
                set {
                    this[this.tableServers.AccountNumberColumn] = value;
                }
            }
            
            /// <summary>
            /// Unboxing requires the stored object to be exactly a boxed short. A DBNull, or any
            /// other boxed type, fails the cast and is reported as StrongTypingException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short LineNumber {
                get {
                    try {
                        return ((short)(this[this.tableServers.LineNumberColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LineNumber\' in table \'Servers\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServers.LineNumberColumn] = value;
                }
            }
            
            /// <summary>
            /// Nullable byte column; this row also reaches the matching connection-type row through
            /// the "ServerConnectionType_Servers" relation below.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte ServerConnectionTypeId {
                get {
                    try {
                        return ((byte)(this[this.tableServers.ServerConnectionTypeIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ServerConnectionTypeId\' in table \'Servers\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServers.ServerConnectionTypeIdColumn] = value;
                }
            }
            
            /// <summary>
            /// Nullable short column; this row also reaches the matching line-profile row through
            /// the "ServerLineProfiles_Servers" relation below.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short ServerLineProfileID {
                get {
                    try {
                        return ((short)(this[this.tableServers.ServerLineProfileIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ServerLineProfileID\' in table \'Servers\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServers.ServerLineProfileIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool LogDisarmedAlarms {
                get {
                    return ((bool)(this[this.tableServers.LogDisarmedAlarmsColumn]));
                }
                set {
                    this[this.tableServers.LogDisarmedAlarmsColumn] = value;
                }
            }
            
            /// <summary>
            /// Looks up the "FK_Servers_ServerType" relation by name on every call. GetParentRow
            /// returns the ServerType row whose key matches this row's relation columns, or null
            /// when none matches. The setter copies the given parent's key values into this row's
            /// columns of that relation, so assigning a parent changes the stored key.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ServerTypeRow ServerTypeRow {
                get {
                    return ((ServerTypeRow)(this.GetParentRow(this.Table.ParentRelations["FK_Servers_ServerType"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_Servers_ServerType"]);
                }
            }
            
            /// <summary>
            /// Same pattern over "ServerConnectionType_Servers"; the result is null when no
            /// connection-type row matches, for example while ServerConnectionTypeId is DBNull.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ServerConnectionTypeRow ServerConnectionTypeRow {
                get {
                    return ((ServerConnectionTypeRow)(this.GetParentRow(this.Table.ParentRelations["ServerConnectionType_Servers"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["ServerConnectionType_Servers"]);
                }
            }
            
            /// <summary>
            /// Same pattern over "ServerLineProfiles_Servers"; null when no line-profile row has
            /// the matching key.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ServerLineProfilesRow ServerLineProfilesRow {
                get {
                    return ((ServerLineProfilesRow)(this.GetParentRow(this.Table.ParentRelations["ServerLineProfiles_Servers"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["ServerLineProfiles_Servers"]);
                }
            }
            
            /// <summary>
            /// True when the column holds DBNull. This is the check that lets callers read GroupID
            /// without risking a StrongTypingException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGroupIDNull() {
                return this.IsNull(this.tableServers.GroupIDColumn);
            }
            
            /// <summary>
            /// Convert.DBNull is the DBNull.Value singleton; storing it is how a nullable
            /// value-type column is cleared.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGroupIDNull() {
                this[this.tableServers.GroupIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsHostNull() {
                return this.IsNull(this.tableServers.HostColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetHostNull() {
                this[this.tableServers.HostColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Callers need this to tell a null ExtraValue from an empty one, because the getter
            /// hides the difference.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsExtraValueNull() {
                return this.IsNull(this.tableServers.ExtraValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetExtraValueNull() {
                this[this.tableServers.ExtraValueColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// The Is/Set pairs from here on follow the same rule: Is...Null guards the throwing
            /// getter, and Set...Null stores DBNull.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsHeartbeatEnabledNull() {
                return this.IsNull(this.tableServers.HeartbeatEnabledColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetHeartbeatEnabledNull() {
                this[this.tableServers.HeartbeatEnabledColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsHeartbeatCheckedAtNull() {
                return this.IsNull(this.tableServers.HeartbeatCheckedAtColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetHeartbeatCheckedAtNull() {
                this[this.tableServers.HeartbeatCheckedAtColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLineNumberNull() {
                return this.IsNull(this.tableServers.LineNumberColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLineNumberNull() {
                this[this.tableServers.LineNumberColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsServerConnectionTypeIdNull() {
                return this.IsNull(this.tableServers.ServerConnectionTypeIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetServerConnectionTypeIdNull() {
                this[this.tableServers.ServerConnectionTypeIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsServerLineProfileIDNull() {
                return this.IsNull(this.tableServers.ServerLineProfileIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetServerLineProfileIDNull() {
                this[this.tableServers.ServerLineProfileIDColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Returns an empty array instead of passing a null relation to GetChildRows when this
            /// table has no "FK_Devices_Servers" child relation. Otherwise it returns the Devices
            /// rows whose key matches this server, so a server with devices 10 and 11 yields both
            /// rows and a server with none yields an empty array. DevicesRow.ServersRow walks the
            /// same relation in the other direction.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DevicesRow[] GetDevicesRows() {
                if ((this.Table.ChildRelations["FK_Devices_Servers"] == null)) {
                    return new DevicesRow[0];
                }
                else {
                    return ((DevicesRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Devices_Servers"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class DevicesRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Typed owner table, cached by the constructor so column accessors avoid name lookups.
            /// </summary>
            private DevicesDataTable tableDevices;
            
            /// <summary>
            /// Produces text such as {ID=42, TypeID=2, ServerID=3, Input1=1, Input2=0, GroupID=5}.
            /// Unlike ServersRow, the GroupID label is always written, so a null group ends the
            /// text as ", GroupID=}". DeviceID, DeviceTypeID, ServerID, Input1 and Input2 are cast
            /// unguarded, so a DBNull in any of them throws.
            /// </summary>
            [global::System.Diagnostics.DebuggerStepThroughAttribute()]
            public override string ToString() {
                string groupText = "";
                if (!this.IsGroupIDNull()) groupText = this.GroupID.ToString();

                return "{ID=" + this.DeviceID.ToString()
                    + ", TypeID=" + this.DeviceTypeID.ToString()
                    + ", ServerID=" + this.ServerID.ToString()
                    + ", Input1=" + this.Input1.ToString()
                    + ", Input2=" + this.Input2.ToString()
                    + ", GroupID=" + groupText + "}";
            }

            /// <summary>
            /// The cast to DevicesDataTable throws if the row's table is of another type; once it
            /// succeeds, every accessor relies on tableDevices.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal DevicesRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableDevices = ((DevicesDataTable)(this.Table));
            }
            
            /// <summary>
            /// Plain long column with no null guard; ConnectedDeviceID uses the same long type.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long DeviceID {
                get {
                    return ((long)(this[this.tableDevices.DeviceIDColumn]));
                }
                set {
                    this[this.tableDevices.DeviceIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ServerID {
                get {
                    return ((int)(this[this.tableDevices.ServerIDColumn]));
                }
                set {
                    this[this.tableDevices.ServerIDColumn] = value;
                }
            }
            
            /// <summary>
            /// Byte, the same type that DeviceTypeDataTable.FindByDeviceTypeID takes, so this value
            /// can be passed straight to that lookup.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte DeviceTypeID {
                get {
                    return ((byte)(this[this.tableDevices.DeviceTypeIDColumn]));
                }
                set {
                    this[this.tableDevices.DeviceTypeIDColumn] = value;
                }
            }
            
            /// <summary>
            /// Input1 and Input2 are plain ints with no null helpers; both are read unguarded by
            /// ToString.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Input1 {
                get {
                    return ((int)(this[this.tableDevices.Input1Column]));
                }
                set {
                    this[this.tableDevices.Input1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Input2 {
                get {
                    return ((int)(this[this.tableDevices.Input2Column]));
                }
                set {
                    this[this.tableDevices.Input2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Title {
                get {
                    return ((string)(this[this.tableDevices.TitleColumn]));
                }
                set {
                    this[this.tableDevices.TitleColumn] = value;
                }
            }
            
            /// <summary>
            /// Nullable column: a DBNull throws StrongTypingException, so test IsGroupIDNull first;
            /// ToString does this to print an empty value.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int GroupID {
                get {
                    try {
                        return ((int)(this[this.tableDevices.GroupIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GroupID\' in table \'Devices\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDevices.GroupIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SettingsMeta {
                get {
                    return ((string)(this[this.tableDevices.SettingsMetaColumn]));
                }
                set {
                    this[this.tableDevices.SettingsMetaColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Comment {
                get {
                    return ((string)(this[this.tableDevices.CommentColumn]));
                }
                set {
                    this[this.tableDevices.CommentColumn] = value;
                }
            }
            
            /// <summary>
            /// Nullable byte; a DBNull throws StrongTypingException, so test IsAnalyticsTypeIDNull
            /// first.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte AnalyticsTypeID {
                get {
                    try {
                        return ((byte)(this[this.tableDevices.AnalyticsTypeIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AnalyticsTypeID\' in table \'Devices\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDevices.AnalyticsTypeIDColumn] = value;
                }
            }
            
            /// <summary>
            /// WebStartedAt and WebRefreshedAt are nullable DateTime columns. A DBNull throws
            /// StrongTypingException, so each must be checked with its Is...Null method before
            /// reading.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime WebStartedAt {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableDevices.WebStartedAtColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'WebStartedAt\' in table \'Devices\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDevices.WebStartedAtColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime WebRefreshedAt {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableDevices.WebRefreshedAtColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'WebRefreshedAt\' in table \'Devices\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDevices.WebRefreshedAtColumn] = value;
                }
            }
            
            /// <summary>
            /// WebRecording, WebHidden and WorkstationHidden are plain bool casts without null
            /// helpers.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool WebRecording {
                get {
                    return ((bool)(this[this.tableDevices.WebRecordingColumn]));
                }
                set {
                    this[this.tableDevices.WebRecordingColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool WebHidden {
                get {
                    return ((bool)(this[this.tableDevices.WebHiddenColumn]));
                }
                set {
                    this[this.tableDevices.WebHiddenColumn] = value;
                }
            }
            
            /// <summary>
            /// Nullable short; unboxing needs an exact boxed short, and any failed cast is reported
            /// as StrongTypingException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short OrderNum {
                get {
                    try {
                        return ((short)(this[this.tableDevices.OrderNumColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'OrderNum\' in table \'Devices\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDevices.OrderNumColumn] = value;
                }
            }
            
            /// <summary>
            /// Nullable long column; the same type as DeviceID. A DBNull throws
            /// StrongTypingException, so test IsConnectedDeviceIDNull first.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long ConnectedDeviceID {
                get {
                    try {
                        return ((long)(this[this.tableDevices.ConnectedDeviceIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ConnectedDeviceID\' in table \'Devices\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDevices.ConnectedDeviceIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool WorkstationHidden {
                get {
                    return ((bool)(this[this.tableDevices.WorkstationHiddenColumn]));
                }
                set {
                    this[this.tableDevices.WorkstationHiddenColumn] = value;
                }
            }
            
            /// <summary>
            /// Follows "FK_Devices_Servers" to the owning server, or returns null when no server
            /// row matches. Assigning a different server copies its key into this row, which also
            /// changes which server's GetDevicesRows lists this device.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ServersRow ServersRow {
                get {
                    return ((ServersRow)(this.GetParentRow(this.Table.ParentRelations["FK_Devices_Servers"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_Devices_Servers"]);
                }
            }
            
            /// <summary>
            /// Follows "DeviceType_Devices" to the matching DeviceType row, or returns null when
            /// none has this row's key.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DeviceTypeRow DeviceTypeRow {
                get {
                    return ((DeviceTypeRow)(this.GetParentRow(this.Table.ParentRelations["DeviceType_Devices"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["DeviceType_Devices"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGroupIDNull() {
                return this.IsNull(this.tableDevices.GroupIDColumn);
            }
            
            /// <summary>
            /// Clearing the group makes ToString print an empty GroupID value instead of a number.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGroupIDNull() {
                this[this.tableDevices.GroupIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAnalyticsTypeIDNull() {
                return this.IsNull(this.tableDevices.AnalyticsTypeIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAnalyticsTypeIDNull() {
                this[this.tableDevices.AnalyticsTypeIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsWebStartedAtNull() {
                return this.IsNull(this.tableDevices.WebStartedAtColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetWebStartedAtNull() {
                this[this.tableDevices.WebStartedAtColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsWebRefreshedAtNull() {
                return this.IsNull(this.tableDevices.WebRefreshedAtColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetWebRefreshedAtNull() {
                this[this.tableDevices.WebRefreshedAtColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOrderNumNull() {
                return this.IsNull(this.tableDevices.OrderNumColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOrderNumNull() {
                this[this.tableDevices.OrderNumColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsConnectedDeviceIDNull() {
                return this.IsNull(this.tableDevices.ConnectedDeviceIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetConnectedDeviceIDNull() {
                this[this.tableDevices.ConnectedDeviceIDColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Returns an empty array when the "Devices_DeviceSettings" relation is absent from
            /// this table. Otherwise it returns the settings rows whose key matches this device,
            /// which may be none.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DeviceSettingsRow[] GetDeviceSettingsRows() {
                if ((this.Table.ChildRelations["Devices_DeviceSettings"] == null)) {
                    return new DeviceSettingsRow[0];
                }
                else {
                    return ((DeviceSettingsRow[])(base.GetChildRows(this.Table.ChildRelations["Devices_DeviceSettings"])));
                }
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class DeviceTypeDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// Column fields are set by InitClass in a new table, or by InitVars after
            /// deserialization or cloning; until then the column properties return null.
            /// </summary>
            private global::System.Data.DataColumn columnDeviceTypeID;
            
            private global::System.Data.DataColumn columnTitle;
            
            /// <summary>
            /// Backing delegates for the four typed events. Each stays null while nobody is
            /// subscribed, which is why raising one must be guarded.
            /// </summary>
            private DeviceTypeRowChangeEventHandler deviceTypeRowChanging;
            
            private DeviceTypeRowChangeEventHandler deviceTypeRowChanged;

            private DeviceTypeRowChangeEventHandler deviceTypeRowDeleting;

            private DeviceTypeRowChangeEventHandler deviceTypeRowDeleted;
            
            /// <summary>
            /// The name is set before the schema is built. BeginInit and EndInit bracket InitClass,
            /// so the columns and the key constraint are applied as one initialisation.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DeviceTypeDataTable() {
                this.TableName = "DeviceType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            /// <summary>
            /// Copies table-level settings from an untyped table. CaseSensitive, Locale and
            /// Namespace are taken only where they differ from the table's DataSet, so otherwise
            /// this table keeps following its own DataSet. Locales are compared by name, for
            /// example "en-US" against "en-US". Because table.DataSet is read, the source table
            /// must belong to a DataSet or a NullReferenceException follows. Columns and rows are
            /// not copied here.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal DeviceTypeDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            /// <summary>
            /// The base constructor restores columns and rows from the serialized form. InitVars
            /// then rebinds the column fields by name; without it, DeviceTypeIDColumn and
            /// TitleColumn would return null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected DeviceTypeDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DeviceTypeIDColumn {
                get {
                    return this.columnDeviceTypeID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TitleColumn {
                get {
                    return this.columnTitle;
                }
            }
            
            /// <summary>
            /// Forwards to Rows.Count; Browsable(false) hides it from property grids.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            /// <summary>
            /// Zero-based; an index outside 0..Count-1 makes Rows throw. The cast holds because
            /// NewRowFromBuilder makes every row of this table a DeviceTypeRow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DeviceTypeRow this[int index] {
                get {
                    return ((DeviceTypeRow)(this.Rows[index]));
                }
            }
            
            /// <summary>
            /// The add and remove accessors are marked Synchronized, so they lock the table
            /// instance. Two threads subscribing at once cannot overwrite each other's
            /// Delegate.Combine result. Removing a handler that was never added leaves the list
            /// unchanged. The same holds for the other three events.
            /// </summary>
            public event DeviceTypeRowChangeEventHandler DeviceTypeRowChanging {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.deviceTypeRowChanging = ((DeviceTypeRowChangeEventHandler)(global::System.Delegate.Combine(this.deviceTypeRowChanging, value)));
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.deviceTypeRowChanging = ((DeviceTypeRowChangeEventHandler)(global::System.Delegate.Remove(this.deviceTypeRowChanging, value)));
                }
            }
            
            public event DeviceTypeRowChangeEventHandler DeviceTypeRowChanged {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.deviceTypeRowChanged = ((DeviceTypeRowChangeEventHandler)(global::System.Delegate.Combine(this.deviceTypeRowChanged, value)));
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.deviceTypeRowChanged = ((DeviceTypeRowChangeEventHandler)(global::System.Delegate.Remove(this.deviceTypeRowChanged, value)));
                }
            }
            
            public event DeviceTypeRowChangeEventHandler DeviceTypeRowDeleting {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.deviceTypeRowDeleting = ((DeviceTypeRowChangeEventHandler)(global::System.Delegate.Combine(this.deviceTypeRowDeleting, value)));
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.deviceTypeRowDeleting = ((DeviceTypeRowChangeEventHandler)(global::System.Delegate.Remove(this.deviceTypeRowDeleting, value)));
                }
            }
            
            public event DeviceTypeRowChangeEventHandler DeviceTypeRowDeleted {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.deviceTypeRowDeleted = ((DeviceTypeRowChangeEventHandler)(global::System.Delegate.Combine(this.deviceTypeRowDeleted, value)));
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.deviceTypeRowDeleted = ((DeviceTypeRowChangeEventHandler)(global::System.Delegate.Remove(this.deviceTypeRowDeleted, value)));
                }
            }
            
            /// <summary>
            /// The row should come from NewDeviceTypeRow. Rows.Add rejects a row that already
            /// belongs to a table or that repeats an existing DeviceTypeID.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddDeviceTypeRow(DeviceTypeRow row) {
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// Values in ItemArray are matched to columns by position, so the array order must stay
            /// DeviceTypeID then Title, as InitClass adds them. A duplicate ID breaks the
            /// primary-key constraint, and a Title over 50 characters breaks MaxLength; either way
            /// the row is not added. On success the same row object is returned, already attached
            /// to the table.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DeviceTypeRow AddDeviceTypeRow(byte DeviceTypeID, string Title) {
                DeviceTypeRow rowDeviceTypeRow = ((DeviceTypeRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        DeviceTypeID,
                        Title};
                rowDeviceTypeRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowDeviceTypeRow);
                return rowDeviceTypeRow;
            }
            
            /// <summary>
            /// Rows.Find works only because InitClass marks DeviceTypeID as the primary key. For
            /// example, FindByDeviceTypeID(2) returns the row whose ID is 2, or null when no row
            /// has it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DeviceTypeRow FindByDeviceTypeID(byte DeviceTypeID) {
                return ((DeviceTypeRow)(this.Rows.Find(new object[] {
                            DeviceTypeID})));
            }
            
            /// <summary>
            /// Enumerates the underlying rows as plain objects, so foreach loops over the table
            /// must cast each item to DeviceTypeRow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            /// <summary>
            /// base.Clone copies the structure but not the rows, creating the new table through
            /// CreateInstance. InitVars then points the clone's column fields at the clone's own
            /// columns, found by name.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                DeviceTypeDataTable cln = ((DeviceTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            /// <summary>
            /// Lets the base Clone and Copy create a DeviceTypeDataTable instead of a plain
            /// DataTable, which the cast in Clone depends on.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new DeviceTypeDataTable();
            }
            
            /// <summary>
            /// Looks up the columns by their names "DeviceTypeID" and "Title". If a column of that
            /// name is absent, the indexer yields null and so does the matching field.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnDeviceTypeID = base.Columns["DeviceTypeID"];
                this.columnTitle = base.Columns["Title"];
            }
            
            /// <summary>
            /// The order of the Columns.Add calls fixes the positions that AddDeviceTypeRow's
            /// ItemArray relies on. The UniqueConstraint's true argument makes DeviceTypeID the
            /// primary key needed by Rows.Find, so two rows with ID 5 cannot coexist. Both columns
            /// are required, and Title is limited to 50 characters.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnDeviceTypeID = new global::System.Data.DataColumn("DeviceTypeID", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeviceTypeID);
                this.columnTitle = new global::System.Data.DataColumn("Title", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnDeviceTypeID}, true));
                this.columnDeviceTypeID.AllowDBNull = false;
                this.columnDeviceTypeID.Unique = true;
                this.columnTitle.AllowDBNull = false;
                this.columnTitle.MaxLength = 50;
            }
            
            /// <summary>
            /// The new row is detached and holds column defaults; it joins the table only through
            /// AddDeviceTypeRow or Rows.Add.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DeviceTypeRow NewDeviceTypeRow() {
                return ((DeviceTypeRow)(this.NewRow()));
            }
            
            /// <summary>
            /// The base NewRow calls this hook, so returning DeviceTypeRow here makes every row of
            /// this table typed. The casts in NewDeviceTypeRow, the indexer and FindByDeviceTypeID
            /// rely on this.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new DeviceTypeRow(builder);
            }
            
            /// <summary>
            /// Reports DeviceTypeRow as the row type to the base class, matching what
            /// NewRowFromBuilder creates.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(DeviceTypeRow);
            }
            
            /// <summary>
            /// The base call runs first, so untyped RowChanged handlers are notified before the
            /// typed event fires with the same row and action (for example Add or Change). The null
            /// check skips raising when there are no typed subscribers. Only the Changed event is
            /// raised in this method.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.deviceTypeRowChanged != null)) {
                    this.deviceTypeRowChanged(this, new DeviceTypeRowChangeEvent(((DeviceTypeRow)(e.Row)), e.Action));
                }
            }
        }
    }
}
#pragma warning restore 1591
