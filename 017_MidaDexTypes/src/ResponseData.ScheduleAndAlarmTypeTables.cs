using System;
using System.Data;
using System.IO;
using System.Xml.Schema;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace MidaDex.Types {
    public partial class ResponseData : DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class SchedulesDataTable : DataTable, IEnumerable {

            [System.Diagnostics.DebuggerNonUserCode()]
            private void InitClass() {
                this.columnScheduleID = new DataColumn("ScheduleID", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnScheduleID);
                this.columnScheduleTypeID = new DataColumn("ScheduleTypeID", typeof(byte), null, MappingType.Element);
                base.Columns.Add(this.columnScheduleTypeID);
                this.columnObjectID = new DataColumn("ObjectID", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnObjectID);
                this.columnAction = new DataColumn("Action", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAction);
                this.columnStartHour = new DataColumn("StartHour", typeof(byte), null, MappingType.Element);
                base.Columns.Add(this.columnStartHour);
                this.columnStartMinute = new DataColumn("StartMinute", typeof(byte), null, MappingType.Element);
                base.Columns.Add(this.columnStartMinute);
                this.columnEndHour = new DataColumn("EndHour", typeof(byte), null, MappingType.Element);
                base.Columns.Add(this.columnEndHour);
                this.columnEndMinute = new DataColumn("EndMinute", typeof(byte), null, MappingType.Element);
                base.Columns.Add(this.columnEndMinute);
                this.columnOnMonday = new DataColumn("OnMonday", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnOnMonday);
                this.columnOnTuesday = new DataColumn("OnTuesday", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnOnTuesday);
                this.columnOnWednesday = new DataColumn("OnWednesday", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnOnWednesday);
                this.columnOnThursday = new DataColumn("OnThursday", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnOnThursday);
                this.columnOnFriday = new DataColumn("OnFriday", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnOnFriday);
                this.columnOnSaturday = new DataColumn("OnSaturday", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnOnSaturday);
                this.columnOnSunday = new DataColumn("OnSunday", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnOnSunday);
                this.columnOnPublicHoliday = new DataColumn("OnPublicHoliday", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnOnPublicHoliday);
                this.columnIsEnabled = new DataColumn("IsEnabled", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsEnabled);
                this.columnStartFrom = new DataColumn("StartFrom", typeof(System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnStartFrom);
                this.columnDeleteAfter = new DataColumn("DeleteAfter", typeof(System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnDeleteAfter);
                this.columnProcessedAt = new DataColumn("ProcessedAt", typeof(System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnProcessedAt);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnScheduleID}, true));
                this.columnScheduleID.AutoIncrement = true;
                this.columnScheduleID.AutoIncrementSeed = 1;
                this.columnScheduleID.AllowDBNull = false;
                this.columnScheduleID.Unique = true;
                this.columnScheduleTypeID.AllowDBNull = false;
                this.columnObjectID.AllowDBNull = false;
                this.columnAction.AllowDBNull = false;
                this.columnAction.DefaultValue = false;
                this.columnStartHour.AllowDBNull = false;
                this.columnStartHour.DefaultValue = ((byte)(0));
                this.columnStartMinute.AllowDBNull = false;
                this.columnStartMinute.DefaultValue = ((byte)(0));
                this.columnEndHour.AllowDBNull = false;
                this.columnEndHour.DefaultValue = ((byte)(0));
                this.columnEndMinute.AllowDBNull = false;
                this.columnEndMinute.DefaultValue = ((byte)(0));
                this.columnOnMonday.AllowDBNull = false;
                this.columnOnMonday.DefaultValue = false;
                this.columnOnTuesday.AllowDBNull = false;
                this.columnOnTuesday.DefaultValue = false;
                this.columnOnWednesday.AllowDBNull = false;
                this.columnOnWednesday.DefaultValue = false;
                this.columnOnThursday.AllowDBNull = false;
                this.columnOnThursday.DefaultValue = false;
                this.columnOnFriday.AllowDBNull = false;
                this.columnOnFriday.DefaultValue = false;
                this.columnOnSaturday.AllowDBNull = false;
                this.columnOnSaturday.DefaultValue = false;
                this.columnOnSunday.AllowDBNull = false;
                this.columnOnSunday.DefaultValue = false;
                this.columnOnPublicHoliday.AllowDBNull = false;
                this.columnOnPublicHoliday.DefaultValue = false;
                this.columnIsEnabled.AllowDBNull = false;
                this.columnIsEnabled.DefaultValue = true;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public SchedulesRow NewSchedulesRow() {
                return ((SchedulesRow)(this.NewRow()));
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new SchedulesRow(builder);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            protected override System.Type GetRowType() {
                return typeof(SchedulesRow);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanged(DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.schedulesRowChanged != null)) {
                    this.schedulesRowChanged(this, new SchedulesRowChangeEvent(((SchedulesRow)(e.Row)), e.Action));
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanging(DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.schedulesRowChanging != null)) {
                    this.schedulesRowChanging(this, new SchedulesRowChangeEvent(((SchedulesRow)(e.Row)), e.Action));
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowDeleted(DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.schedulesRowDeleted != null)) {
                    this.schedulesRowDeleted(this, new SchedulesRowChangeEvent(((SchedulesRow)(e.Row)), e.Action));
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowDeleting(DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.schedulesRowDeleting != null)) {
                    this.schedulesRowDeleting(this, new SchedulesRowChangeEvent(((SchedulesRow)(e.Row)), e.Action));
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public void RemoveSchedulesRow(SchedulesRow row) {
                this.Rows.Remove(row);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs) {
                XmlSchemaComplexType type = new XmlSchemaComplexType();
                XmlSchemaSequence sequence = new XmlSchemaSequence();
                ResponseData ds = new ResponseData();
                XmlSchemaAny any1 = new XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                XmlSchemaAny any2 = new XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                XmlSchemaAttribute attribute1 = new XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                XmlSchemaAttribute attribute2 = new XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "SchedulesDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    MemoryStream s1 = new MemoryStream();
                    MemoryStream s2 = new MemoryStream();
                    try {
                        XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((XmlSchema)(schemas.Current));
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
        ///Represents the strongly named DataTable class.
        ///</summary>
        [Serializable()]
        [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [XmlSchemaProvider("GetTypedTableSchema")]
        public class ScheduleTypeDataTable : DataTable, IEnumerable {
            
            private DataColumn columnScheduleTypeID;
            
            private DataColumn columnTitle;
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public ScheduleTypeDataTable() {
                this.TableName = "ScheduleType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            internal ScheduleTypeDataTable(DataTable table) {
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
            
            [System.Diagnostics.DebuggerNonUserCode()]
            protected ScheduleTypeDataTable(SerializationInfo info, StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public DataColumn ScheduleTypeIDColumn {
                get {
                    return this.columnScheduleTypeID;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public DataColumn TitleColumn {
                get {
                    return this.columnTitle;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            [Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public ScheduleTypeRow this[int index] {
                get {
                    return ((ScheduleTypeRow)(this.Rows[index]));
                }
            }

            public event ScheduleTypeRowChangeEventHandler ScheduleTypeRowChanging;

            public event ScheduleTypeRowChangeEventHandler ScheduleTypeRowChanged;

            public event ScheduleTypeRowChangeEventHandler ScheduleTypeRowDeleting;

            public event ScheduleTypeRowChangeEventHandler ScheduleTypeRowDeleted;
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void AddScheduleTypeRow(ScheduleTypeRow row) {
                this.Rows.Add(row);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public ScheduleTypeRow AddScheduleTypeRow(byte ScheduleTypeID, string Title) {
                ScheduleTypeRow rowScheduleTypeRow = ((ScheduleTypeRow)(this.NewRow()));
                rowScheduleTypeRow.ItemArray = new object[] {
                        ScheduleTypeID,
                        Title};
                this.Rows.Add(rowScheduleTypeRow);
                return rowScheduleTypeRow;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public ScheduleTypeRow FindByScheduleTypeID(byte ScheduleTypeID) {
                return ((ScheduleTypeRow)(this.Rows.Find(new object[] {
                            ScheduleTypeID})));
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public virtual IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public override DataTable Clone() {
                ScheduleTypeDataTable cln = ((ScheduleTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            protected override DataTable CreateInstance() {
                return new ScheduleTypeDataTable();
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            internal void InitVars() {
                this.columnScheduleTypeID = base.Columns["ScheduleTypeID"];
                this.columnTitle = base.Columns["Title"];
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            private void InitClass() {
                this.columnScheduleTypeID = new DataColumn("ScheduleTypeID", typeof(byte), null, MappingType.Element);
                base.Columns.Add(this.columnScheduleTypeID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnScheduleTypeID}, true));
                this.columnScheduleTypeID.AllowDBNull = false;
                this.columnScheduleTypeID.Unique = true;
                this.columnTitle.AllowDBNull = false;
                this.columnTitle.DefaultValue = "";
                this.columnTitle.MaxLength = 20;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public ScheduleTypeRow NewScheduleTypeRow() {
                return ((ScheduleTypeRow)(this.NewRow()));
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ScheduleTypeRow(builder);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            protected override System.Type GetRowType() {
                return typeof(ScheduleTypeRow);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanged(DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.ScheduleTypeRowChanged != null)) {
                    this.ScheduleTypeRowChanged(this, new ScheduleTypeRowChangeEvent(((ScheduleTypeRow)(e.Row)), e.Action));
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanging(DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.ScheduleTypeRowChanging != null)) {
                    this.ScheduleTypeRowChanging(this, new ScheduleTypeRowChangeEvent(((ScheduleTypeRow)(e.Row)), e.Action));
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowDeleted(DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.ScheduleTypeRowDeleted != null)) {
                    this.ScheduleTypeRowDeleted(this, new ScheduleTypeRowChangeEvent(((ScheduleTypeRow)(e.Row)), e.Action));
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowDeleting(DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.ScheduleTypeRowDeleting != null)) {
                    this.ScheduleTypeRowDeleting(this, new ScheduleTypeRowChangeEvent(((ScheduleTypeRow)(e.Row)), e.Action));
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void RemoveScheduleTypeRow(ScheduleTypeRow row) {
                this.Rows.Remove(row);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs) {
                XmlSchemaComplexType type = new XmlSchemaComplexType();
                XmlSchemaSequence sequence = new XmlSchemaSequence();
                ResponseData ds = new ResponseData();
                XmlSchemaAny any1 = new XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                XmlSchemaAny any2 = new XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                XmlSchemaAttribute attribute1 = new XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                XmlSchemaAttribute attribute2 = new XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "ScheduleTypeDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    MemoryStream s1 = new MemoryStream();
                    MemoryStream s2 = new MemoryStream();
                    try {
                        XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((XmlSchema)(schemas.Current));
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
        ///Represents the strongly named DataTable class.
        ///</summary>
        [Serializable()]
        [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [XmlSchemaProvider("GetTypedTableSchema")]
        public partial class ResponseAlarmTypeDataTable : DataTable, IEnumerable {
            
            private DataColumn columnResponseAlarmTypeID;
            
            private DataColumn columnTitle;
            
            private DataColumn columnIsIncident;
            
            private DataColumn columnAlwaysRaise;
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public ResponseAlarmTypeDataTable() {
                this.TableName = "ResponseAlarmType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            internal ResponseAlarmTypeDataTable(DataTable table) {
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
            
            [System.Diagnostics.DebuggerNonUserCode()]
            protected ResponseAlarmTypeDataTable(SerializationInfo info, StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public DataColumn ResponseAlarmTypeIDColumn {
                get {
                    return this.columnResponseAlarmTypeID;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public DataColumn TitleColumn {
                get {
                    return this.columnTitle;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public DataColumn IsIncidentColumn {
                get {
                    return this.columnIsIncident;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public DataColumn AlwaysRaiseColumn {
                get {
                    return this.columnAlwaysRaise;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            [Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public ResponseAlarmTypeRow this[int index] {
                get {
                    return ((ResponseAlarmTypeRow)(this.Rows[index]));
                }
            }

            public event ResponseAlarmTypeRowChangeEventHandler ResponseAlarmTypeRowChanging;

            public event ResponseAlarmTypeRowChangeEventHandler ResponseAlarmTypeRowChanged;

            public event ResponseAlarmTypeRowChangeEventHandler ResponseAlarmTypeRowDeleting;

            public event ResponseAlarmTypeRowChangeEventHandler ResponseAlarmTypeRowDeleted;
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void AddResponseAlarmTypeRow(ResponseAlarmTypeRow row) {
                this.Rows.Add(row);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public ResponseAlarmTypeRow AddResponseAlarmTypeRow(string Title, bool IsIncident, bool AlwaysRaise) {
                ResponseAlarmTypeRow rowResponseAlarmTypeRow = ((ResponseAlarmTypeRow)(this.NewRow()));
                rowResponseAlarmTypeRow.ItemArray = new object[] {
                        null,
                        Title,
                        IsIncident,
                        AlwaysRaise};
                this.Rows.Add(rowResponseAlarmTypeRow);
                return rowResponseAlarmTypeRow;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public ResponseAlarmTypeRow FindByResponseAlarmTypeID(int ResponseAlarmTypeID) {
                return ((ResponseAlarmTypeRow)(this.Rows.Find(new object[] {
                            ResponseAlarmTypeID})));
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public virtual IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public override DataTable Clone() {
                ResponseAlarmTypeDataTable cln = ((ResponseAlarmTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            protected override DataTable CreateInstance() {
                return new ResponseAlarmTypeDataTable();
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            internal void InitVars() {
                this.columnResponseAlarmTypeID = base.Columns["ResponseAlarmTypeID"];
                this.columnTitle = base.Columns["Title"];
                this.columnIsIncident = base.Columns["IsIncident"];
                this.columnAlwaysRaise = base.Columns["AlwaysRaise"];
            }
        }
    }
}
#pragma warning restore 1591
