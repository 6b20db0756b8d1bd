namespace MidaDex.Types {
    using System;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ResponseData : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class RunawayQueueDataTable : global::System.Data.DataTable, System.Collections.IEnumerable {

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(RunawayQueueRow);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.runawayQueueRowChanged != null)) {
                    this.runawayQueueRowChanged(this, new RunawayQueueRowChangeEvent(((RunawayQueueRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.runawayQueueRowChanging != null)) {
                    this.runawayQueueRowChanging(this, new RunawayQueueRowChangeEvent(((RunawayQueueRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.runawayQueueRowDeleted != null)) {
                    this.runawayQueueRowDeleted(this, new RunawayQueueRowChangeEvent(((RunawayQueueRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.runawayQueueRowDeleting != null)) {
                    this.runawayQueueRowDeleting(this, new RunawayQueueRowChangeEvent(((RunawayQueueRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveRunawayQueueRow(RunawayQueueRow row) {
                this.Rows.Remove(row);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                ResponseData ds = new ResponseData();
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
                attribute2.FixedValue = "RunawayQueueDataTable";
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
        public class DisarmReasonsRow : global::System.Data.DataRow {

            private DisarmReasonsDataTable tableDisarmReasons;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal DisarmReasonsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableDisarmReasons = ((DisarmReasonsDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int DisarmReasonID {
                get {
                    return ((int)(this[this.tableDisarmReasons.DisarmReasonIDColumn]));
                }
                set {
                    this[this.tableDisarmReasons.DisarmReasonIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Title {
                get {
                    return ((string)(this[this.tableDisarmReasons.TitleColumn]));
                }
                set {
                    this[this.tableDisarmReasons.TitleColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGroup {
                get {
                    return ((bool)(this[this.tableDisarmReasons.IsGroupColumn]));
                }
                set {
                    this[this.tableDisarmReasons.IsGroupColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsResponse {
                get {
                    return ((bool)(this[this.tableDisarmReasons.IsResponseColumn]));
                }
                set {
                    this[this.tableDisarmReasons.IsResponseColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ResponsesRow[] GetResponsesRows() {
                if ((this.Table.ChildRelations["FK_Responses_DisarmReasons"] == null)) {
                    return new ResponsesRow[0];
                }
                else {
                    return ((ResponsesRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Responses_DisarmReasons"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ResponseActionsRow : global::System.Data.DataRow {
            
            private ResponseActionsDataTable tableResponseActions;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ResponseActionsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableResponseActions = ((ResponseActionsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long ResponseActionID {
                get {
                    return ((long)(this[this.tableResponseActions.ResponseActionIDColumn]));
                }
                set {
                    this[this.tableResponseActions.ResponseActionIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ResponseActionTypeID {
                get {
                    return ((int)(this[this.tableResponseActions.ResponseActionTypeIDColumn]));
                }
                set {
                    this[this.tableResponseActions.ResponseActionTypeIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long ResponseID {
                get {
                    return ((long)(this[this.tableResponseActions.ResponseIDColumn]));
                }
                set {
                    this[this.tableResponseActions.ResponseIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int OrderNum {
                get {
                    return ((int)(this[this.tableResponseActions.OrderNumColumn]));
                }
                set {
                    this[this.tableResponseActions.OrderNumColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SettingsMeta {
                get {
                    return ((string)(this[this.tableResponseActions.SettingsMetaColumn]));
                }
                set {
                    this[this.tableResponseActions.SettingsMetaColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long ObjectID {
                get {
                    try {
                        return ((long)(this[this.tableResponseActions.ObjectIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ObjectID\' in table \'ResponseActions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResponseActions.ObjectIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Armed {
                get {
                    return ((bool)(this[this.tableResponseActions.ArmedColumn]));
                }
                set {
                    this[this.tableResponseActions.ArmedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime ToggleArmAt {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableResponseActions.ToggleArmAtColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ToggleArmAt\' in table \'ResponseActions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResponseActions.ToggleArmAtColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ResponseActionTypeRow ResponseActionTypeRow {
                get {
                    return ((ResponseActionTypeRow)(this.GetParentRow(this.Table.ParentRelations["FK_ResponseActions_ResponseActions"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_ResponseActions_ResponseActions"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ResponsesRow ResponsesRow {
                get {
                    return ((ResponsesRow)(this.GetParentRow(this.Table.ParentRelations["Responses_ResponseActions"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Responses_ResponseActions"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsObjectIDNull() {
                return this.IsNull(this.tableResponseActions.ObjectIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetObjectIDNull() {
                this[this.tableResponseActions.ObjectIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsToggleArmAtNull() {
                return this.IsNull(this.tableResponseActions.ToggleArmAtColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetToggleArmAtNull() {
                this[this.tableResponseActions.ToggleArmAtColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerStepThroughAttribute()]
            public override string ToString() {
                string objectID = "";
                if (!this.IsObjectIDNull())
                    objectID = this.ObjectID.ToString();

                return "{ID=" + this.ResponseActionID.ToString()
                    + ", TypeID=" + this.ResponseActionTypeID.ToString()
                    + ", ObjectID=" + objectID 
                    + ", Settings=" + this.SettingsMeta
                    + ", Armed=" + this.Armed.ToString() + "}";
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        public class ResponseActionTypeRow : global::System.Data.DataRow {
            
            private ResponseActionTypeDataTable tableResponseActionType;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ResponseActionTypeRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableResponseActionType = ((ResponseActionTypeDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ResponseActionTypeID {
                get {
                    return ((int)(this[this.tableResponseActionType.ResponseActionTypeIDColumn]));
                }
                set {
                    this[this.tableResponseActionType.ResponseActionTypeIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Title {
                get {
                    return ((string)(this[this.tableResponseActionType.TitleColumn]));
                }
                set {
                    this[this.tableResponseActionType.TitleColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ResponseActionsRow[] GetResponseActionsRows() {
                if ((this.Table.ChildRelations["FK_ResponseActions_ResponseActions"] == null)) {
                    return new ResponseActionsRow[0];
                }
                else {
                    return ((ResponseActionsRow[])(base.GetChildRows(this.Table.ChildRelations["FK_ResponseActions_ResponseActions"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerStepThroughAttribute()]
            public override string ToString() {
                return "{ID=" + this.ResponseActionTypeID.ToString() + "|Title=" + this.Title + "}";
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ResponsesRow : global::System.Data.DataRow {
            
            private ResponsesDataTable tableResponses;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ResponsesRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableResponses = ((ResponsesDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long ResponseID {
                get {
                    return ((long)(this[this.tableResponses.ResponseIDColumn]));
                }
                set {
                    this[this.tableResponses.ResponseIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ServerID {
                get {
                    return ((int)(this[this.tableResponses.ServerIDColumn]));
                }
                set {
                    this[this.tableResponses.ServerIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Input1 {
                get {
                    return ((int)(this[this.tableResponses.Input1Column]));
                }
                set {
                    this[this.tableResponses.Input1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Input2 {
                get {
                    return ((int)(this[this.tableResponses.Input2Column]));
                }
                set {
                    this[this.tableResponses.Input2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ServerTypeEventNum {
                get {
                    return ((int)(this[this.tableResponses.ServerTypeEventNumColumn]));
                }
                set {
                    this[this.tableResponses.ServerTypeEventNumColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int GroupID {
                get {
                    try {
                        return ((int)(this[this.tableResponses.GroupIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GroupID\' in table \'Responses\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResponses.GroupIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Title {
                get {
                    return ((string)(this[this.tableResponses.TitleColumn]));
                }
                set {
                    this[this.tableResponses.TitleColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Armed {
                get {
                    return ((bool)(this[this.tableResponses.ArmedColumn]));
                }
                set {
                    this[this.tableResponses.ArmedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime ToggleArmAt {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableResponses.ToggleArmAtColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ToggleArmAt\' in table \'Responses\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResponses.ToggleArmAtColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int DisarmReasonID {
                get {
                    try {
                        return ((int)(this[this.tableResponses.DisarmReasonIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DisarmReasonID\' in table \'Responses\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResponses.DisarmReasonIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Priority {
                get {
                    return ((int)(this[this.tableResponses.PriorityColumn]));
                }
                set {
                    this[this.tableResponses.PriorityColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool AutoHandle {
                get {
                    return ((bool)(this[this.tableResponses.AutoHandleColumn]));
                }
                set {
                    this[this.tableResponses.AutoHandleColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime LastOccurred {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableResponses.LastOccurredColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LastOccurred\' in table \'Responses\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResponses.LastOccurredColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ScriptID {
                get {
                    try {
                        return ((int)(this[this.tableResponses.ScriptIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ScriptID\' in table \'Responses\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResponses.ScriptIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RunawayThreshold {
                get {
                    return ((int)(this[this.tableResponses.RunawayThresholdColumn]));
                }
                set {
                    this[this.tableResponses.RunawayThresholdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RunawayMinutes {
                get {
                    return ((int)(this[this.tableResponses.RunawayMinutesColumn]));
                }
                set {
                    this[this.tableResponses.RunawayMinutesColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime RunawayStarted {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableResponses.RunawayStartedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RunawayStarted\' in table \'Responses\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResponses.RunawayStartedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RunawayCount {
                get {
                    return ((int)(this[this.tableResponses.RunawayCountColumn]));
                }
                set {
                    this[this.tableResponses.RunawayCountColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool AwaitingRestore {
                get {
                    return ((bool)(this[this.tableResponses.AwaitingRestoreColumn]));
                }
                set {
                    this[this.tableResponses.AwaitingRestoreColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Expected {
                get {
                    try {
                        return ((bool)(this[this.tableResponses.ExpectedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Expected\' in table \'Responses\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResponses.ExpectedColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ResponseAlarmTypeID {
                get {
                    try {
                        return ((int)(this[this.tableResponses.ResponseAlarmTypeIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ResponseAlarmTypeID\' in table \'Responses\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResponses.ResponseAlarmTypeIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DisarmReasonsRow DisarmReasonsRow {
                get {
                    return ((DisarmReasonsRow)(this.GetParentRow(this.Table.ParentRelations["FK_Responses_DisarmReasons"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_Responses_DisarmReasons"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ResponseAlarmTypeRow ResponseAlarmTypeRow {
                get {
                    return ((ResponseAlarmTypeRow)(this.GetParentRow(this.Table.ParentRelations["ResponseAlarmType_Responses"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["ResponseAlarmType_Responses"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGroupIDNull() {
                return this.IsNull(this.tableResponses.GroupIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGroupIDNull() {
                this[this.tableResponses.GroupIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsToggleArmAtNull() {
                return this.IsNull(this.tableResponses.ToggleArmAtColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetToggleArmAtNull() {
                this[this.tableResponses.ToggleArmAtColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDisarmReasonIDNull() {
                return this.IsNull(this.tableResponses.DisarmReasonIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDisarmReasonIDNull() {
                this[this.tableResponses.DisarmReasonIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLastOccurredNull() {
                return this.IsNull(this.tableResponses.LastOccurredColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLastOccurredNull() {
                this[this.tableResponses.LastOccurredColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsScriptIDNull() {
                return this.IsNull(this.tableResponses.ScriptIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetScriptIDNull() {
                this[this.tableResponses.ScriptIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRunawayStartedNull() {
                return this.IsNull(this.tableResponses.RunawayStartedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRunawayStartedNull() {
                this[this.tableResponses.RunawayStartedColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsExpectedNull() {
                return this.IsNull(this.tableResponses.ExpectedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetExpectedNull() {
                this[this.tableResponses.ExpectedColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsResponseAlarmTypeIDNull() {
                return this.IsNull(this.tableResponses.ResponseAlarmTypeIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetResponseAlarmTypeIDNull() {
                this[this.tableResponses.ResponseAlarmTypeIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ResponseActionsRow[] GetResponseActionsRows() {
                if ((this.Table.ChildRelations["Responses_ResponseActions"] == null)) {
                    return new ResponseActionsRow[0];
                }
                else {
                    return ((ResponseActionsRow[])(base.GetChildRows(this.Table.ChildRelations["Responses_ResponseActions"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ResponseQueueRow[] GetResponseQueueRows() {
                if ((this.Table.ChildRelations["Responses_ResponseQueue"] == null)) {
                    return new ResponseQueueRow[0];
                }
                else {
                    return ((ResponseQueueRow[])(base.GetChildRows(this.Table.ChildRelations["Responses_ResponseQueue"])));
                }
            }

            [global::System.Diagnostics.DebuggerStepThroughAttribute()]
            public override string ToString() {

                string groupID = "";
                if (!this.IsGroupIDNull())
                    groupID = this.GroupID.ToString();

                string lastOcc = "";
                if (!this.IsLastOccurredNull()) 
                    lastOcc = this.LastOccurred.ToString();
                
                return "{ID=" + this.ResponseID.ToString() +
                    ", ServerID=" + this.ServerID.ToString() +
                    ", Input1=" + Input1.ToString() +
                    ", Input2=" + Input2.ToString() +
                    ", EventNum=" + ServerTypeEventNum.ToString() +
                    ", GroupID=" + groupID +
                    ", Armed=" + Armed.ToString() +
                    ", AutoHandle=" + AutoHandle.ToString() +
                    ", Priority=" + Priority.ToString() +
                    ", Title=" + Title +
                    ", LastOccurred=" + lastOcc + "}";
            }

        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ResponseQueueRow : global::System.Data.DataRow {
            
            private ResponseQueueDataTable tableResponseQueue;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ResponseQueueRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableResponseQueue = ((ResponseQueueDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long ResponseID {
                get {
                    return ((long)(this[this.tableResponseQueue.ResponseIDColumn]));
                }
                set {
                    this[this.tableResponseQueue.ResponseIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Created {
                get {
                    return ((global::System.DateTime)(this[this.tableResponseQueue.CreatedColumn]));
                }
                set {
                    this[this.tableResponseQueue.CreatedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime TimeOnServer {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableResponseQueue.TimeOnServerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TimeOnServer\' in table \'ResponseQueue\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResponseQueue.TimeOnServerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ExtraText {
                get {
                    return ((string)(this[this.tableResponseQueue.ExtraTextColumn]));
                }
                set {
                    this[this.tableResponseQueue.ExtraTextColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long EventID {
                get {
                    try {
                        return ((long)(this[this.tableResponseQueue.EventIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EventID\' in table \'ResponseQueue\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResponseQueue.EventIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long EventRecordID {
                get {
                    try {
                        return ((long)(this[this.tableResponseQueue.EventRecordIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EventRecordID\' in table \'ResponseQueue\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResponseQueue.EventRecordIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte GroupRemoteTypeID {
                get {
                    try {
                        return ((byte)(this[this.tableResponseQueue.GroupRemoteTypeIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GroupRemoteTypeID\' in table \'ResponseQueue\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResponseQueue.GroupRemoteTypeIDColumn] = value;
                }
            }
        }
    }
}
