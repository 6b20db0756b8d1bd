namespace MidaDex.Types {
    public partial class ServerData : global::System.Data.DataSet {
        public partial class ServerLineProfileEntriesDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            public event ServerLineProfileEntriesRowChangeEventHandler ServerLineProfileEntriesRowChanged {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.serverLineProfileEntriesRowChanged += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.serverLineProfileEntriesRowChanged -= value;
                }
            }

            public event ServerLineProfileEntriesRowChangeEventHandler ServerLineProfileEntriesRowDeleting {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.serverLineProfileEntriesRowDeleting += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.serverLineProfileEntriesRowDeleting -= value;
                }
            }

            public event ServerLineProfileEntriesRowChangeEventHandler ServerLineProfileEntriesRowDeleted {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.serverLineProfileEntriesRowDeleted += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.serverLineProfileEntriesRowDeleted -= value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddServerLineProfileEntriesRow(ServerLineProfileEntriesRow row) {
                this.Rows.Add(row);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ServerLineProfileEntriesRow AddServerLineProfileEntriesRow(ServerLineProfilesRow parentServerLineProfilesRowByServerLineProfiles_ServerLineProfileEntries, int ServerID, int LineNumber) {
                ServerLineProfileEntriesRow rowServerLineProfileEntriesRow = ((ServerLineProfileEntriesRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        ServerID,
                        LineNumber};
                if ((parentServerLineProfilesRowByServerLineProfiles_ServerLineProfileEntries != null)) {
                    columnValuesArray[0] = parentServerLineProfilesRowByServerLineProfiles_ServerLineProfileEntries[0];
                }
                rowServerLineProfileEntriesRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowServerLineProfileEntriesRow);
                return rowServerLineProfileEntriesRow;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ServerLineProfileEntriesRow FindByLineNumberServerIDServerLineProfileID(int LineNumber, int ServerID, short ServerLineProfileID) {
                return ((ServerLineProfileEntriesRow)(this.Rows.Find(new object[] {
                            LineNumber,
                            ServerID,
                            ServerLineProfileID})));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                ServerLineProfileEntriesDataTable cln = ((ServerLineProfileEntriesDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new ServerLineProfileEntriesDataTable();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnServerLineProfileID = base.Columns["ServerLineProfileID"];
                this.columnServerID = base.Columns["ServerID"];
                this.columnLineNumber = base.Columns["LineNumber"];
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnServerLineProfileID = new global::System.Data.DataColumn("ServerLineProfileID", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnServerLineProfileID);
                this.columnServerID = new global::System.Data.DataColumn("ServerID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnServerID);
                this.columnLineNumber = new global::System.Data.DataColumn("LineNumber", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLineNumber);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnLineNumber,
                                this.columnServerID,
                                this.columnServerLineProfileID}, true));
                this.columnServerLineProfileID.AllowDBNull = false;
                this.columnServerID.AllowDBNull = false;
                this.columnLineNumber.AllowDBNull = false;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ServerLineProfileEntriesRow NewServerLineProfileEntriesRow() {
                return ((ServerLineProfileEntriesRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ServerLineProfileEntriesRow(builder);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(ServerLineProfileEntriesRow);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.serverLineProfileEntriesRowChanged != null)) {
                    this.serverLineProfileEntriesRowChanged(this, new ServerLineProfileEntriesRowChangeEvent(((ServerLineProfileEntriesRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.serverLineProfileEntriesRowChanging != null)) {
                    this.serverLineProfileEntriesRowChanging(this, new ServerLineProfileEntriesRowChangeEvent(((ServerLineProfileEntriesRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.serverLineProfileEntriesRowDeleted != null)) {
                    this.serverLineProfileEntriesRowDeleted(this, new ServerLineProfileEntriesRowChangeEvent(((ServerLineProfileEntriesRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.serverLineProfileEntriesRowDeleting != null)) {
                    this.serverLineProfileEntriesRowDeleting(this, new ServerLineProfileEntriesRowChangeEvent(((ServerLineProfileEntriesRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveServerLineProfileEntriesRow(ServerLineProfileEntriesRow row) {
                this.Rows.Remove(row);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                ServerData ds = new ServerData();
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "ServerLineProfileEntriesDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ServerTypeEventsRow : global::System.Data.DataRow {
            private ServerTypeEventsDataTable tableServerTypeEvents;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ServerTypeEventsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableServerTypeEvents = ((ServerTypeEventsDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ServerTypeID {
                get {
                    return ((int)(this[this.tableServerTypeEvents.ServerTypeIDColumn]));
                }
                set {
                    this[this.tableServerTypeEvents.ServerTypeIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EventNum {
                get {
                    return ((int)(this[this.tableServerTypeEvents.EventNumColumn]));
                }
                set {
                    this[this.tableServerTypeEvents.EventNumColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Title {
                get {
                    return ((string)(this[this.tableServerTypeEvents.TitleColumn]));
                }
                set {
                    this[this.tableServerTypeEvents.TitleColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefault {
                get {
                    return ((bool)(this[this.tableServerTypeEvents.IsDefaultColumn]));
                }
                set {
                    this[this.tableServerTypeEvents.IsDefaultColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Description {
                get {
                    return ((string)(this[this.tableServerTypeEvents.DescriptionColumn]));
                }
                set {
                    this[this.tableServerTypeEvents.DescriptionColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string EventCode {
                get {
                    return ((string)(this[this.tableServerTypeEvents.EventCodeColumn]));
                }
                set {
                    this[this.tableServerTypeEvents.EventCodeColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string RestoreCode {
                get {
                    return ((string)(this[this.tableServerTypeEvents.RestoreCodeColumn]));
                }
                set {
                    this[this.tableServerTypeEvents.RestoreCodeColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRestorable {
                get {
                    return ((bool)(this[this.tableServerTypeEvents.IsRestorableColumn]));
                }
                set {
                    this[this.tableServerTypeEvents.IsRestorableColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRestore {
                get {
                    return ((bool)(this[this.tableServerTypeEvents.IsRestoreColumn]));
                }
                set {
                    this[this.tableServerTypeEvents.IsRestoreColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIncident {
                get {
                    return ((bool)(this[this.tableServerTypeEvents.IsIncidentColumn]));
                }
                set {
                    this[this.tableServerTypeEvents.IsIncidentColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInput {
                get {
                    return ((bool)(this[this.tableServerTypeEvents.IsInputColumn]));
                }
                set {
                    this[this.tableServerTypeEvents.IsInputColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSystem {
                get {
                    return ((bool)(this[this.tableServerTypeEvents.IsSystemColumn]));
                }
                set {
                    this[this.tableServerTypeEvents.IsSystemColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool DefaultAutoHandle {
                get {
                    return ((bool)(this[this.tableServerTypeEvents.DefaultAutoHandleColumn]));
                }
                set {
                    this[this.tableServerTypeEvents.DefaultAutoHandleColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int DefaultPriority {
                get {
                    try {
                        return ((int)(this[this.tableServerTypeEvents.DefaultPriorityColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DefaultPriority\' in table \'ServerTypeEvents\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServerTypeEvents.DefaultPriorityColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte ServerTypeEventProtocolTypeID {
                get {
                    try {
                        return ((byte)(this[this.tableServerTypeEvents.ServerTypeEventProtocolTypeIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ServerTypeEventProtocolTypeID\' in table \'ServerTypeEvents\' i" +
                                "s DBNull.", e);
                    }
                }
                set {
                    this[this.tableServerTypeEvents.ServerTypeEventProtocolTypeIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Input1Label {
                get {
                    try {
                        return ((string)(this[this.tableServerTypeEvents.Input1LabelColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Input1Label\' in table \'ServerTypeEvents\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServerTypeEvents.Input1LabelColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Input2Label {
                get {
                    try {
                        return ((string)(this[this.tableServerTypeEvents.Input2LabelColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Input2Label\' in table \'ServerTypeEvents\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServerTypeEvents.Input2LabelColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ServerTypeRow ServerTypeRow {
                get {
                    return ((ServerTypeRow)(this.GetParentRow(this.Table.ParentRelations["FK_ServerTypeEvents_ServerType"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_ServerTypeEvents_ServerType"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ServerTypeEventProtocolTypeRow ServerTypeEventProtocolTypeRow {
                get {
                    return ((ServerTypeEventProtocolTypeRow)(this.GetParentRow(this.Table.ParentRelations["ServerTypeEventProtocolType_ServerTypeEvents"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["ServerTypeEventProtocolType_ServerTypeEvents"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultPriorityNull() {
                return this.IsNull(this.tableServerTypeEvents.DefaultPriorityColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultPriorityNull() {
                this[this.tableServerTypeEvents.DefaultPriorityColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsServerTypeEventProtocolTypeIDNull() {
                return this.IsNull(this.tableServerTypeEvents.ServerTypeEventProtocolTypeIDColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetServerTypeEventProtocolTypeIDNull() {
                this[this.tableServerTypeEvents.ServerTypeEventProtocolTypeIDColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInput1LabelNull() {
                return this.IsNull(this.tableServerTypeEvents.Input1LabelColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetInput1LabelNull() {
                this[this.tableServerTypeEvents.Input1LabelColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInput2LabelNull() {
                return this.IsNull(this.tableServerTypeEvents.Input2LabelColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetInput2LabelNull() {
                this[this.tableServerTypeEvents.Input2LabelColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ServerConnectionTypeRow : global::System.Data.DataRow {
            private ServerConnectionTypeDataTable tableServerConnectionType;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ServerConnectionTypeRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableServerConnectionType = ((ServerConnectionTypeDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte ServerConnectionTypeId {
                get {
                    return ((byte)(this[this.tableServerConnectionType.ServerConnectionTypeIdColumn]));
                }
                set {
                    this[this.tableServerConnectionType.ServerConnectionTypeIdColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Title {
                get {
                    return ((string)(this[this.tableServerConnectionType.TitleColumn]));
                }
                set {
                    this[this.tableServerConnectionType.TitleColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ServersRow[] GetServersRows() {
                if ((this.Table.ChildRelations["ServerConnectionType_Servers"] == null)) {
                    return new ServersRow[0];
                }
                else {
                    return ((ServersRow[])(base.GetChildRows(this.Table.ChildRelations["ServerConnectionType_Servers"])));
                }
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ServerTypeEventProtocolTypeRow : global::System.Data.DataRow {
            private ServerTypeEventProtocolTypeDataTable tableServerTypeEventProtocolType;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ServerTypeEventProtocolTypeRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableServerTypeEventProtocolType = ((ServerTypeEventProtocolTypeDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte ServerTypeEventProtocolTypeID {
                get {
                    return ((byte)(this[this.tableServerTypeEventProtocolType.ServerTypeEventProtocolTypeIDColumn]));
                }
                set {
                    this[this.tableServerTypeEventProtocolType.ServerTypeEventProtocolTypeIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Title {
                get {
                    return ((string)(this[this.tableServerTypeEventProtocolType.TitleColumn]));
                }
                set {
                    this[this.tableServerTypeEventProtocolType.TitleColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ServerTypeEventsRow[] GetServerTypeEventsRows() {
                if ((this.Table.ChildRelations["ServerTypeEventProtocolType_ServerTypeEvents"] == null)) {
                    return new ServerTypeEventsRow[0];
                }
                else {
                    return ((ServerTypeEventsRow[])(base.GetChildRows(this.Table.ChildRelations["ServerTypeEventProtocolType_ServerTypeEvents"])));
                }
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class DeviceSettingTypeRow : global::System.Data.DataRow {
            private DeviceSettingTypeDataTable tableDeviceSettingType;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal DeviceSettingTypeRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableDeviceSettingType = ((DeviceSettingTypeDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short DeviceSettingTypeID {
                get {
                    return ((short)(this[this.tableDeviceSettingType.DeviceSettingTypeIDColumn]));
                }
                set {
                    this[this.tableDeviceSettingType.DeviceSettingTypeIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Title {
                get {
                    return ((string)(this[this.tableDeviceSettingType.TitleColumn]));
                }
                set {
                    this[this.tableDeviceSettingType.TitleColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DeviceSettingsRow[] GetDeviceSettingsRows() {
                if ((this.Table.ChildRelations["DeviceSettingType_DeviceSettings"] == null)) {
                    return new DeviceSettingsRow[0];
                }
                else {
                    return ((DeviceSettingsRow[])(base.GetChildRows(this.Table.ChildRelations["DeviceSettingType_DeviceSettings"])));
                }
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class DeviceSettingsRow : global::System.Data.DataRow {
            private DeviceSettingsDataTable tableDeviceSettings;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal DeviceSettingsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableDeviceSettings = ((DeviceSettingsDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long DeviceID {
                get {
                    return ((long)(this[this.tableDeviceSettings.DeviceIDColumn]));
                }
                set {
                    this[this.tableDeviceSettings.DeviceIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short DeviceSettingTypeID {
                get {
                    return ((short)(this[this.tableDeviceSettings.DeviceSettingTypeIDColumn]));
                }
                set {
                    this[this.tableDeviceSettings.DeviceSettingTypeIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SettingNumber {
                get {
                    return ((int)(this[this.tableDeviceSettings.SettingNumberColumn]));
                }
                set {
                    this[this.tableDeviceSettings.SettingNumberColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Title {
                get {
                    return ((string)(this[this.tableDeviceSettings.TitleColumn]));
                }
                set {
                    this[this.tableDeviceSettings.TitleColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Setting {
                get {
                    return ((string)(this[this.tableDeviceSettings.SettingColumn]));
                }
                set {
                    this[this.tableDeviceSettings.SettingColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DeviceSettingTypeRow DeviceSettingTypeRow {
                get {
                    return ((DeviceSettingTypeRow)(this.GetParentRow(this.Table.ParentRelations["DeviceSettingType_DeviceSettings"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["DeviceSettingType_DeviceSettings"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DevicesRow DevicesRow {
                get {
                    return ((DevicesRow)(this.GetParentRow(this.Table.ParentRelations["Devices_DeviceSettings"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Devices_DeviceSettings"]);
                }
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ServerLineProfilesRow : global::System.Data.DataRow {
            private ServerLineProfilesDataTable tableServerLineProfiles;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ServerLineProfilesRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableServerLineProfiles = ((ServerLineProfilesDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short ServerLineProfileID {
                get {
                    return ((short)(this[this.tableServerLineProfiles.ServerLineProfileIDColumn]));
                }
                set {
                    this[this.tableServerLineProfiles.ServerLineProfileIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Title {
                get {
                    try {
                        return ((string)(this[this.tableServerLineProfiles.TitleColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Title\' in table \'ServerLineProfiles\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServerLineProfiles.TitleColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTitleNull() {
                return this.IsNull(this.tableServerLineProfiles.TitleColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTitleNull() {
                this[this.tableServerLineProfiles.TitleColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ServerLineProfileEntriesRow[] GetServerLineProfileEntriesRows() {
                if ((this.Table.ChildRelations["ServerLineProfiles_ServerLineProfileEntries"] == null)) {
                    return new ServerLineProfileEntriesRow[0];
                }
                else {
                    return ((ServerLineProfileEntriesRow[])(base.GetChildRows(this.Table.ChildRelations["ServerLineProfiles_ServerLineProfileEntries"])));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ServersRow[] GetServersRows() {
                if ((this.Table.ChildRelations["ServerLineProfiles_Servers"] == null)) {
                    return new ServersRow[0];
                }
                else {
                    return ((ServersRow[])(base.GetChildRows(this.Table.ChildRelations["ServerLineProfiles_Servers"])));
                }
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ServerLineProfileEntriesRow : global::System.Data.DataRow {
            private ServerLineProfileEntriesDataTable tableServerLineProfileEntries;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ServerLineProfileEntriesRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableServerLineProfileEntries = ((ServerLineProfileEntriesDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short ServerLineProfileID {
                get {
                    return ((short)(this[this.tableServerLineProfileEntries.ServerLineProfileIDColumn]));
                }
                set {
                    this[this.tableServerLineProfileEntries.ServerLineProfileIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ServerID {
                get {
                    return ((int)(this[this.tableServerLineProfileEntries.ServerIDColumn]));
                }
                set {
                    this[this.tableServerLineProfileEntries.ServerIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int LineNumber {
                get {
                    return ((int)(this[this.tableServerLineProfileEntries.LineNumberColumn]));
                }
                set {
                    this[this.tableServerLineProfileEntries.LineNumberColumn] = value;
                }
            }
        }
    }
}

#pragma warning restore 1591
