#pragma warning disable 1591

namespace MidaDex.Types {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class GroupData : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class GroupsDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnGroupID = new global::System.Data.DataColumn("GroupID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGroupID);
                this.columnParentGroupID = new global::System.Data.DataColumn("ParentGroupID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnParentGroupID);
                this.columnGroupTypeID = new global::System.Data.DataColumn("GroupTypeID", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGroupTypeID);
                this.columnTitle = new global::System.Data.DataColumn("Title", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnDetailsMeta = new global::System.Data.DataColumn("DetailsMeta", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDetailsMeta);
                this.columnArmed = new global::System.Data.DataColumn("Armed", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnArmed);
                this.columnToggleArmAt = new global::System.Data.DataColumn("ToggleArmAt", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnToggleArmAt);
                this.columnDisarmReasonID = new global::System.Data.DataColumn("DisarmReasonID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDisarmReasonID);
                this.columnFileStoreID = new global::System.Data.DataColumn("FileStoreID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFileStoreID);
                this.columnDisabledAt = new global::System.Data.DataColumn("DisabledAt", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDisabledAt);
                this.columnTimeZoneOffset = new global::System.Data.DataColumn("TimeZoneOffset", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTimeZoneOffset);
                this.columnDaylightSavings = new global::System.Data.DataColumn("DaylightSavings", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDaylightSavings);
                this.columnULType = new global::System.Data.DataColumn("ULType", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnULType);
                this.columnIsActive = new global::System.Data.DataColumn("IsActive", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsActive);
                this.columnIsSecureLine = new global::System.Data.DataColumn("IsSecureLine", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsSecureLine);
                this.columnIsEncrypted = new global::System.Data.DataColumn("IsEncrypted", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsEncrypted);
                this.columnOnTest = new global::System.Data.DataColumn("OnTest", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOnTest);
                this.columnMaintainerID = new global::System.Data.DataColumn("MaintainerID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMaintainerID);
                this.columnResponseTime = new global::System.Data.DataColumn("ResponseTime", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnResponseTime);
                this.columnBackupFileStoreID = new global::System.Data.DataColumn("BackupFileStoreID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBackupFileStoreID);
                this.columnPrimaryFileStoreID = new global::System.Data.DataColumn("PrimaryFileStoreID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPrimaryFileStoreID);
                this.columnGroupRemoteTypeID = new global::System.Data.DataColumn("GroupRemoteTypeID", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGroupRemoteTypeID);
                this.columnRemoteAccount = new global::System.Data.DataColumn("RemoteAccount", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRemoteAccount);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnGroupID}, true));
                this.columnGroupID.AutoIncrement = true;
                this.columnGroupID.AutoIncrementSeed = 1;
                this.columnGroupID.AllowDBNull = false;
                this.columnGroupID.Unique = true;
                this.columnGroupTypeID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                this.columnTitle.MaxLength = 50;
                this.columnDetailsMeta.AllowDBNull = false;
                this.columnDetailsMeta.DefaultValue = "";
                this.columnDetailsMeta.MaxLength = 2300;
                this.columnArmed.AllowDBNull = false;
                this.columnArmed.DefaultValue = true;
                this.columnDaylightSavings.AllowDBNull = false;
                this.columnDaylightSavings.DefaultValue = false;
                this.columnULType.AllowDBNull = false;
                this.columnULType.DefaultValue = ((byte)(0));
                this.columnIsActive.AllowDBNull = false;
                this.columnIsActive.DefaultValue = false;
                this.columnIsSecureLine.AllowDBNull = false;
                this.columnIsSecureLine.DefaultValue = false;
                this.columnIsEncrypted.AllowDBNull = false;
                this.columnIsEncrypted.DefaultValue = false;
                this.columnOnTest.AllowDBNull = false;
                this.columnOnTest.DefaultValue = false;
                this.columnResponseTime.AllowDBNull = false;
                this.columnResponseTime.DefaultValue = ((short)(0));
                this.columnRemoteAccount.MaxLength = 50;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GroupsRow NewGroupsRow() {
                return ((GroupsRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new GroupsRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(GroupsRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.groupsRowChanged != null)) {
                    this.groupsRowChanged(this, new GroupsRowChangeEvent(((GroupsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.groupsRowChanging != null)) {
                    this.groupsRowChanging(this, new GroupsRowChangeEvent(((GroupsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.groupsRowDeleted != null)) {
                    this.groupsRowDeleted(this, new GroupsRowChangeEvent(((GroupsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.groupsRowDeleting != null)) {
                    this.groupsRowDeleting(this, new GroupsRowChangeEvent(((GroupsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveGroupsRow(GroupsRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                GroupData ds = new GroupData();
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
                attribute2.FixedValue = "GroupsDataTable";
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
        [global::System.Diagnostics.DebuggerStepThrough()]
        public class GroupsRow : global::System.Data.DataRow {
            private object _tag =null;
            
            public object Tag {
                [global::System.Diagnostics.DebuggerStepThrough()]
                get {
                    return _tag;
                }
                [global::System.Diagnostics.DebuggerStepThrough()]
                set {
                    _tag=value;
                }
            }

            private GroupsDataTable tableGroups;
            
            [global::System.Diagnostics.DebuggerStepThrough()]
            public override string ToString() {
                string parentGroupId="";
                if (!IsParentGroupIDNull())
                        parentGroupId=ParentGroupID.ToString();
                return "{ID="+GroupID.ToString()+", Title="+Title+", ParentGroupID="+parentGroupId+"}";

            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GroupsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableGroups = ((GroupsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int GroupID {
                get {
                    return ((int)(this[this.tableGroups.GroupIDColumn]));
                }
                set {
                    this[this.tableGroups.GroupIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ParentGroupID {
                get {
                    try {
                        return ((int)(this[this.tableGroups.ParentGroupIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ParentGroupID\' in table \'Groups\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGroups.ParentGroupIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte GroupTypeID {
                get {
                    return ((byte)(this[this.tableGroups.GroupTypeIDColumn]));
                }
                set {
                    this[this.tableGroups.GroupTypeIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Title {
                get {
                    return ((string)(this[this.tableGroups.TitleColumn]));
                }
                set {
                    this[this.tableGroups.TitleColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DetailsMeta {
                get {
                    return ((string)(this[this.tableGroups.DetailsMetaColumn]));
                }
                set {
                    this[this.tableGroups.DetailsMetaColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Armed {
                get {
                    return ((bool)(this[this.tableGroups.ArmedColumn]));
                }
                set {
                    this[this.tableGroups.ArmedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime ToggleArmAt {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableGroups.ToggleArmAtColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ToggleArmAt\' in table \'Groups\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGroups.ToggleArmAtColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int DisarmReasonID {
                get {
                    try {
                        return ((int)(this[this.tableGroups.DisarmReasonIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DisarmReasonID\' in table \'Groups\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGroups.DisarmReasonIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int FileStoreID {
                get {
                    try {
                        return ((int)(this[this.tableGroups.FileStoreIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'FileStoreID\' in table \'Groups\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGroups.FileStoreIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime DisabledAt {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableGroups.DisabledAtColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DisabledAt\' in table \'Groups\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGroups.DisabledAtColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short TimeZoneOffset {
                get {
                    try {
                        return ((short)(this[this.tableGroups.TimeZoneOffsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TimeZoneOffset\' in table \'Groups\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGroups.TimeZoneOffsetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool DaylightSavings {
                get {
                    return ((bool)(this[this.tableGroups.DaylightSavingsColumn]));
                }
                set {
                    this[this.tableGroups.DaylightSavingsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte ULType {
                get {
                    return ((byte)(this[this.tableGroups.ULTypeColumn]));
                }
                set {
                    this[this.tableGroups.ULTypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsActive {
                get {
                    return ((bool)(this[this.tableGroups.IsActiveColumn]));
                }
                set {
                    this[this.tableGroups.IsActiveColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSecureLine {
                get {
                    return ((bool)(this[this.tableGroups.IsSecureLineColumn]));
                }
                set {
                    this[this.tableGroups.IsSecureLineColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEncrypted {
                get {
                    return ((bool)(this[this.tableGroups.IsEncryptedColumn]));
                }
                set {
                    this[this.tableGroups.IsEncryptedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool OnTest {
                get {
                    return ((bool)(this[this.tableGroups.OnTestColumn]));
                }
                set {
                    this[this.tableGroups.OnTestColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int MaintainerID {
                get {
                    try {
                        return ((int)(this[this.tableGroups.MaintainerIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MaintainerID\' in table \'Groups\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGroups.MaintainerIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short ResponseTime {
                get {
                    return ((short)(this[this.tableGroups.ResponseTimeColumn]));
                }
                set {
                    this[this.tableGroups.ResponseTimeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int BackupFileStoreID {
                get {
                    try {
                        return ((int)(this[this.tableGroups.BackupFileStoreIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BackupFileStoreID\' in table \'Groups\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGroups.BackupFileStoreIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int PrimaryFileStoreID {
                get {
                    try {
                        return ((int)(this[this.tableGroups.PrimaryFileStoreIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'PrimaryFileStoreID\' in table \'Groups\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGroups.PrimaryFileStoreIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short GroupRemoteTypeID {
                get {
                    try {
                        return ((short)(this[this.tableGroups.GroupRemoteTypeIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GroupRemoteTypeID\' in table \'Groups\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGroups.GroupRemoteTypeIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string RemoteAccount {
                get {
                    try {
                        return ((string)(this[this.tableGroups.RemoteAccountColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RemoteAccount\' in table \'Groups\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGroups.RemoteAccountColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GroupsRow GroupsRowParent {
                get {
                    return ((GroupsRow)(this.GetParentRow(this.Table.ParentRelations["FK_Groups_Groups"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_Groups_Groups"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FileStoresRow FileStoresRow {
                get {
                    return ((FileStoresRow)(this.GetParentRow(this.Table.ParentRelations["FileStores_Groups"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FileStores_Groups"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GroupTypeRow GroupTypeRow {
                get {
                    return ((GroupTypeRow)(this.GetParentRow(this.Table.ParentRelations["GroupType_Groups"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["GroupType_Groups"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GroupRemoteTypeRow GroupRemoteTypeRow {
                get {
                    return ((GroupRemoteTypeRow)(this.GetParentRow(this.Table.ParentRelations["GroupRemoteType_Groups"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["GroupRemoteType_Groups"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsParentGroupIDNull() {
                return this.IsNull(this.tableGroups.ParentGroupIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetParentGroupIDNull() {
                this[this.tableGroups.ParentGroupIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsToggleArmAtNull() {
                return this.IsNull(this.tableGroups.ToggleArmAtColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetToggleArmAtNull() {
                this[this.tableGroups.ToggleArmAtColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDisarmReasonIDNull() {
                return this.IsNull(this.tableGroups.DisarmReasonIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDisarmReasonIDNull() {
                this[this.tableGroups.DisarmReasonIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFileStoreIDNull() {
                return this.IsNull(this.tableGroups.FileStoreIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFileStoreIDNull() {
                this[this.tableGroups.FileStoreIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDisabledAtNull() {
                return this.IsNull(this.tableGroups.DisabledAtColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDisabledAtNull() {
                this[this.tableGroups.DisabledAtColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTimeZoneOffsetNull() {
                return this.IsNull(this.tableGroups.TimeZoneOffsetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTimeZoneOffsetNull() {
                this[this.tableGroups.TimeZoneOffsetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaintainerIDNull() {
                return this.IsNull(this.tableGroups.MaintainerIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaintainerIDNull() {
                this[this.tableGroups.MaintainerIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBackupFileStoreIDNull() {
                return this.IsNull(this.tableGroups.BackupFileStoreIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBackupFileStoreIDNull() {
                this[this.tableGroups.BackupFileStoreIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPrimaryFileStoreIDNull() {
                return this.IsNull(this.tableGroups.PrimaryFileStoreIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPrimaryFileStoreIDNull() {
                this[this.tableGroups.PrimaryFileStoreIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGroupRemoteTypeIDNull() {
                return this.IsNull(this.tableGroups.GroupRemoteTypeIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGroupRemoteTypeIDNull() {
                this[this.tableGroups.GroupRemoteTypeIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRemoteAccountNull() {
                return this.IsNull(this.tableGroups.RemoteAccountColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRemoteAccountNull() {
                this[this.tableGroups.RemoteAccountColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NotesRow[] GetNotesRows() {
                if ((this.Table.ChildRelations["FK_Notes_Groups"] == null)) {
                    return new NotesRow[0];
                }
                else {
                    return ((NotesRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Notes_Groups"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GroupsRow[] GetGroupsRows() {
                if ((this.Table.ChildRelations["FK_Groups_Groups"] == null)) {
                    return new GroupsRow[0];
                }
                else {
                    return ((GroupsRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Groups_Groups"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MapsRow[] GetMapsRows() {
                if ((this.Table.ChildRelations["FK_Maps_Groups"] == null)) {
                    return new MapsRow[0];
                }
                else {
                    return ((MapsRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Maps_Groups"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UsersRow[] GetUsersRows() {
                if ((this.Table.ChildRelations["FK_Users_Groups"] == null)) {
                    return new UsersRow[0];
                }
                else {
                    return ((UsersRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Users_Groups"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ToursRow[] GetToursRows() {
                if ((this.Table.ChildRelations["Groups_Tours"] == null)) {
                    return new ToursRow[0];
                }
                else {
                    return ((ToursRow[])(base.GetChildRows(this.Table.ChildRelations["Groups_Tours"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ScheduledPatrolsRow[] GetScheduledPatrolsRows() {
                if ((this.Table.ChildRelations["Groups_ScheduledPatrols"] == null)) {
                    return new ScheduledPatrolsRow[0];
                }
                else {
                    return ((ScheduledPatrolsRow[])(base.GetChildRows(this.Table.ChildRelations["Groups_ScheduledPatrols"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ReportsRow[] GetReportsRows() {
                if ((this.Table.ChildRelations["Groups_Reports"] == null)) {
                    return new ReportsRow[0];
                }
                else {
                    return ((ReportsRow[])(base.GetChildRows(this.Table.ChildRelations["Groups_Reports"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ProblemsRow[] GetProblemsRows() {
                if ((this.Table.ChildRelations["Groups_Problems"] == null)) {
                    return new ProblemsRow[0];
                }
                else {
                    return ((ProblemsRow[])(base.GetChildRows(this.Table.ChildRelations["Groups_Problems"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GroupUserSettingsRow[] GetGroupUserSettingsRows() {
                if ((this.Table.ChildRelations["Groups_GroupUserSettings"] == null)) {
                    return new GroupUserSettingsRow[0];
                }
                else {
                    return ((GroupUserSettingsRow[])(base.GetChildRows(this.Table.ChildRelations["Groups_GroupUserSettings"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MultiviewPresetsRow[] GetMultiviewPresetsRows() {
                if ((this.Table.ChildRelations["Groups_MultiviewPresets"] == null)) {
                    return new MultiviewPresetsRow[0];
                }
                else {
                    return ((MultiviewPresetsRow[])(base.GetChildRows(this.Table.ChildRelations["Groups_MultiviewPresets"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Diagnostics.DebuggerStepThrough()]
        public partial class FileStoresRow : global::System.Data.DataRow {
            
            private FileStoresDataTable tableFileStores;

            [global::System.Diagnostics.DebuggerStepThrough()]
            public override string ToString() {
            return "{ID="+FileStoreID.ToString()+", Path="+Path+"}";

        }


        }
    }
}

#pragma warning restore 1591
