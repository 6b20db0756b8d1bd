// Completes the typed DataSet GroupData: the table classes, rows and pieces that the slices
// GroupData.cs, GroupData.Designer.cs, GroupData.Rows.Designer.cs and MidaDex.Types.GroupData.cs refer to.
using System.Data;

namespace MidaDex.Types {
    public partial class GroupData : DataSet {
        private NotesDataTable tableNotes;
        private GroupsDataTable tableGroups;
        private MapsDataTable tableMaps;
        private MapActionTypeDataTable tableMapActionType;
        private MapActionsDataTable tableMapActions;
        private UsersDataTable tableUsers;
        private FileStoresDataTable tableFileStores;
        private GroupTypeDataTable tableGroupType;
        private ToursDataTable tableTours;
        private TourStepDataTable tableTourStep;
        private ScriptDataTable tableScript;
        private ScriptStepDataTable tableScriptStep;
        private ScheduledPatrolsDataTable tableScheduledPatrols;
        private ReportTypeDataTable tableReportType;
        private ReportsDataTable tableReports;
        private ProblemsDataTable tableProblems;
        private ProblemStatusDataTable tableProblemStatus;
        private ProblemTypeDataTable tableProblemType;
        private GroupRemoteTypeDataTable tableGroupRemoteType;
        private GroupUserSettingsDataTable tableGroupUserSettings;
        private MultiviewPresetsDataTable tableMultiviewPresets;
        private MultiviewPresetCamerasDataTable tableMultiviewPresetCameras;
        private DataRelation relationFK_Notes_Groups;
        private DataRelation relationFK_Groups_Groups;
        private DataRelation relationFK_Maps_Groups;
        private DataRelation relationFK_MapActions_MapActionType;
        private DataRelation relationFK_MapActions_Maps;
        private DataRelation relationFK_Users_Groups;
        private DataRelation relationFileStores_Groups;
        private DataRelation relationGroupType_Groups;
        private DataRelation relationGroups_Tours;
        private DataRelation relationTours_TourStep;
        private DataRelation relationScript_ScriptStep;
        private DataRelation relationScriptStep_Script;
        private DataRelation relationGroups_ScheduledPatrols;
        private DataRelation relationScript_ScheduledPatrols;
        private DataRelation relationGroupType_ReportType;
        private DataRelation relationReportType_Reports;
        private DataRelation relationGroups_Reports;
        private DataRelation relationProblemStatus_Problems;
        private DataRelation relationProblemType_Problems;
        private DataRelation relationGroups_Problems;
        private DataRelation relationUsers_Problems;
        private DataRelation relationGroupRemoteType_Groups;
        private DataRelation relationGroups_GroupUserSettings;
        private DataRelation relationUsers_GroupUserSettings;
        private DataRelation relationGroups_MultiviewPresets;
        private DataRelation relationMultiviewPresets_MultiviewPresetCameras;
        /// <summary>
        /// Builds the data set's schema at construction, bracketed by the BeginInit and EndInit
        /// pair that DataSet takes from ISupportInitialize. InitClass is called in between and is
        /// what sets the typed table fields, so every table property reads a field that InitClass
        /// assigns.
        /// </summary>
        public GroupData() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        /// <summary>
        /// Each of these properties returns the cached field and does no lookup. Until InitClass or
        /// InitVars has set a field, its property returns null, and a property can fall behind
        /// Tables if a table is later swapped out by name.
        /// </summary>
        public NotesDataTable Notes { get { return this.tableNotes; } }
        public GroupsDataTable Groups { get { return this.tableGroups; } }
        public MapsDataTable Maps { get { return this.tableMaps; } }
        public MapActionTypeDataTable MapActionType { get { return this.tableMapActionType; } }
        public MapActionsDataTable MapActions { get { return this.tableMapActions; } }
        public UsersDataTable Users { get { return this.tableUsers; } }
        public FileStoresDataTable FileStores { get { return this.tableFileStores; } }
        public GroupTypeDataTable GroupType { get { return this.tableGroupType; } }
        public ToursDataTable Tours { get { return this.tableTours; } }
        public TourStepDataTable TourStep { get { return this.tableTourStep; } }
        public ScriptDataTable Script { get { return this.tableScript; } }
        public ScriptStepDataTable ScriptStep { get { return this.tableScriptStep; } }
        public ScheduledPatrolsDataTable ScheduledPatrols { get { return this.tableScheduledPatrols; } }
        public ReportTypeDataTable ReportType { get { return this.tableReportType; } }
        public ReportsDataTable Reports { get { return this.tableReports; } }
        public ProblemsDataTable Problems { get { return this.tableProblems; } }
        public ProblemStatusDataTable ProblemStatus { get { return this.tableProblemStatus; } }
        public ProblemTypeDataTable ProblemType { get { return this.tableProblemType; } }
        public GroupRemoteTypeDataTable GroupRemoteType { get { return this.tableGroupRemoteType; } }
        public GroupUserSettingsDataTable GroupUserSettings { get { return this.tableGroupUserSettings; } }
        public MultiviewPresetsDataTable MultiviewPresets { get { return this.tableMultiviewPresets; } }
        public MultiviewPresetCamerasDataTable MultiviewPresetCameras { get { return this.tableMultiviewPresetCameras; } }
        /// <summary>
        /// DataSet.Clone copies the structure, meaning tables, columns and constraints, but no
        /// rows. Calling InitVars on the result then resets every typed field from the clone's own
        /// Tables collection by name. Without that step the clone's typed properties would not be
        /// bound to the tables the clone holds.
        /// </summary>
        public override DataSet Clone() {
            GroupData cln = ((GroupData)(base.Clone()));
            cln.InitVars();
            return cln;
        }
        /// <summary>
        /// Rebinds every typed table field to the table of the same name in Tables and has each
        /// table refresh its column fields too. Clone calls it, and any code that replaces the
        /// table collection must call it again before the typed properties are used.
        /// </summary>
        internal void InitVars() {
            // The DataTableCollection string indexer returns null when no table has that name, and
            // casting null succeeds. The null check just after this skips the table's own InitVars
            // in that case, so the field stays null and no exception is thrown. A table that
            // exists under this name but is not a NotesDataTable makes the cast throw
            // InvalidCastException.
            this.tableNotes = ((NotesDataTable)(base.Tables["Notes"]));
            if ((this.tableNotes != null)) {
                this.tableNotes.InitVars();
            }
            this.tableGroups = ((GroupsDataTable)(base.Tables["Groups"]));
            if ((this.tableGroups != null)) {
                this.tableGroups.InitVars();
            }
            this.tableMaps = ((MapsDataTable)(base.Tables["Maps"]));
            if ((this.tableMaps != null)) {
                this.tableMaps.InitVars();
            }
            this.tableMapActionType = ((MapActionTypeDataTable)(base.Tables["MapActionType"]));
            if ((this.tableMapActionType != null)) {
                this.tableMapActionType.InitVars();
            }
            this.tableMapActions = ((MapActionsDataTable)(base.Tables["MapActions"]));
            if ((this.tableMapActions != null)) {
                this.tableMapActions.InitVars();
            }
            this.tableUsers = ((UsersDataTable)(base.Tables["Users"]));
            if ((this.tableUsers != null)) {
                this.tableUsers.InitVars();
            }
            this.tableFileStores = ((FileStoresDataTable)(base.Tables["FileStores"]));
            if ((this.tableFileStores != null)) {
                this.tableFileStores.InitVars();
            }
            this.tableGroupType = ((GroupTypeDataTable)(base.Tables["GroupType"]));
            if ((this.tableGroupType != null)) {
                this.tableGroupType.InitVars();
            }
            this.tableTours = ((ToursDataTable)(base.Tables["Tours"]));
            if ((this.tableTours != null)) {
                this.tableTours.InitVars();
            }
            this.tableTourStep = ((TourStepDataTable)(base.Tables["TourStep"]));
            if ((this.tableTourStep != null)) {
                this.tableTourStep.InitVars();
            }
            this.tableScript = ((ScriptDataTable)(base.Tables["Script"]));
            if ((this.tableScript != null)) {
                this.tableScript.InitVars();
            }
            this.tableScriptStep = ((ScriptStepDataTable)(base.Tables["ScriptStep"]));
            if ((this.tableScriptStep != null)) {
                this.tableScriptStep.InitVars();
            }
            this.tableScheduledPatrols = ((ScheduledPatrolsDataTable)(base.Tables["ScheduledPatrols"]));
            if ((this.tableScheduledPatrols != null)) {
                this.tableScheduledPatrols.InitVars();
            }
            this.tableReportType = ((ReportTypeDataTable)(base.Tables["ReportType"]));
            if ((this.tableReportType != null)) {
                this.tableReportType.InitVars();
            }
            this.tableReports = ((ReportsDataTable)(base.Tables["Reports"]));
            if ((this.tableReports != null)) {
                this.tableReports.InitVars();
            }
            this.tableProblems = ((ProblemsDataTable)(base.Tables["Problems"]));
            if ((this.tableProblems != null)) {
                this.tableProblems.InitVars();
            }
            this.tableProblemStatus = ((ProblemStatusDataTable)(base.Tables["ProblemStatus"]));
            if ((this.tableProblemStatus != null)) {
                this.tableProblemStatus.InitVars();
            }
            this.tableProblemType = ((ProblemTypeDataTable)(base.Tables["ProblemType"]));
            if ((this.tableProblemType != null)) {
                this.tableProblemType.InitVars();
            }
            this.tableGroupRemoteType = ((GroupRemoteTypeDataTable)(base.Tables["GroupRemoteType"]));
            if ((this.tableGroupRemoteType != null)) {
                this.tableGroupRemoteType.InitVars();
            }
            this.tableGroupUserSettings = ((GroupUserSettingsDataTable)(base.Tables["GroupUserSettings"]));
            if ((this.tableGroupUserSettings != null)) {
                this.tableGroupUserSettings.InitVars();
            }
            this.tableMultiviewPresets = ((MultiviewPresetsDataTable)(base.Tables["MultiviewPresets"]));
            if ((this.tableMultiviewPresets != null)) {
                this.tableMultiviewPresets.InitVars();
            }
            // The same lookup, cast and optional InitVars pattern is used for every table. A new
            // table added to the data set needs its own block here, or a clone will leave its
            // field unbound.
            this.tableMultiviewPresetCameras = ((MultiviewPresetCamerasDataTable)(base.Tables["MultiviewPresetCameras"]));
            if ((this.tableMultiviewPresetCameras != null)) {
                this.tableMultiviewPresetCameras.InitVars();
            }
        }
        public partial class NotesDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// NewRow creates a detached row through NewRowFromBuilder, so the object is a NotesRow
            /// and the cast holds. The row has only column defaults: Entry and UserName start as
            /// empty strings and the other columns as DBNull. It joins the table only when it is
            /// added to Rows.
            /// </summary>
            public NotesRow NewNotesRow() {
                return ((NotesRow)(this.NewRow()));
            }
            /// <summary>
            /// Builds the five columns in a fixed order, then adds the key constraint and the null
            /// rules. InitVars later finds these columns by the same names, so renaming a column
            /// here means renaming its lookup in InitVars as well.
            /// </summary>
            private void InitClass() {
                this.columnNoteID = new DataColumn("NoteID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnNoteID);
                this.columnEntry = new DataColumn("Entry", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnEntry);
                this.columnGroupID = new DataColumn("GroupID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnGroupID);
                this.columnUserName = new DataColumn("UserName", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnUserName);
                this.columnCreated = new DataColumn("Created", typeof(global::System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnCreated);
                // The final true argument makes NoteID the primary key. Rows.Find depends on that
                // key, and adding a second row with an existing NoteID throws ConstraintException.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnNoteID}, true));
                // NoteID has no default value. A new row therefore holds DBNull in it until the
                // caller sets an ID, and adding it to Rows before then throws
                // NoNullAllowedException.
                this.columnNoteID.AllowDBNull = false;
                this.columnEntry.AllowDBNull = false;
                // The empty-string default lets a row made by NewNotesRow satisfy the non-null
                // rule for Entry without the caller setting it. The same holds for UserName just
                // below.
                this.columnEntry.DefaultValue = ((object)(""));
                this.columnUserName.AllowDBNull = false;
                this.columnUserName.DefaultValue = ((object)(""));
                // Created must be non-null but has no default. Every new note needs Created set
                // before it is added to Rows, or the add fails with NoNullAllowedException.
                this.columnCreated.AllowDBNull = false;
            }
            /// <summary>
            /// DataTable calls this factory whenever it builds a row, whether through NewRow,
            /// loading or merging. That is why every row in this table is a NotesRow and why the
            /// casts in the typed accessors hold.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new NotesRow(builder);
            }
            /// <summary>
            /// Reports the typed row class to the DataTable base so that what it builds or checks
            /// for this table matches NotesRow and not plain DataRow.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(NotesRow);
            }
        }
        public partial class NotesRow : DataRow {
            /// <summary>
            /// A typed reference to the owning table, cached once in the constructor. Every
            /// accessor uses it to reach the column objects instead of looking columns up by name
            /// on each read.
            /// </summary>
            private NotesDataTable tableNotes;
            /// <summary>
            /// Rows are created only through the builder that DataTable passes to
            /// NewRowFromBuilder. At that point Table is already the owning NotesDataTable, so the
            /// cast in the body holds.
            /// </summary>
            internal NotesRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableNotes = ((NotesDataTable)(this.Table));
            }
            /// <summary>
            /// NoteID, Entry, UserName and Created have no try block. Their columns disallow
            /// DBNull, so a row that is stored in the table holds a value in each. On a detached
            /// row that has not been filled, reading them still throws InvalidCastException when
            /// DBNull is unboxed.
            /// </summary>
            public int NoteID {
                get { return ((int)(this[this.tableNotes.NoteIDColumn])); }
                set { this[this.tableNotes.NoteIDColumn] = value; }
            }
            public string Entry {
                get { return ((string)(this[this.tableNotes.EntryColumn])); }
                set { this[this.tableNotes.EntryColumn] = value; }
            }
            public int GroupID {
                // GroupID allows DBNull. Unboxing DBNull.Value to int throws InvalidCastException,
                // which is rethrown as StrongTypingException with the column and table named and
                // the original kept as the inner exception. Callers should test IsGroupIDNull
                // before reading.
                get {
                    try { return ((int)(this[this.tableNotes.GroupIDColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'GroupID\' in table \'Notes\' is DBNull.", e);
                    }
                }
                set { this[this.tableNotes.GroupIDColumn] = value; }
            }
            public string UserName {
                get { return ((string)(this[this.tableNotes.UserNameColumn])); }
                set { this[this.tableNotes.UserNameColumn] = value; }
            }
            public global::System.DateTime Created {
                get { return ((global::System.DateTime)(this[this.tableNotes.CreatedColumn])); }
                set { this[this.tableNotes.CreatedColumn] = value; }
            }
            /// <summary>
            /// This is the safe test before reading GroupID. It asks DataRow.IsNull about the same
            /// column object the getter uses, so the two always agree.
            /// </summary>
            public bool IsGroupIDNull() { return this.IsNull(this.tableNotes.GroupIDColumn); }
            /// <summary>
            /// Convert.DBNull is DBNull.Value. Assigning it stores a database null, which
            /// IsGroupIDNull then reports as true. This is possible only because GroupID is left
            /// nullable in InitClass.
            /// </summary>
            public void SetGroupIDNull() { this[this.tableNotes.GroupIDColumn] = global::System.Convert.DBNull; }
        }
        public partial class GroupsDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// One field per Groups column. InitVars assigns them by name from Columns, and the
            /// Column properties below return them. A name that does not match an existing column
            /// leaves its field null, because the DataColumnCollection string indexer returns null
            /// when no column has that name.
            /// </summary>
            private DataColumn columnGroupID;
            private DataColumn columnParentGroupID;
            private DataColumn columnGroupTypeID;
            private DataColumn columnTitle;
            private DataColumn columnDetailsMeta;
            private DataColumn columnArmed;
            private DataColumn columnToggleArmAt;
            private DataColumn columnDisarmReasonID;
            private DataColumn columnFileStoreID;
            private DataColumn columnDisabledAt;
            private DataColumn columnTimeZoneOffset;
            private DataColumn columnDaylightSavings;
            private DataColumn columnULType;
            private DataColumn columnIsActive;
            private DataColumn columnIsSecureLine;
            private DataColumn columnIsEncrypted;
            private DataColumn columnOnTest;
            private DataColumn columnMaintainerID;
            private DataColumn columnResponseTime;
            private DataColumn columnBackupFileStoreID;
            private DataColumn columnPrimaryFileStoreID;
            private DataColumn columnGroupRemoteTypeID;
            private DataColumn columnRemoteAccount;
            /// <summary>
            /// Backing delegates for the four typed row events. Subscribers are added and removed
            /// through the event accessors below.
            /// </summary>
            private GroupsRowChangeEventHandler groupsRowChanging;
            private GroupsRowChangeEventHandler groupsRowChanged;
            private GroupsRowChangeEventHandler groupsRowDeleting;
            private GroupsRowChangeEventHandler groupsRowDeleted;
            /// <summary>
            /// TableName is set before InitClass runs, so the columns are created on a table that
            /// already has its name. The name is the same string the data set's InitVars looks up
            /// in Tables.
            /// </summary>
            public GroupsDataTable() {
                this.TableName = "Groups";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            /// <summary>
            /// These column objects are what the typed rows pass to the DataRow indexer. Using the
            /// object instead of the name avoids a name lookup on every access.
            /// </summary>
            public DataColumn GroupIDColumn { get { return this.columnGroupID; } }
            public DataColumn ParentGroupIDColumn { get { return this.columnParentGroupID; } }
            public DataColumn GroupTypeIDColumn { get { return this.columnGroupTypeID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            public DataColumn DetailsMetaColumn { get { return this.columnDetailsMeta; } }
            public DataColumn ArmedColumn { get { return this.columnArmed; } }
            public DataColumn ToggleArmAtColumn { get { return this.columnToggleArmAt; } }
            public DataColumn DisarmReasonIDColumn { get { return this.columnDisarmReasonID; } }
            public DataColumn FileStoreIDColumn { get { return this.columnFileStoreID; } }
            public DataColumn DisabledAtColumn { get { return this.columnDisabledAt; } }
            public DataColumn TimeZoneOffsetColumn { get { return this.columnTimeZoneOffset; } }
            public DataColumn DaylightSavingsColumn { get { return this.columnDaylightSavings; } }
            public DataColumn ULTypeColumn { get { return this.columnULType; } }
            public DataColumn IsActiveColumn { get { return this.columnIsActive; } }
            public DataColumn IsSecureLineColumn { get { return this.columnIsSecureLine; } }
            public DataColumn IsEncryptedColumn { get { return this.columnIsEncrypted; } }
            public DataColumn OnTestColumn { get { return this.columnOnTest; } }
            public DataColumn MaintainerIDColumn { get { return this.columnMaintainerID; } }
            public DataColumn ResponseTimeColumn { get { return this.columnResponseTime; } }
            public DataColumn BackupFileStoreIDColumn { get { return this.columnBackupFileStoreID; } }
            public DataColumn PrimaryFileStoreIDColumn { get { return this.columnPrimaryFileStoreID; } }
            public DataColumn GroupRemoteTypeIDColumn { get { return this.columnGroupRemoteTypeID; } }
            public DataColumn RemoteAccountColumn { get { return this.columnRemoteAccount; } }
            /// <summary>
            /// Rows.Count includes rows marked Deleted until AcceptChanges removes them. This count
            /// can therefore be higher than the number of live rows.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// The index is the position in Rows, not a GroupID. An index outside 0 to Count-1
            /// throws IndexOutOfRangeException from the row collection. To look a row up by key,
            /// use FindByGroupID.
            /// </summary>
            public GroupsRow this[int index] { get { return ((GroupsRow)(this.Rows[index])); } }
            /// <summary>
            /// MethodImplOptions.Synchronized makes each add and remove accessor hold the lock on
            /// this table instance while it combines or removes the delegate. Two threads
            /// subscribing at once therefore cannot lose a handler.
            /// </summary>
            public event GroupsRowChangeEventHandler GroupsRowChanging {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.groupsRowChanging += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.groupsRowChanging -= value;
                }
            }
            public event GroupsRowChangeEventHandler GroupsRowChanged {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.groupsRowChanged += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.groupsRowChanged -= value;
                }
            }
            public event GroupsRowChangeEventHandler GroupsRowDeleting {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.groupsRowDeleting += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.groupsRowDeleting -= value;
                }
            }
            public event GroupsRowChangeEventHandler GroupsRowDeleted {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.groupsRowDeleted += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.groupsRowDeleted -= value;
                }
            }
            /// <summary>
            /// Rows.Add checks the row on entry. It throws ArgumentException if the row belongs to
            /// another table, ConstraintException if its GroupID duplicates an existing key, and
            /// NoNullAllowedException if a non-null column is still DBNull.
            /// </summary>
            public void AddGroupsRow(GroupsRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// Rows.Find uses the primary key and returns null when no row has the ID. For example,
            /// FindByGroupID(42) returns the row whose GroupID is 42, or null. Callers must check
            /// for null before using the result.
            /// </summary>
            public GroupsRow FindByGroupID(int GroupID) {
                return ((GroupsRow)(this.Rows.Find(new object[] {
                            GroupID})));
            }
            /// <summary>
            /// Lets callers foreach over the table directly. The enumerator walks Rows in
            /// collection order and yields rows typed as object, including rows marked Deleted.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// DataTable.Clone creates the new table through CreateInstance and copies the columns
            /// and constraints without rows. InitVars then points the column fields at the clone's
            /// own columns, which the typed rows of the clone depend on.
            /// </summary>
            public override DataTable Clone() {
                GroupsDataTable cln = ((GroupsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// The base class calls this when it needs a new table of the same kind, as in Clone.
            /// Returning the typed class keeps clones typed, and its constructor runs the normal
            /// setup.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new GroupsDataTable();
            }
            /// <summary>
            /// Rebinds every Groups column field by name after the column set has been replaced, as
            /// in Clone. A column that is missing from Columns leaves its field null, and any
            /// accessor that then uses that field fails.
            /// </summary>
            internal void InitVars() {
                this.columnGroupID = base.Columns["GroupID"];
                this.columnParentGroupID = base.Columns["ParentGroupID"];
                this.columnGroupTypeID = base.Columns["GroupTypeID"];
                this.columnTitle = base.Columns["Title"];
                this.columnDetailsMeta = base.Columns["DetailsMeta"];
                this.columnArmed = base.Columns["Armed"];
                this.columnToggleArmAt = base.Columns["ToggleArmAt"];
                this.columnDisarmReasonID = base.Columns["DisarmReasonID"];
                this.columnFileStoreID = base.Columns["FileStoreID"];
                this.columnDisabledAt = base.Columns["DisabledAt"];
                this.columnTimeZoneOffset = base.Columns["TimeZoneOffset"];
                this.columnDaylightSavings = base.Columns["DaylightSavings"];
                this.columnULType = base.Columns["ULType"];
                this.columnIsActive = base.Columns["IsActive"];
                this.columnIsSecureLine = base.Columns["IsSecureLine"];
                this.columnIsEncrypted = base.Columns["IsEncrypted"];
                this.columnOnTest = base.Columns["OnTest"];
                this.columnMaintainerID = base.Columns["MaintainerID"];
                this.columnResponseTime = base.Columns["ResponseTime"];
                this.columnBackupFileStoreID = base.Columns["BackupFileStoreID"];
                this.columnPrimaryFileStoreID = base.Columns["PrimaryFileStoreID"];
                this.columnGroupRemoteTypeID = base.Columns["GroupRemoteTypeID"];
                this.columnRemoteAccount = base.Columns["RemoteAccount"];
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class MapsDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Column fields for Maps, set by InitClass when the table is built and by InitVars
            /// after a clone. MapID is the key.
            /// </summary>
            private DataColumn columnMapID;
            private DataColumn columnGroupID;
            private DataColumn columnTitle;
            /// <summary>
            /// The name Maps set here is what the data set's InitVars looks up in Tables, so the
            /// two strings must stay in step.
            /// </summary>
            public MapsDataTable() {
                this.TableName = "Maps";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn MapIDColumn { get { return this.columnMapID; } }
            public DataColumn GroupIDColumn { get { return this.columnGroupID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            /// <summary>
            /// Includes rows marked Deleted until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Index by position in Rows. An index outside the range throws
            /// IndexOutOfRangeException. Use FindByMapID to look a row up by key.
            /// </summary>
            public MapsRow this[int index] { get { return ((MapsRow)(this.Rows[index])); } }
            /// <summary>
            /// Adds a row built by NewMapsRow. It fails with ConstraintException on a duplicate
            /// MapID and with NoNullAllowedException if MapID was never set.
            /// </summary>
            public void AddMapsRow(MapsRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// The new row starts detached, with Title set to an empty string by its default and
            /// with MapID and GroupID DBNull. The caller must set MapID before adding the row.
            /// </summary>
            public MapsRow NewMapsRow() {
                return ((MapsRow)(this.NewRow()));
            }
            /// <summary>
            /// Looks up the single row with this MapID through the primary key set in InitClass. It
            /// returns null when the ID is absent, for example FindByMapID(0) on a table with no
            /// map 0.
            /// </summary>
            public MapsRow FindByMapID(int MapID) {
                return ((MapsRow)(this.Rows.Find(new object[] {
                            MapID})));
            }
            /// <summary>
            /// Enumerates Rows in insertion order, deleted rows included.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Clones the schema without rows and then rebinds the three column fields so the
            /// cloned table's rows read their own columns.
            /// </summary>
            public override DataTable Clone() {
                MapsDataTable cln = ((MapsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Used by the DataTable base whenever it must create a fresh MapsDataTable, for
            /// example during Clone.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new MapsDataTable();
            }
            /// <summary>
            /// Refreshes the column fields from Columns by name. A name with no column yields null.
            /// </summary>
            internal void InitVars() {
                this.columnMapID = base.Columns["MapID"];
                this.columnGroupID = base.Columns["GroupID"];
                this.columnTitle = base.Columns["Title"];
            }
            /// <summary>
            /// Creates MapID and GroupID as int columns and Title as a string column, then makes
            /// MapID the primary key and applies the null rules. GroupID is left nullable, which is
            /// why MapsRow wraps its getter.
            /// </summary>
            private void InitClass() {
                this.columnMapID = new DataColumn("MapID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnMapID);
                this.columnGroupID = new DataColumn("GroupID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnGroupID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                // True marks the constraint as the primary key. FindByMapID relies on it, and
                // duplicate MapIDs are rejected on add.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnMapID}, true));
                this.columnMapID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                // With this default, a row from NewMapsRow satisfies Title's non-null rule even if
                // the caller never sets it.
                this.columnTitle.DefaultValue = ((object)(""));
            }
            /// <summary>
            /// The base class builds every row through this factory, so each row of this table is a
            /// MapsRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new MapsRow(builder);
            }
            /// <summary>
            /// Tells the base class that rows of this table are MapsRow instances.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(MapsRow);
            }
        }
        public partial class MapsRow : DataRow {
            /// <summary>
            /// Cached owning table, giving each accessor the column objects.
            /// </summary>
            private MapsDataTable tableMaps;
            /// <summary>
            /// The builder comes from the owning table, so Table is a MapsDataTable when the cast
            /// in the body runs.
            /// </summary>
            internal MapsRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableMaps = ((MapsDataTable)(this.Table));
            }
            /// <summary>
            /// MapID disallows DBNull, so the getter unboxes it directly. This holds once the row
            /// has been stored.
            /// </summary>
            public int MapID {
                get { return ((int)(this[this.tableMaps.MapIDColumn])); }
                set { this[this.tableMaps.MapIDColumn] = value; }
            }
            public int GroupID {
                // GroupID may be DBNull. The InvalidCastException from unboxing DBNull to int is
                // turned into a StrongTypingException that names the column. Check IsGroupIDNull
                // first to avoid it.
                get {
                    try { return ((int)(this[this.tableMaps.GroupIDColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'GroupID\' in table \'Maps\' is DBNull.", e);
                    }
                }
                set { this[this.tableMaps.GroupIDColumn] = value; }
            }
            public string Title {
                get { return ((string)(this[this.tableMaps.TitleColumn])); }
                set { this[this.tableMaps.TitleColumn] = value; }
            }
            /// <summary>
            /// Returns true when GroupID holds DBNull. Use it before reading GroupID.
            /// </summary>
            public bool IsGroupIDNull() { return this.IsNull(this.tableMaps.GroupIDColumn); }
            /// <summary>
            /// Stores DBNull in GroupID. This is allowed because the column is nullable.
            /// </summary>
            public void SetGroupIDNull() { this[this.tableMaps.GroupIDColumn] = global::System.Convert.DBNull; }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class MapActionTypeDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Two columns. MapActionTypeID is a byte key, so IDs run from 0 to 255.
            /// </summary>
            private DataColumn columnMapActionTypeID;
            private DataColumn columnTitle;
            /// <summary>
            /// Sets the table name that the data set's InitVars finds by, then builds the columns.
            /// </summary>
            public MapActionTypeDataTable() {
                this.TableName = "MapActionType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn MapActionTypeIDColumn { get { return this.columnMapActionTypeID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            /// <summary>
            /// Includes Deleted rows until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Positional access into Rows, not a lookup by key.
            /// </summary>
            public MapActionTypeRow this[int index] { get { return ((MapActionTypeRow)(this.Rows[index])); } }
            /// <summary>
            /// Rejects a duplicate MapActionTypeID with ConstraintException, and a row whose ID was
            /// never set with NoNullAllowedException.
            /// </summary>
            public void AddMapActionTypeRow(MapActionTypeRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// The new row has an empty-string Title from its default and a DBNull ID until the
            /// caller sets one.
            /// </summary>
            public MapActionTypeRow NewMapActionTypeRow() {
                return ((MapActionTypeRow)(this.NewRow()));
            }
            /// <summary>
            /// The parameter is a byte to match the key column's type. For example,
            /// FindByMapActionTypeID(3) returns the row with ID 3, or null if there is none.
            /// </summary>
            public MapActionTypeRow FindByMapActionTypeID(byte MapActionTypeID) {
                return ((MapActionTypeRow)(this.Rows.Find(new object[] {
                            MapActionTypeID})));
            }
            /// <summary>
            /// Yields the rows in collection order as untyped objects.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies the schema only, then rebinds the column fields to the clone.
            /// </summary>
            public override DataTable Clone() {
                MapActionTypeDataTable cln = ((MapActionTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Lets the base class create new instances of this typed table.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new MapActionTypeDataTable();
            }
            /// <summary>
            /// Rebinds the two column fields by name after a schema copy.
            /// </summary>
            internal void InitVars() {
                this.columnMapActionTypeID = base.Columns["MapActionTypeID"];
                this.columnTitle = base.Columns["Title"];
            }
            /// <summary>
            /// Defines the byte key and the Title column. The key's byte type is shared with
            /// MapActions.MapActionTypeID, so values of the two columns compare directly.
            /// </summary>
            private void InitClass() {
                this.columnMapActionTypeID = new DataColumn("MapActionTypeID", typeof(byte), null, MappingType.Element);
                base.Columns.Add(this.columnMapActionTypeID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                // Makes MapActionTypeID the primary key, which FindByMapActionTypeID uses.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnMapActionTypeID}, true));
                this.columnMapActionTypeID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                // The empty-string default keeps a fresh row valid for Title's non-null rule.
                this.columnTitle.DefaultValue = ((object)(""));
            }
            /// <summary>
            /// Ensures every row the base class builds for this table is a MapActionTypeRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new MapActionTypeRow(builder);
            }
            /// <summary>
            /// Gives the base class the typed row class.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(MapActionTypeRow);
            }
        }
        public partial class MapActionTypeRow : DataRow {
            /// <summary>
            /// Cached owning table for the accessors below.
            /// </summary>
            private MapActionTypeDataTable tableMapActionType;
            /// <summary>
            /// Takes the owning table from the builder-created row.
            /// </summary>
            internal MapActionTypeRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableMapActionType = ((MapActionTypeDataTable)(this.Table));
            }
            /// <summary>
            /// Unboxes the stored byte. The column's byte type makes the stored boxed value a byte,
            /// which is the only type this cast accepts.
            /// </summary>
            public byte MapActionTypeID {
                get { return ((byte)(this[this.tableMapActionType.MapActionTypeIDColumn])); }
                set { this[this.tableMapActionType.MapActionTypeIDColumn] = value; }
            }
            /// <summary>
            /// Title is non-null with a default, so the getter has no DBNull guard.
            /// </summary>
            public string Title {
                get { return ((string)(this[this.tableMapActionType.TitleColumn])); }
                set { this[this.tableMapActionType.TitleColumn] = value; }
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class MapActionsDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Four columns. MapActionID is the int key, MapID links to Maps, and MapActionTypeID
            /// is a byte matching the MapActionType key.
            /// </summary>
            private DataColumn columnMapActionID;
            private DataColumn columnMapID;
            private DataColumn columnMapActionTypeID;
            private DataColumn columnTitle;
            /// <summary>
            /// Sets the name for the data set's lookup and builds the columns.
            /// </summary>
            public MapActionsDataTable() {
                this.TableName = "MapActions";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn MapActionIDColumn { get { return this.columnMapActionID; } }
            public DataColumn MapIDColumn { get { return this.columnMapID; } }
            public DataColumn MapActionTypeIDColumn { get { return this.columnMapActionTypeID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            /// <summary>
            /// Includes Deleted rows until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Index by position in Rows.
            /// </summary>
            public MapActionsRow this[int index] { get { return ((MapActionsRow)(this.Rows[index])); } }
            /// <summary>
            /// Fails on a duplicate MapActionID or on any of the four non-null columns left as
            /// DBNull.
            /// </summary>
            public void AddMapActionsRow(MapActionsRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// Only Title has a default, an empty string. MapActionID, MapID and MapActionTypeID
            /// must all be set before the row is added, since none of them allows DBNull.
            /// </summary>
            public MapActionsRow NewMapActionsRow() {
                return ((MapActionsRow)(this.NewRow()));
            }
            /// <summary>
            /// Looks a row up by its int key through the primary key. It returns null when the ID
            /// is absent.
            /// </summary>
            public MapActionsRow FindByMapActionID(int MapActionID) {
                return ((MapActionsRow)(this.Rows.Find(new object[] {
                            MapActionID})));
            }
            /// <summary>
            /// Enumerates Rows, deleted rows included.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies the schema and rebinds the column fields for the clone.
            /// </summary>
            public override DataTable Clone() {
                MapActionsDataTable cln = ((MapActionsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Creates a fresh typed instance for the base class.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new MapActionsDataTable();
            }
            /// <summary>
            /// Rebinds the four column fields by name.
            /// </summary>
            internal void InitVars() {
                this.columnMapActionID = base.Columns["MapActionID"];
                this.columnMapID = base.Columns["MapID"];
                this.columnMapActionTypeID = base.Columns["MapActionTypeID"];
                this.columnTitle = base.Columns["Title"];
            }
            /// <summary>
            /// Every column here is marked non-null, so MapActionsRow needs no null helpers. An
            /// action always has a map, a type and a title once it is stored.
            /// </summary>
            private void InitClass() {
                this.columnMapActionID = new DataColumn("MapActionID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnMapActionID);
                this.columnMapID = new DataColumn("MapID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnMapID);
                this.columnMapActionTypeID = new DataColumn("MapActionTypeID", typeof(byte), null, MappingType.Element);
                base.Columns.Add(this.columnMapActionTypeID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                // MapActionID becomes the primary key.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnMapActionID}, true));
                this.columnMapActionID.AllowDBNull = false;
                this.columnMapID.AllowDBNull = false;
                this.columnMapActionTypeID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                // A default is given only for Title, so it is the only required column a caller
                // may leave unset.
                this.columnTitle.DefaultValue = ((object)(""));
            }
            /// <summary>
            /// Rows built for this table are MapActionsRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new MapActionsRow(builder);
            }
            /// <summary>
            /// Gives the base class the typed row class.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(MapActionsRow);
            }
        }
        public partial class MapActionsRow : DataRow {
            /// <summary>
            /// Cached owning table used by the accessors.
            /// </summary>
            private MapActionsDataTable tableMapActions;
            /// <summary>
            /// The owning table, taken from the builder-created row, is always this typed table.
            /// </summary>
            internal MapActionsRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableMapActions = ((MapActionsDataTable)(this.Table));
            }
            /// <summary>
            /// All four accessors unbox directly, which holds because none of their columns accepts
            /// DBNull once the row is stored.
            /// </summary>
            public int MapActionID {
                get { return ((int)(this[this.tableMapActions.MapActionIDColumn])); }
                set { this[this.tableMapActions.MapActionIDColumn] = value; }
            }
            public int MapID {
                get { return ((int)(this[this.tableMapActions.MapIDColumn])); }
                set { this[this.tableMapActions.MapIDColumn] = value; }
            }
            /// <summary>
            /// Byte, matching the MapActionType key type.
            /// </summary>
            public byte MapActionTypeID {
                get { return ((byte)(this[this.tableMapActions.MapActionTypeIDColumn])); }
                set { this[this.tableMapActions.MapActionTypeIDColumn] = value; }
            }
            public string Title {
                get { return ((string)(this[this.tableMapActions.TitleColumn])); }
                set { this[this.tableMapActions.TitleColumn] = value; }
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class UsersDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Eight columns. UserID is the int key, GroupID, EmailAddress and WorkstationName are
            /// nullable, and the rest are required.
            /// </summary>
            private DataColumn columnUserID;
            private DataColumn columnGroupID;
            private DataColumn columnUsername;
            private DataColumn columnPassword;
            private DataColumn columnEmailAddress;
            private DataColumn columnWorkstationName;
            private DataColumn columnIsCallList;
            private DataColumn columnReceiveIncidentEmails;
            /// <summary>
            /// Sets the name for the data set's lookup, then builds the columns.
            /// </summary>
            public UsersDataTable() {
                this.TableName = "Users";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn UserIDColumn { get { return this.columnUserID; } }
            public DataColumn GroupIDColumn { get { return this.columnGroupID; } }
            public DataColumn UsernameColumn { get { return this.columnUsername; } }
            public DataColumn PasswordColumn { get { return this.columnPassword; } }
            public DataColumn EmailAddressColumn { get { return this.columnEmailAddress; } }
            public DataColumn WorkstationNameColumn { get { return this.columnWorkstationName; } }
            public DataColumn IsCallListColumn { get { return this.columnIsCallList; } }
            public DataColumn ReceiveIncidentEmailsColumn { get { return this.columnReceiveIncidentEmails; } }
            /// <summary>
            /// Includes Deleted rows until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Positional access, not a lookup by UserID.
            /// </summary>
            public UsersRow this[int index] { get { return ((UsersRow)(this.Rows[index])); } }
            /// <summary>
            /// Fails on a duplicate UserID or on a UserID left unset.
            /// </summary>
            public void AddUsersRow(UsersRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// The new row starts with empty Username and Password and with false for IsCallList
            /// and ReceiveIncidentEmails. UserID, GroupID, EmailAddress and WorkstationName start
            /// as DBNull.
            /// </summary>
            public UsersRow NewUsersRow() {
                return ((UsersRow)(this.NewRow()));
            }
            /// <summary>
            /// Uses the primary key. For example, FindByUserID(17) returns that user's row, or null
            /// if none has that ID.
            /// </summary>
            public UsersRow FindByUserID(int UserID) {
                return ((UsersRow)(this.Rows.Find(new object[] {
                            UserID})));
            }
            /// <summary>
            /// Enumerates rows in collection order.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies the schema and rebinds the column fields on the copy.
            /// </summary>
            public override DataTable Clone() {
                UsersDataTable cln = ((UsersDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Creates fresh typed instances for the base class.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new UsersDataTable();
            }
            /// <summary>
            /// Rebinds the eight column fields by name.
            /// </summary>
            internal void InitVars() {
                this.columnUserID = base.Columns["UserID"];
                this.columnGroupID = base.Columns["GroupID"];
                this.columnUsername = base.Columns["Username"];
                this.columnPassword = base.Columns["Password"];
                this.columnEmailAddress = base.Columns["EmailAddress"];
                this.columnWorkstationName = base.Columns["WorkstationName"];
                this.columnIsCallList = base.Columns["IsCallList"];
                this.columnReceiveIncidentEmails = base.Columns["ReceiveIncidentEmails"];
            }
            /// <summary>
            /// Creates the columns, makes UserID the primary key and then sets the null rules and
            /// defaults. GroupID, EmailAddress and WorkstationName get no rules, so they stay
            /// nullable.
            /// </summary>
            private void InitClass() {
                this.columnUserID = new DataColumn("UserID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnUserID);
                this.columnGroupID = new DataColumn("GroupID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnGroupID);
                this.columnUsername = new DataColumn("Username", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnUsername);
                this.columnPassword = new DataColumn("Password", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnPassword);
                this.columnEmailAddress = new DataColumn("EmailAddress", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnEmailAddress);
                this.columnWorkstationName = new DataColumn("WorkstationName", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnWorkstationName);
                this.columnIsCallList = new DataColumn("IsCallList", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsCallList);
                this.columnReceiveIncidentEmails = new DataColumn("ReceiveIncidentEmails", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnReceiveIncidentEmails);
                // UserID is the primary key.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnUserID}, true));
                this.columnUserID.AllowDBNull = false;
                this.columnUsername.AllowDBNull = false;
                // Username and Password default to empty strings, so a new row passes their
                // non-null rule without being set.
                this.columnUsername.DefaultValue = ((object)(""));
                this.columnPassword.AllowDBNull = false;
                this.columnPassword.DefaultValue = ((object)(""));
                this.columnIsCallList.AllowDBNull = false;
                // Both flags default to false, so a user row added without setting them reads
                // false instead of failing the non-null rule.
                this.columnIsCallList.DefaultValue = ((object)(false));
                this.columnReceiveIncidentEmails.AllowDBNull = false;
                this.columnReceiveIncidentEmails.DefaultValue = ((object)(false));
            }
            /// <summary>
            /// The base class builds every row here as a UsersRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new UsersRow(builder);
            }
            /// <summary>
            /// Gives the base class the typed row class.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(UsersRow);
            }
        }
        public partial class UsersRow : DataRow {
            /// <summary>
            /// Cached owning table for the accessors.
            /// </summary>
            private UsersDataTable tableUsers;
            /// <summary>
            /// Casts the owning table, which the builder guarantees is a UsersDataTable.
            /// </summary>
            internal UsersRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableUsers = ((UsersDataTable)(this.Table));
            }
            /// <summary>
            /// UserID disallows DBNull, so the getter needs no guard.
            /// </summary>
            public int UserID {
                get { return ((int)(this[this.tableUsers.UserIDColumn])); }
                set { this[this.tableUsers.UserIDColumn] = value; }
            }
            public int GroupID {
                // GroupID is nullable. Reading it when it is DBNull throws StrongTypingException,
                // so check IsGroupIDNull first.
                get {
                    try { return ((int)(this[this.tableUsers.GroupIDColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'GroupID\' in table \'Users\' is DBNull.", e);
                    }
                }
                set { this[this.tableUsers.GroupIDColumn] = value; }
            }
            public string Username {
                get { return ((string)(this[this.tableUsers.UsernameColumn])); }
                set { this[this.tableUsers.UsernameColumn] = value; }
            }
            public string Password {
                get { return ((string)(this[this.tableUsers.PasswordColumn])); }
                set { this[this.tableUsers.PasswordColumn] = value; }
            }
            public string EmailAddress {
                // EmailAddress is nullable. The guard turns the failed unboxing of DBNull into a
                // StrongTypingException, so test IsEmailAddressNull before reading.
                get {
                    try { return ((string)(this[this.tableUsers.EmailAddressColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'EmailAddress\' in table \'Users\' is DBNull.", e);
                    }
                }
                set { this[this.tableUsers.EmailAddressColumn] = value; }
            }
            public string WorkstationName {
                // WorkstationName is nullable and gets the same guard as EmailAddress.
                get {
                    try { return ((string)(this[this.tableUsers.WorkstationNameColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'WorkstationName\' in table \'Users\' is DBNull.", e);
                    }
                }
                set { this[this.tableUsers.WorkstationNameColumn] = value; }
            }
            /// <summary>
            /// Both flags are non-null with a false default, so the getters unbox without a guard.
            /// </summary>
            public bool IsCallList {
                get { return ((bool)(this[this.tableUsers.IsCallListColumn])); }
                set { this[this.tableUsers.IsCallListColumn] = value; }
            }
            public bool ReceiveIncidentEmails {
                get { return ((bool)(this[this.tableUsers.ReceiveIncidentEmailsColumn])); }
                set { this[this.tableUsers.ReceiveIncidentEmailsColumn] = value; }
            }
            /// <summary>
            /// Each Is/Set pair covers one of the three nullable columns. The Is method is the test
            /// to use before the matching getter, and the Set method stores DBNull.
            /// </summary>
            public bool IsGroupIDNull() { return this.IsNull(this.tableUsers.GroupIDColumn); }
            public void SetGroupIDNull() { this[this.tableUsers.GroupIDColumn] = global::System.Convert.DBNull; }
            public bool IsEmailAddressNull() { return this.IsNull(this.tableUsers.EmailAddressColumn); }
            public void SetEmailAddressNull() { this[this.tableUsers.EmailAddressColumn] = global::System.Convert.DBNull; }
            public bool IsWorkstationNameNull() { return this.IsNull(this.tableUsers.WorkstationNameColumn); }
            public void SetWorkstationNameNull() { this[this.tableUsers.WorkstationNameColumn] = global::System.Convert.DBNull; }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class FileStoresDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Three columns. FileStoreID is the int key, and Path and Active are required.
            /// </summary>
            private DataColumn columnFileStoreID;
            private DataColumn columnPath;
            private DataColumn columnActive;
            /// <summary>
            /// Sets the name for the data set's lookup and builds the columns.
            /// </summary>
            public FileStoresDataTable() {
                this.TableName = "FileStores";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn FileStoreIDColumn { get { return this.columnFileStoreID; } }
            public DataColumn PathColumn { get { return this.columnPath; } }
            public DataColumn ActiveColumn { get { return this.columnActive; } }
            /// <summary>
            /// Includes Deleted rows until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Positional access into Rows.
            /// </summary>
            public FileStoresRow this[int index] { get { return ((FileStoresRow)(this.Rows[index])); } }
            /// <summary>
            /// Fails on a duplicate FileStoreID or on an ID left unset.
            /// </summary>
            public void AddFileStoresRow(FileStoresRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// A new row has an empty Path and Active set to false from the defaults. Only
            /// FileStoreID must be set before the row is added.
            /// </summary>
            public FileStoresRow NewFileStoresRow() {
                return ((FileStoresRow)(this.NewRow()));
            }
            /// <summary>
            /// Looks up by the primary key and returns null when absent.
            /// </summary>
            public FileStoresRow FindByFileStoreID(int FileStoreID) {
                return ((FileStoresRow)(this.Rows.Find(new object[] {
                            FileStoreID})));
            }
            /// <summary>
            /// Enumerates Rows in order.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies the schema and rebinds the column fields.
            /// </summary>
            public override DataTable Clone() {
                FileStoresDataTable cln = ((FileStoresDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Fresh typed instance for the base class.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new FileStoresDataTable();
            }
            /// <summary>
            /// Rebinds the three column fields by name.
            /// </summary>
            internal void InitVars() {
                this.columnFileStoreID = base.Columns["FileStoreID"];
                this.columnPath = base.Columns["Path"];
                this.columnActive = base.Columns["Active"];
            }
            /// <summary>
            /// All three columns are marked non-null. Path and Active have defaults, and
            /// FileStoreID has none.
            /// </summary>
            private void InitClass() {
                this.columnFileStoreID = new DataColumn("FileStoreID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnFileStoreID);
                this.columnPath = new DataColumn("Path", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnPath);
                this.columnActive = new DataColumn("Active", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnActive);
                // FileStoreID is the primary key.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnFileStoreID}, true));
                this.columnFileStoreID.AllowDBNull = false;
                this.columnPath.AllowDBNull = false;
                // The empty-string default keeps a new row valid for Path.
                this.columnPath.DefaultValue = ((object)(""));
                this.columnActive.AllowDBNull = false;
                // A new store reads as inactive until Active is set to true.
                this.columnActive.DefaultValue = ((object)(false));
            }
            /// <summary>
            /// Rows built for this table are FileStoresRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new FileStoresRow(builder);
            }
            /// <summary>
            /// Gives the base class the typed row class.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(FileStoresRow);
            }
        }
        public partial class FileStoresRow : DataRow {
            /// <summary>
            /// Reads Table, which the builder has already set to the owning FileStoresDataTable.
            /// </summary>
            internal FileStoresRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableFileStores = ((FileStoresDataTable)(this.Table));
            }
            /// <summary>
            /// None of the three accessors has a DBNull guard, since each column is non-null once
            /// the row is stored.
            /// </summary>
            public int FileStoreID {
                get { return ((int)(this[this.tableFileStores.FileStoreIDColumn])); }
                set { this[this.tableFileStores.FileStoreIDColumn] = value; }
            }
            public string Path {
                get { return ((string)(this[this.tableFileStores.PathColumn])); }
                set { this[this.tableFileStores.PathColumn] = value; }
            }
            public bool Active {
                get { return ((bool)(this[this.tableFileStores.ActiveColumn])); }
                set { this[this.tableFileStores.ActiveColumn] = value; }
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class GroupTypeDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// A byte key plus a required Title.
            /// </summary>
            private DataColumn columnGroupTypeID;
            private DataColumn columnTitle;
            /// <summary>
            /// Sets the name that the data set's InitVars looks up, then builds the columns.
            /// </summary>
            public GroupTypeDataTable() {
                this.TableName = "GroupType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn GroupTypeIDColumn { get { return this.columnGroupTypeID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            /// <summary>
            /// Includes Deleted rows until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Positional access, not a lookup by key.
            /// </summary>
            public GroupTypeRow this[int index] { get { return ((GroupTypeRow)(this.Rows[index])); } }
            /// <summary>
            /// Fails on a duplicate GroupTypeID or on a missing ID.
            /// </summary>
            public void AddGroupTypeRow(GroupTypeRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// The new row has an empty-string Title and a DBNull ID.
            /// </summary>
            public GroupTypeRow NewGroupTypeRow() {
                return ((GroupTypeRow)(this.NewRow()));
            }
            /// <summary>
            /// Takes a byte to match the key column. It returns null for an ID with no row.
            /// </summary>
            public GroupTypeRow FindByGroupTypeID(byte GroupTypeID) {
                return ((GroupTypeRow)(this.Rows.Find(new object[] {
                            GroupTypeID})));
            }
            /// <summary>
            /// Enumerates rows in collection order.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies the schema and rebinds the column fields.
            /// </summary>
            public override DataTable Clone() {
                GroupTypeDataTable cln = ((GroupTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Fresh typed instance for the base class.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new GroupTypeDataTable();
            }
            /// <summary>
            /// Rebinds the two column fields by name.
            /// </summary>
            internal void InitVars() {
                this.columnGroupTypeID = base.Columns["GroupTypeID"];
                this.columnTitle = base.Columns["Title"];
            }
            /// <summary>
            /// The key is a byte column, matching the byte GroupTypeID column in ReportType.
            /// </summary>
            private void InitClass() {
                this.columnGroupTypeID = new DataColumn("GroupTypeID", typeof(byte), null, MappingType.Element);
                base.Columns.Add(this.columnGroupTypeID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                // GroupTypeID becomes the primary key.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnGroupTypeID}, true));
                this.columnGroupTypeID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                // The default keeps a new row valid for Title.
                this.columnTitle.DefaultValue = ((object)(""));
            }
            /// <summary>
            /// Rows here are GroupTypeRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new GroupTypeRow(builder);
            }
            /// <summary>
            /// Gives the base class the typed row class.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(GroupTypeRow);
            }
        }
        public partial class GroupTypeRow : DataRow {
            /// <summary>
            /// Cached owning table for the accessors.
            /// </summary>
            private GroupTypeDataTable tableGroupType;
            /// <summary>
            /// Binds the row to its typed table once, at creation.
            /// </summary>
            internal GroupTypeRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableGroupType = ((GroupTypeDataTable)(this.Table));
            }
            /// <summary>
            /// Unboxes a stored byte directly, since the column disallows DBNull.
            /// </summary>
            public byte GroupTypeID {
                get { return ((byte)(this[this.tableGroupType.GroupTypeIDColumn])); }
                set { this[this.tableGroupType.GroupTypeIDColumn] = value; }
            }
            public string Title {
                get { return ((string)(this[this.tableGroupType.TitleColumn])); }
                set { this[this.tableGroupType.TitleColumn] = value; }
            }
        }
        public partial class ToursRow : DataRow {
            /// <summary>
            /// Cached owning table. The accessors reach the Tours columns through its properties.
            /// </summary>
            private ToursDataTable tableTours;
            /// <summary>
            /// Binds the row to its typed owning table at creation.
            /// </summary>
            internal ToursRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableTours = ((ToursDataTable)(this.Table));
            }
            /// <summary>
            /// TourID is read without a guard. A DBNull here would surface as a plain
            /// InvalidCastException.
            /// </summary>
            public int TourID {
                get { return ((int)(this[this.tableTours.TourIDColumn])); }
                set { this[this.tableTours.TourIDColumn] = value; }
            }
            public string Title {
                // Title may be DBNull. The guard reports that case as StrongTypingException, and
                // IsTitleNull is the check to use before reading.
                get {
                    try { return ((string)(this[this.tableTours.TitleColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Title\' in table \'Tours\' is DBNull.", e);
                    }
                }
                set { this[this.tableTours.TitleColumn] = value; }
            }
            public int GroupID {
                // GroupID may be DBNull, and it gets the same StrongTypingException guard as
                // Title.
                get {
                    try { return ((int)(this[this.tableTours.GroupIDColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'GroupID\' in table \'Tours\' is DBNull.", e);
                    }
                }
                set { this[this.tableTours.GroupIDColumn] = value; }
            }
            public short TourOrder {
                // TourOrder is a short, so values run from -32768 to 32767. It may be DBNull,
                // which gives the guarded getter.
                get {
                    try { return ((short)(this[this.tableTours.TourOrderColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'TourOrder\' in table \'Tours\' is DBNull.", e);
                    }
                }
                set { this[this.tableTours.TourOrderColumn] = value; }
            }
            /// <summary>
            /// Each Is/Set pair covers one nullable column. Is tests for DBNull and Set stores it.
            /// </summary>
            public bool IsTitleNull() { return this.IsNull(this.tableTours.TitleColumn); }
            public void SetTitleNull() { this[this.tableTours.TitleColumn] = global::System.Convert.DBNull; }
            public bool IsGroupIDNull() { return this.IsNull(this.tableTours.GroupIDColumn); }
            public void SetGroupIDNull() { this[this.tableTours.GroupIDColumn] = global::System.Convert.DBNull; }
            public bool IsTourOrderNull() { return this.IsNull(this.tableTours.TourOrderColumn); }
            public void SetTourOrderNull() { this[this.tableTours.TourOrderColumn] = global::System.Convert.DBNull; }
        }
        public partial class TourStepDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Seven columns. DeviceID is a long, while Duration, StepOrder and Preset are shorts.
            /// </summary>
            private DataColumn columnTourStepID;
            private DataColumn columnTourID;
            private DataColumn columnDeviceID;
            private DataColumn columnDuration;
            private DataColumn columnComment;
            private DataColumn columnStepOrder;
            private DataColumn columnPreset;
            /// <summary>
            /// Backing delegates for the typed TourStep row events. Only Changing and Changed have
            /// public accessors below.
            /// </summary>
            private TourStepRowChangeEventHandler tourStepRowChanging;
            private TourStepRowChangeEventHandler tourStepRowChanged;
            private TourStepRowChangeEventHandler tourStepRowDeleting;
            private TourStepRowChangeEventHandler tourStepRowDeleted;
            /// <summary>
            /// Sets the name that the data set's InitVars looks up, then builds the columns.
            /// </summary>
            public TourStepDataTable() {
                this.TableName = "TourStep";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            /// <summary>
            /// Column objects that TourStepRow passes to the DataRow indexer.
            /// </summary>
            public DataColumn TourStepIDColumn { get { return this.columnTourStepID; } }
            public DataColumn TourIDColumn { get { return this.columnTourID; } }
            public DataColumn DeviceIDColumn { get { return this.columnDeviceID; } }
            public DataColumn DurationColumn { get { return this.columnDuration; } }
            public DataColumn CommentColumn { get { return this.columnComment; } }
            public DataColumn StepOrderColumn { get { return this.columnStepOrder; } }
            public DataColumn PresetColumn { get { return this.columnPreset; } }
            /// <summary>
            /// Includes Deleted rows until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Positional access into Rows.
            /// </summary>
            public TourStepRow this[int index] { get { return ((TourStepRow)(this.Rows[index])); } }
            /// <summary>
            /// The Synchronized accessors lock this table instance while they change the delegate
            /// list.
            /// </summary>
            public event TourStepRowChangeEventHandler TourStepRowChanging {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.tourStepRowChanging += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.tourStepRowChanging -= value;
                }
            }
            public event TourStepRowChangeEventHandler TourStepRowChanged {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.tourStepRowChanged += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.tourStepRowChanged -= value;
                }
            }
            /// <summary>
            /// Unlike the other Find methods, this one does not use the primary key. It selects
            /// every step whose TourID equals the argument, sorted by StepOrder ascending. For
            /// tourID 7 the filter is "TourID = 7", and if no step matches, the result is an empty
            /// array, not null. DataTable.Select skips Deleted rows.
            /// </summary>
            public TourStepRow[] FindByTourID(int tourID) {
                return ((TourStepRow[])(this.Select("TourID = " + tourID.ToString(), "StepOrder")));
            }
        }
        public partial class TourStepRow : DataRow {
            /// <summary>
            /// Cached owning table for the accessors.
            /// </summary>
            private TourStepDataTable tableTourStep;
            /// <summary>
            /// Binds the row to its typed table at creation.
            /// </summary>
            internal TourStepRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableTourStep = ((TourStepDataTable)(this.Table));
            }
            /// <summary>
            /// TourStepID and TourID are read without a DBNull guard.
            /// </summary>
            public int TourStepID {
                get { return ((int)(this[this.tableTourStep.TourStepIDColumn])); }
                set { this[this.tableTourStep.TourStepIDColumn] = value; }
            }
            public int TourID {
                get { return ((int)(this[this.tableTourStep.TourIDColumn])); }
                set { this[this.tableTourStep.TourIDColumn] = value; }
            }
            public long DeviceID {
                // DeviceID is a long that may be DBNull. Reading it when null throws
                // StrongTypingException, not InvalidCastException.
                get {
                    try { return ((long)(this[this.tableTourStep.DeviceIDColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'DeviceID\' in table \'TourStep\' is DBNull.", e);
                    }
                }
                set { this[this.tableTourStep.DeviceIDColumn] = value; }
            }
            /// <summary>
            /// Duration is a short read without a guard.
            /// </summary>
            public short Duration {
                get { return ((short)(this[this.tableTourStep.DurationColumn])); }
                set { this[this.tableTourStep.DurationColumn] = value; }
            }
            public string Comment {
                // Comment is a guarded string, so reading a DBNull comment throws
                // StrongTypingException.
                get {
                    try { return ((string)(this[this.tableTourStep.CommentColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Comment\' in table \'TourStep\' is DBNull.", e);
                    }
                }
                set { this[this.tableTourStep.CommentColumn] = value; }
            }
            public short StepOrder {
                // StepOrder is the sort key FindByTourID uses. It is a guarded short, so a step
                // with a null order throws here when read.
                get {
                    try { return ((short)(this[this.tableTourStep.StepOrderColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'StepOrder\' in table \'TourStep\' is DBNull.", e);
                    }
                }
                set { this[this.tableTourStep.StepOrderColumn] = value; }
            }
            public short Preset {
                // Preset is a short with the same DBNull guard.
                get {
                    try { return ((short)(this[this.tableTourStep.PresetColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Preset\' in table \'TourStep\' is DBNull.", e);
                    }
                }
                set { this[this.tableTourStep.PresetColumn] = value; }
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ScriptDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// ScriptID is the int key. Title and StartStep are both nullable, and StartStep is a
            /// long.
            /// </summary>
            private DataColumn columnScriptID;
            private DataColumn columnTitle;
            private DataColumn columnStartStep;
            /// <summary>
            /// Sets the name for the data set's lookup and builds the columns.
            /// </summary>
            public ScriptDataTable() {
                this.TableName = "Script";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ScriptIDColumn { get { return this.columnScriptID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            public DataColumn StartStepColumn { get { return this.columnStartStep; } }
            /// <summary>
            /// Includes Deleted rows until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Positional access into Rows.
            /// </summary>
            public ScriptRow this[int index] { get { return ((ScriptRow)(this.Rows[index])); } }
            /// <summary>
            /// Fails on a duplicate or missing ScriptID. No other column is required.
            /// </summary>
            public void AddScriptRow(ScriptRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// Every column of the new row starts as DBNull, since no defaults are set. Only
            /// ScriptID must be filled in before the row is added.
            /// </summary>
            public ScriptRow NewScriptRow() {
                return ((ScriptRow)(this.NewRow()));
            }
            /// <summary>
            /// Looks up by the primary key and returns null for an unknown ID.
            /// </summary>
            public ScriptRow FindByScriptID(int ScriptID) {
                return ((ScriptRow)(this.Rows.Find(new object[] {
                            ScriptID})));
            }
            /// <summary>
            /// Enumerates rows in collection order.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies the schema and rebinds the column fields.
            /// </summary>
            public override DataTable Clone() {
                ScriptDataTable cln = ((ScriptDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Fresh typed instance for the base class.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new ScriptDataTable();
            }
            /// <summary>
            /// Rebinds the three column fields by name.
            /// </summary>
            internal void InitVars() {
                this.columnScriptID = base.Columns["ScriptID"];
                this.columnTitle = base.Columns["Title"];
                this.columnStartStep = base.Columns["StartStep"];
            }
            /// <summary>
            /// StartStep is a long, the same type as the ScriptStep key, so its values can be
            /// passed to FindByScriptStepID without conversion.
            /// </summary>
            private void InitClass() {
                this.columnScriptID = new DataColumn("ScriptID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnScriptID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnStartStep = new DataColumn("StartStep", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnStartStep);
                // ScriptID becomes the primary key.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnScriptID}, true));
                // Only the key is marked non-null, so Title and StartStep both accept DBNull.
                this.columnScriptID.AllowDBNull = false;
            }
            /// <summary>
            /// Rows built here are ScriptRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ScriptRow(builder);
            }
            /// <summary>
            /// Gives the base class the typed row class.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(ScriptRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ScriptStepDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Six columns. The key is a long, ScriptID is an int, Step is a string and three long
            /// columns point at other steps.
            /// </summary>
            private DataColumn columnScriptStepID;
            private DataColumn columnScriptID;
            private DataColumn columnStep;
            private DataColumn columnSuccessStep;
            private DataColumn columnFailStep;
            private DataColumn columnErrorStep;
            /// <summary>
            /// Sets the name for the data set's lookup and builds the columns.
            /// </summary>
            public ScriptStepDataTable() {
                this.TableName = "ScriptStep";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ScriptStepIDColumn { get { return this.columnScriptStepID; } }
            public DataColumn ScriptIDColumn { get { return this.columnScriptID; } }
            public DataColumn StepColumn { get { return this.columnStep; } }
            public DataColumn SuccessStepColumn { get { return this.columnSuccessStep; } }
            public DataColumn FailStepColumn { get { return this.columnFailStep; } }
            public DataColumn ErrorStepColumn { get { return this.columnErrorStep; } }
            /// <summary>
            /// Includes Deleted rows until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Positional access into Rows.
            /// </summary>
            public ScriptStepRow this[int index] { get { return ((ScriptStepRow)(this.Rows[index])); } }
            /// <summary>
            /// Fails on a duplicate ScriptStepID or on a ScriptStepID or ScriptID left unset.
            /// </summary>
            public void AddScriptStepRow(ScriptStepRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// Every column starts as DBNull. ScriptStepID and ScriptID must be set before the row
            /// is added.
            /// </summary>
            public ScriptStepRow NewScriptStepRow() {
                return ((ScriptStepRow)(this.NewRow()));
            }
            /// <summary>
            /// The argument is a long to match the key type. For example, a StartStep, SuccessStep,
            /// FailStep or ErrorStep value of 12 can be passed straight in, and the result is null
            /// when no step has that ID.
            /// </summary>
            public ScriptStepRow FindByScriptStepID(long ScriptStepID) {
                return ((ScriptStepRow)(this.Rows.Find(new object[] {
                            ScriptStepID})));
            }
            /// <summary>
            /// Enumerates rows in collection order.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies the schema and rebinds the column fields.
            /// </summary>
            public override DataTable Clone() {
                ScriptStepDataTable cln = ((ScriptStepDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Fresh typed instance for the base class.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new ScriptStepDataTable();
            }
            /// <summary>
            /// Rebinds the six column fields by name.
            /// </summary>
            internal void InitVars() {
                this.columnScriptStepID = base.Columns["ScriptStepID"];
                this.columnScriptID = base.Columns["ScriptID"];
                this.columnStep = base.Columns["Step"];
                this.columnSuccessStep = base.Columns["SuccessStep"];
                this.columnFailStep = base.Columns["FailStep"];
                this.columnErrorStep = base.Columns["ErrorStep"];
            }
            /// <summary>
            /// SuccessStep, FailStep and ErrorStep are long and nullable. A DBNull in any of them
            /// is a legal value here.
            /// </summary>
            private void InitClass() {
                this.columnScriptStepID = new DataColumn("ScriptStepID", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnScriptStepID);
                this.columnScriptID = new DataColumn("ScriptID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnScriptID);
                this.columnStep = new DataColumn("Step", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnStep);
                this.columnSuccessStep = new DataColumn("SuccessStep", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnSuccessStep);
                this.columnFailStep = new DataColumn("FailStep", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnFailStep);
                this.columnErrorStep = new DataColumn("ErrorStep", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnErrorStep);
                // ScriptStepID becomes the primary key.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnScriptStepID}, true));
                // Only the key and ScriptID are required. Step and the three step links may be
                // DBNull.
                this.columnScriptStepID.AllowDBNull = false;
                this.columnScriptID.AllowDBNull = false;
            }
            /// <summary>
            /// Rows built here are ScriptStepRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ScriptStepRow(builder);
            }
            /// <summary>
            /// Gives the base class the typed row class.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(ScriptStepRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ScheduledPatrolsDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Four columns. The int key, GroupID and ScriptID are required, and DueAt is nullable.
            /// </summary>
            private DataColumn columnScheduledPatrolID;
            private DataColumn columnGroupID;
            private DataColumn columnScriptID;
            private DataColumn columnDueAt;
            /// <summary>
            /// Sets the name that the data set's InitVars looks up, then builds the columns.
            /// </summary>
            public ScheduledPatrolsDataTable() {
                this.TableName = "ScheduledPatrols";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ScheduledPatrolIDColumn { get { return this.columnScheduledPatrolID; } }
            public DataColumn GroupIDColumn { get { return this.columnGroupID; } }
            public DataColumn ScriptIDColumn { get { return this.columnScriptID; } }
            public DataColumn DueAtColumn { get { return this.columnDueAt; } }
            /// <summary>
            /// Includes Deleted rows until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Positional access into Rows.
            /// </summary>
            public ScheduledPatrolsRow this[int index] { get { return ((ScheduledPatrolsRow)(this.Rows[index])); } }
            /// <summary>
            /// Fails on a duplicate key or on any of the three required IDs left as DBNull.
            /// </summary>
            public void AddScheduledPatrolsRow(ScheduledPatrolsRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// No defaults are set, so the key, GroupID and ScriptID must all be filled in before
            /// the row is added.
            /// </summary>
            public ScheduledPatrolsRow NewScheduledPatrolsRow() {
                return ((ScheduledPatrolsRow)(this.NewRow()));
            }
            /// <summary>
            /// Looks up by the primary key and returns null for an unknown ID.
            /// </summary>
            public ScheduledPatrolsRow FindByScheduledPatrolID(int ScheduledPatrolID) {
                return ((ScheduledPatrolsRow)(this.Rows.Find(new object[] {
                            ScheduledPatrolID})));
            }
            /// <summary>
            /// Enumerates rows in collection order.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies the schema and rebinds the column fields.
            /// </summary>
            public override DataTable Clone() {
                ScheduledPatrolsDataTable cln = ((ScheduledPatrolsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Fresh typed instance for the base class.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new ScheduledPatrolsDataTable();
            }
            /// <summary>
            /// Rebinds the four column fields by name.
            /// </summary>
            internal void InitVars() {
                this.columnScheduledPatrolID = base.Columns["ScheduledPatrolID"];
                this.columnGroupID = base.Columns["GroupID"];
                this.columnScriptID = base.Columns["ScriptID"];
                this.columnDueAt = base.Columns["DueAt"];
            }
            /// <summary>
            /// DueAt is a DateTime column without a null rule, so a patrol may have no due time.
            /// </summary>
            private void InitClass() {
                this.columnScheduledPatrolID = new DataColumn("ScheduledPatrolID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnScheduledPatrolID);
                this.columnGroupID = new DataColumn("GroupID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnGroupID);
                this.columnScriptID = new DataColumn("ScriptID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnScriptID);
                this.columnDueAt = new DataColumn("DueAt", typeof(global::System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnDueAt);
                // ScheduledPatrolID becomes the primary key.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnScheduledPatrolID}, true));
                // The three ID columns are non-null, which is why their row accessors carry no
                // guard.
                this.columnScheduledPatrolID.AllowDBNull = false;
                this.columnGroupID.AllowDBNull = false;
                this.columnScriptID.AllowDBNull = false;
            }
            /// <summary>
            /// Rows built here are ScheduledPatrolsRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ScheduledPatrolsRow(builder);
            }
            /// <summary>
            /// Gives the base class the typed row class.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(ScheduledPatrolsRow);
            }
        }
        public partial class ScheduledPatrolsRow : DataRow {
            /// <summary>
            /// Cached owning table for the accessors.
            /// </summary>
            private ScheduledPatrolsDataTable tableScheduledPatrols;
            /// <summary>
            /// Binds the row to its typed table at creation.
            /// </summary>
            internal ScheduledPatrolsRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableScheduledPatrols = ((ScheduledPatrolsDataTable)(this.Table));
            }
            /// <summary>
            /// The three ID accessors unbox directly, since their columns are non-null once the row
            /// is stored.
            /// </summary>
            public int ScheduledPatrolID {
                get { return ((int)(this[this.tableScheduledPatrols.ScheduledPatrolIDColumn])); }
                set { this[this.tableScheduledPatrols.ScheduledPatrolIDColumn] = value; }
            }
            public int GroupID {
                get { return ((int)(this[this.tableScheduledPatrols.GroupIDColumn])); }
                set { this[this.tableScheduledPatrols.GroupIDColumn] = value; }
            }
            public int ScriptID {
                get { return ((int)(this[this.tableScheduledPatrols.ScriptIDColumn])); }
                set { this[this.tableScheduledPatrols.ScriptIDColumn] = value; }
            }
            public global::System.DateTime DueAt {
                // DueAt may be DBNull. The guard turns the failed unboxing into
                // StrongTypingException, so test IsDueAtNull first.
                get {
                    try { return ((global::System.DateTime)(this[this.tableScheduledPatrols.DueAtColumn])); }
                    catch (global::System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'DueAt\' in table \'ScheduledPatrols\' is DBNull.", e);
                    }
                }
                set { this[this.tableScheduledPatrols.DueAtColumn] = value; }
            }
            /// <summary>
            /// IsDueAtNull tests for a missing due time. SetDueAtNull clears the time by storing
            /// DBNull.
            /// </summary>
            public bool IsDueAtNull() { return this.IsNull(this.tableScheduledPatrols.DueAtColumn); }
            public void SetDueAtNull() { this[this.tableScheduledPatrols.DueAtColumn] = global::System.Convert.DBNull; }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ReportTypeDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Six columns. The int key and Title are required, Description and GroupTypeID are
            /// nullable, and two bool flags default to false.
            /// </summary>
            private DataColumn columnReportTypeID;
            private DataColumn columnTitle;
            private DataColumn columnDescription;
            private DataColumn columnGroupTypeID;
            private DataColumn columnHidden;
            private DataColumn columnIsDynamic;
            /// <summary>
            /// Sets the name for the data set's lookup and builds the columns.
            /// </summary>
            public ReportTypeDataTable() {
                this.TableName = "ReportType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ReportTypeIDColumn { get { return this.columnReportTypeID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            public DataColumn DescriptionColumn { get { return this.columnDescription; } }
            public DataColumn GroupTypeIDColumn { get { return this.columnGroupTypeID; } }
            public DataColumn HiddenColumn { get { return this.columnHidden; } }
            public DataColumn IsDynamicColumn { get { return this.columnIsDynamic; } }
            /// <summary>
            /// Includes Deleted rows until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Positional access into Rows.
            /// </summary>
            public ReportTypeRow this[int index] { get { return ((ReportTypeRow)(this.Rows[index])); } }
            /// <summary>
            /// Fails on a duplicate or missing ReportTypeID.
            /// </summary>
            public void AddReportTypeRow(ReportTypeRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// The new row has an empty Title and false for Hidden and IsDynamic. Description and
            /// GroupTypeID start as DBNull.
            /// </summary>
            public ReportTypeRow NewReportTypeRow() {
                return ((ReportTypeRow)(this.NewRow()));
            }
            /// <summary>
            /// Looks up by the int key and returns null when absent.
            /// </summary>
            public ReportTypeRow FindByReportTypeID(int ReportTypeID) {
                return ((ReportTypeRow)(this.Rows.Find(new object[] {
                            ReportTypeID})));
            }
            /// <summary>
            /// Enumerates rows in collection order.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies the schema and rebinds the column fields.
            /// </summary>
            public override DataTable Clone() {
                ReportTypeDataTable cln = ((ReportTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Fresh typed instance for the base class.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new ReportTypeDataTable();
            }
            /// <summary>
            /// Rebinds the six column fields by name.
            /// </summary>
            internal void InitVars() {
                this.columnReportTypeID = base.Columns["ReportTypeID"];
                this.columnTitle = base.Columns["Title"];
                this.columnDescription = base.Columns["Description"];
                this.columnGroupTypeID = base.Columns["GroupTypeID"];
                this.columnHidden = base.Columns["Hidden"];
                this.columnIsDynamic = base.Columns["IsDynamic"];
            }
            /// <summary>
            /// GroupTypeID is a byte, matching the GroupType key, and it stays nullable, so a
            /// report type can exist without a group type.
            /// </summary>
            private void InitClass() {
                this.columnReportTypeID = new DataColumn("ReportTypeID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnReportTypeID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnDescription = new DataColumn("Description", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnDescription);
                this.columnGroupTypeID = new DataColumn("GroupTypeID", typeof(byte), null, MappingType.Element);
                base.Columns.Add(this.columnGroupTypeID);
                this.columnHidden = new DataColumn("Hidden", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnHidden);
                this.columnIsDynamic = new DataColumn("IsDynamic", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsDynamic);
                // ReportTypeID becomes the primary key.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnReportTypeID}, true));
                this.columnReportTypeID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                // The Title default keeps a new row valid for Title's non-null rule.
                this.columnTitle.DefaultValue = ((object)(""));
                this.columnHidden.AllowDBNull = false;
                // With a false default, a report type added without setting Hidden reads false.
                this.columnHidden.DefaultValue = ((object)(false));
                this.columnIsDynamic.AllowDBNull = false;
                // IsDynamic also defaults to false.
                this.columnIsDynamic.DefaultValue = ((object)(false));
            }
            /// <summary>
            /// Rows built here are ReportTypeRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ReportTypeRow(builder);
            }
            /// <summary>
            /// Gives the base class the typed row class.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(ReportTypeRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ReportsDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Five columns. ReportID and ReportTypeID are required ints, Created and GroupID are
            /// nullable, and FileCreated is a required bool.
            /// </summary>
            private DataColumn columnReportID;
            private DataColumn columnReportTypeID;
            private DataColumn columnCreated;
            private DataColumn columnGroupID;
            private DataColumn columnFileCreated;
            /// <summary>
            /// Sets the name for the data set's lookup and builds the columns.
            /// </summary>
            public ReportsDataTable() {
                this.TableName = "Reports";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ReportIDColumn { get { return this.columnReportID; } }
            public DataColumn ReportTypeIDColumn { get { return this.columnReportTypeID; } }
            public DataColumn CreatedColumn { get { return this.columnCreated; } }
            public DataColumn GroupIDColumn { get { return this.columnGroupID; } }
            public DataColumn FileCreatedColumn { get { return this.columnFileCreated; } }
            /// <summary>
            /// Includes Deleted rows until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Positional access into Rows.
            /// </summary>
            public ReportsRow this[int index] { get { return ((ReportsRow)(this.Rows[index])); } }
            /// <summary>
            /// Fails on a duplicate ReportID or when ReportID or ReportTypeID was never set.
            /// </summary>
            public void AddReportsRow(ReportsRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// Only FileCreated has a default, false. Created and GroupID start as DBNull, and the
            /// two required IDs must be set.
            /// </summary>
            public ReportsRow NewReportsRow() {
                return ((ReportsRow)(this.NewRow()));
            }
            /// <summary>
            /// Looks up by the primary key and returns null when absent.
            /// </summary>
            public ReportsRow FindByReportID(int ReportID) {
                return ((ReportsRow)(this.Rows.Find(new object[] {
                            ReportID})));
            }
            /// <summary>
            /// Enumerates rows in collection order.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies the schema and rebinds the column fields.
            /// </summary>
            public override DataTable Clone() {
                ReportsDataTable cln = ((ReportsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Fresh typed instance for the base class.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new ReportsDataTable();
            }
            /// <summary>
            /// Rebinds the five column fields by name.
            /// </summary>
            internal void InitVars() {
                this.columnReportID = base.Columns["ReportID"];
                this.columnReportTypeID = base.Columns["ReportTypeID"];
                this.columnCreated = base.Columns["Created"];
                this.columnGroupID = base.Columns["GroupID"];
                this.columnFileCreated = base.Columns["FileCreated"];
            }
            /// <summary>
            /// ReportTypeID is an int here, matching the int key of ReportType.
            /// </summary>
            private void InitClass() {
                this.columnReportID = new DataColumn("ReportID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnReportID);
                this.columnReportTypeID = new DataColumn("ReportTypeID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnReportTypeID);
                this.columnCreated = new DataColumn("Created", typeof(global::System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnCreated);
                this.columnGroupID = new DataColumn("GroupID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnGroupID);
                this.columnFileCreated = new DataColumn("FileCreated", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnFileCreated);
                // ReportID becomes the primary key.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnReportID}, true));
                this.columnReportID.AllowDBNull = false;
                this.columnReportTypeID.AllowDBNull = false;
                this.columnFileCreated.AllowDBNull = false;
                // A new report reads as having no file until FileCreated is set to true.
                this.columnFileCreated.DefaultValue = ((object)(false));
            }
            /// <summary>
            /// Rows built here are ReportsRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ReportsRow(builder);
            }
            /// <summary>
            /// Gives the base class the typed row class.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(ReportsRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ProblemsDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Nine columns. ProblemID, Title, Comment and ProblemStatusID are required, and
            /// GroupID, RaisedUserID, Created, ProblemTypeID and Resolved may be DBNull.
            /// </summary>
            private DataColumn columnProblemID;
            private DataColumn columnGroupID;
            private DataColumn columnRaisedUserID;
            private DataColumn columnTitle;
            private DataColumn columnCreated;
            private DataColumn columnComment;
            private DataColumn columnProblemStatusID;
            private DataColumn columnProblemTypeID;
            private DataColumn columnResolved;
            /// <summary>
            /// Sets the name for the data set's lookup and builds the columns.
            /// </summary>
            public ProblemsDataTable() {
                this.TableName = "Problems";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ProblemIDColumn { get { return this.columnProblemID; } }
            public DataColumn GroupIDColumn { get { return this.columnGroupID; } }
            public DataColumn RaisedUserIDColumn { get { return this.columnRaisedUserID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            public DataColumn CreatedColumn { get { return this.columnCreated; } }
            public DataColumn CommentColumn { get { return this.columnComment; } }
            public DataColumn ProblemStatusIDColumn { get { return this.columnProblemStatusID; } }
            public DataColumn ProblemTypeIDColumn { get { return this.columnProblemTypeID; } }
            public DataColumn ResolvedColumn { get { return this.columnResolved; } }
            /// <summary>
            /// Includes Deleted rows until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Positional access into Rows.
            /// </summary>
            public ProblemsRow this[int index] { get { return ((ProblemsRow)(this.Rows[index])); } }
            /// <summary>
            /// Fails on a duplicate ProblemID, or when ProblemID or ProblemStatusID was never set.
            /// </summary>
            public void AddProblemsRow(ProblemsRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// Title and Comment start as empty strings. ProblemStatusID has no default, so every
            /// new problem must be given a status before it is added.
            /// </summary>
            public ProblemsRow NewProblemsRow() {
                return ((ProblemsRow)(this.NewRow()));
            }
            /// <summary>
            /// Looks up by the int key and returns null for an unknown ID.
            /// </summary>
            public ProblemsRow FindByProblemID(int ProblemID) {
                return ((ProblemsRow)(this.Rows.Find(new object[] {
                            ProblemID})));
            }
            /// <summary>
            /// Enumerates rows in collection order.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies the schema and rebinds the column fields.
            /// </summary>
            public override DataTable Clone() {
                ProblemsDataTable cln = ((ProblemsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Fresh typed instance for the base class.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new ProblemsDataTable();
            }
            /// <summary>
            /// Rebinds the nine column fields by name.
            /// </summary>
            internal void InitVars() {
                this.columnProblemID = base.Columns["ProblemID"];
                this.columnGroupID = base.Columns["GroupID"];
                this.columnRaisedUserID = base.Columns["RaisedUserID"];
                this.columnTitle = base.Columns["Title"];
                this.columnCreated = base.Columns["Created"];
                this.columnComment = base.Columns["Comment"];
                this.columnProblemStatusID = base.Columns["ProblemStatusID"];
                this.columnProblemTypeID = base.Columns["ProblemTypeID"];
                this.columnResolved = base.Columns["Resolved"];
            }
            /// <summary>
            /// ProblemStatusID and ProblemTypeID are bytes, matching the byte keys of ProblemStatus
            /// and ProblemType. Resolved is a nullable DateTime, so DBNull means no resolution time
            /// is stored.
            /// </summary>
            private void InitClass() {
                this.columnProblemID = new DataColumn("ProblemID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnProblemID);
                this.columnGroupID = new DataColumn("GroupID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnGroupID);
                this.columnRaisedUserID = new DataColumn("RaisedUserID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnRaisedUserID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnCreated = new DataColumn("Created", typeof(global::System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnCreated);
                this.columnComment = new DataColumn("Comment", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnComment);
                this.columnProblemStatusID = new DataColumn("ProblemStatusID", typeof(byte), null, MappingType.Element);
                base.Columns.Add(this.columnProblemStatusID);
                this.columnProblemTypeID = new DataColumn("ProblemTypeID", typeof(byte), null, MappingType.Element);
                base.Columns.Add(this.columnProblemTypeID);
                this.columnResolved = new DataColumn("Resolved", typeof(global::System.DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnResolved);
                // ProblemID becomes the primary key.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnProblemID}, true));
                this.columnProblemID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                // Title and Comment default to empty strings, so a problem added without text
                // passes their non-null rules.
                this.columnTitle.DefaultValue = ((object)(""));
                this.columnComment.AllowDBNull = false;
                this.columnComment.DefaultValue = ((object)(""));
                // The status is required but has no default. Leaving it unset makes Rows.Add throw
                // NoNullAllowedException.
                this.columnProblemStatusID.AllowDBNull = false;
            }
            /// <summary>
            /// Rows built here are ProblemsRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ProblemsRow(builder);
            }
            /// <summary>
            /// Gives the base class the typed row class.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(ProblemsRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ProblemStatusDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// A byte key and a Title, which is nullable here.
            /// </summary>
            private DataColumn columnProblemStatusID;
            private DataColumn columnTitle;
            /// <summary>
            /// Sets the name for the data set's lookup and builds the columns.
            /// </summary>
            public ProblemStatusDataTable() {
                this.TableName = "ProblemStatus";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ProblemStatusIDColumn { get { return this.columnProblemStatusID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            /// <summary>
            /// Includes Deleted rows until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Positional access into Rows.
            /// </summary>
            public ProblemStatusRow this[int index] { get { return ((ProblemStatusRow)(this.Rows[index])); } }
            /// <summary>
            /// Fails on a duplicate or missing ProblemStatusID.
            /// </summary>
            public void AddProblemStatusRow(ProblemStatusRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// Both columns start as DBNull, and only the ID must be set.
            /// </summary>
            public ProblemStatusRow NewProblemStatusRow() {
                return ((ProblemStatusRow)(this.NewRow()));
            }
            /// <summary>
            /// Takes a byte to match the key. It returns null for an ID with no row.
            /// </summary>
            public ProblemStatusRow FindByProblemStatusID(byte ProblemStatusID) {
                return ((ProblemStatusRow)(this.Rows.Find(new object[] {
                            ProblemStatusID})));
            }
            /// <summary>
            /// Enumerates rows in collection order.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies the schema and rebinds the column fields.
            /// </summary>
            public override DataTable Clone() {
                ProblemStatusDataTable cln = ((ProblemStatusDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Fresh typed instance for the base class.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new ProblemStatusDataTable();
            }
            /// <summary>
            /// Rebinds the two column fields by name.
            /// </summary>
            internal void InitVars() {
                this.columnProblemStatusID = base.Columns["ProblemStatusID"];
                this.columnTitle = base.Columns["Title"];
            }
            /// <summary>
            /// Only the key is made non-null, so a status row may have no Title.
            /// </summary>
            private void InitClass() {
                this.columnProblemStatusID = new DataColumn("ProblemStatusID", typeof(byte), null, MappingType.Element);
                base.Columns.Add(this.columnProblemStatusID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                // ProblemStatusID becomes the primary key.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnProblemStatusID}, true));
                this.columnProblemStatusID.AllowDBNull = false;
            }
            /// <summary>
            /// Rows built here are ProblemStatusRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ProblemStatusRow(builder);
            }
            /// <summary>
            /// Gives the base class the typed row class.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(ProblemStatusRow);
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ProblemTypeDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// A byte key and a nullable Title, the same shape as ProblemStatus.
            /// </summary>
            private DataColumn columnProblemTypeID;
            private DataColumn columnTitle;
            /// <summary>
            /// Sets the name for the data set's lookup and builds the columns.
            /// </summary>
            public ProblemTypeDataTable() {
                this.TableName = "ProblemType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ProblemTypeIDColumn { get { return this.columnProblemTypeID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            /// <summary>
            /// Includes Deleted rows until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Positional access into Rows.
            /// </summary>
            public ProblemTypeRow this[int index] { get { return ((ProblemTypeRow)(this.Rows[index])); } }
            /// <summary>
            /// Fails on a duplicate or missing ProblemTypeID.
            /// </summary>
            public void AddProblemTypeRow(ProblemTypeRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// Both columns start as DBNull.
            /// </summary>
            public ProblemTypeRow NewProblemTypeRow() {
                return ((ProblemTypeRow)(this.NewRow()));
            }
            /// <summary>
            /// Takes a byte to match the key, and returns null when absent.
            /// </summary>
            public ProblemTypeRow FindByProblemTypeID(byte ProblemTypeID) {
                return ((ProblemTypeRow)(this.Rows.Find(new object[] {
                            ProblemTypeID})));
            }
            /// <summary>
            /// Enumerates rows in collection order.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies the schema and rebinds the column fields.
            /// </summary>
            public override DataTable Clone() {
                ProblemTypeDataTable cln = ((ProblemTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Fresh typed instance for the base class.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new ProblemTypeDataTable();
            }
            /// <summary>
            /// Rebinds the two column fields by name.
            /// </summary>
            internal void InitVars() {
                this.columnProblemTypeID = base.Columns["ProblemTypeID"];
                this.columnTitle = base.Columns["Title"];
            }
            /// <summary>
            /// Only the key is made non-null.
            /// </summary>
            private void InitClass() {
                this.columnProblemTypeID = new DataColumn("ProblemTypeID", typeof(byte), null, MappingType.Element);
                base.Columns.Add(this.columnProblemTypeID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                // ProblemTypeID becomes the primary key.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnProblemTypeID}, true));
                this.columnProblemTypeID.AllowDBNull = false;
            }
            /// <summary>
            /// Rows built here are ProblemTypeRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ProblemTypeRow(builder);
            }
            /// <summary>
            /// Gives the base class the typed row class.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(ProblemTypeRow);
            }
        }
        public partial class GroupRemoteTypeDataTable : DataTable, global::System.Collections.IEnumerable {
        }
        public partial class GroupRemoteTypeRow : DataRow {
            /// <summary>
            /// Four Is/Set pairs for the nullable DLL, RemoteType, ConnectionData and ServerTypeID
            /// columns. Each Is method asks DataRow.IsNull about the same column object its Set
            /// method writes DBNull into, so a Set is always seen by the matching Is.
            /// </summary>
            public bool IsDLLNull() { return this.IsNull(this.tableGroupRemoteType.DLLColumn); }
            public void SetDLLNull() { this[this.tableGroupRemoteType.DLLColumn] = global::System.Convert.DBNull; }
            public bool IsRemoteTypeNull() { return this.IsNull(this.tableGroupRemoteType.RemoteTypeColumn); }
            public void SetRemoteTypeNull() { this[this.tableGroupRemoteType.RemoteTypeColumn] = global::System.Convert.DBNull; }
            public bool IsConnectionDataNull() { return this.IsNull(this.tableGroupRemoteType.ConnectionDataColumn); }
            public void SetConnectionDataNull() { this[this.tableGroupRemoteType.ConnectionDataColumn] = global::System.Convert.DBNull; }
            public bool IsServerTypeIDNull() { return this.IsNull(this.tableGroupRemoteType.ServerTypeIDColumn); }
            public void SetServerTypeIDNull() { this[this.tableGroupRemoteType.ServerTypeIDColumn] = global::System.Convert.DBNull; }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class GroupUserSettingsDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// A composite key of GroupID and UserID, plus GroupAccountID. All three are required
            /// ints.
            /// </summary>
            private DataColumn columnGroupID;
            private DataColumn columnUserID;
            private DataColumn columnGroupAccountID;
            /// <summary>
            /// Sets the name for the data set's lookup and builds the columns.
            /// </summary>
            public GroupUserSettingsDataTable() {
                this.TableName = "GroupUserSettings";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn GroupIDColumn { get { return this.columnGroupID; } }
            public DataColumn UserIDColumn { get { return this.columnUserID; } }
            public DataColumn GroupAccountIDColumn { get { return this.columnGroupAccountID; } }
            /// <summary>
            /// Includes Deleted rows until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Positional access into Rows.
            /// </summary>
            public GroupUserSettingsRow this[int index] { get { return ((GroupUserSettingsRow)(this.Rows[index])); } }
            /// <summary>
            /// Rejects a second row with the same GroupID and UserID pair with ConstraintException.
            /// Rows that share only one of the two values are allowed.
            /// </summary>
            public void AddGroupUserSettingsRow(GroupUserSettingsRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// No defaults are set, so all three columns must be filled in before the row is added.
            /// </summary>
            public GroupUserSettingsRow NewGroupUserSettingsRow() {
                return ((GroupUserSettingsRow)(this.NewRow()));
            }
            /// <summary>
            /// The key values go in the constraint's column order, GroupID first. For example, (5,
            /// 12) finds the row with GroupID 5 and UserID 12, not the row with GroupID 12 and
            /// UserID 5. The result is null when the pair is absent.
            /// </summary>
            public GroupUserSettingsRow FindByGroupIDUserID(int GroupID, int UserID) {
                return ((GroupUserSettingsRow)(this.Rows.Find(new object[] {
                            GroupID,
                            UserID})));
            }
            /// <summary>
            /// Enumerates rows in collection order.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies the schema and rebinds the column fields.
            /// </summary>
            public override DataTable Clone() {
                GroupUserSettingsDataTable cln = ((GroupUserSettingsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Fresh typed instance for the base class.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new GroupUserSettingsDataTable();
            }
            /// <summary>
            /// Rebinds the three column fields by name.
            /// </summary>
            internal void InitVars() {
                this.columnGroupID = base.Columns["GroupID"];
                this.columnUserID = base.Columns["UserID"];
                this.columnGroupAccountID = base.Columns["GroupAccountID"];
            }
            /// <summary>
            /// Builds the three columns, sets the two-column primary key and marks all three
            /// columns non-null.
            /// </summary>
            private void InitClass() {
                this.columnGroupID = new DataColumn("GroupID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnGroupID);
                this.columnUserID = new DataColumn("UserID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnUserID);
                this.columnGroupAccountID = new DataColumn("GroupAccountID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnGroupAccountID);
                // The column order in this array fixes the key order that FindByGroupIDUserID must
                // follow.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnGroupID,
                                this.columnUserID}, true));
                this.columnGroupID.AllowDBNull = false;
                this.columnUserID.AllowDBNull = false;
                this.columnGroupAccountID.AllowDBNull = false;
            }
            /// <summary>
            /// Rows built here are GroupUserSettingsRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new GroupUserSettingsRow(builder);
            }
            /// <summary>
            /// Gives the base class the typed row class.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(GroupUserSettingsRow);
            }
        }
        public partial class GroupUserSettingsRow : DataRow {
            /// <summary>
            /// Cached owning table for the accessors.
            /// </summary>
            private GroupUserSettingsDataTable tableGroupUserSettings;
            /// <summary>
            /// Binds the row to its typed table at creation.
            /// </summary>
            internal GroupUserSettingsRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableGroupUserSettings = ((GroupUserSettingsDataTable)(this.Table));
            }
            /// <summary>
            /// All three accessors unbox directly, since each column is non-null once the row is
            /// stored.
            /// </summary>
            public int GroupID {
                get { return ((int)(this[this.tableGroupUserSettings.GroupIDColumn])); }
                set { this[this.tableGroupUserSettings.GroupIDColumn] = value; }
            }
            public int UserID {
                get { return ((int)(this[this.tableGroupUserSettings.UserIDColumn])); }
                set { this[this.tableGroupUserSettings.UserIDColumn] = value; }
            }
            public int GroupAccountID {
                get { return ((int)(this[this.tableGroupUserSettings.GroupAccountIDColumn])); }
                set { this[this.tableGroupUserSettings.GroupAccountIDColumn] = value; }
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class MultiviewPresetsDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// A long key, a required GroupID and a Title that defaults to empty.
            /// </summary>
            private DataColumn columnMultiviewPresetID;
            private DataColumn columnGroupID;
            private DataColumn columnTitle;
            /// <summary>
            /// Sets the name for the data set's lookup and builds the columns.
            /// </summary>
            public MultiviewPresetsDataTable() {
                this.TableName = "MultiviewPresets";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn MultiviewPresetIDColumn { get { return this.columnMultiviewPresetID; } }
            public DataColumn GroupIDColumn { get { return this.columnGroupID; } }
            public DataColumn TitleColumn { get { return this.columnTitle; } }
            /// <summary>
            /// Includes Deleted rows until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Positional access into Rows.
            /// </summary>
            public MultiviewPresetsRow this[int index] { get { return ((MultiviewPresetsRow)(this.Rows[index])); } }
            /// <summary>
            /// Fails on a duplicate or missing MultiviewPresetID, or when GroupID was never set.
            /// </summary>
            public void AddMultiviewPresetsRow(MultiviewPresetsRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// Title starts empty. The key and GroupID must be set before the row is added.
            /// </summary>
            public MultiviewPresetsRow NewMultiviewPresetsRow() {
                return ((MultiviewPresetsRow)(this.NewRow()));
            }
            /// <summary>
            /// Takes a long to match the key, and returns null for an unknown preset.
            /// </summary>
            public MultiviewPresetsRow FindByMultiviewPresetID(long MultiviewPresetID) {
                return ((MultiviewPresetsRow)(this.Rows.Find(new object[] {
                            MultiviewPresetID})));
            }
            /// <summary>
            /// Enumerates rows in collection order.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies the schema and rebinds the column fields.
            /// </summary>
            public override DataTable Clone() {
                MultiviewPresetsDataTable cln = ((MultiviewPresetsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Fresh typed instance for the base class.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new MultiviewPresetsDataTable();
            }
            /// <summary>
            /// Rebinds the three column fields by name.
            /// </summary>
            internal void InitVars() {
                this.columnMultiviewPresetID = base.Columns["MultiviewPresetID"];
                this.columnGroupID = base.Columns["GroupID"];
                this.columnTitle = base.Columns["Title"];
            }
            /// <summary>
            /// The key is a long, the same type as MultiviewPresetID in MultiviewPresetCameras.
            /// </summary>
            private void InitClass() {
                this.columnMultiviewPresetID = new DataColumn("MultiviewPresetID", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnMultiviewPresetID);
                this.columnGroupID = new DataColumn("GroupID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnGroupID);
                this.columnTitle = new DataColumn("Title", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTitle);
                // MultiviewPresetID becomes the primary key.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnMultiviewPresetID}, true));
                this.columnMultiviewPresetID.AllowDBNull = false;
                this.columnGroupID.AllowDBNull = false;
                this.columnTitle.AllowDBNull = false;
                // The Title default keeps a new preset valid for Title's non-null rule.
                this.columnTitle.DefaultValue = ((object)(""));
            }
            /// <summary>
            /// Rows built here are MultiviewPresetsRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new MultiviewPresetsRow(builder);
            }
            /// <summary>
            /// Gives the base class the typed row class.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(MultiviewPresetsRow);
            }
        }
        public partial class MultiviewPresetsRow : DataRow {
            /// <summary>
            /// Cached owning table for the accessors.
            /// </summary>
            private MultiviewPresetsDataTable tableMultiviewPresets;
            /// <summary>
            /// Binds the row to its typed table at creation.
            /// </summary>
            internal MultiviewPresetsRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableMultiviewPresets = ((MultiviewPresetsDataTable)(this.Table));
            }
            /// <summary>
            /// All three accessors unbox directly, since each column is non-null.
            /// </summary>
            public long MultiviewPresetID {
                get { return ((long)(this[this.tableMultiviewPresets.MultiviewPresetIDColumn])); }
                set { this[this.tableMultiviewPresets.MultiviewPresetIDColumn] = value; }
            }
            public int GroupID {
                get { return ((int)(this[this.tableMultiviewPresets.GroupIDColumn])); }
                set { this[this.tableMultiviewPresets.GroupIDColumn] = value; }
            }
            public string Title {
                get { return ((string)(this[this.tableMultiviewPresets.TitleColumn])); }
                set { this[this.tableMultiviewPresets.TitleColumn] = value; }
            }
        }
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class MultiviewPresetCamerasDataTable : DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// A composite key of preset and device, both longs, plus a required int Position.
            /// </summary>
            private DataColumn columnMultiviewPresetID;
            private DataColumn columnDeviceID;
            private DataColumn columnPosition;
            /// <summary>
            /// Sets the name for the data set's lookup and builds the columns.
            /// </summary>
            public MultiviewPresetCamerasDataTable() {
                this.TableName = "MultiviewPresetCameras";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn MultiviewPresetIDColumn { get { return this.columnMultiviewPresetID; } }
            public DataColumn DeviceIDColumn { get { return this.columnDeviceID; } }
            public DataColumn PositionColumn { get { return this.columnPosition; } }
            /// <summary>
            /// Includes Deleted rows until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            /// <summary>
            /// Positional access into Rows.
            /// </summary>
            public MultiviewPresetCamerasRow this[int index] { get { return ((MultiviewPresetCamerasRow)(this.Rows[index])); } }
            /// <summary>
            /// The composite key lets a device appear at most once in a preset. Adding the same
            /// preset and device pair twice throws ConstraintException, even when Position differs.
            /// </summary>
            public void AddMultiviewPresetCamerasRow(MultiviewPresetCamerasRow row) {
                this.Rows.Add(row);
            }
            /// <summary>
            /// No defaults are set, so the preset ID, the device ID and Position must all be set
            /// before the row is added.
            /// </summary>
            public MultiviewPresetCamerasRow NewMultiviewPresetCamerasRow() {
                return ((MultiviewPresetCamerasRow)(this.NewRow()));
            }
            /// <summary>
            /// The key order is preset first, then device. For example, (3, 901) finds device 901
            /// in preset 3, and the result is null when that pair is absent.
            /// </summary>
            public MultiviewPresetCamerasRow FindByMultiviewPresetIDDeviceID(long MultiviewPresetID, long DeviceID) {
                return ((MultiviewPresetCamerasRow)(this.Rows.Find(new object[] {
                            MultiviewPresetID,
                            DeviceID})));
            }
            /// <summary>
            /// Enumerates rows in collection order.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            /// <summary>
            /// Copies the schema and rebinds the column fields.
            /// </summary>
            public override DataTable Clone() {
                MultiviewPresetCamerasDataTable cln = ((MultiviewPresetCamerasDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            /// <summary>
            /// Fresh typed instance for the base class.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new MultiviewPresetCamerasDataTable();
            }
            /// <summary>
            /// Rebinds the three column fields by name.
            /// </summary>
            internal void InitVars() {
                this.columnMultiviewPresetID = base.Columns["MultiviewPresetID"];
                this.columnDeviceID = base.Columns["DeviceID"];
                this.columnPosition = base.Columns["Position"];
            }
            /// <summary>
            /// Position is a plain required int with no unique rule, so two cameras in one preset
            /// can hold the same Position.
            /// </summary>
            private void InitClass() {
                this.columnMultiviewPresetID = new DataColumn("MultiviewPresetID", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnMultiviewPresetID);
                this.columnDeviceID = new DataColumn("DeviceID", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnDeviceID);
                this.columnPosition = new DataColumn("Position", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnPosition);
                // The column order here fixes the argument order of
                // FindByMultiviewPresetIDDeviceID.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnMultiviewPresetID,
                                this.columnDeviceID}, true));
                this.columnMultiviewPresetID.AllowDBNull = false;
                this.columnDeviceID.AllowDBNull = false;
                this.columnPosition.AllowDBNull = false;
            }
            /// <summary>
            /// Rows built here are MultiviewPresetCamerasRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new MultiviewPresetCamerasRow(builder);
            }
            /// <summary>
            /// Gives the base class the typed row class.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(MultiviewPresetCamerasRow);
            }
        }
        public partial class MultiviewPresetCamerasRow : DataRow {
            /// <summary>
            /// Cached owning table for the accessors.
            /// </summary>
            private MultiviewPresetCamerasDataTable tableMultiviewPresetCameras;
            /// <summary>
            /// Binds the row to its typed table at creation.
            /// </summary>
            internal MultiviewPresetCamerasRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableMultiviewPresetCameras = ((MultiviewPresetCamerasDataTable)(this.Table));
            }
            /// <summary>
            /// All three accessors unbox directly, since each column is non-null.
            /// </summary>
            public long MultiviewPresetID {
                get { return ((long)(this[this.tableMultiviewPresetCameras.MultiviewPresetIDColumn])); }
                set { this[this.tableMultiviewPresetCameras.MultiviewPresetIDColumn] = value; }
            }
            public long DeviceID {
                get { return ((long)(this[this.tableMultiviewPresetCameras.DeviceIDColumn])); }
                set { this[this.tableMultiviewPresetCameras.DeviceIDColumn] = value; }
            }
            public int Position {
                get { return ((int)(this[this.tableMultiviewPresetCameras.PositionColumn])); }
                set { this[this.tableMultiviewPresetCameras.PositionColumn] = value; }
            }
        }
        /// <summary>
        /// Handler signature for typed Notes row events, which carry the row as a NotesRow.
        /// </summary>
        public delegate void NotesRowChangeEventHandler(object sender, NotesRowChangeEvent e);
        /// <summary>
        /// Event data that pairs a Notes row with the DataRowAction that happened to it. Both
        /// values are set once in the constructor and only read afterwards.
        /// </summary>
        public class NotesRowChangeEvent : global::System.EventArgs {
            private NotesRow eventRow;
            private DataRowAction eventAction;
            public NotesRowChangeEvent(NotesRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public NotesRow Row {
                get {
                    return this.eventRow;
                }
            }
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        /// <summary>
        /// Handler signature for the four Groups events that GroupsDataTable exposes.
        /// </summary>
        public delegate void GroupsRowChangeEventHandler(object sender, GroupsRowChangeEvent e);
        /// <summary>
        /// Event data for Groups rows, a read-only pairing of the typed row and its action.
        /// </summary>
        public class GroupsRowChangeEvent : global::System.EventArgs {
            private GroupsRow eventRow;
            private DataRowAction eventAction;
            public GroupsRowChangeEvent(GroupsRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public GroupsRow Row {
                get {
                    return this.eventRow;
                }
            }
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        /// <summary>
        /// Handler signature for typed Tours row events.
        /// </summary>
        public delegate void ToursRowChangeEventHandler(object sender, ToursRowChangeEvent e);
        /// <summary>
        /// Event data for Tours rows. The row and action are fixed when it is built.
        /// </summary>
        public class ToursRowChangeEvent : global::System.EventArgs {
            private ToursRow eventRow;
            private DataRowAction eventAction;
            public ToursRowChangeEvent(ToursRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public ToursRow Row {
                get {
                    return this.eventRow;
                }
            }
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        /// <summary>
        /// Handler signature for the TourStepRowChanging and TourStepRowChanged events of
        /// TourStepDataTable.
        /// </summary>
        public delegate void TourStepRowChangeEventHandler(object sender, TourStepRowChangeEvent e);
        /// <summary>
        /// Event data for TourStep rows, a read-only pairing of the typed row and its action.
        /// </summary>
        public class TourStepRowChangeEvent : global::System.EventArgs {
            private TourStepRow eventRow;
            private DataRowAction eventAction;
            public TourStepRowChangeEvent(TourStepRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public TourStepRow Row {
                get {
                    return this.eventRow;
                }
            }
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        /// <summary>
        /// Handler signature for typed GroupRemoteType row events.
        /// </summary>
        public delegate void GroupRemoteTypeRowChangeEventHandler(object sender, GroupRemoteTypeRowChangeEvent e);
        /// <summary>
        /// Event data for GroupRemoteType rows. The row and action are stored at construction and
        /// never change.
        /// </summary>
        public class GroupRemoteTypeRowChangeEvent : global::System.EventArgs {
            private GroupRemoteTypeRow eventRow;
            private DataRowAction eventAction;
            public GroupRemoteTypeRowChangeEvent(GroupRemoteTypeRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public GroupRemoteTypeRow Row {
                get {
                    return this.eventRow;
                }
            }
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
    }
}
