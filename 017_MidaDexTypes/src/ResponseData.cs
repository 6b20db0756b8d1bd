namespace MidaDex.Types
{
    public partial class ResponseData
    {
        partial class DisarmReasonsDataTable
        {

            [System.Diagnostics.DebuggerNonUserCode()]
            public override System.Data.DataTable Clone()
            {
                DisarmReasonsDataTable cln = ((DisarmReasonsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            protected override System.Data.DataTable CreateInstance()
            {
                return new DisarmReasonsDataTable();
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            internal void InitVars()
            {
                this.columnDisarmReasonID = base.Columns["DisarmReasonID"];
                this.columnTitle = base.Columns["Title"];
                this.columnIsGroup = base.Columns["IsGroup"];
                this.columnIsResponse = base.Columns["IsResponse"];
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            private void InitClass()
            {
                this.columnDisarmReasonID = new System.Data.DataColumn("DisarmReasonID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnDisarmReasonID);
                this.columnTitle = new System.Data.DataColumn("Title", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnIsGroup = new System.Data.DataColumn("IsGroup", typeof(bool), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsGroup);
                this.columnIsResponse = new System.Data.DataColumn("IsResponse", typeof(bool), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsResponse);
                this.Constraints.Add(new System.Data.UniqueConstraint("Constraint1", new System.Data.DataColumn[] {
                                this.columnDisarmReasonID}, true));
                this.columnDisarmReasonID.AutoIncrement = true;
                this.columnDisarmReasonID.AutoIncrementSeed = 1;
                this.columnDisarmReasonID.AllowDBNull = false;
                this.columnDisarmReasonID.Unique = true;
                this.columnTitle.AllowDBNull = false;
                this.columnTitle.MaxLength = 50;
                this.columnIsGroup.AllowDBNull = false;
                this.columnIsGroup.DefaultValue = ((object)(true));
                this.columnIsResponse.AllowDBNull = false;
                this.columnIsResponse.DefaultValue = ((object)(true));
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public DisarmReasonsRow NewDisarmReasonsRow()
            {
                return ((DisarmReasonsRow)(this.NewRow()));
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            protected override System.Data.DataRow NewRowFromBuilder(System.Data.DataRowBuilder builder)
            {
                return new DisarmReasonsRow(builder);
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            protected override System.Type GetRowType()
            {
                return typeof(DisarmReasonsRow);
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanged(System.Data.DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if ((this.disarmReasonsRowChanged != null))
                {
                    this.disarmReasonsRowChanged(this, new DisarmReasonsRowChangeEvent(((DisarmReasonsRow)(e.Row)), e.Action));
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanging(System.Data.DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if ((this.disarmReasonsRowChanging != null))
                {
                    this.disarmReasonsRowChanging(this, new DisarmReasonsRowChangeEvent(((DisarmReasonsRow)(e.Row)), e.Action));
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowDeleted(System.Data.DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if ((this.disarmReasonsRowDeleted != null))
                {
                    this.disarmReasonsRowDeleted(this, new DisarmReasonsRowChangeEvent(((DisarmReasonsRow)(e.Row)), e.Action));
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowDeleting(System.Data.DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if ((this.disarmReasonsRowDeleting != null))
                {
                    this.disarmReasonsRowDeleting(this, new DisarmReasonsRowChangeEvent(((DisarmReasonsRow)(e.Row)), e.Action));
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public void RemoveDisarmReasonsRow(DisarmReasonsRow row)
            {
                this.Rows.Remove(row);
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public static System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(System.Xml.Schema.XmlSchemaSet xs)
            {
                System.Xml.Schema.XmlSchemaComplexType type = new System.Xml.Schema.XmlSchemaComplexType();
                System.Xml.Schema.XmlSchemaSequence sequence = new System.Xml.Schema.XmlSchemaSequence();
                ResponseData ds = new ResponseData();
                System.Xml.Schema.XmlSchemaAny any1 = new System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                System.Xml.Schema.XmlSchemaAny any2 = new System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                System.Xml.Schema.XmlSchemaAttribute attribute1 = new System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                System.Xml.Schema.XmlSchemaAttribute attribute2 = new System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "DisarmReasonsDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace))
                {
                    System.IO.MemoryStream s1 = new System.IO.MemoryStream();
                    System.IO.MemoryStream s2 = new System.IO.MemoryStream();
                    try
                    {
                        System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); )
                        {
                            schema = ((System.Xml.Schema.XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length))
                            {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length)
                                            && (s1.ReadByte() == s2.ReadByte())); )
                                {
                                    ;
                                }
                                if ((s1.Position == s1.Length))
                                {
                                    return type;
                                }
                            }
                        }
                    }
                    finally
                    {
                        if ((s1 != null))
                        {
                            s1.Close();
                        }
                        if ((s2 != null))
                        {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }

        [System.Serializable()]
        [System.Diagnostics.DebuggerStepThrough()]
        [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [System.Xml.Serialization.XmlSchemaProvider("GetTypedTableSchema")]
        public class ResponseActionsDataTable : System.Data.DataTable, System.Collections.IEnumerable
        {

            private System.Data.DataColumn columnResponseActionID;

            private System.Data.DataColumn columnResponseActionTypeID;

            private System.Data.DataColumn columnResponseID;

            private System.Data.DataColumn columnOrderNum;

            private System.Data.DataColumn columnSettingsMeta;

            private System.Data.DataColumn columnObjectID;

            private System.Data.DataColumn columnArmed;

            private System.Data.DataColumn columnToggleArmAt;

            [System.Diagnostics.DebuggerNonUserCode()]
            public ResponseActionsDataTable()
            {
                this.TableName = "ResponseActions";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            internal ResponseActionsDataTable(System.Data.DataTable table)
            {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive))
                {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString()))
                {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace))
                {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            protected ResponseActionsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
                    base(info, context)
            {
                this.InitVars();
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public System.Data.DataColumn ResponseActionIDColumn
            {
                get
                {
                    return this.columnResponseActionID;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public System.Data.DataColumn ResponseActionTypeIDColumn
            {
                get
                {
                    return this.columnResponseActionTypeID;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public System.Data.DataColumn ResponseIDColumn
            {
                get
                {
                    return this.columnResponseID;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public System.Data.DataColumn OrderNumColumn
            {
                get
                {
                    return this.columnOrderNum;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public System.Data.DataColumn SettingsMetaColumn
            {
                get
                {
                    return this.columnSettingsMeta;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public System.Data.DataColumn ObjectIDColumn
            {
                get
                {
                    return this.columnObjectID;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public System.Data.DataColumn ArmedColumn
            {
                get
                {
                    return this.columnArmed;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public System.Data.DataColumn ToggleArmAtColumn
            {
                get
                {
                    return this.columnToggleArmAt;
                }
            }

            [System.ComponentModel.Browsable(false)]
            [System.Diagnostics.DebuggerNonUserCode()]
            public int Count
            {
                get
                {
                    return this.Rows.Count;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public ResponseActionsRow this[int index]
            {
                get
                {
                    return ((ResponseActionsRow)(this.Rows[index]));
                }
            }

            public event ResponseActionsRowChangeEventHandler ResponseActionsRowChanging;

            public event ResponseActionsRowChangeEventHandler ResponseActionsRowChanged;

            public event ResponseActionsRowChangeEventHandler ResponseActionsRowDeleting;

            public event ResponseActionsRowChangeEventHandler ResponseActionsRowDeleted;

            [System.Diagnostics.DebuggerNonUserCode()]
            public void AddResponseActionsRow(ResponseActionsRow row)
            {
                this.Rows.Add(row);
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public ResponseActionsRow AddResponseActionsRow(ResponseActionTypeRow parentResponseActionTypeRowByFK_ResponseActions_ResponseActions, ResponsesRow parentResponsesRowByResponses_ResponseActions, int OrderNum, string SettingsMeta, long ObjectID, bool Armed, System.DateTime ToggleArmAt)
            {
                ResponseActionsRow rowResponseActionsRow = ((ResponseActionsRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        null,
                        null,
                        OrderNum,
                        SettingsMeta,
                        ObjectID,
                        Armed,
                        ToggleArmAt};
                if ((parentResponseActionTypeRowByFK_ResponseActions_ResponseActions != null))
                {
                    columnValuesArray[1] = parentResponseActionTypeRowByFK_ResponseActions_ResponseActions[0];
                }
                if ((parentResponsesRowByResponses_ResponseActions != null))
                {
                    columnValuesArray[2] = parentResponsesRowByResponses_ResponseActions[0];
                }
                rowResponseActionsRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowResponseActionsRow);
                return rowResponseActionsRow;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public ResponseActionsRow FindByResponseActionID(long ResponseActionID)
            {
                return ((ResponseActionsRow)(this.Rows.Find(new object[] {
                            ResponseActionID})));
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public virtual System.Collections.IEnumerator GetEnumerator()
            {
                return this.Rows.GetEnumerator();
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public override System.Data.DataTable Clone()
            {
                ResponseActionsDataTable cln = ((ResponseActionsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            protected override System.Data.DataTable CreateInstance()
            {
                return new ResponseActionsDataTable();
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            internal void InitVars()
            {
                this.columnResponseActionID = base.Columns["ResponseActionID"];
                this.columnResponseActionTypeID = base.Columns["ResponseActionTypeID"];
                this.columnResponseID = base.Columns["ResponseID"];
                this.columnOrderNum = base.Columns["OrderNum"];
                this.columnSettingsMeta = base.Columns["SettingsMeta"];
                this.columnObjectID = base.Columns["ObjectID"];
                this.columnArmed = base.Columns["Armed"];
                this.columnToggleArmAt = base.Columns["ToggleArmAt"];
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            private void InitClass()
            {
                this.columnResponseActionID = new System.Data.DataColumn("ResponseActionID", typeof(long), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnResponseActionID);
                this.columnResponseActionTypeID = new System.Data.DataColumn("ResponseActionTypeID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnResponseActionTypeID);
                this.columnResponseID = new System.Data.DataColumn("ResponseID", typeof(long), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnResponseID);
                this.columnOrderNum = new System.Data.DataColumn("OrderNum", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrderNum);
                this.columnSettingsMeta = new System.Data.DataColumn("SettingsMeta", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnSettingsMeta);
                this.columnObjectID = new System.Data.DataColumn("ObjectID", typeof(long), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnObjectID);
                this.columnArmed = new System.Data.DataColumn("Armed", typeof(bool), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnArmed);
                this.columnToggleArmAt = new System.Data.DataColumn("ToggleArmAt", typeof(System.DateTime), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnToggleArmAt);
                this.Constraints.Add(new System.Data.UniqueConstraint("Constraint1", new System.Data.DataColumn[] {
                                this.columnResponseActionID}, true));
                this.columnResponseActionID.AutoIncrement = true;
                this.columnResponseActionID.AutoIncrementSeed = 1;
                this.columnResponseActionID.AllowDBNull = false;
                this.columnResponseActionID.ReadOnly = true;
                this.columnResponseActionID.Unique = true;
                this.columnResponseActionTypeID.AllowDBNull = false;
                this.columnResponseID.AllowDBNull = false;
                this.columnOrderNum.AllowDBNull = false;
                this.columnOrderNum.DefaultValue = ((object)(1));
                this.columnSettingsMeta.AllowDBNull = false;
                this.columnSettingsMeta.DefaultValue = ((object)(""));
                this.columnSettingsMeta.MaxLength = 300;
                this.columnArmed.AllowDBNull = false;
                this.columnArmed.DefaultValue = ((object)(true));
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public ResponseActionsRow NewResponseActionsRow()
            {
                return ((ResponseActionsRow)(this.NewRow()));
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            protected override System.Data.DataRow NewRowFromBuilder(System.Data.DataRowBuilder builder)
            {
                return new ResponseActionsRow(builder);
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            protected override System.Type GetRowType()
            {
                return typeof(ResponseActionsRow);
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanged(System.Data.DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if ((this.ResponseActionsRowChanged != null))
                {
                    this.ResponseActionsRowChanged(this, new ResponseActionsRowChangeEvent(((ResponseActionsRow)(e.Row)), e.Action));
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanging(System.Data.DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if ((this.ResponseActionsRowChanging != null))
                {
                    this.ResponseActionsRowChanging(this, new ResponseActionsRowChangeEvent(((ResponseActionsRow)(e.Row)), e.Action));
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowDeleted(System.Data.DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if ((this.ResponseActionsRowDeleted != null))
                {
                    this.ResponseActionsRowDeleted(this, new ResponseActionsRowChangeEvent(((ResponseActionsRow)(e.Row)), e.Action));
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowDeleting(System.Data.DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if ((this.ResponseActionsRowDeleting != null))
                {
                    this.ResponseActionsRowDeleting(this, new ResponseActionsRowChangeEvent(((ResponseActionsRow)(e.Row)), e.Action));
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public void RemoveResponseActionsRow(ResponseActionsRow row)
            {
                this.Rows.Remove(row);
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public static System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(System.Xml.Schema.XmlSchemaSet xs)
            {
                System.Xml.Schema.XmlSchemaComplexType type = new System.Xml.Schema.XmlSchemaComplexType();
                System.Xml.Schema.XmlSchemaSequence sequence = new System.Xml.Schema.XmlSchemaSequence();
                ResponseData ds = new ResponseData();
                System.Xml.Schema.XmlSchemaAny any1 = new System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                System.Xml.Schema.XmlSchemaAny any2 = new System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                System.Xml.Schema.XmlSchemaAttribute attribute1 = new System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                System.Xml.Schema.XmlSchemaAttribute attribute2 = new System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "ResponseActionsDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace))
                {
                    System.IO.MemoryStream s1 = new System.IO.MemoryStream();
                    System.IO.MemoryStream s2 = new System.IO.MemoryStream();
                    try
                    {
                        System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); )
                        {
                            schema = ((System.Xml.Schema.XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length))
                            {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length)
                                            && (s1.ReadByte() == s2.ReadByte())); )
                                {
                                    ;
                                }
                                if ((s1.Position == s1.Length))
                                {
                                    return type;
                                }
                            }
                        }
                    }
                    finally
                    {
                        if ((s1 != null))
                        {
                            s1.Close();
                        }
                        if ((s2 != null))
                        {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }

            [System.Diagnostics.DebuggerStepThrough()]
            public ResponseActionsRow[] FindByResponseID(System.Int64 responseID)
            {
                string expr = this.ResponseIDColumn.ColumnName + "=" + responseID.ToString();
                System.Data.DataRow[] rows = this.Select(expr);
                return ((ResponseActionsRow[])(rows));
            }
        }

        [System.Serializable()]
        [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [System.Xml.Serialization.XmlSchemaProvider("GetTypedTableSchema")]
        public partial class ResponseActionTypeDataTable : System.Data.DataTable, System.Collections.IEnumerable
        {

            private System.Data.DataColumn columnResponseActionTypeID;

            private System.Data.DataColumn columnTitle;

            private ResponseActionTypeRowChangeEventHandler responseActionTypeRowChanging;

            private ResponseActionTypeRowChangeEventHandler responseActionTypeRowChanged;

            private ResponseActionTypeRowChangeEventHandler responseActionTypeRowDeleting;

            private ResponseActionTypeRowChangeEventHandler responseActionTypeRowDeleted;

            [System.Diagnostics.DebuggerNonUserCode()]
            public ResponseActionTypeDataTable()
            {
                this.TableName = "ResponseActionType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            internal ResponseActionTypeDataTable(System.Data.DataTable table)
            {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive))
                {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString()))
                {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace))
                {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            protected ResponseActionTypeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
                    base(info, context)
            {
                this.InitVars();
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public System.Data.DataColumn ResponseActionTypeIDColumn
            {
                get
                {
                    return this.columnResponseActionTypeID;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public System.Data.DataColumn TitleColumn
            {
                get
                {
                    return this.columnTitle;
                }
            }

            [System.ComponentModel.Browsable(false)]
            [System.Diagnostics.DebuggerNonUserCode()]
            public int Count
            {
                get
                {
                    return this.Rows.Count;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public ResponseActionTypeRow this[int index]
            {
                get
                {
                    return ((ResponseActionTypeRow)(this.Rows[index]));
                }
            }

            public event ResponseActionTypeRowChangeEventHandler ResponseActionTypeRowChanging
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add
                {
                    this.responseActionTypeRowChanging += value;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove
                {
                    this.responseActionTypeRowChanging -= value;
                }
            }

            public event ResponseActionTypeRowChangeEventHandler ResponseActionTypeRowChanged
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add
                {
                    this.responseActionTypeRowChanged += value;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove
                {
                    this.responseActionTypeRowChanged -= value;
                }
            }

            public event ResponseActionTypeRowChangeEventHandler ResponseActionTypeRowDeleting
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add
                {
                    this.responseActionTypeRowDeleting += value;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove
                {
                    this.responseActionTypeRowDeleting -= value;
                }
            }

            public event ResponseActionTypeRowChangeEventHandler ResponseActionTypeRowDeleted
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add
                {
                    this.responseActionTypeRowDeleted += value;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove
                {
                    this.responseActionTypeRowDeleted -= value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public void AddResponseActionTypeRow(ResponseActionTypeRow row)
            {
                this.Rows.Add(row);
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public ResponseActionTypeRow AddResponseActionTypeRow(int ResponseActionTypeID, string Title)
            {
                ResponseActionTypeRow rowResponseActionTypeRow = ((ResponseActionTypeRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        ResponseActionTypeID,
                        Title};
                rowResponseActionTypeRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowResponseActionTypeRow);
                return rowResponseActionTypeRow;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public ResponseActionTypeRow FindByResponseActionTypeID(int ResponseActionTypeID)
            {
                return ((ResponseActionTypeRow)(this.Rows.Find(new object[] {
                            ResponseActionTypeID})));
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public virtual System.Collections.IEnumerator GetEnumerator()
            {
                return this.Rows.GetEnumerator();
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public override System.Data.DataTable Clone()
            {
                ResponseActionTypeDataTable cln = ((ResponseActionTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            protected override System.Data.DataTable CreateInstance()
            {
                return new ResponseActionTypeDataTable();
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            internal void InitVars()
            {
                this.columnResponseActionTypeID = base.Columns["ResponseActionTypeID"];
                this.columnTitle = base.Columns["Title"];
            }
        }
    }
}
