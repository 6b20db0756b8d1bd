// The typed DataSet EventData: events, their records, outcomes and types, and the event queue,
// with the columns that DataStore and the IEventDataSource calls name.
using System.Data;

namespace MidaDex.Types {
    public partial class EventData : DataSet {
        /// <summary>
        /// Typed references to the six tables held in the base Tables collection. InitClass sets
        /// them when the set is built, and InitVars points them again by table name after a clone.
        /// The table properties below read these fields instead of looking tables up.
        /// </summary>
        private EventDataTable tableEvent;
        private EventRecordDataTable tableEventRecord;
        private EventOutcomesDataTable tableEventOutcomes;
        private EventRecordTypeDataTable tableEventRecordType;
        private EventTypeDataTable tableEventType;
        private EventQueueDataTable tableEventQueue;
        /// <summary>
        /// Builds the schema between BeginInit and EndInit, the ISupportInitialize pair that
        /// DataSet implements, so all six tables are added as one initialization step before the
        /// set is used.
        /// </summary>
        public EventData() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        public EventDataTable Event { get { return this.tableEvent; } }
        public EventRecordDataTable EventRecord { get { return this.tableEventRecord; } }
        public EventOutcomesDataTable EventOutcomes { get { return this.tableEventOutcomes; } }
        public EventRecordTypeDataTable EventRecordType { get { return this.tableEventRecordType; } }
        public EventTypeDataTable EventType { get { return this.tableEventType; } }
        public EventQueueDataTable EventQueue { get { return this.tableEventQueue; } }
        /// <summary>
        /// DataSet.Clone copies the schema but not the rows into a new instance whose tables are
        /// new objects. InitVars must bind the typed fields to those tables; without it, the
        /// clone's properties would return tables that are not in the clone.
        /// </summary>
        public override DataSet Clone() {
            EventData cln = ((EventData)(base.Clone()));
            cln.InitVars();
            return cln;
        }
        /// <summary>
        /// Binds each field by table name. A missing table leaves its field null and skips that
        /// table's column binding. Each table that is present also binds its own column fields
        /// again.
        /// </summary>
        internal void InitVars() {
            this.tableEvent = ((EventDataTable)(base.Tables["Event"]));
            if ((this.tableEvent != null)) {
                this.tableEvent.InitVars();
            }
            this.tableEventRecord = ((EventRecordDataTable)(base.Tables["EventRecord"]));
            if ((this.tableEventRecord != null)) {
                this.tableEventRecord.InitVars();
            }
            this.tableEventOutcomes = ((EventOutcomesDataTable)(base.Tables["EventOutcomes"]));
            if ((this.tableEventOutcomes != null)) {
                this.tableEventOutcomes.InitVars();
            }
            this.tableEventRecordType = ((EventRecordTypeDataTable)(base.Tables["EventRecordType"]));
            if ((this.tableEventRecordType != null)) {
                this.tableEventRecordType.InitVars();
            }
            this.tableEventType = ((EventTypeDataTable)(base.Tables["EventType"]));
            if ((this.tableEventType != null)) {
                this.tableEventType.InitVars();
            }
            this.tableEventQueue = ((EventQueueDataTable)(base.Tables["EventQueue"]));
            if ((this.tableEventQueue != null)) {
                this.tableEventQueue.InitVars();
            }
        }
        /// <summary>
        /// Sets the set's XML name, prefix and namespace, turns constraint checking on, then
        /// creates and adds the six tables in a fixed order. No DataRelation is added, so values
        /// such as EventRecord.EventID or Event.EventTypeID are not checked against the table they
        /// name.
        /// </summary>
        private void InitClass() {
            this.DataSetName = "EventData";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/EventData.xsd";
            // With constraints on, each row add or change is checked at once. A duplicate key
            // throws ConstraintException, and DBNull in a non-null column throws
            // NoNullAllowedException.
            this.EnforceConstraints = true;
            this.tableEvent = new EventDataTable();
            base.Tables.Add(this.tableEvent);
            this.tableEventRecord = new EventRecordDataTable();
            base.Tables.Add(this.tableEventRecord);
            this.tableEventOutcomes = new EventOutcomesDataTable();
            base.Tables.Add(this.tableEventOutcomes);
            this.tableEventRecordType = new EventRecordTypeDataTable();
            base.Tables.Add(this.tableEventRecordType);
            this.tableEventType = new EventTypeDataTable();
            base.Tables.Add(this.tableEventType);
            this.tableEventQueue = new EventQueueDataTable();
            base.Tables.Add(this.tableEventQueue);
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class EventDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Column handles used by the EventRow properties and exposed through the Column
            /// properties below. InitClass creates them, and InitVars reassigns them by column name
            /// after a clone.
            /// </summary>
            private DataColumn columnEventID;
            private DataColumn columnGroupID;
            private DataColumn columnEventTypeID;
            private DataColumn columnEventOutcomeID;
            private DataColumn columnSessionID;
            private DataColumn columnCreated;
            private DataColumn columnClosed;
            private DataColumn columnVideoCreate;
            private DataColumn columnVideoCreated;
            private DataColumn columnFilesDeleted;
            private DataColumn columnPreserved;
            private DataColumn columnRequiresIncidentProcessing;
            /// <summary>
            /// Names the table Event, the name the containing set's InitVars looks up, and builds
            /// its columns between BeginInit and EndInit.
            /// </summary>
            public EventDataTable() {
                this.TableName = "Event";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn EventIDColumn { get { return this.columnEventID; } }
            public DataColumn GroupIDColumn { get { return this.columnGroupID; } }
            public DataColumn EventTypeIDColumn { get { return this.columnEventTypeID; } }
            public DataColumn EventOutcomeIDColumn { get { return this.columnEventOutcomeID; } }
            public DataColumn SessionIDColumn { get { return this.columnSessionID; } }
            public DataColumn CreatedColumn { get { return this.columnCreated; } }
            public DataColumn ClosedColumn { get { return this.columnClosed; } }
            public DataColumn VideoCreateColumn { get { return this.columnVideoCreate; } }
            public DataColumn VideoCreatedColumn { get { return this.columnVideoCreated; } }
            public DataColumn FilesDeletedColumn { get { return this.columnFilesDeleted; } }
            public DataColumn PreservedColumn { get { return this.columnPreserved; } }
            public DataColumn RequiresIncidentProcessingColumn { get { return this.columnRequiresIncidentProcessing; } }
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Returns the row at a position in Rows, cast to EventRow. An index outside 0 to
            /// Count-1 throws from the row collection.
            /// </summary>
            public EventRow this[int index] { get { return ((EventRow)(this.Rows[index])); } }
            /// <summary>
            /// Adds a row made by NewEventRow, and the add runs the key and non-null checks. A row
            /// whose GroupID, EventTypeID or Created was never set is rejected, because those
            /// columns have no default.
            /// </summary>
            public void AddEventRow(EventRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// NewRow calls NewRowFromBuilder below, so the result is an EventRow and the cast
            /// holds. The row stays detached until AddEventRow, and it already has the next
            /// negative EventID and false in its five bool columns.
            /// </summary>
            public EventRow NewEventRow() {
                return ((EventRow)(this.NewRow()));
            }
            /// <summary>
            /// Looks the key up through the primary key set in InitClass and returns null when no
            /// row has that EventID.
            /// </summary>
            public EventRow FindByEventID(long EventID) {
                return ((EventRow)(this.Rows.Find(new object[] {
                            EventID})));
            }
            /// <summary>
            /// Enumerates the rows in Rows order so foreach can walk the table directly. Items come
            /// back as object and need a cast to EventRow.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// The copy made by base.Clone has new DataColumn objects, so InitVars reads them by
            /// name into the typed fields again.
            /// </summary>
            public override DataTable Clone() {
                EventDataTable cln = ((EventDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Lets the base class create an EventDataTable when it copies the table, which is what
            /// lets Clone's cast above succeed.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new EventDataTable();
            }
            /// <summary>
            /// A column missing from Columns leaves its field null, and the matching row property
            /// would then fail when accessed.
            /// </summary>
            internal void InitVars() {
                this.columnEventID = base.Columns["EventID"];
                this.columnGroupID = base.Columns["GroupID"];
                this.columnEventTypeID = base.Columns["EventTypeID"];
                this.columnEventOutcomeID = base.Columns["EventOutcomeID"];
                this.columnSessionID = base.Columns["SessionID"];
                this.columnCreated = base.Columns["Created"];
                this.columnClosed = base.Columns["Closed"];
                this.columnVideoCreate = base.Columns["VideoCreate"];
                this.columnVideoCreated = base.Columns["VideoCreated"];
                this.columnFilesDeleted = base.Columns["FilesDeleted"];
                this.columnPreserved = base.Columns["Preserved"];
                this.columnRequiresIncidentProcessing = base.Columns["RequiresIncidentProcessing"];
            }
            /// <summary>
            /// Adds twelve columns in a fixed order, then the primary key, the non-null rules, the
            /// bool defaults and the EventID counter.
            /// </summary>
            private void InitClass() {
                // EventID and SessionID are long, GroupID and EventOutcomeID are int, and
                // EventTypeID is short. The row setters take values of exactly these types.
                this.columnEventID = new DataColumn("EventID", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnEventID);
                this.columnGroupID = new DataColumn("GroupID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnGroupID);
                this.columnEventTypeID = new DataColumn("EventTypeID", typeof(short), null, MappingType.Element);
                base.Columns.Add(this.columnEventTypeID);
                this.columnEventOutcomeID = new DataColumn("EventOutcomeID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnEventOutcomeID);
                this.columnSessionID = new DataColumn("SessionID", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnSessionID);
                this.columnCreated = new DataColumn("Created", typeof(global::System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnCreated);
                // Closed is a DateTime like Created, but unlike Created it is left nullable below.
                this.columnClosed = new DataColumn("Closed", typeof(global::System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnClosed);
                this.columnVideoCreate = new DataColumn("VideoCreate", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnVideoCreate);
                this.columnVideoCreated = new DataColumn("VideoCreated", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnVideoCreated);
                this.columnFilesDeleted = new DataColumn("FilesDeleted", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnFilesDeleted);
                this.columnPreserved = new DataColumn("Preserved", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnPreserved);
                this.columnRequiresIncidentProcessing = new DataColumn("RequiresIncidentProcessing", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnRequiresIncidentProcessing);
                // The final true makes this unique constraint the table's primary key, which
                // FindByEventID needs. A second row with an existing EventID fails on add.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnEventID}, true));
                // Only EventOutcomeID, SessionID and Closed may hold DBNull. They are the three
                // columns that have Is...Null and Set...Null helpers on EventRow.
                this.columnEventID.AllowDBNull = false;
                this.columnGroupID.AllowDBNull = false;
                this.columnEventTypeID.AllowDBNull = false;
                this.columnCreated.AllowDBNull = false;
                this.columnVideoCreate.AllowDBNull = false;
                // Each of the five bool columns is non-null with a default of false, so a new row
                // passes the non-null check without any of them being set.
                this.columnVideoCreate.DefaultValue = ((object)(false));
                this.columnVideoCreated.AllowDBNull = false;
                this.columnVideoCreated.DefaultValue = ((object)(false));
                this.columnFilesDeleted.AllowDBNull = false;
                this.columnFilesDeleted.DefaultValue = ((object)(false));
                this.columnPreserved.AllowDBNull = false;
                this.columnPreserved.DefaultValue = ((object)(false));
                this.columnRequiresIncidentProcessing.AllowDBNull = false;
                this.columnRequiresIncidentProcessing.DefaultValue = ((object)(false));
                // New rows take EventID -1, -2, -3 and so on, counting down from the seed by the
                // step. Keys made by this table are therefore negative, and a caller that needs
                // another key must set EventID itself.
                this.columnEventID.AutoIncrement = true;
                this.columnEventID.AutoIncrementSeed = -1;
                this.columnEventID.AutoIncrementStep = -1;
            }
            /// <summary>
            /// Called by NewRow and when rows are loaded, so every row in this table is an
            /// EventRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new EventRow(builder);
            }
            /// <summary>
            /// Reports the row type to DataTable, which uses it when it builds typed row arrays
            /// such as Select results.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(EventRow);
            }
        }
        public partial class EventRow : DataRow {
            /// <summary>
            /// The owning table, cast once so each property can reach its column handles.
            /// </summary>
            private EventDataTable tableEvent;
            /// <summary>
            /// Runs when the table creates the row, so this.Table is already an EventDataTable
            /// here.
            /// </summary>
            internal EventRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableEvent = ((EventDataTable)(this.Table));
            }
            /// <summary>
            /// The key. On a new row it already holds the negative value assigned by the counter.
            /// </summary>
            public long EventID {
                get { return ((long)(this[this.tableEvent.EventIDColumn])); }
                set { this[this.tableEvent.EventIDColumn] = value; }
            }
            /// <summary>
            /// A non-null column with no default. On a detached row where it was never set, the
            /// cast meets DBNull and throws a plain InvalidCastException.
            /// </summary>
            public int GroupID {
                get { return ((int)(this[this.tableEvent.GroupIDColumn])); }
                set { this[this.tableEvent.GroupIDColumn] = value; }
            }
            public short EventTypeID {
                get { return ((short)(this[this.tableEvent.EventTypeIDColumn])); }
                set { this[this.tableEvent.EventTypeIDColumn] = value; }
            }
            /// <summary>
            /// Nullable column. A DBNull value makes the cast throw InvalidCastException, which is
            /// rethrown as StrongTypingException naming the column and table, so test
            /// IsEventOutcomeIDNull first.
            /// </summary>
            public int EventOutcomeID {
                get {
                    try { return ((int)(this[this.tableEvent.EventOutcomeIDColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'EventOutcomeID\' in table \'Event\' is DBNull.", e);
                    }
                }
                set { this[this.tableEvent.EventOutcomeIDColumn] = value; }
            }
            /// <summary>
            /// Same DBNull rule as EventOutcomeID, so test IsSessionIDNull before reading.
            /// </summary>
            public long SessionID {
                get {
                    try { return ((long)(this[this.tableEvent.SessionIDColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'SessionID\' in table \'Event\' is DBNull.", e);
                    }
                }
                set { this[this.tableEvent.SessionIDColumn] = value; }
            }
            public global::System.DateTime Created {
                get { return ((global::System.DateTime)(this[this.tableEvent.CreatedColumn])); }
                set { this[this.tableEvent.CreatedColumn] = value; }
            }
            /// <summary>
            /// Holds DBNull until a value is set. Reading it then throws StrongTypingException, so
            /// IsClosedNull is the way to check whether a value is present.
            /// </summary>
            public global::System.DateTime Closed {
                get {
                    try { return ((global::System.DateTime)(this[this.tableEvent.ClosedColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Closed\' in table \'Event\' is DBNull.", e);
                    }
                }
                set { this[this.tableEvent.ClosedColumn] = value; }
            }
            /// <summary>
            /// The bool columns start false from their defaults and may not hold DBNull, so these
            /// reads need no null check.
            /// </summary>
            public bool VideoCreate {
                get { return ((bool)(this[this.tableEvent.VideoCreateColumn])); }
                set { this[this.tableEvent.VideoCreateColumn] = value; }
            }
            public bool VideoCreated {
                get { return ((bool)(this[this.tableEvent.VideoCreatedColumn])); }
                set { this[this.tableEvent.VideoCreatedColumn] = value; }
            }
            public bool FilesDeleted {
                get { return ((bool)(this[this.tableEvent.FilesDeletedColumn])); }
                set { this[this.tableEvent.FilesDeletedColumn] = value; }
            }
            public bool Preserved {
                get { return ((bool)(this[this.tableEvent.PreservedColumn])); }
                set { this[this.tableEvent.PreservedColumn] = value; }
            }
            public bool RequiresIncidentProcessing {
                get { return ((bool)(this[this.tableEvent.RequiresIncidentProcessingColumn])); }
                set { this[this.tableEvent.RequiresIncidentProcessingColumn] = value; }
            }
            /// <summary>
            /// Test for DBNull without throwing. For these three columns, Set...Null is how DBNull
            /// is stored, since their typed setters take value types.
            /// </summary>
            public bool IsEventOutcomeIDNull() { return this.IsNull(this.tableEvent.EventOutcomeIDColumn); }
            public void SetEventOutcomeIDNull() { this[this.tableEvent.EventOutcomeIDColumn] = global::System.Convert.DBNull; }
            public bool IsSessionIDNull() { return this.IsNull(this.tableEvent.SessionIDColumn); }
            public void SetSessionIDNull() { this[this.tableEvent.SessionIDColumn] = global::System.Convert.DBNull; }
            public bool IsClosedNull() { return this.IsNull(this.tableEvent.ClosedColumn); }
            public void SetClosedNull() { this[this.tableEvent.ClosedColumn] = global::System.Convert.DBNull; }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class EventRecordDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Handles for the six EventRecord columns, created by InitClass and read again by name
            /// in InitVars.
            /// </summary>
            private DataColumn columnEventRecordID;
            private DataColumn columnEventID;
            private DataColumn columnEventRecordTypeID;
            private DataColumn columnCreated;
            private DataColumn columnDeviceID;
            private DataColumn columnDetails;
            public EventRecordDataTable() {
                this.TableName = "EventRecord";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn EventRecordIDColumn { get { return this.columnEventRecordID; } }
            public DataColumn EventIDColumn { get { return this.columnEventID; } }
            public DataColumn EventRecordTypeIDColumn { get { return this.columnEventRecordTypeID; } }
            public DataColumn CreatedColumn { get { return this.columnCreated; } }
            public DataColumn DeviceIDColumn { get { return this.columnDeviceID; } }
            public DataColumn DetailsColumn { get { return this.columnDetails; } }
            public int Count { get { return this.Rows.Count; } }
            public EventRecordRow this[int index] { get { return ((EventRecordRow)(this.Rows[index])); } }
            public void AddEventRecordRow(EventRecordRow row) {
                this.Rows.Add(row);
            }
            public EventRecordRow NewEventRecordRow() {
                return ((EventRecordRow)(this.NewRow()));
            }
            /// <summary>
            /// Primary-key lookup on EventRecordID that returns null when no row has that id.
            /// </summary>
            public EventRecordRow FindByEventRecordID(long EventRecordID) {
                return ((EventRecordRow)(this.Rows.Find(new object[] {
                            EventRecordID})));
            }
            /// <summary>
            /// Builds a filter expression from the number, so eventID 42 gives "EventID = 42", and
            /// sorts the matches by EventRecordID in ascending order. No match gives an empty
            /// array. The cast works because GetRowType below makes Select create an EventRecordRow
            /// array.
            /// </summary>
            public EventRecordRow[] FindByEventID(long eventID) {
                return ((EventRecordRow[])(this.Select("EventID = " + eventID.ToString(), "EventRecordID")));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// As with Event, the clone's columns are new objects and InitVars binds them again.
            /// </summary>
            public override DataTable Clone() {
                EventRecordDataTable cln = ((EventRecordDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() {
                return new EventRecordDataTable();
            }
            internal void InitVars() {
                this.columnEventRecordID = base.Columns["EventRecordID"];
                this.columnEventID = base.Columns["EventID"];
                this.columnEventRecordTypeID = base.Columns["EventRecordTypeID"];
                this.columnCreated = base.Columns["Created"];
                this.columnDeviceID = base.Columns["DeviceID"];
                this.columnDetails = base.Columns["Details"];
            }
            private void InitClass() {
                // EventRecordID, EventID and DeviceID are long, EventRecordTypeID is short,
                // Created is DateTime and Details is string. The first four are required below,
                // and DeviceID and Details may be DBNull.
                this.columnEventRecordID = new DataColumn("EventRecordID", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnEventRecordID);
                this.columnEventID = new DataColumn("EventID", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnEventID);
                this.columnEventRecordTypeID = new DataColumn("EventRecordTypeID", typeof(short), null, MappingType.Element);
                base.Columns.Add(this.columnEventRecordTypeID);
                this.columnCreated = new DataColumn("Created", typeof(global::System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnCreated);
                this.columnDeviceID = new DataColumn("DeviceID", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnDeviceID);
                this.columnDetails = new DataColumn("Details", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnDetails);
                // Primary key on EventRecordID, which FindByEventRecordID relies on. EventID has
                // no constraint, so many records can share one event.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnEventRecordID}, true));
                this.columnEventRecordID.AllowDBNull = false;
                this.columnEventID.AllowDBNull = false;
                this.columnEventRecordTypeID.AllowDBNull = false;
                this.columnCreated.AllowDBNull = false;
                // Same countdown as Event.EventID, so new records get -1, -2, -3 in turn. The
                // counter is separate from Event's, so an Event row and an EventRecord row can
                // both hold -1.
                this.columnEventRecordID.AutoIncrement = true;
                this.columnEventRecordID.AutoIncrementSeed = -1;
                this.columnEventRecordID.AutoIncrementStep = -1;
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new EventRecordRow(builder);
            }
            /// <summary>
            /// Select and other row-array builders use this type, which is what lets FindByEventID
            /// cast its result to EventRecordRow[].
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(EventRecordRow);
            }
        }
        public partial class EventRecordRow : DataRow {
            private EventRecordDataTable tableEventRecord;
            /// <summary>
            /// Caches the owning table as EventRecordDataTable for column access.
            /// </summary>
            internal EventRecordRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableEventRecord = ((EventRecordDataTable)(this.Table));
            }
            public long EventRecordID {
                get { return ((long)(this[this.tableEventRecord.EventRecordIDColumn])); }
                set { this[this.tableEventRecord.EventRecordIDColumn] = value; }
            }
            public long EventID {
                get { return ((long)(this[this.tableEventRecord.EventIDColumn])); }
                set { this[this.tableEventRecord.EventIDColumn] = value; }
            }
            /// <summary>
            /// Short, the same type as the EventRecordType key, so a value read here can go
            /// straight to FindByEventRecordTypeID.
            /// </summary>
            public short EventRecordTypeID {
                get { return ((short)(this[this.tableEventRecord.EventRecordTypeIDColumn])); }
                set { this[this.tableEventRecord.EventRecordTypeIDColumn] = value; }
            }
            public global::System.DateTime Created {
                get { return ((global::System.DateTime)(this[this.tableEventRecord.CreatedColumn])); }
                set { this[this.tableEventRecord.CreatedColumn] = value; }
            }
            /// <summary>
            /// DeviceID may be DBNull, and reading it then throws StrongTypingException, so check
            /// IsDeviceIDNull first.
            /// </summary>
            public long DeviceID {
                get {
                    try { return ((long)(this[this.tableEventRecord.DeviceIDColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'DeviceID\' in table \'EventRecord\' is DBNull.", e);
                    }
                }
                set { this[this.tableEventRecord.DeviceIDColumn] = value; }
            }
            /// <summary>
            /// A DBNull Details fails the string cast as well, so a missing value throws instead of
            /// returning null. Use IsDetailsNull to tell.
            /// </summary>
            public string Details {
                get {
                    try { return ((string)(this[this.tableEventRecord.DetailsColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Details\' in table \'EventRecord\' is DBNull.", e);
                    }
                }
                set { this[this.tableEventRecord.DetailsColumn] = value; }
            }
            /// <summary>
            /// Null test and clear for the two optional columns, DeviceID and Details.
            /// </summary>
            public bool IsDeviceIDNull() { return this.IsNull(this.tableEventRecord.DeviceIDColumn); }
            public void SetDeviceIDNull() { this[this.tableEventRecord.DeviceIDColumn] = global::System.Convert.DBNull; }
            public bool IsDetailsNull() { return this.IsNull(this.tableEventRecord.DetailsColumn); }
            public void SetDetailsNull() { this[this.tableEventRecord.DetailsColumn] = global::System.Convert.DBNull; }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class EventOutcomesDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Columns of EventOutcomes: an int key, the short EventTypeID it is filed under, and a
            /// required Title.
            /// </summary>
            private DataColumn columnEventOutcomeID;
            private DataColumn columnEventTypeID;
            private DataColumn columnTitle;
            public EventOutcomesDataTable() {
                this.TableName = "EventOutcomes";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn EventOutcomeIDColumn { get { return this.columnEventOutcomeID; } }
            public DataColumn EventTypeIDColumn { get { return this.columnEventTypeID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            public int Count { get { return this.Rows.Count; } }
            public EventOutcomesRow this[int index] { get { return ((EventOutcomesRow)(this.Rows[index])); } }
            public void AddEventOutcomesRow(EventOutcomesRow row) {
                this.Rows.Add(row);
            }
            public EventOutcomesRow NewEventOutcomesRow() {
                return ((EventOutcomesRow)(this.NewRow()));
            }
            /// <summary>
            /// The key type is int, the same as Event.EventOutcomeID, so an event's outcome id can
            /// be passed here once IsEventOutcomeIDNull has returned false.
            /// </summary>
            public EventOutcomesRow FindByEventOutcomeID(int EventOutcomeID) {
                return ((EventOutcomesRow)(this.Rows.Find(new object[] {
                            EventOutcomeID})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            public override DataTable Clone() {
                EventOutcomesDataTable cln = ((EventOutcomesDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() {
                return new EventOutcomesDataTable();
            }
            internal void InitVars() {
                this.columnEventOutcomeID = base.Columns["EventOutcomeID"];
                this.columnEventTypeID = base.Columns["EventTypeID"];
                this.columnTitle = base.Columns["Title"];
            }
            private void InitClass() {
                this.columnEventOutcomeID = new DataColumn("EventOutcomeID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnEventOutcomeID);
                // Short, to match the EventType key. No relation ties it to that table, so any
                // short value is accepted.
                this.columnEventTypeID = new DataColumn("EventTypeID", typeof(short), null, MappingType.Element);
                base.Columns.Add(this.columnEventTypeID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                // Primary key on EventOutcomeID with no counter, so callers must set the id before
                // adding. A row left without one fails the non-null check.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnEventOutcomeID}, true));
                this.columnEventOutcomeID.AllowDBNull = false;
                this.columnEventTypeID.AllowDBNull = false;
                // Title is required but has a default, so a new row passes the check even if Title
                // is never set.
                this.columnTitle.AllowDBNull = false;
                this.columnTitle.DefaultValue = ((object)(""));
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new EventOutcomesRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(EventOutcomesRow);
            }
        }
        public partial class EventOutcomesRow : DataRow {
            private EventOutcomesDataTable tableEventOutcomes;
            internal EventOutcomesRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableEventOutcomes = ((EventOutcomesDataTable)(this.Table));
            }
            /// <summary>
            /// All three columns are non-null, so the getters cast directly and no null helpers
            /// exist.
            /// </summary>
            public int EventOutcomeID {
                get { return ((int)(this[this.tableEventOutcomes.EventOutcomeIDColumn])); }
                set { this[this.tableEventOutcomes.EventOutcomeIDColumn] = value; }
            }
            public short EventTypeID {
                get { return ((short)(this[this.tableEventOutcomes.EventTypeIDColumn])); }
                set { this[this.tableEventOutcomes.EventTypeIDColumn] = value; }
            }
            public string Title {
                get { return ((string)(this[this.tableEventOutcomes.TitleColumn])); }
                set { this[this.tableEventOutcomes.TitleColumn] = value; }
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class EventRecordTypeDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// A short key and a required Title. The key type matches
            /// EventRecord.EventRecordTypeID.
            /// </summary>
            private DataColumn columnEventRecordTypeID;
            private DataColumn columnTitle;
            public EventRecordTypeDataTable() {
                this.TableName = "EventRecordType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn EventRecordTypeIDColumn { get { return this.columnEventRecordTypeID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            public int Count { get { return this.Rows.Count; } }
            public EventRecordTypeRow this[int index] { get { return ((EventRecordTypeRow)(this.Rows[index])); } }
            public void AddEventRecordTypeRow(EventRecordTypeRow row) {
                this.Rows.Add(row);
            }
            public EventRecordTypeRow NewEventRecordTypeRow() {
                return ((EventRecordTypeRow)(this.NewRow()));
            }
            /// <summary>
            /// The lookup takes a short, so an int variable needs an explicit cast. An id the table
            /// does not hold returns null.
            /// </summary>
            public EventRecordTypeRow FindByEventRecordTypeID(short EventRecordTypeID) {
                return ((EventRecordTypeRow)(this.Rows.Find(new object[] {
                            EventRecordTypeID})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            public override DataTable Clone() {
                EventRecordTypeDataTable cln = ((EventRecordTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() {
                return new EventRecordTypeDataTable();
            }
            internal void InitVars() {
                this.columnEventRecordTypeID = base.Columns["EventRecordTypeID"];
                this.columnTitle = base.Columns["Title"];
            }
            private void InitClass() {
                this.columnEventRecordTypeID = new DataColumn("EventRecordTypeID", typeof(short), null, MappingType.Element);
                base.Columns.Add(this.columnEventRecordTypeID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                // Primary key with no counter, so ids come from the caller, and a repeated id
                // throws ConstraintException on add.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnEventRecordTypeID}, true));
                this.columnEventRecordTypeID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                // The default lets a new row pass the non-null rule even when Title is not set.
                this.columnTitle.DefaultValue = ((object)(""));
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new EventRecordTypeRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(EventRecordTypeRow);
            }
        }
        public partial class EventRecordTypeRow : DataRow {
            private EventRecordTypeDataTable tableEventRecordType;
            internal EventRecordTypeRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableEventRecordType = ((EventRecordTypeDataTable)(this.Table));
            }
            public short EventRecordTypeID {
                get { return ((short)(this[this.tableEventRecordType.EventRecordTypeIDColumn])); }
                set { this[this.tableEventRecordType.EventRecordTypeIDColumn] = value; }
            }
            public string Title {
                get { return ((string)(this[this.tableEventRecordType.TitleColumn])); }
                set { this[this.tableEventRecordType.TitleColumn] = value; }
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class EventTypeDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Same shape as EventRecordType: a short key plus a required Title with a default.
            /// </summary>
            private DataColumn columnEventTypeID;
            private DataColumn columnTitle;
            public EventTypeDataTable() {
                this.TableName = "EventType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn EventTypeIDColumn { get { return this.columnEventTypeID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            public int Count { get { return this.Rows.Count; } }
            public EventTypeRow this[int index] { get { return ((EventTypeRow)(this.Rows[index])); } }
            public void AddEventTypeRow(EventTypeRow row) {
                this.Rows.Add(row);
            }
            public EventTypeRow NewEventTypeRow() {
                return ((EventTypeRow)(this.NewRow()));
            }
            /// <summary>
            /// Resolves the short EventTypeID stored on Event, EventOutcomes and EventQueue rows,
            /// and returns null for an unknown id.
            /// </summary>
            public EventTypeRow FindByEventTypeID(short EventTypeID) {
                return ((EventTypeRow)(this.Rows.Find(new object[] {
                            EventTypeID})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            public override DataTable Clone() {
                EventTypeDataTable cln = ((EventTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() {
                return new EventTypeDataTable();
            }
            internal void InitVars() {
                this.columnEventTypeID = base.Columns["EventTypeID"];
                this.columnTitle = base.Columns["Title"];
            }
            private void InitClass() {
                this.columnEventTypeID = new DataColumn("EventTypeID", typeof(short), null, MappingType.Element);
                base.Columns.Add(this.columnEventTypeID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                // Primary key, so adding a second row with the same EventTypeID throws while
                // constraints are on.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnEventTypeID}, true));
                this.columnEventTypeID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                this.columnTitle.DefaultValue = ((object)(""));
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new EventTypeRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(EventTypeRow);
            }
        }
        public partial class EventTypeRow : DataRow {
            private EventTypeDataTable tableEventType;
            internal EventTypeRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableEventType = ((EventTypeDataTable)(this.Table));
            }
            public short EventTypeID {
                get { return ((short)(this[this.tableEventType.EventTypeIDColumn])); }
                set { this[this.tableEventType.EventTypeIDColumn] = value; }
            }
            public string Title {
                get { return ((string)(this[this.tableEventType.TitleColumn])); }
                set { this[this.tableEventType.TitleColumn] = value; }
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class EventQueueDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// EventQueue repeats several Event columns and adds UserID and Username. EventID is
            /// its key but has no counter here, so each queue row needs an id supplied by the
            /// caller.
            /// </summary>
            private DataColumn columnEventID;
            private DataColumn columnGroupID;
            private DataColumn columnEventTypeID;
            private DataColumn columnUserID;
            private DataColumn columnUsername;
            private DataColumn columnSessionID;
            private DataColumn columnCreated;
            public EventQueueDataTable() {
                this.TableName = "EventQueue";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn EventIDColumn { get { return this.columnEventID; } }
            public DataColumn GroupIDColumn { get { return this.columnGroupID; } }
            public DataColumn EventTypeIDColumn { get { return this.columnEventTypeID; } }
            public DataColumn UserIDColumn { get { return this.columnUserID; } }
            public DataColumn UsernameColumn { get { return this.columnUsername; } }
            public DataColumn SessionIDColumn { get { return this.columnSessionID; } }
            public DataColumn CreatedColumn { get { return this.columnCreated; } }
            public int Count { get { return this.Rows.Count; } }
            public EventQueueRow this[int index] { get { return ((EventQueueRow)(this.Rows[index])); } }
            public void AddEventQueueRow(EventQueueRow row) {
                this.Rows.Add(row);
            }
            public EventQueueRow NewEventQueueRow() {
                return ((EventQueueRow)(this.NewRow()));
            }
            /// <summary>
            /// Finds the queue row with this EventID, or returns null.
            /// </summary>
            public EventQueueRow FindByEventID(long EventID) {
                return ((EventQueueRow)(this.Rows.Find(new object[] {
                            EventID})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            public override DataTable Clone() {
                EventQueueDataTable cln = ((EventQueueDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() {
                return new EventQueueDataTable();
            }
            internal void InitVars() {
                this.columnEventID = base.Columns["EventID"];
                this.columnGroupID = base.Columns["GroupID"];
                this.columnEventTypeID = base.Columns["EventTypeID"];
                this.columnUserID = base.Columns["UserID"];
                this.columnUsername = base.Columns["Username"];
                this.columnSessionID = base.Columns["SessionID"];
                this.columnCreated = base.Columns["Created"];
            }
            private void InitClass() {
                this.columnEventID = new DataColumn("EventID", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnEventID);
                // GroupID is long here while Event.GroupID is int, so copying between the two
                // tables needs a conversion each way, and the conversion narrows when going to
                // Event.
                this.columnGroupID = new DataColumn("GroupID", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnGroupID);
                this.columnEventTypeID = new DataColumn("EventTypeID", typeof(short), null, MappingType.Element);
                base.Columns.Add(this.columnEventTypeID);
                // UserID, Username and SessionID are the optional columns. EventID, GroupID,
                // EventTypeID and Created must be set before the add.
                this.columnUserID = new DataColumn("UserID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnUserID);
                this.columnUsername = new DataColumn("Username", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnUsername);
                this.columnSessionID = new DataColumn("SessionID", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnSessionID);
                this.columnCreated = new DataColumn("Created", typeof(global::System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnCreated);
                // Primary key on EventID, so the table holds at most one queue row per EventID.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnEventID}, true));
                this.columnEventID.AllowDBNull = false;
                this.columnGroupID.AllowDBNull = false;
                this.columnEventTypeID.AllowDBNull = false;
                this.columnCreated.AllowDBNull = false;
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new EventQueueRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(EventQueueRow);
            }
        }
        public partial class EventQueueRow : DataRow {
            private EventQueueDataTable tableEventQueue;
            internal EventQueueRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableEventQueue = ((EventQueueDataTable)(this.Table));
            }
            public long EventID {
                get { return ((long)(this[this.tableEventQueue.EventIDColumn])); }
                set { this[this.tableEventQueue.EventIDColumn] = value; }
            }
            /// <summary>
            /// Returns long, so assigning it to EventRow.GroupID needs an explicit cast to int.
            /// </summary>
            public long GroupID {
                get { return ((long)(this[this.tableEventQueue.GroupIDColumn])); }
                set { this[this.tableEventQueue.GroupIDColumn] = value; }
            }
            public short EventTypeID {
                get { return ((short)(this[this.tableEventQueue.EventTypeIDColumn])); }
                set { this[this.tableEventQueue.EventTypeIDColumn] = value; }
            }
            /// <summary>
            /// A DBNull value here throws StrongTypingException, so test IsUserIDNull first.
            /// </summary>
            public int UserID {
                get {
                    try { return ((int)(this[this.tableEventQueue.UserIDColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'UserID\' in table \'EventQueue\' is DBNull.", e);
                    }
                }
                set { this[this.tableEventQueue.UserIDColumn] = value; }
            }
            /// <summary>
            /// Follows the same rule: a DBNull Username is reported by IsUsernameNull, not returned
            /// as null.
            /// </summary>
            public string Username {
                get {
                    try { return ((string)(this[this.tableEventQueue.UsernameColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Username\' in table \'EventQueue\' is DBNull.", e);
                    }
                }
                set { this[this.tableEventQueue.UsernameColumn] = value; }
            }
            public long SessionID {
                get {
                    try { return ((long)(this[this.tableEventQueue.SessionIDColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'SessionID\' in table \'EventQueue\' is DBNull.", e);
                    }
                }
                set { this[this.tableEventQueue.SessionIDColumn] = value; }
            }
            /// <summary>
            /// Created is required, so the cast fails only on a detached row whose Created was
            /// never set.
            /// </summary>
            public global::System.DateTime Created {
                get { return ((global::System.DateTime)(this[this.tableEventQueue.CreatedColumn])); }
                set { this[this.tableEventQueue.CreatedColumn] = value; }
            }
            /// <summary>
            /// Null test and clear for the three optional columns.
            /// </summary>
            public bool IsUserIDNull() { return this.IsNull(this.tableEventQueue.UserIDColumn); }
            public void SetUserIDNull() { this[this.tableEventQueue.UserIDColumn] = global::System.Convert.DBNull; }
            public bool IsUsernameNull() { return this.IsNull(this.tableEventQueue.UsernameColumn); }
            public void SetUsernameNull() { this[this.tableEventQueue.UsernameColumn] = global::System.Convert.DBNull; }
            public bool IsSessionIDNull() { return this.IsNull(this.tableEventQueue.SessionIDColumn); }
            public void SetSessionIDNull() { this[this.tableEventQueue.SessionIDColumn] = global::System.Convert.DBNull; }
        }
    }
}
