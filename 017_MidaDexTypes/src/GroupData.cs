/*
 * Defines typed DataTable classes inside the GroupData DataSet for tour steps, tours and notes.
 * Each class exposes its columns as fields, offers helpers to add, find and remove rows, and
 * raises typed row-change events. InitClass builds the columns and constraints, while InitVars
 * rebinds the column fields by name after cloning or deserialization, so code that reads those
 * fields depends on one of the two having run. Rows link to a parent by copying the parent row's
 * first column into a foreign-key column: TourStep.TourID comes from a ToursRow, and Tours.GroupID
 * and Notes.GroupID come from a GroupsRow. Every DataTable row hook lets the base class run first
 * and then forwards to a typed handler list held in a private field, and GetTypedTableSchema adds
 * the GroupData schema to a caller's schema set only when no identical copy is already there.
 */
namespace MidaDex.Types {
    using System;
    using System.Data;
    using System.Xml;
    using System.Runtime.Serialization;
    
    
    public partial class GroupData : DataSet {

        public partial class TourStepDataTable : DataTable, System.Collections.IEnumerable {

            /// <summary>
            /// Subscribers run from OnRowDeleting, before a tour step row is deleted. Both
            /// accessors carry MethodImplOptions.Synchronized, which locks on the table instance,
            /// so two threads subscribing at the same moment cannot overwrite each other's combined
            /// delegate.
            /// </summary>
            public event TourStepRowChangeEventHandler TourStepRowDeleting {
                [System.Diagnostics.DebuggerNonUserCode()]
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    // Deleting handlers are kept in tourStepRowDeleting, which OnRowDeleting invokes.
                    this.tourStepRowDeleting = ((TourStepRowChangeEventHandler)(System.Delegate.Combine(this.tourStepRowDeleting, value)));
                }
                [System.Diagnostics.DebuggerNonUserCode()]
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    // Delegate.Remove drops the last matching occurrence of the handler. Removing
                    // a handler that was never added leaves the list unchanged, and removing the
                    // only one sets the field back to null, which OnRowDeleting checks before
                    // invoking.
                    this.tourStepRowDeleting = ((TourStepRowChangeEventHandler)(System.Delegate.Remove(this.tourStepRowDeleting, value)));
                }
            }

