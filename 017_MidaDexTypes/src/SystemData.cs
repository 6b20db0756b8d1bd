// The typed DataSet SystemData: preferences, public holidays and the notification message templates
// (the message and the ids of the users it goes to, which the proxy sends), with the columns that
// DataStore, the ISystemDataSource calls and the proxy's DataFactory name.
using System.Data;

namespace MidaDex.Types {
    public partial class SystemData : DataSet {
        /// <summary>
        /// These are typed handles to tables held in Tables. InitClass sets them when it builds the
        /// set, and InitVars sets them again by table name after a clone, so they keep pointing at
        /// this set's own tables.
        /// </summary>
        private PrefsDataTable tablePrefs;
        private PublicHolidaysDataTable tablePublicHolidays;
        private NotificationMessageTemplatesDataTable tableNotificationMessageTemplates;
        /// <summary>
        /// InitClass runs between BeginInit and EndInit and creates and adds all three tables, so a
        /// new set is empty but already has every column and key.
        /// </summary>
        public SystemData() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        /// <summary>
        /// Returns the cached field, not Tables["Prefs"], so it is correct only while InitClass or
        /// InitVars has kept the field in step with Tables.
        /// </summary>
        public PrefsDataTable Prefs { get { return this.tablePrefs; } }
        public PublicHolidaysDataTable PublicHolidays { get { return this.tablePublicHolidays; } }
        public NotificationMessageTemplatesDataTable NotificationMessageTemplates { get { return this.tableNotificationMessageTemplates; } }
        /// <summary>
        /// DataSet.Clone copies the schema but not the rows. The copied fields would still point at
        /// this set's tables, so InitVars binds them to the clone's own tables before the clone is
        /// returned.
        /// </summary>
        public override DataSet Clone() {
            SystemData cln = ((SystemData)(base.Clone()));
            cln.InitVars();
            return cln;
        }
        /// <summary>
        /// Looks up each table by name and casts it to its typed class. A missing table leaves its
        /// field null and skips its column rebinding. A table with that name but another class
        /// makes the cast throw InvalidCastException.
        /// </summary>
        internal void InitVars() {
            this.tablePrefs = ((PrefsDataTable)(base.Tables["Prefs"]));
            if ((this.tablePrefs != null)) {
                this.tablePrefs.InitVars();
            }
            this.tablePublicHolidays = ((PublicHolidaysDataTable)(base.Tables["PublicHolidays"]));
            if ((this.tablePublicHolidays != null)) {
                this.tablePublicHolidays.InitVars();
            }
            this.tableNotificationMessageTemplates = ((NotificationMessageTemplatesDataTable)(base.Tables["NotificationMessageTemplates"]));
            if ((this.tableNotificationMessageTemplates != null)) {
                this.tableNotificationMessageTemplates.InitVars();
            }
        }
        /// <summary>
        /// Sets the XML identity of the set and adds the tables in this order: Prefs,
        /// PublicHolidays, NotificationMessageTemplates.
        /// </summary>
        private void InitClass() {
            this.DataSetName = "SystemData";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/SystemData.xsd";
            // With constraints enforced, adding a row whose key repeats an existing key throws
            // ConstraintException, so no duplicate is stored.
            this.EnforceConstraints = true;
            this.tablePrefs = new PrefsDataTable();
            base.Tables.Add(this.tablePrefs);
            this.tablePublicHolidays = new PublicHolidaysDataTable();
            base.Tables.Add(this.tablePublicHolidays);
            this.tableNotificationMessageTemplates = new NotificationMessageTemplatesDataTable();
            base.Tables.Add(this.tableNotificationMessageTemplates);
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class PrefsDataTable : DataTable, global::System.Collections.IEnumerable {
            private DataColumn columnPrefID;
            private DataColumn columnTitle;
            private DataColumn columnValue;
            /// <summary>
            /// The table is named before InitClass runs, so SystemData's lookup by "Prefs" finds
            /// it.
            /// </summary>
            public PrefsDataTable() {
                this.TableName = "Prefs";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn PrefIDColumn { get { return this.columnPrefID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            public DataColumn ValueColumn { get { return this.columnValue; } }
            /// <summary>
            /// Rows.Count also counts rows marked Deleted until AcceptChanges removes them.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// The cast holds because NewRowFromBuilder makes every row of this table a PrefsRow.
            /// An index outside 0 to Count-1 throws IndexOutOfRangeException.
            /// </summary>
            public PrefsRow this[int index] { get { return ((PrefsRow)(this.Rows[index])); } }
            /// <summary>
            /// Throws NoNullAllowedException if PrefID was never set, because that column has no
            /// default and forbids DBNull. Throws ConstraintException if another row already has
            /// the same PrefID.
            /// </summary>
            public void AddPrefsRow(PrefsRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// Returns a detached row with Title "" and Value DBNull. The row is not in Rows until
            /// AddPrefsRow adds it.
            /// </summary>
            public PrefsRow NewPrefsRow() {
                return ((PrefsRow)(this.NewRow()));
            }
            /// <summary>
            /// Rows.Find searches the primary key set up in InitClass. It returns null, not an
            /// exception, when no row matches; for example, FindByPrefID(5) on an empty table gives
            /// null.
            /// </summary>
            public PrefsRow FindByPrefID(int PrefID) {
                return ((PrefsRow)(this.Rows.Find(new object[] {
                            PrefID})));
            }
            /// <summary>
            /// Enumerates Rows, so a foreach over the table yields PrefsRow objects typed as
            /// object.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// The copied column fields would still point at this table's columns, so InitVars
            /// looks them up again by name in the copy.
            /// </summary>
            public override DataTable Clone() {
                PrefsDataTable cln = ((PrefsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// DataTable calls this whenever it needs a new table of this kind, as in Clone, so the
            /// copy is a PrefsDataTable and the cast in Clone succeeds.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new PrefsDataTable();
            }
            /// <summary>
            /// These names must match the ones given in InitClass. A name that matches no column
            /// leaves that field null, and the row property that uses it then fails.
            /// </summary>
            internal void InitVars() {
                this.columnPrefID = base.Columns["PrefID"];
                this.columnTitle = base.Columns["Title"];
                this.columnValue = base.Columns["Value"];
            }
            private void InitClass() {
                this.columnPrefID = new DataColumn("PrefID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnPrefID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnValue = new DataColumn("Value", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnValue);
                // The true argument makes this constraint the primary key, which Rows.Find in
                // FindByPrefID requires. While EnforceConstraints is on, a second row with the
                // same PrefID is refused.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnPrefID}, true));
                this.columnPrefID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                // The "" default lets a new row be added without setting Title, even though Title
                // forbids DBNull. Value has neither rule, so it is the only column here that can
                // hold DBNull.
                this.columnTitle.DefaultValue = ((object)(""));
            }
            /// <summary>
            /// Makes NewRow, and rows loaded into the table, produce PrefsRow instances; the casts
            /// in the indexer, NewPrefsRow and FindByPrefID depend on this.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new PrefsRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(PrefsRow);
            }
        }
        public partial class PrefsRow : DataRow {
            /// <summary>
            /// Cached in the constructor so each property reaches its column through the table's
            /// typed column properties.
            /// </summary>
            private PrefsDataTable tablePrefs;
            internal PrefsRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tablePrefs = ((PrefsDataTable)(this.Table));
            }
            /// <summary>
            /// Reading this from a row marked Deleted throws DeletedRowInaccessibleException.
            /// Setting an id that another added row already uses throws ConstraintException.
            /// </summary>
            public int PrefID {
                get { return ((int)(this[this.tablePrefs.PrefIDColumn])); }
                set { this[this.tablePrefs.PrefIDColumn] = value; }
            }
            public string Title {
                get { return ((string)(this[this.tablePrefs.TitleColumn])); }
                set { this[this.tablePrefs.TitleColumn] = value; }
            }
            public string Value {
                get {
                    // DBNull cannot be cast to string, so the InvalidCastException is rethrown as
                    // a StrongTypingException that names the column. Callers can test IsValueNull
                    // first to avoid it.
                    try { return ((string)(this[this.tablePrefs.ValueColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Value\' in table \'Prefs\' is DBNull.", e);
                    }
                }
                set { this[this.tablePrefs.ValueColumn] = value; }
            }
            public bool IsValueNull() { return this.IsNull(this.tablePrefs.ValueColumn); }
            /// <summary>
            /// Convert.DBNull is DBNull.Value. Storing it marks Value as null, so IsValueNull then
            /// returns true.
            /// </summary>
            public void SetValueNull() { this[this.tablePrefs.ValueColumn] = global::System.Convert.DBNull; }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class PublicHolidaysDataTable : DataTable, global::System.Collections.IEnumerable {
            private DataColumn columnPublicHolidayID;
            private DataColumn columnTitle;
            private DataColumn columnDay;
            /// <summary>
            /// Built the same way as PrefsDataTable, with the name set first so the set's lookup by
            /// "PublicHolidays" finds it.
            /// </summary>
            public PublicHolidaysDataTable() {
                this.TableName = "PublicHolidays";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn PublicHolidayIDColumn { get { return this.columnPublicHolidayID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            public DataColumn DayColumn { get { return this.columnDay; } }
            public int Count { get { return this.Rows.Count; } }
            public PublicHolidaysRow this[int index] { get { return ((PublicHolidaysRow)(this.Rows[index])); } }
            /// <summary>
            /// PublicHolidayID and Day both forbid DBNull and have no default. Both must be set on
            /// a row from NewPublicHolidaysRow before it is added, or Rows.Add throws
            /// NoNullAllowedException.
            /// </summary>
            public void AddPublicHolidaysRow(PublicHolidaysRow row) {
                this.Rows.Add(row);
            }
            public PublicHolidaysRow NewPublicHolidaysRow() {
                return ((PublicHolidaysRow)(this.NewRow()));
            }
            /// <summary>
            /// Returns null when no holiday has this id. The lookup uses the primary key made by
            /// Constraint1.
            /// </summary>
            public PublicHolidaysRow FindByPublicHolidayID(int PublicHolidayID) {
                return ((PublicHolidaysRow)(this.Rows.Find(new object[] {
                            PublicHolidayID})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Binds the copy's column fields by name, as PrefsDataTable.Clone does.
            /// </summary>
            public override DataTable Clone() {
                PublicHolidaysDataTable cln = ((PublicHolidaysDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() {
                return new PublicHolidaysDataTable();
            }
            internal void InitVars() {
                this.columnPublicHolidayID = base.Columns["PublicHolidayID"];
                this.columnTitle = base.Columns["Title"];
                this.columnDay = base.Columns["Day"];
            }
            private void InitClass() {
                this.columnPublicHolidayID = new DataColumn("PublicHolidayID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnPublicHolidayID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnDay = new DataColumn("Day", typeof(global::System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnDay);
                // A constraint name only has to be unique within its own table, so each table here
                // can use "Constraint1". The true argument makes PublicHolidayID the primary key.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnPublicHolidayID}, true));
                this.columnPublicHolidayID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                this.columnTitle.DefaultValue = ((object)(""));
                this.columnDay.AllowDBNull = false;
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new PublicHolidaysRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(PublicHolidaysRow);
            }
        }
        public partial class PublicHolidaysRow : DataRow {
            private PublicHolidaysDataTable tablePublicHolidays;
            internal PublicHolidaysRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tablePublicHolidays = ((PublicHolidaysDataTable)(this.Table));
            }
            public int PublicHolidayID {
                get { return ((int)(this[this.tablePublicHolidays.PublicHolidayIDColumn])); }
                set { this[this.tablePublicHolidays.PublicHolidayIDColumn] = value; }
            }
            public string Title {
                get { return ((string)(this[this.tablePublicHolidays.TitleColumn])); }
                set { this[this.tablePublicHolidays.TitleColumn] = value; }
            }
            /// <summary>
            /// Stored rows always hold a date, because the column forbids DBNull. A detached new
            /// row whose Day was never set still holds DBNull, and reading it throws
            /// InvalidCastException.
            /// </summary>
            public global::System.DateTime Day {
                get { return ((global::System.DateTime)(this[this.tablePublicHolidays.DayColumn])); }
                set { this[this.tablePublicHolidays.DayColumn] = value; }
            }
        }
            [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class NotificationMessageTemplatesDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// This table's id column is typed long, while the other two tables use int.
            /// </summary>
            private DataColumn columnNotificationMessageTemplateID;
            private DataColumn columnSubject;
            private DataColumn columnMessage;
            private DataColumn columnUserIDs;
            public NotificationMessageTemplatesDataTable() {
                this.TableName = "NotificationMessageTemplates";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn NotificationMessageTemplateIDColumn { get { return this.columnNotificationMessageTemplateID; } }
            public DataColumn SubjectColumn { get { return this.columnSubject; } }
            public DataColumn MessageColumn { get { return this.columnMessage; } }
            public DataColumn UserIDsColumn { get { return this.columnUserIDs; } }
            public int Count { get { return this.Rows.Count; } }
            public NotificationMessageTemplatesRow this[int index] { get { return ((NotificationMessageTemplatesRow)(this.Rows[index])); } }
            /// <summary>
            /// The parameter is long to match the key column's Int64 type, so the value passed to
            /// Rows.Find has the key's own type.
            /// </summary>
            public NotificationMessageTemplatesRow FindByNotificationMessageTemplateID(long NotificationMessageTemplateID) {
                return ((NotificationMessageTemplatesRow)(this.Rows.Find(new object[] {
                            NotificationMessageTemplateID})));
            }
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Binds the copy's four column fields by name, as the other typed tables do.
            /// </summary>
            public override DataTable Clone() {
                NotificationMessageTemplatesDataTable cln = ((NotificationMessageTemplatesDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() {
                return new NotificationMessageTemplatesDataTable();
            }
            internal void InitVars() {
                this.columnNotificationMessageTemplateID = base.Columns["NotificationMessageTemplateID"];
                this.columnSubject = base.Columns["Subject"];
                this.columnMessage = base.Columns["Message"];
                this.columnUserIDs = base.Columns["UserIDs"];
            }
            private void InitClass() {
                this.columnNotificationMessageTemplateID = new DataColumn("NotificationMessageTemplateID", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnNotificationMessageTemplateID);
                this.columnSubject = new DataColumn("Subject", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnSubject);
                this.columnMessage = new DataColumn("Message", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnMessage);
                this.columnUserIDs = new DataColumn("UserIDs", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnUserIDs);
                // Makes the id the primary key, which FindByNotificationMessageTemplateID
                // requires, and refuses duplicate ids while constraints are enforced.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnNotificationMessageTemplateID}, true));
                // Only the id forbids DBNull. Subject, Message and UserIDs accept DBNull but start
                // as "" on each new row, so a row that never sets them reads as empty strings.
                this.columnNotificationMessageTemplateID.AllowDBNull = false;
                this.columnSubject.DefaultValue = ((object)(""));
                this.columnMessage.DefaultValue = ((object)(""));
                this.columnUserIDs.DefaultValue = ((object)(""));
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new NotificationMessageTemplatesRow(builder);
            }
            protected override global::System.Type GetRowType() {
                return typeof(NotificationMessageTemplatesRow);
            }
        }
        public partial class NotificationMessageTemplatesRow : DataRow {
            private NotificationMessageTemplatesDataTable tableNotificationMessageTemplates;
            internal NotificationMessageTemplatesRow(DataRowBuilder rb) : 
                    base(rb) {
                // Cached so the getters below reach their columns through the typed column
                // properties.
                this.tableNotificationMessageTemplates = ((NotificationMessageTemplatesDataTable)(this.Table));
            }
            /// <summary>
            /// Every property of this row class is read-only, so its values can be changed only
            /// through the DataRow indexer or by loading data into the table.
            /// </summary>
            public long NotificationMessageTemplateID {
                get { return ((long)(this[this.tableNotificationMessageTemplates.NotificationMessageTemplateIDColumn])); }
            }
            public string Subject {
                // No null test is made: a DBNull stored in Subject, Message or UserIDs makes the
                // string cast throw InvalidCastException. The "" defaults keep rows that never
                // stored DBNull readable.
                get { return ((string)(this[this.tableNotificationMessageTemplates.SubjectColumn])); }
            }
            public string Message {
                get { return ((string)(this[this.tableNotificationMessageTemplates.MessageColumn])); }
            }
            /// <summary>
            /// The ids of the users the message goes to, separated by commas.
            /// </summary>
            public string UserIDs {
                get { return ((string)(this[this.tableNotificationMessageTemplates.UserIDsColumn])); }
            }
        }
    }
}
