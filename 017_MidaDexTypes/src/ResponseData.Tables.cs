// Completes the typed DataSet ResponseData: the DataSet body, the table classes and the pieces that
// the slices ResponseData.cs, ResponseData.ScheduleAndAlarmTypeTables.cs, ResponseData.Rows.cs and ResponseData.Designer.cs refer to.
using System.Data;

namespace MidaDex.Types {
    public partial class ResponseData : DataSet {
        /// <summary>
        /// Each field caches one typed table that also sits in base.Tables. InitClass creates and
        /// registers them, and InitVars reads them back by table name, so the fields and the Tables
        /// collection must point at the same objects, for example after Clone.
        /// </summary>
        private ResponseActionsDataTable tableResponseActions;
        private ResponseActionTypeDataTable tableResponseActionType;
        private ScheduleTypeDataTable tableScheduleType;
        private SchedulesDataTable tableSchedules;
        private DisarmReasonsDataTable tableDisarmReasons;
        private ResponseAlarmTypeDataTable tableResponseAlarmType;
        private ResponsesDataTable tableResponses;
        private ResponseQueueDataTable tableResponseQueue;
        private RestoreQueueDataTable tableRestoreQueue;
        private RunawayQueueDataTable tableRunawayQueue;
        /// <summary>
        /// Builds the whole schema between BeginInit and EndInit, so the DataSet is in
        /// initialization mode while InitClass adds tables and relations. A new instance therefore
        /// has all ten tables and five relations and no rows.
        /// </summary>
        public ResponseData() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        /// <summary>
        /// These properties return the cached fields and do not look anything up in Tables. If a
        /// table were replaced in Tables, the property would keep returning the old object until
        /// InitVars runs again.
        /// </summary>
        public ResponseActionsDataTable ResponseActions { get { return this.tableResponseActions; } }
        public ResponseActionTypeDataTable ResponseActionType { get { return this.tableResponseActionType; } }
        public ScheduleTypeDataTable ScheduleType { get { return this.tableScheduleType; } }
        public SchedulesDataTable Schedules { get { return this.tableSchedules; } }
        public DisarmReasonsDataTable DisarmReasons { get { return this.tableDisarmReasons; } }
        public ResponseAlarmTypeDataTable ResponseAlarmType { get { return this.tableResponseAlarmType; } }
        public ResponsesDataTable Responses { get { return this.tableResponses; } }
        public ResponseQueueDataTable ResponseQueue { get { return this.tableResponseQueue; } }
        public RestoreQueueDataTable RestoreQueue { get { return this.tableRestoreQueue; } }
        public RunawayQueueDataTable RunawayQueue { get { return this.tableRunawayQueue; } }
        /// <summary>
        /// base.Clone produces a new ResponseData carrying the schema (tables, columns,
        /// constraints, relations) but no rows. InitVars then repoints the clone's cached fields at
        /// the tables now in its own Tables collection, so the clone's properties do not hand back
        /// this instance's tables.
        /// </summary>
        public override DataSet Clone() {
            ResponseData cln = ((ResponseData)(base.Clone()));
            cln.InitVars();
            return cln;
        }
        /// <summary>
        /// Rebinds each table field by its exact table name and casts it to the typed class. A name
        /// missing from Tables gives null, and that table's own InitVars is then skipped, so the
        /// matching property returns null. Each table's InitVars in turn rebinds its column fields
        /// by column name.
        /// </summary>
        internal void InitVars() {
            // The cast assumes the table stored under this name is a ResponseActionsDataTable. A
            // plain DataTable with the same name would make the cast throw InvalidCastException.
            // The same holds for every lookup below.
            this.tableResponseActions = ((ResponseActionsDataTable)(base.Tables["ResponseActions"]));
            if ((this.tableResponseActions != null)) {
                this.tableResponseActions.InitVars();
            }
            this.tableResponseActionType = ((ResponseActionTypeDataTable)(base.Tables["ResponseActionType"]));
            if ((this.tableResponseActionType != null)) {
                this.tableResponseActionType.InitVars();
            }
            this.tableScheduleType = ((ScheduleTypeDataTable)(base.Tables["ScheduleType"]));
            if ((this.tableScheduleType != null)) {
                this.tableScheduleType.InitVars();
            }
            this.tableSchedules = ((SchedulesDataTable)(base.Tables["Schedules"]));
            if ((this.tableSchedules != null)) {
                this.tableSchedules.InitVars();
            }
            this.tableDisarmReasons = ((DisarmReasonsDataTable)(base.Tables["DisarmReasons"]));
            if ((this.tableDisarmReasons != null)) {
                this.tableDisarmReasons.InitVars();
            }
            this.tableResponseAlarmType = ((ResponseAlarmTypeDataTable)(base.Tables["ResponseAlarmType"]));
            if ((this.tableResponseAlarmType != null)) {
                this.tableResponseAlarmType.InitVars();
            }
            this.tableResponses = ((ResponsesDataTable)(base.Tables["Responses"]));
            if ((this.tableResponses != null)) {
                this.tableResponses.InitVars();
            }
            this.tableResponseQueue = ((ResponseQueueDataTable)(base.Tables["ResponseQueue"]));
            if ((this.tableResponseQueue != null)) {
                this.tableResponseQueue.InitVars();
            }
            this.tableRestoreQueue = ((RestoreQueueDataTable)(base.Tables["RestoreQueue"]));
            if ((this.tableRestoreQueue != null)) {
                this.tableRestoreQueue.InitVars();
            }
            this.tableRunawayQueue = ((RunawayQueueDataTable)(base.Tables["RunawayQueue"]));
            if ((this.tableRunawayQueue != null)) {
                this.tableRunawayQueue.InitVars();
            }
        }
        /// <summary>
        /// Every table is added before the relations because each DataRelation takes column objects
        /// from the typed tables. Those column fields are set only once each table's constructor
        /// has run its own InitClass.
        /// </summary>
        private void InitClass() {
            // DataSetName, Prefix and Namespace decide the root element name and the XML namespace
            // when this DataSet is written to or read from XML or an XML schema.
            this.DataSetName = "ResponseData";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/ResponseData.xsd";
            // With EnforceConstraints on, the unique constraints and AllowDBNull rules from each
            // table's InitClass are checked as rows are added or changed. A violation throws at
            // that moment.
            this.EnforceConstraints = true;
            // Each table is built by its own constructor, which sets its name, columns and key,
            // and is then added to Tables. Tables.Add throws if a table with the same name is
            // already there.
            this.tableResponseActions = new ResponseActionsDataTable();
            base.Tables.Add(this.tableResponseActions);
            this.tableResponseActionType = new ResponseActionTypeDataTable();
            base.Tables.Add(this.tableResponseActionType);
            this.tableScheduleType = new ScheduleTypeDataTable();
            base.Tables.Add(this.tableScheduleType);
            this.tableSchedules = new SchedulesDataTable();
            base.Tables.Add(this.tableSchedules);
            this.tableDisarmReasons = new DisarmReasonsDataTable();
            base.Tables.Add(this.tableDisarmReasons);
            this.tableResponseAlarmType = new ResponseAlarmTypeDataTable();
            base.Tables.Add(this.tableResponseAlarmType);
            this.tableResponses = new ResponsesDataTable();
            base.Tables.Add(this.tableResponses);
            this.tableResponseQueue = new ResponseQueueDataTable();
            base.Tables.Add(this.tableResponseQueue);
            this.tableRestoreQueue = new RestoreQueueDataTable();
            base.Tables.Add(this.tableRestoreQueue);
            this.tableRunawayQueue = new RunawayQueueDataTable();
            base.Tables.Add(this.tableRunawayQueue);
            // The last argument false means no ForeignKeyConstraint is created, so the relation
            // only links parent and child rows for navigation. A ResponseActions row may therefore
            // carry a ResponseActionTypeID that has no ResponseActionType row, and deleting a
            // parent does not cascade. ResponseActionType is the parent and ResponseActions the
            // child.
            this.Relations.Add(new DataRelation("FK_ResponseActions_ResponseActions", new DataColumn[] {
                        this.tableResponseActionType.ResponseActionTypeIDColumn}, new DataColumn[] {
                        this.tableResponseActions.ResponseActionTypeIDColumn}, false));
            // Links each Responses row to the ResponseActions rows with the same ResponseID. No
            // constraint is created, so child rows may be added before their parent or without
            // one. Parent and child columns must share a data type, or the relation cannot be
            // built.
            this.Relations.Add(new DataRelation("Responses_ResponseActions", new DataColumn[] {
                        this.tableResponses.ResponseIDColumn}, new DataColumn[] {
                        this.tableResponseActions.ResponseIDColumn}, false));
            // DisarmReasonID allows null in Responses. A Responses row with a null DisarmReasonID
            // simply has no parent through this relation; nothing fails.
            this.Relations.Add(new DataRelation("FK_Responses_DisarmReasons", new DataColumn[] {
                        this.tableDisarmReasons.DisarmReasonIDColumn}, new DataColumn[] {
                        this.tableResponses.DisarmReasonIDColumn}, false));
            // ResponseAlarmTypeID in Responses is nullable too, so a null value leaves the row
            // without a ResponseAlarmType parent rather than raising an error.
            this.Relations.Add(new DataRelation("ResponseAlarmType_Responses", new DataColumn[] {
                        this.tableResponseAlarmType.ResponseAlarmTypeIDColumn}, new DataColumn[] {
                        this.tableResponses.ResponseAlarmTypeIDColumn}, false));
            // ResponseQueue is keyed on ResponseID plus Created, so one Responses row can be the
            // parent of many queued rows, one per Created value. ResponseID is a long column on
            // both sides, which the relation requires.
            this.Relations.Add(new DataRelation("Responses_ResponseQueue", new DataColumn[] {
                        this.tableResponses.ResponseIDColumn}, new DataColumn[] {
                        this.tableResponseQueue.ResponseIDColumn}, false));
        }
        public partial class ResponseActionTypeDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// NewRow builds the row through NewRowFromBuilder below, which is why the cast to
            /// ResponseActionTypeRow holds. The row stays detached until it is added to Rows, and
            /// its Title starts at the empty-string default.
            /// </summary>
            public ResponseActionTypeRow NewResponseActionTypeRow() {
                return ((ResponseActionTypeRow)(this.NewRow()));
            }
            /// <summary>
            /// Declares two columns. The UniqueConstraint whose last argument is true also becomes
            /// the table's primary key, so Rows.Find works on ResponseActionTypeID, and a second
            /// row with an ID already present throws ConstraintException.
            /// </summary>
            private void InitClass() {
                this.columnResponseActionTypeID = new DataColumn("ResponseActionTypeID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnResponseActionTypeID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnResponseActionTypeID}, true));
                // Neither column takes null. Title has an empty-string default, so a new row
                // passes the null check even if Title is never set. ResponseActionTypeID has no
                // default and must be assigned before the row is added, or adding it throws
                // NoNullAllowedException.
                this.columnResponseActionTypeID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                this.columnTitle.DefaultValue = ((object)(""));
            }
            /// <summary>
            /// DataTable calls this each time it creates a row for this table, and that makes every
            /// row here a ResponseActionTypeRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ResponseActionTypeRow(builder);
            }
            /// <summary>
            /// Tells DataTable which row class this table uses, for instance when it allocates the
            /// array that Select returns. It must name the same class that NewRowFromBuilder
            /// creates.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(ResponseActionTypeRow);
            }
        }
        public partial class SchedulesDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Column fields cached from Columns. InitVars finds them again by name after cloning,
            /// so each must keep the exact name it was created with.
            /// </summary>
            private DataColumn columnScheduleID;
            private DataColumn columnScheduleTypeID;
            private DataColumn columnObjectID;
            private DataColumn columnAction;
            private DataColumn columnStartHour;
            private DataColumn columnStartMinute;
            private DataColumn columnEndHour;
            private DataColumn columnEndMinute;
            private DataColumn columnOnMonday;
            private DataColumn columnOnTuesday;
            private DataColumn columnOnWednesday;
            private DataColumn columnOnThursday;
            private DataColumn columnOnFriday;
            private DataColumn columnOnSaturday;
            private DataColumn columnOnSunday;
            private DataColumn columnOnPublicHoliday;
            private DataColumn columnIsEnabled;
            private DataColumn columnStartFrom;
            private DataColumn columnDeleteAfter;
            private DataColumn columnProcessedAt;
            /// <summary>
            /// Backing delegates for the four typed row-change events declared below. The add and
            /// remove accessors only combine and remove handlers on these fields.
            /// </summary>
            private SchedulesRowChangeEventHandler schedulesRowChanging;
            private SchedulesRowChangeEventHandler schedulesRowChanged;
            private SchedulesRowChangeEventHandler schedulesRowDeleting;
            private SchedulesRowChangeEventHandler schedulesRowDeleted;
            /// <summary>
            /// TableName is set before InitClass, so the name is already in place while the schema
            /// is built between BeginInit and EndInit.
            /// </summary>
            public SchedulesDataTable() {
                this.TableName = "Schedules";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            /// <summary>
            /// Each column property returns the table's own DataColumn object. That object can be
            /// used in row indexers, in DataRelation and to read the column's name for Select
            /// expressions.
            /// </summary>
            public DataColumn ScheduleIDColumn { get { return this.columnScheduleID; } }
            public DataColumn ScheduleTypeIDColumn { get { return this.columnScheduleTypeID; } }
            public DataColumn ObjectIDColumn { get { return this.columnObjectID; } }
            public DataColumn ActionColumn { get { return this.columnAction; } }
            public DataColumn StartHourColumn { get { return this.columnStartHour; } }
            public DataColumn StartMinuteColumn { get { return this.columnStartMinute; } }
            public DataColumn EndHourColumn { get { return this.columnEndHour; } }
            public DataColumn EndMinuteColumn { get { return this.columnEndMinute; } }
            public DataColumn OnMondayColumn { get { return this.columnOnMonday; } }
            public DataColumn OnTuesdayColumn { get { return this.columnOnTuesday; } }
            public DataColumn OnWednesdayColumn { get { return this.columnOnWednesday; } }
            public DataColumn OnThursdayColumn { get { return this.columnOnThursday; } }
            public DataColumn OnFridayColumn { get { return this.columnOnFriday; } }
            public DataColumn OnSaturdayColumn { get { return this.columnOnSaturday; } }
            public DataColumn OnSundayColumn { get { return this.columnOnSunday; } }
            public DataColumn OnPublicHolidayColumn { get { return this.columnOnPublicHoliday; } }
            public DataColumn IsEnabledColumn { get { return this.columnIsEnabled; } }
            public DataColumn StartFromColumn { get { return this.columnStartFrom; } }
            public DataColumn DeleteAfterColumn { get { return this.columnDeleteAfter; } }
            public DataColumn ProcessedAtColumn { get { return this.columnProcessedAt; } }
            /// <summary>
            /// Count is Rows.Count, which still includes rows marked Deleted until their changes
            /// are accepted.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Casts the row at a zero-based position. An index outside 0 to Count - 1 makes Rows
            /// throw IndexOutOfRangeException.
            /// </summary>
            public SchedulesRow this[int index] { get { return ((SchedulesRow)(this.Rows[index])); } }
            /// <summary>
            /// MethodImplOptions.Synchronized makes each add and remove lock on this table
            /// instance, so subscribers on different threads do not overwrite each other's handlers
            /// while the delegate is being combined.
            /// </summary>
            public event SchedulesRowChangeEventHandler SchedulesRowChanging {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.schedulesRowChanging += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.schedulesRowChanging -= value;
                }
            }
            public event SchedulesRowChangeEventHandler SchedulesRowChanged {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.schedulesRowChanged += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.schedulesRowChanged -= value;
                }
            }
            public event SchedulesRowChangeEventHandler SchedulesRowDeleting {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.schedulesRowDeleting += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.schedulesRowDeleting -= value;
                }
            }
            public event SchedulesRowChangeEventHandler SchedulesRowDeleted {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.schedulesRowDeleted += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.schedulesRowDeleted -= value;
                }
            }
            /// <summary>
            /// Adds a row that was built already. A row that belongs to another table makes
            /// Rows.Add throw ArgumentException. The null and unique checks run at this point,
            /// while EnforceConstraints is on.
            /// </summary>
            public void AddSchedulesRow(SchedulesRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// Rows.Find searches by the table's primary key with a single long value. It returns
            /// null when no row matches. If the table has no primary key, Find throws
            /// MissingPrimaryKeyException.
            /// </summary>
            public SchedulesRow FindByScheduleID(long ScheduleID) {
                return ((SchedulesRow)(this.Rows.Find(new object[] {
                            ScheduleID})));
            }
            /// <summary>
            /// Enumerates the DataRowCollection as plain objects, each of them a SchedulesRow.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// base.Clone makes the new instance through CreateInstance and copies columns and
            /// constraints, but no rows. InitVars then points the column fields at the clone's own
            /// columns, so the clone's column properties do not return this table's columns.
            /// </summary>
            public override DataTable Clone() {
                SchedulesDataTable cln = ((SchedulesDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// base.Clone uses this to make its new table. Without the override it would produce a
            /// plain DataTable, and the cast in Clone would fail.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new SchedulesDataTable();
            }
            /// <summary>
            /// Looks up each column by name. A name missing from Columns leaves that field null,
            /// and its property then returns null.
            /// </summary>
            internal void InitVars() {
                this.columnScheduleID = base.Columns["ScheduleID"];
                this.columnScheduleTypeID = base.Columns["ScheduleTypeID"];
                this.columnObjectID = base.Columns["ObjectID"];
                this.columnAction = base.Columns["Action"];
                this.columnStartHour = base.Columns["StartHour"];
                this.columnStartMinute = base.Columns["StartMinute"];
                this.columnEndHour = base.Columns["EndHour"];
                this.columnEndMinute = base.Columns["EndMinute"];
                this.columnOnMonday = base.Columns["OnMonday"];
                this.columnOnTuesday = base.Columns["OnTuesday"];
                this.columnOnWednesday = base.Columns["OnWednesday"];
                this.columnOnThursday = base.Columns["OnThursday"];
                this.columnOnFriday = base.Columns["OnFriday"];
                this.columnOnSaturday = base.Columns["OnSaturday"];
                this.columnOnSunday = base.Columns["OnSunday"];
                this.columnOnPublicHoliday = base.Columns["OnPublicHoliday"];
                this.columnIsEnabled = base.Columns["IsEnabled"];
                this.columnStartFrom = base.Columns["StartFrom"];
                this.columnDeleteAfter = base.Columns["DeleteAfter"];
                this.columnProcessedAt = base.Columns["ProcessedAt"];
            }
        }
        public partial class DisarmReasonsDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// DisarmReasonID is the parent column of the FK_Responses_DisarmReasons relation. The
            /// remaining three fields are ordinary columns.
            /// </summary>
            private DataColumn columnDisarmReasonID;
            private DataColumn columnTitle;
            private DataColumn columnIsGroup;
            private DataColumn columnIsResponse;
            private DisarmReasonsRowChangeEventHandler disarmReasonsRowChanging;
            private DisarmReasonsRowChangeEventHandler disarmReasonsRowChanged;
            private DisarmReasonsRowChangeEventHandler disarmReasonsRowDeleting;
            private DisarmReasonsRowChangeEventHandler disarmReasonsRowDeleted;
            /// <summary>
            /// Same construction pattern as the other tables: name first, then the schema inside
            /// BeginInit and EndInit.
            /// </summary>
            public DisarmReasonsDataTable() {
                this.TableName = "DisarmReasons";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn DisarmReasonIDColumn { get { return this.columnDisarmReasonID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            public DataColumn IsGroupColumn { get { return this.columnIsGroup; } }
            public DataColumn IsResponseColumn { get { return this.columnIsResponse; } }
            public int Count { get { return this.Rows.Count; } }
            public DisarmReasonsRow this[int index] { get { return ((DisarmReasonsRow)(this.Rows[index])); } }
            public event DisarmReasonsRowChangeEventHandler DisarmReasonsRowChanging {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.disarmReasonsRowChanging += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.disarmReasonsRowChanging -= value;
                }
            }
            public event DisarmReasonsRowChangeEventHandler DisarmReasonsRowChanged {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.disarmReasonsRowChanged += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.disarmReasonsRowChanged -= value;
                }
            }
            public event DisarmReasonsRowChangeEventHandler DisarmReasonsRowDeleting {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.disarmReasonsRowDeleting += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.disarmReasonsRowDeleting -= value;
                }
            }
            public event DisarmReasonsRowChangeEventHandler DisarmReasonsRowDeleted {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.disarmReasonsRowDeleted += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.disarmReasonsRowDeleted -= value;
                }
            }
            /// <summary>
            /// Rows.Add runs the null and unique checks when it is called. A row taken from a
            /// different table throws ArgumentException.
            /// </summary>
            public void AddDisarmReasonsRow(DisarmReasonsRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// The single int value is matched against the table's primary key. The method returns
            /// null when no DisarmReasons row has that ID.
            /// </summary>
            public DisarmReasonsRow FindByDisarmReasonID(int DisarmReasonID) {
                return ((DisarmReasonsRow)(this.Rows.Find(new object[] {
                            DisarmReasonID})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
        }
        public partial class ResponseAlarmTypeDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// NewRow goes through NewRowFromBuilder, so the cast holds. The new row is detached
            /// and starts with Title as an empty string and IsIncident as false.
            /// </summary>
            public ResponseAlarmTypeRow NewResponseAlarmTypeRow() {
                return ((ResponseAlarmTypeRow)(this.NewRow()));
            }
            /// <summary>
            /// Four columns, with ResponseAlarmTypeID as the primary key. IsIncident is required
            /// and defaults to false. AlwaysRaise has neither rule set, so a new row holds DBNull
            /// there until it is assigned.
            /// </summary>
            private void InitClass() {
                this.columnResponseAlarmTypeID = new DataColumn("ResponseAlarmTypeID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnResponseAlarmTypeID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnIsIncident = new DataColumn("IsIncident", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsIncident);
                this.columnAlwaysRaise = new DataColumn("AlwaysRaise", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAlwaysRaise);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnResponseAlarmTypeID}, true));
                // ResponseAlarmTypeID has no default, so it must be set before adding the row.
                // Title and IsIncident pass the null check through their defaults.
                this.columnResponseAlarmTypeID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                this.columnTitle.DefaultValue = ((object)(""));
                this.columnIsIncident.AllowDBNull = false;
                this.columnIsIncident.DefaultValue = ((object)(false));
            }
            /// <summary>
            /// Makes every row of this table a ResponseAlarmTypeRow, which the casts in
            /// NewResponseAlarmTypeRow rely on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ResponseAlarmTypeRow(builder);
            }
            /// <summary>
            /// Must match the class created by NewRowFromBuilder, because DataTable uses it to type
            /// the row arrays it returns.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(ResponseAlarmTypeRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ResponsesDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// One field per column, bound by InitClass and again by InitVars after cloning.
            /// Several of them form the primary key and ResponseID is unique, as set in InitClass.
            /// </summary>
            private DataColumn columnResponseID;
            private DataColumn columnServerID;
            private DataColumn columnInput1;
            private DataColumn columnInput2;
            private DataColumn columnServerTypeEventNum;
            private DataColumn columnGroupID;
            private DataColumn columnTitle;
            private DataColumn columnArmed;
            private DataColumn columnToggleArmAt;
            private DataColumn columnDisarmReasonID;
            private DataColumn columnPriority;
            private DataColumn columnAutoHandle;
            private DataColumn columnLastOccurred;
            private DataColumn columnScriptID;
            private DataColumn columnRunawayThreshold;
            private DataColumn columnRunawayMinutes;
            private DataColumn columnRunawayStarted;
            private DataColumn columnRunawayCount;
            private DataColumn columnAwaitingRestore;
            private DataColumn columnExpected;
            private DataColumn columnResponseAlarmTypeID;
            /// <summary>
            /// Builds the schema on construction, so a new table has all twenty-one columns and its
            /// constraints but no rows.
            /// </summary>
            public ResponsesDataTable() {
                this.TableName = "Responses";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ResponseIDColumn { get { return this.columnResponseID; } }
            public DataColumn ServerIDColumn { get { return this.columnServerID; } }
            public DataColumn Input1Column { get { return this.columnInput1; } }
            public DataColumn Input2Column { get { return this.columnInput2; } }
            public DataColumn ServerTypeEventNumColumn { get { return this.columnServerTypeEventNum; } }
            public DataColumn GroupIDColumn { get { return this.columnGroupID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            public DataColumn ArmedColumn { get { return this.columnArmed; } }
            public DataColumn ToggleArmAtColumn { get { return this.columnToggleArmAt; } }
            public DataColumn DisarmReasonIDColumn { get { return this.columnDisarmReasonID; } }
            public DataColumn PriorityColumn { get { return this.columnPriority; } }
            public DataColumn AutoHandleColumn { get { return this.columnAutoHandle; } }
            public DataColumn LastOccurredColumn { get { return this.columnLastOccurred; } }
            public DataColumn ScriptIDColumn { get { return this.columnScriptID; } }
            public DataColumn RunawayThresholdColumn { get { return this.columnRunawayThreshold; } }
            public DataColumn RunawayMinutesColumn { get { return this.columnRunawayMinutes; } }
            public DataColumn RunawayStartedColumn { get { return this.columnRunawayStarted; } }
            public DataColumn RunawayCountColumn { get { return this.columnRunawayCount; } }
            public DataColumn AwaitingRestoreColumn { get { return this.columnAwaitingRestore; } }
            public DataColumn ExpectedColumn { get { return this.columnExpected; } }
            public DataColumn ResponseAlarmTypeIDColumn { get { return this.columnResponseAlarmTypeID; } }
            /// <summary>
            /// Number of rows in Rows, including any marked Deleted but not yet accepted.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            public ResponsesRow this[int index] { get { return ((ResponsesRow)(this.Rows[index])); } }
            /// <summary>
            /// Priority, RunawayThreshold, RunawayMinutes and RunawayCount reject null and have no
            /// default. A row added without one of them set throws NoNullAllowedException, as do
            /// rows missing ResponseID, ServerID, Input1, Input2 or ServerTypeEventNum.
            /// </summary>
            public void AddResponsesRow(ResponsesRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// The new row starts with Title as an empty string and with Armed, AutoHandle and
            /// AwaitingRestore false. Every other column holds DBNull until it is set.
            /// </summary>
            public ResponsesRow NewResponsesRow() {
                return ((ResponsesRow)(this.NewRow()));
            }
            /// <summary>
            /// Values must come in primary key order: ServerTypeEventNum, Input2, Input1, ServerID.
            /// For example, (7, 0, 3, 12) finds the row with ServerTypeEventNum 7, Input2 0, Input1
            /// 3 and ServerID 12. Swapping the arguments finds a different row or none. Returns
            /// null when nothing matches.
            /// </summary>
            public ResponsesRow FindByServerTypeEventNumInput2Input1ServerID(int ServerTypeEventNum, int Input2, int Input1, int ServerID) {
                return ((ResponsesRow)(this.Rows.Find(new object[] {
                            ServerTypeEventNum,
                            Input2,
                            Input1,
                            ServerID})));
            }
            /// <summary>
            /// ResponseID is not the primary key, so Rows.Find cannot be used. Instead a filter
            /// such as "ResponseID = 42" is built for responseID 42, and Select evaluates it over
            /// the table's current rows. ResponseID is unique, so at most one row matches, and an
            /// empty result gives null.
            /// </summary>
            public ResponsesRow FindByResponseID(long responseID) {
                // The cast to ResponsesRow[] works because Select creates its array with the type
                // from GetRowType rather than as DataRow[].
                ResponsesRow[] rows = ((ResponsesRow[])(this.Select("ResponseID = " + responseID.ToString())));
                return (rows.Length == 0) ? null : rows[0];
            }
            /// <summary>
            /// Returns the enumerator of Rows. Each item is a ResponsesRow typed as object.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies the schema, including the composite key and the unique ResponseID constraint,
            /// into a new table made by CreateInstance. InitVars then rebinds the column fields to
            /// the clone's own columns.
            /// </summary>
            public override DataTable Clone() {
                ResponsesDataTable cln = ((ResponsesDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Lets base.Clone and other DataTable code create a ResponsesDataTable, so the cast in
            /// Clone succeeds.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new ResponsesDataTable();
            }
            /// <summary>
            /// Rebinds all twenty-one column fields by name. A missing name leaves that field null.
            /// </summary>
            internal void InitVars() {
                this.columnResponseID = base.Columns["ResponseID"];
                this.columnServerID = base.Columns["ServerID"];
                this.columnInput1 = base.Columns["Input1"];
                this.columnInput2 = base.Columns["Input2"];
                this.columnServerTypeEventNum = base.Columns["ServerTypeEventNum"];
                this.columnGroupID = base.Columns["GroupID"];
                this.columnTitle = base.Columns["Title"];
                this.columnArmed = base.Columns["Armed"];
                this.columnToggleArmAt = base.Columns["ToggleArmAt"];
                this.columnDisarmReasonID = base.Columns["DisarmReasonID"];
                this.columnPriority = base.Columns["Priority"];
                this.columnAutoHandle = base.Columns["AutoHandle"];
                this.columnLastOccurred = base.Columns["LastOccurred"];
                this.columnScriptID = base.Columns["ScriptID"];
                this.columnRunawayThreshold = base.Columns["RunawayThreshold"];
                this.columnRunawayMinutes = base.Columns["RunawayMinutes"];
                this.columnRunawayStarted = base.Columns["RunawayStarted"];
                this.columnRunawayCount = base.Columns["RunawayCount"];
                this.columnAwaitingRestore = base.Columns["AwaitingRestore"];
                this.columnExpected = base.Columns["Expected"];
                this.columnResponseAlarmTypeID = base.Columns["ResponseAlarmTypeID"];
            }
            /// <summary>
            /// Columns are added in this order, which fixes their ordinal positions. ResponseID is
            /// a long; the IDs and counters are int; ToggleArmAt, LastOccurred and RunawayStarted
            /// are DateTime; the flags are bool.
            /// </summary>
            private void InitClass() {
                this.columnResponseID = new DataColumn("ResponseID", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnResponseID);
                this.columnServerID = new DataColumn("ServerID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnServerID);
                this.columnInput1 = new DataColumn("Input1", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnInput1);
                this.columnInput2 = new DataColumn("Input2", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnInput2);
                this.columnServerTypeEventNum = new DataColumn("ServerTypeEventNum", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnServerTypeEventNum);
                this.columnGroupID = new DataColumn("GroupID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnGroupID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnArmed = new DataColumn("Armed", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnArmed);
                this.columnToggleArmAt = new DataColumn("ToggleArmAt", typeof(global::System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnToggleArmAt);
                this.columnDisarmReasonID = new DataColumn("DisarmReasonID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnDisarmReasonID);
                this.columnPriority = new DataColumn("Priority", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnPriority);
                this.columnAutoHandle = new DataColumn("AutoHandle", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAutoHandle);
                this.columnLastOccurred = new DataColumn("LastOccurred", typeof(global::System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnLastOccurred);
                this.columnScriptID = new DataColumn("ScriptID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnScriptID);
                this.columnRunawayThreshold = new DataColumn("RunawayThreshold", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnRunawayThreshold);
                this.columnRunawayMinutes = new DataColumn("RunawayMinutes", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnRunawayMinutes);
                this.columnRunawayStarted = new DataColumn("RunawayStarted", typeof(global::System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnRunawayStarted);
                this.columnRunawayCount = new DataColumn("RunawayCount", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnRunawayCount);
                this.columnAwaitingRestore = new DataColumn("AwaitingRestore", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAwaitingRestore);
                this.columnExpected = new DataColumn("Expected", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnExpected);
                this.columnResponseAlarmTypeID = new DataColumn("ResponseAlarmTypeID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnResponseAlarmTypeID);
                // The primary key spans four columns in this order. Two rows with
                // ServerTypeEventNum 7, Input2 0, Input1 3 and ServerID 12 collide, and adding the
                // second throws ConstraintException, even if their ResponseID values differ.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnServerTypeEventNum,
                                this.columnInput2,
                                this.columnInput1,
                                this.columnServerID}, true));
                // Key and counter columns reject null. GroupID, ToggleArmAt, DisarmReasonID,
                // LastOccurred, ScriptID, RunawayStarted, Expected and ResponseAlarmTypeID stay
                // nullable. Title, Armed, AutoHandle and AwaitingRestore get defaults so new rows
                // pass the check.
                this.columnResponseID.AllowDBNull = false;
                this.columnServerID.AllowDBNull = false;
                this.columnInput1.AllowDBNull = false;
                this.columnInput2.AllowDBNull = false;
                this.columnServerTypeEventNum.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                this.columnTitle.DefaultValue = ((object)(""));
                this.columnArmed.AllowDBNull = false;
                this.columnArmed.DefaultValue = ((object)(false));
                this.columnPriority.AllowDBNull = false;
                this.columnAutoHandle.AllowDBNull = false;
                this.columnAutoHandle.DefaultValue = ((object)(false));
                this.columnRunawayThreshold.AllowDBNull = false;
                this.columnRunawayMinutes.AllowDBNull = false;
                this.columnRunawayCount.AllowDBNull = false;
                this.columnAwaitingRestore.AllowDBNull = false;
                this.columnAwaitingRestore.DefaultValue = ((object)(false));
                // Setting Unique adds a second unique constraint apart from the primary key. A
                // duplicate ResponseID throws ConstraintException even when the four key columns
                // differ, and this is what keeps FindByResponseID to at most one match.
                this.columnResponseID.Unique = true;
            }
            /// <summary>
            /// Makes each created row a ResponsesRow, which NewResponsesRow and the indexer cast
            /// to.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ResponsesRow(builder);
            }
            /// <summary>
            /// Gives Select the row type for its result array, which the ResponsesRow[] cast in
            /// FindByResponseID depends on.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(ResponsesRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ResponseQueueDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Fields for the seven columns. ResponseID and Created together form the primary key
            /// set in InitClass.
            /// </summary>
            private DataColumn columnResponseID;
            private DataColumn columnCreated;
            private DataColumn columnTimeOnServer;
            private DataColumn columnExtraText;
            private DataColumn columnEventID;
            private DataColumn columnEventRecordID;
            private DataColumn columnGroupRemoteTypeID;
            /// <summary>
            /// Builds the schema inside BeginInit and EndInit under the name ResponseQueue. That is
            /// the name InitVars in the DataSet uses to find this table again.
            /// </summary>
            public ResponseQueueDataTable() {
                this.TableName = "ResponseQueue";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ResponseIDColumn { get { return this.columnResponseID; } }
            public DataColumn CreatedColumn { get { return this.columnCreated; } }
            public DataColumn TimeOnServerColumn { get { return this.columnTimeOnServer; } }
            public DataColumn ExtraTextColumn { get { return this.columnExtraText; } }
            public DataColumn EventIDColumn { get { return this.columnEventID; } }
            public DataColumn EventRecordIDColumn { get { return this.columnEventRecordID; } }
            public DataColumn GroupRemoteTypeIDColumn { get { return this.columnGroupRemoteTypeID; } }
            public int Count { get { return this.Rows.Count; } }
            public ResponseQueueRow this[int index] { get { return ((ResponseQueueRow)(this.Rows[index])); } }
            /// <summary>
            /// Rows.Add applies the not-null rules and the ResponseID plus Created key. A second
            /// row with the same pair throws ConstraintException.
            /// </summary>
            public void AddResponseQueueRow(ResponseQueueRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// The new row starts with ExtraText as an empty string. ResponseID and Created have no
            /// default and must be set before adding it.
            /// </summary>
            public ResponseQueueRow NewResponseQueueRow() {
                return ((ResponseQueueRow)(this.NewRow()));
            }
            /// <summary>
            /// Values come in key order, ResponseID then Created. Created must equal the stored
            /// DateTime to the tick, so a time that differs only in milliseconds finds nothing and
            /// the method returns null.
            /// </summary>
            public ResponseQueueRow FindByResponseIDCreated(long ResponseID, global::System.DateTime Created) {
                return ((ResponseQueueRow)(this.Rows.Find(new object[] {
                            ResponseID,
                            Created})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies columns and the composite key but no rows, then rebinds the column fields to
            /// the clone's columns through InitVars.
            /// </summary>
            public override DataTable Clone() {
                ResponseQueueDataTable cln = ((ResponseQueueDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Lets base.Clone create a ResponseQueueDataTable instead of a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new ResponseQueueDataTable();
            }
            /// <summary>
            /// Rebinds the seven column fields by name. A missing name leaves that field null.
            /// </summary>
            internal void InitVars() {
                this.columnResponseID = base.Columns["ResponseID"];
                this.columnCreated = base.Columns["Created"];
                this.columnTimeOnServer = base.Columns["TimeOnServer"];
                this.columnExtraText = base.Columns["ExtraText"];
                this.columnEventID = base.Columns["EventID"];
                this.columnEventRecordID = base.Columns["EventRecordID"];
                this.columnGroupRemoteTypeID = base.Columns["GroupRemoteTypeID"];
            }
            /// <summary>
            /// ResponseID, EventID and EventRecordID are long; Created and TimeOnServer are
            /// DateTime; ExtraText is a string.
            /// </summary>
            private void InitClass() {
                this.columnResponseID = new DataColumn("ResponseID", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnResponseID);
                this.columnCreated = new DataColumn("Created", typeof(global::System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnCreated);
                this.columnTimeOnServer = new DataColumn("TimeOnServer", typeof(global::System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnTimeOnServer);
                this.columnExtraText = new DataColumn("ExtraText", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnExtraText);
                this.columnEventID = new DataColumn("EventID", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnEventID);
                this.columnEventRecordID = new DataColumn("EventRecordID", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnEventRecordID);
                // A byte column holds only 0 to 255. Assigning a larger or negative number fails
                // with an exception instead of being stored.
                this.columnGroupRemoteTypeID = new DataColumn("GroupRemoteTypeID", typeof(byte), null, MappingType.Element);
                base.Columns.Add(this.columnGroupRemoteTypeID);
                // The primary key pairs ResponseID with Created, so one response can appear many
                // times as long as each row has a different Created value.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnResponseID,
                                this.columnCreated}, true));
                // TimeOnServer, EventID, EventRecordID and GroupRemoteTypeID stay nullable with no
                // default. ExtraText rejects null but defaults to an empty string.
                this.columnResponseID.AllowDBNull = false;
                this.columnCreated.AllowDBNull = false;
                this.columnExtraText.AllowDBNull = false;
                this.columnExtraText.DefaultValue = ((object)(""));
            }
            /// <summary>
            /// Makes every created row a ResponseQueueRow for the casts in NewResponseQueueRow and
            /// the indexer.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ResponseQueueRow(builder);
            }
            /// <summary>
            /// Names the row class used for arrays that Select returns.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(ResponseQueueRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class RestoreQueueDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Five column fields. The first four form the primary key, and Created is a plain
            /// required column.
            /// </summary>
            private DataColumn columnServerID;
            private DataColumn columnInput1;
            private DataColumn columnInput2;
            private DataColumn columnServerTypeEventNum;
            private DataColumn columnCreated;
            /// <summary>
            /// Builds the schema on construction, and the table name lets the DataSet's InitVars
            /// find it.
            /// </summary>
            public RestoreQueueDataTable() {
                this.TableName = "RestoreQueue";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ServerIDColumn { get { return this.columnServerID; } }
            public DataColumn Input1Column { get { return this.columnInput1; } }
            public DataColumn Input2Column { get { return this.columnInput2; } }
            public DataColumn ServerTypeEventNumColumn { get { return this.columnServerTypeEventNum; } }
            public DataColumn CreatedColumn { get { return this.columnCreated; } }
            public int Count { get { return this.Rows.Count; } }
            public RestoreQueueRow this[int index] { get { return ((RestoreQueueRow)(this.Rows[index])); } }
            /// <summary>
            /// All five columns reject null and none has a default. Adding a row with any of them
            /// unset throws NoNullAllowedException, and a row repeating the four-part key throws
            /// ConstraintException.
            /// </summary>
            public void AddRestoreQueueRow(RestoreQueueRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// The returned row holds DBNull in all five columns, so each one must be assigned
            /// before it can be added.
            /// </summary>
            public RestoreQueueRow NewRestoreQueueRow() {
                return ((RestoreQueueRow)(this.NewRow()));
            }
            /// <summary>
            /// Key order here is ServerID, Input1, Input2, ServerTypeEventNum, which is not the
            /// order of the Responses key. Values taken from a
            /// FindByServerTypeEventNumInput2Input1ServerID call have to be reordered. Returns null
            /// when no row matches.
            /// </summary>
            public RestoreQueueRow FindByServerIDInput1Input2ServerTypeEventNum(int ServerID, int Input1, int Input2, int ServerTypeEventNum) {
                return ((RestoreQueueRow)(this.Rows.Find(new object[] {
                            ServerID,
                            Input1,
                            Input2,
                            ServerTypeEventNum})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies the schema and key into a new table made by CreateInstance, then rebinds the
            /// column fields to the clone's own columns.
            /// </summary>
            public override DataTable Clone() {
                RestoreQueueDataTable cln = ((RestoreQueueDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Makes base.Clone produce a RestoreQueueDataTable, so the cast in Clone holds.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new RestoreQueueDataTable();
            }
            /// <summary>
            /// Rebinds the five column fields by name, leaving null for any name not found.
            /// </summary>
            internal void InitVars() {
                this.columnServerID = base.Columns["ServerID"];
                this.columnInput1 = base.Columns["Input1"];
                this.columnInput2 = base.Columns["Input2"];
                this.columnServerTypeEventNum = base.Columns["ServerTypeEventNum"];
                this.columnCreated = base.Columns["Created"];
            }
            /// <summary>
            /// Four int columns and one DateTime column, added in this order, which fixes their
            /// ordinal positions.
            /// </summary>
            private void InitClass() {
                this.columnServerID = new DataColumn("ServerID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnServerID);
                this.columnInput1 = new DataColumn("Input1", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnInput1);
                this.columnInput2 = new DataColumn("Input2", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnInput2);
                this.columnServerTypeEventNum = new DataColumn("ServerTypeEventNum", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnServerTypeEventNum);
                this.columnCreated = new DataColumn("Created", typeof(global::System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnCreated);
                // Created is not part of the key, so the table holds at most one row for each
                // ServerID, Input1, Input2 and ServerTypeEventNum combination, whatever its
                // Created time.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnServerID,
                                this.columnInput1,
                                this.columnInput2,
                                this.columnServerTypeEventNum}, true));
                // Every column, Created included, is required.
                this.columnServerID.AllowDBNull = false;
                this.columnInput1.AllowDBNull = false;
                this.columnInput2.AllowDBNull = false;
                this.columnServerTypeEventNum.AllowDBNull = false;
                this.columnCreated.AllowDBNull = false;
            }
            /// <summary>
            /// Makes each created row a RestoreQueueRow for the casts in NewRestoreQueueRow and the
            /// indexer.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new RestoreQueueRow(builder);
            }
            /// <summary>
            /// Names the row class that DataTable uses for the arrays Select returns.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(RestoreQueueRow);
            }
        }
        public partial class RunawayQueueDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// columnCount backs the data column named Count. It has nothing to do with the Count
            /// property, which counts rows.
            /// </summary>
            private DataColumn columnServerID;
            private DataColumn columnInput1;
            private DataColumn columnInput2;
            private DataColumn columnServerTypeEventNum;
            private DataColumn columnStarted;
            private DataColumn columnCount;
            /// <summary>
            /// Backing delegates for the four typed events. The accessors below only add and remove
            /// handlers on them.
            /// </summary>
            private RunawayQueueRowChangeEventHandler runawayQueueRowChanging;
            private RunawayQueueRowChangeEventHandler runawayQueueRowChanged;
            private RunawayQueueRowChangeEventHandler runawayQueueRowDeleting;
            private RunawayQueueRowChangeEventHandler runawayQueueRowDeleted;
            /// <summary>
            /// Sets the name RunawayQueue, then builds columns and key inside BeginInit and
            /// EndInit.
            /// </summary>
            public RunawayQueueDataTable() {
                this.TableName = "RunawayQueue";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ServerIDColumn { get { return this.columnServerID; } }
            public DataColumn Input1Column { get { return this.columnInput1; } }
            public DataColumn Input2Column { get { return this.columnInput2; } }
            public DataColumn ServerTypeEventNumColumn { get { return this.columnServerTypeEventNum; } }
            public DataColumn StartedColumn { get { return this.columnStarted; } }
            /// <summary>
            /// CountColumn is the DataColumn named Count. The Count property below returns the
            /// number of rows and never reads that column.
            /// </summary>
            public DataColumn CountColumn { get { return this.columnCount; } }
            /// <summary>
            /// Rows.Count, which includes rows marked Deleted until their changes are accepted.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            public RunawayQueueRow this[int index] { get { return ((RunawayQueueRow)(this.Rows[index])); } }
            /// <summary>
            /// Each accessor locks on this table instance through MethodImplOptions.Synchronized,
            /// so handlers added from different threads are not lost.
            /// </summary>
            public event RunawayQueueRowChangeEventHandler RunawayQueueRowChanging {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.runawayQueueRowChanging += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.runawayQueueRowChanging -= value;
                }
            }
            public event RunawayQueueRowChangeEventHandler RunawayQueueRowChanged {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.runawayQueueRowChanged += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.runawayQueueRowChanged -= value;
                }
            }
            public event RunawayQueueRowChangeEventHandler RunawayQueueRowDeleting {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.runawayQueueRowDeleting += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.runawayQueueRowDeleting -= value;
                }
            }
            public event RunawayQueueRowChangeEventHandler RunawayQueueRowDeleted {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.runawayQueueRowDeleted += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.runawayQueueRowDeleted -= value;
                }
            }
            /// <summary>
            /// Runs the not-null and key checks when it is called. Because the key is ServerID
            /// alone, a second row for the same server throws ConstraintException.
            /// </summary>
            public void AddRunawayQueueRow(RunawayQueueRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// All six columns reject null and none has a default, so a new row must have every
            /// value set before it is added.
            /// </summary>
            public RunawayQueueRow NewRunawayQueueRow() {
                return ((RunawayQueueRow)(this.NewRow()));
            }
            /// <summary>
            /// ServerID alone is the primary key, so at most one row per server can exist. Input1,
            /// Input2 and ServerTypeEventNum are stored but cannot be searched by here. Returns
            /// null when the server has no row.
            /// </summary>
            public RunawayQueueRow FindByServerID(int ServerID) {
                return ((RunawayQueueRow)(this.Rows.Find(new object[] {
                            ServerID})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies columns and the ServerID key into a new table made by CreateInstance, then
            /// rebinds the column fields through InitVars.
            /// </summary>
            public override DataTable Clone() {
                RunawayQueueDataTable cln = ((RunawayQueueDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Makes base.Clone create a RunawayQueueDataTable, so the cast in Clone succeeds.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new RunawayQueueDataTable();
            }
            /// <summary>
            /// Rebinds the six fields by name. The lookup of "Count" fetches the column, not the
            /// row-count property.
            /// </summary>
            internal void InitVars() {
                this.columnServerID = base.Columns["ServerID"];
                this.columnInput1 = base.Columns["Input1"];
                this.columnInput2 = base.Columns["Input2"];
                this.columnServerTypeEventNum = base.Columns["ServerTypeEventNum"];
                this.columnStarted = base.Columns["Started"];
                this.columnCount = base.Columns["Count"];
            }
            /// <summary>
            /// Four int identifying columns, a DateTime Started and an int Count, added in this
            /// order.
            /// </summary>
            private void InitClass() {
                this.columnServerID = new DataColumn("ServerID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnServerID);
                this.columnInput1 = new DataColumn("Input1", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnInput1);
                this.columnInput2 = new DataColumn("Input2", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnInput2);
                this.columnServerTypeEventNum = new DataColumn("ServerTypeEventNum", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnServerTypeEventNum);
                this.columnStarted = new DataColumn("Started", typeof(global::System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnStarted);
                this.columnCount = new DataColumn("Count", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnCount);
                // Only ServerID goes into the key, so two rows for the same server but different
                // inputs collide. For example, ServerID 12 with Input1 3 and then ServerID 12 with
                // Input1 4 throws on the second add.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnServerID}, true));
                // All six columns are required. Rows must come fully filled in, because none of
                // the columns has a default.
                this.columnServerID.AllowDBNull = false;
                this.columnInput1.AllowDBNull = false;
                this.columnInput2.AllowDBNull = false;
                this.columnServerTypeEventNum.AllowDBNull = false;
                this.columnStarted.AllowDBNull = false;
                this.columnCount.AllowDBNull = false;
            }
            /// <summary>
            /// Makes every created row a RunawayQueueRow, which the casts in NewRunawayQueueRow and
            /// the indexer rely on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new RunawayQueueRow(builder);
            }
        }
    }
}