            /// <summary>
            /// Subscribers run from OnRowDeleted, after the base class has raised its untyped
            /// RowDeleted event. The accessors use the same locked add and remove pattern as
            /// TourStepRowDeleting.
            /// </summary>
            public event TourStepRowChangeEventHandler TourStepRowDeleted {
                [System.Diagnostics.DebuggerNonUserCode()]
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    // Deleted handlers are kept in tourStepRowDeleted, which OnRowDeleted invokes.
                    this.tourStepRowDeleted = ((TourStepRowChangeEventHandler)(System.Delegate.Combine(this.tourStepRowDeleted, value)));
                }
                [System.Diagnostics.DebuggerNonUserCode()]
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.tourStepRowDeleted = ((TourStepRowChangeEventHandler)(System.Delegate.Remove(this.tourStepRowDeleted, value)));
                }
            }

            /// <summary>
            /// Adds a row built beforehand, typically one from NewTourStepRow. Rows.Add enforces
            /// the table's constraints, so a row with a duplicate TourStepID or a null TourID or
            /// Duration is rejected.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddTourStepRow(TourStepRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Builds, fills and adds a step in one call and returns the new row. The value array
            /// follows the column order set in InitClass: TourStepID, TourID, DeviceID, Duration,
            /// Comment, StepOrder, Preset.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TourStepRow AddTourStepRow(ToursRow parentToursRowByTours_TourStep, long DeviceID, short Duration, string Comment, short StepOrder, short Preset) {
                TourStepRow rowTourStepRow = ((TourStepRow)(this.NewRow()));
                // TourStepID is left null so the auto-increment column supplies the id. With the
                // seed of 1, the first three rows added to a fresh table get 1, 2 and 3.
                object[] columnValuesArray = new object[] {
                        null,
                        null,
                        DeviceID,
                        Duration,
                        Comment,
                        StepOrder,
                        Preset};
                // TourID is copied from the parent's first column, which InitClass in
                // ToursDataTable makes TourID. Without a parent this slot stays null, and because
                // TourID is declared non-nullable, a parent is needed for the add to succeed.
                if ((parentToursRowByTours_TourStep != null)) {
                    columnValuesArray[1] = parentToursRowByTours_TourStep[0];
                }
                // ItemArray writes all seven values in column order, so a column added to
                // InitClass needs a slot in the same position here.
                rowTourStepRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowTourStepRow);
                return rowTourStepRow;
            }
            
            /// <summary>
            /// Looks a row up by primary key and returns null when no row has that id. Rows.Find
            /// works here because InitClass registers Constraint1 on TourStepID with the
            /// primary-key flag set.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TourStepRow FindByTourStepID(int TourStepID) {
                return ((TourStepRow)(this.Rows.Find(new object[] {
                            TourStepID})));
            }
            
            /// <summary>
            /// Returns the enumerator of the Rows collection, so a foreach over the table visits
            /// its rows. Items come out typed as object and need a cast to TourStepRow.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual new System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            /// <summary>
            /// base.Clone copies the schema into a table obtained from CreateInstance. InitVars
            /// then points the clone's column fields at the columns it actually holds, looked up by
            /// name.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override DataTable Clone() {
                TourStepDataTable cln = ((TourStepDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            /// <summary>
            /// Makes DataTable's cloning and copying produce this typed class rather than a plain
            /// DataTable, which is what keeps the cast in Clone valid.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override DataTable CreateInstance() {
                return new TourStepDataTable();
            }
            
            /// <summary>
            /// Rebinds every column field by name from the existing Columns collection without
            /// creating anything. It is the counterpart to InitClass for a table whose columns
            /// already exist. A column missing under its expected name leaves the matching field
            /// null.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnTourStepID = base.Columns["TourStepID"];
                this.columnTourID = base.Columns["TourID"];
                this.columnDeviceID = base.Columns["DeviceID"];
                this.columnDuration = base.Columns["Duration"];
                this.columnComment = base.Columns["Comment"];
                this.columnStepOrder = base.Columns["StepOrder"];
                this.columnPreset = base.Columns["Preset"];
            }
            
            /// <summary>
            /// Creates the seven columns in the order AddTourStepRow's array relies on, then sets
            /// the key, nullability, defaults and length limit.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnTourStepID = new DataColumn("TourStepID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnTourStepID);
                this.columnTourID = new DataColumn("TourID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnTourID);
                this.columnDeviceID = new DataColumn("DeviceID", typeof(long), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeviceID);
                this.columnDuration = new DataColumn("Duration", typeof(short), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnDuration);
                this.columnComment = new DataColumn("Comment", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnComment);
                this.columnStepOrder = new DataColumn("StepOrder", typeof(short), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnStepOrder);
                this.columnPreset = new DataColumn("Preset", typeof(short), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnPreset);
                // The final true marks TourStepID as the primary key, which the Rows.Find call in
                // FindByTourStepID needs.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnTourStepID}, true));
                // Ids are generated upward from 1. ReadOnly stops callers from changing an id once
                // a row has one, and Unique repeats the guarantee already given by the constraint.
                this.columnTourStepID.AutoIncrement = true;
                this.columnTourStepID.AutoIncrementSeed = 1;
                this.columnTourStepID.AllowDBNull = false;
                this.columnTourStepID.ReadOnly = true;
                this.columnTourStepID.Unique = true;
                this.columnTourID.AllowDBNull = false;
                // DeviceID falls back to -1 when no value is given. Comment gets a default and a
                // 250-character cap, while StepOrder and Preset have no default and accept nulls.
                this.columnDeviceID.DefaultValue = ((long)(-1));
                this.columnDuration.AllowDBNull = false;
                this.columnComment.DefaultValue = "";
                this.columnComment.MaxLength = 250;
            }
            
            /// <summary>
            /// Returns a new detached row. It becomes part of the table only after it is passed to
            /// AddTourStepRow(row).
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TourStepRow NewTourStepRow() {
                return ((TourStepRow)(this.NewRow()));
            }
            
            /// <summary>
            /// DataTable calls this for every row it creates, so each row in this table is a
            /// TourStepRow, and the casts in the event hooks and lookups hold.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new TourStepRow(builder);
            }
            
            /// <summary>
            /// Reports TourStepRow as the row type DataTable uses when it builds typed row arrays.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override System.Type GetRowType() {
                return typeof(TourStepRow);
            }
            
            /// <summary>
            /// The base class raises the untyped RowChanged first. The same row and action are then
            /// passed to TourStepRowChanged subscribers, wrapped in a TourStepRowChangeEvent.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.tourStepRowChanged != null)) {
                    this.tourStepRowChanged(this, new TourStepRowChangeEvent(((TourStepRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Same forwarding as OnRowChanged, but for the RowChanging stage, which fires before
            /// the change takes effect.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.tourStepRowChanging != null)) {
                    this.tourStepRowChanging(this, new TourStepRowChangeEvent(((TourStepRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Calling the base class first means untyped RowDeleted subscribers always see the
            /// deletion before typed ones.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                // Runs the handlers kept in tourStepRowDeleted, the field filled by the TourStepRowDeleted
                // accessors.
                if ((this.tourStepRowDeleted != null)) {
                    this.tourStepRowDeleted(this, new TourStepRowChangeEvent(((TourStepRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// The base hook runs first, keeping the same base-then-typed order as the other three
            /// row hooks.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                // Runs the handlers kept in tourStepRowDeleting, the field filled by the TourStepRowDeleting
                // accessors; it fires before the row is marked deleted.
                if ((this.tourStepRowDeleting != null)) {
                    this.tourStepRowDeleting(this, new TourStepRowChangeEvent(((TourStepRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Rows.Remove deletes the row and accepts that change, so the row leaves the table
            /// entirely instead of staying behind as a deleted row.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveTourStepRow(TourStepRow row) {
                this.Rows.Remove(row);
            }
            
            /// <summary>
            /// Supplies the XML schema type for this table through the XmlSchemaProvider attribute.
            /// The type is a sequence of zero or more elements from the XML Schema namespace
            /// followed by at least one diffgram element, plus fixed attributes that carry the
            /// dataset namespace and the table type name.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(System.Xml.Schema.XmlSchemaSet xs) {
                System.Xml.Schema.XmlSchemaComplexType type = new System.Xml.Schema.XmlSchemaComplexType();
                System.Xml.Schema.XmlSchemaSequence sequence = new System.Xml.Schema.XmlSchemaSequence();
                // A temporary GroupData is created only to read its namespace and its serializable
                // schema.
                GroupData ds = new GroupData();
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
                attribute2.FixedValue = "TourStepDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                // When the set already holds schemas under the same target namespace, each one is
                // serialized and compared byte for byte with this dataset's schema. An identical
                // match means the schema is already present, so the type is returned without
                // adding a duplicate.
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    System.IO.MemoryStream s1 = new System.IO.MemoryStream();
                    System.IO.MemoryStream s2 = new System.IO.MemoryStream();
                    try {
                        System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((System.Xml.Schema.XmlSchema)(schemas.Current));
                            // s2 is reused for every candidate schema, so it is truncated before
                            // the next one is written into it.
                            s2.SetLength(0);
                            schema.Write(s2);
                            // Lengths are compared first, so the byte loop runs only for schemas
                            // of equal size. For example, a 4,000-byte schema and a 4,012-byte
                            // schema are skipped at once.
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                // The loop has an empty body because ReadByte itself advances both
                                // streams. It stops at the end of s1 or at the first pair of bytes
                                // that differ.
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                // Reaching the end of s1 is taken as a full match with the current
                                // candidate.
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        // Both streams are closed on every exit path, including the early return
                        // on a match.
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                // Reached when the namespace is absent or no identical schema was found. The
                // dataset schema is added so the set contains it for later calls.
                xs.Add(dsSchema);
                return type;
            }
        }
        
        /// <summary>
        /// Typed table of tours, keyed by an auto-increment TourID and linked to a group through a
        /// nullable GroupID. The schema-provider attribute routes XML schema generation to
        /// GetTypedTableSchema, and the protected serialization constructor restores the table from
        /// SerializationInfo.
        /// </summary>
        [Serializable()]
        [System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public class ToursDataTable : DataTable, System.Collections.IEnumerable {
            
            /// <summary>
            /// The column fields are set by InitClass or InitVars. They back the typed column
            /// properties and are only valid after one of those two methods has run.
            /// </summary>
            private DataColumn columnTourID;
            
            private DataColumn columnTitle;
            
            private DataColumn columnGroupID;
            
            private DataColumn columnTourOrder;

            /// <summary>
            /// Handler lists for the four typed row events. Each stays null until someone
            /// subscribes, and the On... overrides check for that before invoking.
            /// </summary>
            private ToursRowChangeEventHandler toursRowChanging;
            
            private ToursRowChangeEventHandler toursRowChanged;
            
            private ToursRowChangeEventHandler toursRowDeleting;
            
            private ToursRowChangeEventHandler toursRowDeleted;

            /// <summary>
            /// Returns the tours of one group through a DataTable.Select filter, with -1 standing
            /// for tours that have no group. For example, 7 builds "GroupID = 7", while -1 builds
            /// "GroupID IS NULL" and matches tours that AddToursRow created without a parent group.
            /// </summary>
            [System.Diagnostics.DebuggerStepThrough()]
            public ToursRow[] FindByGroupID(int groupID) {
                string filterExpr;
                if ((groupID == -1)) {
                    filterExpr = "GroupID IS NULL";
                }
                else {
                    filterExpr = ("GroupID = " 
                                + groupID.ToString());
                }
                // For a typed table, Select builds its result array using the element type from
                // GetRowType, which is why the cast to ToursRow[] succeeds. When nothing matches,
                // the result is an empty array.
                DataRow[] foundRows = this.Select(filterExpr);
                return ((ToursRow[])(foundRows));
            }
            
            /// <summary>
            /// InitClass runs between BeginInit and EndInit, so the columns and constraints are set
            /// up inside DataTable's initialization bracket.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ToursDataTable() {
                this.TableName = "Tours";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            /// <summary>
            /// Copies the name and settings of another table but none of its columns.
            /// CaseSensitive, Locale and Namespace are taken only when they differ from the
            /// source's DataSet, so matching values stay inherited from whichever DataSet holds
            /// this table. The source must belong to a DataSet, because table.DataSet is read here.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ToursDataTable(DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared by their string form rather than by reference, so two equal
                // cultures count as the same.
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
            /// The base serialization constructor restores the columns, so only the field bindings
            /// need to be redone through InitVars.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected ToursDataTable(SerializationInfo info, StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn TourIDColumn {
                get {
                    return this.columnTourID;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn TitleColumn {
                get {
                    return this.columnTitle;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn GroupIDColumn {
                get {
                    return this.columnGroupID;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn TourOrderColumn {
                get {
                    return this.columnTourOrder;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            /// <summary>
            /// Indexes the Rows collection directly and casts the result. An index outside 0 to
            /// Count-1 throws, just as Rows[index] does.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ToursRow this[int index] {
                get {
                    return ((ToursRow)(this.Rows[index]));
                }
            }
            
            /// <summary>
            /// Typed counterpart of RowChanging, raised from OnRowChanging after the base handlers.
            /// The add and remove accessors lock on the table instance.
            /// </summary>
            public event ToursRowChangeEventHandler ToursRowChanging {
                [System.Diagnostics.DebuggerNonUserCode()]
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.toursRowChanging = ((ToursRowChangeEventHandler)(System.Delegate.Combine(this.toursRowChanging, value)));
                }
                [System.Diagnostics.DebuggerNonUserCode()]
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.toursRowChanging = ((ToursRowChangeEventHandler)(System.Delegate.Remove(this.toursRowChanging, value)));
                }
            }
            
            /// <summary>
            /// Typed counterpart of RowChanged, raised from OnRowChanged once the base class has
            /// handled the change.
            /// </summary>
            public event ToursRowChangeEventHandler ToursRowChanged {
                [System.Diagnostics.DebuggerNonUserCode()]
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.toursRowChanged = ((ToursRowChangeEventHandler)(System.Delegate.Combine(this.toursRowChanged, value)));
                }
                [System.Diagnostics.DebuggerNonUserCode()]
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.toursRowChanged = ((ToursRowChangeEventHandler)(System.Delegate.Remove(this.toursRowChanged, value)));
                }
            }
            
            /// <summary>
            /// Raised from OnRowDeleting before a tour row is deleted, after the untyped
            /// RowDeleting subscribers have run.
            /// </summary>
            public event ToursRowChangeEventHandler ToursRowDeleting {
                [System.Diagnostics.DebuggerNonUserCode()]
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.toursRowDeleting = ((ToursRowChangeEventHandler)(System.Delegate.Combine(this.toursRowDeleting, value)));
                }
                [System.Diagnostics.DebuggerNonUserCode()]
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.toursRowDeleting = ((ToursRowChangeEventHandler)(System.Delegate.Remove(this.toursRowDeleting, value)));
                }
            }
            
            /// <summary>
            /// Raised from OnRowDeleted after a tour row has been deleted, after the untyped
            /// RowDeleted subscribers have run.
            /// </summary>
            public event ToursRowChangeEventHandler ToursRowDeleted {
                [System.Diagnostics.DebuggerNonUserCode()]
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.toursRowDeleted = ((ToursRowChangeEventHandler)(System.Delegate.Combine(this.toursRowDeleted, value)));
                }
                [System.Diagnostics.DebuggerNonUserCode()]
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.toursRowDeleted = ((ToursRowChangeEventHandler)(System.Delegate.Remove(this.toursRowDeleted, value)));
                }
            }
            
            /// <summary>
            /// Adds a prepared row. Rows.Add checks that TourID is unique and not null.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddToursRow(ToursRow row) {
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// The array follows the column order from InitClass: TourID (null, so it
            /// auto-increments), Title, GroupID and TourOrder. GroupID is copied from the parent
            /// GroupsRow's first column and stays unset when no parent is passed. GroupID accepts
            /// nulls, so such tours are allowed, and FindByGroupID(-1) returns them.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ToursRow AddToursRow(string Title, GroupData.GroupsRow parentGroupsRowByGroups_Tours, short TourOrder) {
                ToursRow rowToursRow = ((ToursRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        Title,
                        null,
                        TourOrder};
                if ((parentGroupsRowByGroups_Tours != null)) {
                    columnValuesArray[2] = parentGroupsRowByGroups_Tours[0];
                }
                rowToursRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowToursRow);
                return rowToursRow;
            }
            
            /// <summary>
            /// Primary-key lookup made possible by Constraint1 in InitClass. It returns null when
            /// the id is absent.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ToursRow FindByTourID(int TourID) {
                return ((ToursRow)(this.Rows.Find(new object[] {
                            TourID})));
            }

            /// <summary>
            /// Returns the enumerator of the Rows collection; items come out as object and need a
            /// cast to ToursRow.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual new System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Clone rebinds the column fields on the copy through InitVars, just as the step table
            /// does.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override DataTable Clone() {
                ToursDataTable cln = ((ToursDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// Ensures that cloning yields a ToursDataTable, so the cast in Clone holds.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override DataTable CreateInstance() {
                return new ToursDataTable();
            }
            
            /// <summary>
            /// Looks up the four columns by name; a column missing under its expected name leaves
            /// its field null.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnTourID = base.Columns["TourID"];
                this.columnTitle = base.Columns["Title"];
                this.columnGroupID = base.Columns["GroupID"];
                this.columnTourOrder = base.Columns["TourOrder"];
            }
            
            /// <summary>
            /// Only TourID carries a key and a non-null rule here. Title is capped at 50
            /// characters, and GroupID and TourOrder accept nulls.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnTourID = new DataColumn("TourID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnTourID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnGroupID = new DataColumn("GroupID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnGroupID);
                this.columnTourOrder = new DataColumn("TourOrder", typeof(short), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnTourOrder);
                // The true argument makes TourID the primary key used by FindByTourID.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnTourID}, true));
                // Ids start at 1 and rise by the default step of 1, and an id cannot be edited
                // once assigned.
                this.columnTourID.AutoIncrement = true;
                this.columnTourID.AutoIncrementSeed = 1;
                this.columnTourID.AllowDBNull = false;
                this.columnTourID.ReadOnly = true;
                this.columnTourID.Unique = true;
                this.columnTitle.MaxLength = 50;
            }
            
            /// <summary>
            /// Returns a detached ToursRow that joins the table only through AddToursRow(row).
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ToursRow NewToursRow() {
                return ((ToursRow)(this.NewRow()));
            }
            
            /// <summary>
            /// Every row created by this table is built as a ToursRow, which the casts in the
            /// indexer, lookups and event hooks rely on.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ToursRow(builder);
            }
            
            /// <summary>
            /// Supplies the element type that DataTable uses for typed row arrays, including the
            /// array returned by Select in FindByGroupID.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override System.Type GetRowType() {
                return typeof(ToursRow);
            }
            
            /// <summary>
            /// Base RowChanged handlers run first, then ToursRowChanged subscribers receive the row
            /// wrapped with its action.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.toursRowChanged != null)) {
                    this.toursRowChanged(this, new ToursRowChangeEvent(((ToursRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Forwards the pre-change notification to ToursRowChanging subscribers after the base
            /// class has raised its own.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.toursRowChanging != null)) {
                    this.toursRowChanging(this, new ToursRowChangeEvent(((ToursRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Forwards the post-delete notification to ToursRowDeleted subscribers.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.toursRowDeleted != null)) {
                    this.toursRowDeleted(this, new ToursRowChangeEvent(((ToursRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Forwards the pre-delete notification to ToursRowDeleting subscribers.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.toursRowDeleting != null)) {
                    this.toursRowDeleting(this, new ToursRowChangeEvent(((ToursRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Removes the row outright through Rows.Remove rather than leaving it marked as
            /// deleted.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveToursRow(ToursRow row) {
                this.Rows.Remove(row);
            }
            
            /// <summary>
            /// Same schema provider as in the step table, differing only in the fixed tableTypeName
            /// attribute value.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(System.Xml.Schema.XmlSchemaSet xs) {
                System.Xml.Schema.XmlSchemaComplexType type = new System.Xml.Schema.XmlSchemaComplexType();
                System.Xml.Schema.XmlSchemaSequence sequence = new System.Xml.Schema.XmlSchemaSequence();
                GroupData ds = new GroupData();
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
                attribute2.FixedValue = "ToursDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                // Applies the same byte-for-byte duplicate check as the step table, so the
                // GroupData schema enters the set at most once per identical copy.
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    System.IO.MemoryStream s1 = new System.IO.MemoryStream();
                    System.IO.MemoryStream s2 = new System.IO.MemoryStream();
                    try {
                        System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((System.Xml.Schema.XmlSchema)(schemas.Current));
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
                // No identical schema was found, so the dataset schema is added before the type is
                // returned.
                xs.Add(dsSchema);
                return type;
            }
        }
        
        [Serializable()]
        [System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class NotesDataTable : DataTable, System.Collections.IEnumerable {
            
            /// <summary>
            /// Column fields for the notes table. They are bound by InitVars after cloning or
            /// deserialization.
            /// </summary>
            private DataColumn columnNoteID;
            
            private DataColumn columnEntry;
            
            private DataColumn columnGroupID;
            
            private DataColumn columnUserName;
            
            private DataColumn columnCreated;
            
            /// <summary>
            /// Handler lists for the typed notes events. Each is null until a subscriber is added
            /// and is checked before use.
            /// </summary>
            private NotesRowChangeEventHandler notesRowChanging;
            
            private NotesRowChangeEventHandler notesRowChanged;
            
            private NotesRowChangeEventHandler notesRowDeleting;
            
            private NotesRowChangeEventHandler notesRowDeleted;

            /// <summary>
            /// Names the table "Notes" and builds its schema inside the BeginInit and EndInit
            /// bracket.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NotesDataTable() {
                this.TableName = "Notes";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            /// <summary>
            /// Copies the name, prefix and capacity from a source table. CaseSensitive, Locale and
            /// Namespace are copied only when they differ from the source's DataSet, so the source
            /// must belong to a DataSet.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal NotesDataTable(DataTable table) {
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
            /// The base constructor restores the columns, and InitVars then binds the five fields
            /// to them by name.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected NotesDataTable(SerializationInfo info, StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn NoteIDColumn {
                get {
                    return this.columnNoteID;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn EntryColumn {
                get {
                    return this.columnEntry;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn GroupIDColumn {
                get {
                    return this.columnGroupID;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn UserNameColumn {
                get {
                    return this.columnUserName;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn CreatedColumn {
                get {
                    return this.columnCreated;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            /// <summary>
            /// Casts Rows[index] to NotesRow; an index out of range throws as the underlying
            /// collection does.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NotesRow this[int index] {
                get {
                    return ((NotesRow)(this.Rows[index]));
                }
            }
            
            /// <summary>
            /// Typed pre-change event. Its accessors lock on the table instance and combine
            /// delegates into notesRowChanging.
            /// </summary>
            public event NotesRowChangeEventHandler NotesRowChanging {
                [System.Diagnostics.DebuggerNonUserCode()]
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.notesRowChanging = ((NotesRowChangeEventHandler)(System.Delegate.Combine(this.notesRowChanging, value)));
                }
                [System.Diagnostics.DebuggerNonUserCode()]
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.notesRowChanging = ((NotesRowChangeEventHandler)(System.Delegate.Remove(this.notesRowChanging, value)));
                }
            }
            
            /// <summary>
            /// Typed post-change event, stored in notesRowChanged.
            /// </summary>
            public event NotesRowChangeEventHandler NotesRowChanged {
                [System.Diagnostics.DebuggerNonUserCode()]
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.notesRowChanged = ((NotesRowChangeEventHandler)(System.Delegate.Combine(this.notesRowChanged, value)));
                }
                [System.Diagnostics.DebuggerNonUserCode()]
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.notesRowChanged = ((NotesRowChangeEventHandler)(System.Delegate.Remove(this.notesRowChanged, value)));
                }
            }
            
            /// <summary>
            /// Typed pre-delete event, stored in notesRowDeleting.
            /// </summary>
            public event NotesRowChangeEventHandler NotesRowDeleting {
                [System.Diagnostics.DebuggerNonUserCode()]
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.notesRowDeleting = ((NotesRowChangeEventHandler)(System.Delegate.Combine(this.notesRowDeleting, value)));
                }
                [System.Diagnostics.DebuggerNonUserCode()]
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.notesRowDeleting = ((NotesRowChangeEventHandler)(System.Delegate.Remove(this.notesRowDeleting, value)));
                }
            }
            
            /// <summary>
            /// Typed post-delete event, stored in notesRowDeleted.
            /// </summary>
            public event NotesRowChangeEventHandler NotesRowDeleted {
                [System.Diagnostics.DebuggerNonUserCode()]
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.notesRowDeleted = ((NotesRowChangeEventHandler)(System.Delegate.Combine(this.notesRowDeleted, value)));
                }
                [System.Diagnostics.DebuggerNonUserCode()]
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.notesRowDeleted = ((NotesRowChangeEventHandler)(System.Delegate.Remove(this.notesRowDeleted, value)));
                }
            }
            
            /// <summary>
            /// Adds a prepared NotesRow, subject to the table's constraints.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddNotesRow(NotesRow row) {
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// The array order is NoteID (left null), Entry, GroupID, UserName and Created. Created
            /// is a DateTime value, so a value is always written for it. GroupID comes from the
            /// parent GroupsRow's first column and stays unset when no parent is passed.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NotesRow AddNotesRow(string Entry, GroupData.GroupsRow parentGroupsRowByFK_Notes_Groups, string UserName, System.DateTime Created) {
                NotesRow rowNotesRow = ((NotesRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        Entry,
                        null,
                        UserName,
                        Created};
                if ((parentGroupsRowByFK_Notes_Groups != null)) {
                    columnValuesArray[2] = parentGroupsRowByFK_Notes_Groups[0];
                }
                rowNotesRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowNotesRow);
                return rowNotesRow;
            }
            
            /// <summary>
            /// Rows.Find searches by the table's primary key and returns null when no row matches.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NotesRow FindByNoteID(int NoteID) {
                return ((NotesRow)(this.Rows.Find(new object[] {
                            NoteID})));
            }
            
            /// <summary>
            /// Returns the enumerator of the Rows collection, so a foreach over the table yields
            /// its rows as object.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual new System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            /// <summary>
            /// base.Clone builds the copy through CreateInstance, and InitVars then binds the
            /// copy's column fields by name.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override DataTable Clone() {
                NotesDataTable cln = ((NotesDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            /// <summary>
            /// Ensures that cloning produces a NotesDataTable, so the cast in Clone holds.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override DataTable CreateInstance() {
                return new NotesDataTable();
            }
            
            /// <summary>
            /// Rebinds the five column fields by name from the existing Columns collection. A name
            /// that is not found leaves its field null.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnNoteID = base.Columns["NoteID"];
                this.columnEntry = base.Columns["Entry"];
                this.columnGroupID = base.Columns["GroupID"];
                this.columnUserName = base.Columns["UserName"];
                this.columnCreated = base.Columns["Created"];
            }
        }
    }
}
