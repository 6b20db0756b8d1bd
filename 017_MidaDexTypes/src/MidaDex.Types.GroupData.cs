/*
 * Builds an in-memory relational model of groups and the records attached to them as one DataSet
 * of typed tables. Those records are notes, maps, users, tours, scripts, scheduled patrols,
 * reports, problems, user settings and multiview presets. GroupData's InitClass creates every
 * table first and only then links them with named parent–child relations, because a relation's
 * columns must already belong to this DataSet. GetTypedDataSetSchema lets XML serialization
 * register one copy of the dataset's schema per namespace. GroupRemoteTypeDataTable is one of the
 * typed tables: its InitClass defines columns and the primary key, InitVars re-binds cached column
 * fields after cloning or deserialization, and its row overrides make every row a
 * GroupRemoteTypeRow and raise typed change events.
 */
namespace MidaDex.Types {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class GroupData : global::System.Data.DataSet {
        /// <summary>
        /// Sets the dataset's identity and serialization options, creates each typed table, keeps a
        /// field reference to it and adds it to Tables, then adds the relations. The order matters
        /// because Relations.Add rejects a relation whose tables are not yet in this DataSet.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void InitClass() {
            // DataSetName becomes the root element name when the set is written as XML.
            this.DataSetName = "GroupData";
            this.Prefix = "";
            // The XML namespace set here is read back by GetTypedDataSetSchema to scope the schema
            // it registers.
            this.Namespace = "http://tempuri.org/GroupData.xsd";
            // EnforceConstraints makes the constraints that do exist, such as the unique key each
            // table defines, checked on every change; the relations below add none of their own.
            this.EnforceConstraints = true;
            // IncludeSchema writes the full schema together with the data when the set is
            // serialized, so the reader can rebuild tables and columns from the stream.
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            this.tableNotes = new NotesDataTable();
            base.Tables.Add(this.tableNotes);
            this.tableGroups = new GroupsDataTable();
            base.Tables.Add(this.tableGroups);
            this.tableMaps = new MapsDataTable();
            base.Tables.Add(this.tableMaps);
            this.tableMapActionType = new MapActionTypeDataTable();
            base.Tables.Add(this.tableMapActionType);
            this.tableMapActions = new MapActionsDataTable();
            base.Tables.Add(this.tableMapActions);
            this.tableUsers = new UsersDataTable();
            base.Tables.Add(this.tableUsers);
            this.tableFileStores = new FileStoresDataTable();
            base.Tables.Add(this.tableFileStores);
            this.tableGroupType = new GroupTypeDataTable();
            base.Tables.Add(this.tableGroupType);
            this.tableTours = new ToursDataTable();
            base.Tables.Add(this.tableTours);
            this.tableTourStep = new TourStepDataTable();
            base.Tables.Add(this.tableTourStep);
            this.tableScript = new ScriptDataTable();
            base.Tables.Add(this.tableScript);
            this.tableScriptStep = new ScriptStepDataTable();
            base.Tables.Add(this.tableScriptStep);
            this.tableScheduledPatrols = new ScheduledPatrolsDataTable();
            base.Tables.Add(this.tableScheduledPatrols);
            this.tableReportType = new ReportTypeDataTable();
            base.Tables.Add(this.tableReportType);
            this.tableReports = new ReportsDataTable();
            base.Tables.Add(this.tableReports);
            this.tableProblems = new ProblemsDataTable();
            base.Tables.Add(this.tableProblems);
            this.tableProblemStatus = new ProblemStatusDataTable();
            base.Tables.Add(this.tableProblemStatus);
            this.tableProblemType = new ProblemTypeDataTable();
            base.Tables.Add(this.tableProblemType);
            this.tableGroupRemoteType = new GroupRemoteTypeDataTable();
            base.Tables.Add(this.tableGroupRemoteType);
            this.tableGroupUserSettings = new GroupUserSettingsDataTable();
            base.Tables.Add(this.tableGroupUserSettings);
            this.tableMultiviewPresets = new MultiviewPresetsDataTable();
            base.Tables.Add(this.tableMultiviewPresets);
            this.tableMultiviewPresetCameras = new MultiviewPresetCamerasDataTable();
            base.Tables.Add(this.tableMultiviewPresetCameras);
            // Each relation pairs parent key columns with child columns that must share their data
            // type, or the DataRelation constructor throws. The closing false tells it to create
            // no unique or foreign-key constraint, so a child row whose parent key matches nothing
            // is still accepted. The relation serves navigation through GetChildRows and
            // GetParentRow.
            this.relationFK_Notes_Groups = new global::System.Data.DataRelation("FK_Notes_Groups", new global::System.Data.DataColumn[] {
                        this.tableGroups.GroupIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableNotes.GroupIDColumn}, false);
            this.Relations.Add(this.relationFK_Notes_Groups);
            // Groups relates to itself: ParentGroupID points at another row's GroupID, so a group
            // tree can be walked with GetChildRows, and a row whose ParentGroupID matches no
            // GroupID simply has no parent row.
            this.relationFK_Groups_Groups = new global::System.Data.DataRelation("FK_Groups_Groups", new global::System.Data.DataColumn[] {
                        this.tableGroups.GroupIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableGroups.ParentGroupIDColumn}, false);
            this.Relations.Add(this.relationFK_Groups_Groups);
            this.relationFK_Maps_Groups = new global::System.Data.DataRelation("FK_Maps_Groups", new global::System.Data.DataColumn[] {
                        this.tableGroups.GroupIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableMaps.GroupIDColumn}, false);
            this.Relations.Add(this.relationFK_Maps_Groups);
            this.relationFK_MapActions_MapActionType = new global::System.Data.DataRelation("FK_MapActions_MapActionType", new global::System.Data.DataColumn[] {
                        this.tableMapActionType.MapActionTypeIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableMapActions.MapActionTypeIDColumn}, false);
            this.Relations.Add(this.relationFK_MapActions_MapActionType);
            this.relationFK_MapActions_Maps = new global::System.Data.DataRelation("FK_MapActions_Maps", new global::System.Data.DataColumn[] {
                        this.tableMaps.MapIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableMapActions.MapIDColumn}, false);
            this.Relations.Add(this.relationFK_MapActions_Maps);
            this.relationFK_Users_Groups = new global::System.Data.DataRelation("FK_Users_Groups", new global::System.Data.DataColumn[] {
                        this.tableGroups.GroupIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUsers.GroupIDColumn}, false);
            this.Relations.Add(this.relationFK_Users_Groups);
            // The direction here is the reverse of the Groups relations above: FileStores is the
            // parent and Groups the child, so one file store row can be shared by many groups
            // through Groups.FileStoreID.
            this.relationFileStores_Groups = new global::System.Data.DataRelation("FileStores_Groups", new global::System.Data.DataColumn[] {
                        this.tableFileStores.FileStoreIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableGroups.FileStoreIDColumn}, false);
            this.Relations.Add(this.relationFileStores_Groups);
            // GroupType, and GroupRemoteType further down, are likewise parents of Groups, each
            // group pointing at one row of them.
            this.relationGroupType_Groups = new global::System.Data.DataRelation("GroupType_Groups", new global::System.Data.DataColumn[] {
                        this.tableGroupType.GroupTypeIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableGroups.GroupTypeIDColumn}, false);
            this.Relations.Add(this.relationGroupType_Groups);
            this.relationGroups_Tours = new global::System.Data.DataRelation("Groups_Tours", new global::System.Data.DataColumn[] {
                        this.tableGroups.GroupIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTours.GroupIDColumn}, false);
            this.Relations.Add(this.relationGroups_Tours);
            this.relationTours_TourStep = new global::System.Data.DataRelation("Tours_TourStep", new global::System.Data.DataColumn[] {
                        this.tableTours.TourIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTourStep.TourIDColumn}, false);
            this.Relations.Add(this.relationTours_TourStep);
            this.relationScript_ScriptStep = new global::System.Data.DataRelation("Script_ScriptStep", new global::System.Data.DataColumn[] {
                        this.tableScript.ScriptIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableScriptStep.ScriptIDColumn}, false);
            this.Relations.Add(this.relationScript_ScriptStep);
            // Script and ScriptStep link both ways. Script_ScriptStep lists a script's steps,
            // while this relation makes Script.StartStep a child of a ScriptStep row's
            // ScriptStepID, so a script's first step is reached with GetParentRow. Because neither
            // relation creates constraints, the cycle does not force an insert order.
            this.relationScriptStep_Script = new global::System.Data.DataRelation("ScriptStep_Script", new global::System.Data.DataColumn[] {
                        this.tableScriptStep.ScriptStepIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableScript.StartStepColumn}, false);
            this.Relations.Add(this.relationScriptStep_Script);
            this.relationGroups_ScheduledPatrols = new global::System.Data.DataRelation("Groups_ScheduledPatrols", new global::System.Data.DataColumn[] {
                        this.tableGroups.GroupIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableScheduledPatrols.GroupIDColumn}, false);
            this.Relations.Add(this.relationGroups_ScheduledPatrols);
            this.relationScript_ScheduledPatrols = new global::System.Data.DataRelation("Script_ScheduledPatrols", new global::System.Data.DataColumn[] {
                        this.tableScript.ScriptIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableScheduledPatrols.ScriptIDColumn}, false);
            this.Relations.Add(this.relationScript_ScheduledPatrols);
            this.relationGroupType_ReportType = new global::System.Data.DataRelation("GroupType_ReportType", new global::System.Data.DataColumn[] {
                        this.tableGroupType.GroupTypeIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableReportType.GroupTypeIDColumn}, false);
            this.Relations.Add(this.relationGroupType_ReportType);
            this.relationReportType_Reports = new global::System.Data.DataRelation("ReportType_Reports", new global::System.Data.DataColumn[] {
                        this.tableReportType.ReportTypeIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableReports.ReportTypeIDColumn}, false);
            this.Relations.Add(this.relationReportType_Reports);
            this.relationGroups_Reports = new global::System.Data.DataRelation("Groups_Reports", new global::System.Data.DataColumn[] {
                        this.tableGroups.GroupIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableReports.GroupIDColumn}, false);
            this.Relations.Add(this.relationGroups_Reports);
            this.relationProblemStatus_Problems = new global::System.Data.DataRelation("ProblemStatus_Problems", new global::System.Data.DataColumn[] {
                        this.tableProblemStatus.ProblemStatusIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableProblems.ProblemStatusIDColumn}, false);
            this.Relations.Add(this.relationProblemStatus_Problems);
            this.relationProblemType_Problems = new global::System.Data.DataRelation("ProblemType_Problems", new global::System.Data.DataColumn[] {
                        this.tableProblemType.ProblemTypeIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableProblems.ProblemTypeIDColumn}, false);
            this.Relations.Add(this.relationProblemType_Problems);
            this.relationGroups_Problems = new global::System.Data.DataRelation("Groups_Problems", new global::System.Data.DataColumn[] {
                        this.tableGroups.GroupIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableProblems.GroupIDColumn}, false);
            this.Relations.Add(this.relationGroups_Problems);
            // The child side is Problems.RaisedUserID, not a plain UserID column, so this relation
            // finds the user who raised a problem.
            this.relationUsers_Problems = new global::System.Data.DataRelation("Users_Problems", new global::System.Data.DataColumn[] {
                        this.tableUsers.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableProblems.RaisedUserIDColumn}, false);
            this.Relations.Add(this.relationUsers_Problems);
            this.relationGroupRemoteType_Groups = new global::System.Data.DataRelation("GroupRemoteType_Groups", new global::System.Data.DataColumn[] {
                        this.tableGroupRemoteType.GroupRemoteTypeIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableGroups.GroupRemoteTypeIDColumn}, false);
            this.Relations.Add(this.relationGroupRemoteType_Groups);
            this.relationGroups_GroupUserSettings = new global::System.Data.DataRelation("Groups_GroupUserSettings", new global::System.Data.DataColumn[] {
                        this.tableGroups.GroupIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableGroupUserSettings.GroupIDColumn}, false);
            this.Relations.Add(this.relationGroups_GroupUserSettings);
            // GroupUserSettings has two parents, Groups and Users, so a settings row can be
            // reached from either a group or a user.
            this.relationUsers_GroupUserSettings = new global::System.Data.DataRelation("Users_GroupUserSettings", new global::System.Data.DataColumn[] {
                        this.tableUsers.UserIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableGroupUserSettings.UserIDColumn}, false);
            this.Relations.Add(this.relationUsers_GroupUserSettings);
            this.relationGroups_MultiviewPresets = new global::System.Data.DataRelation("Groups_MultiviewPresets", new global::System.Data.DataColumn[] {
                        this.tableGroups.GroupIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableMultiviewPresets.GroupIDColumn}, false);
            this.Relations.Add(this.relationGroups_MultiviewPresets);
            this.relationMultiviewPresets_MultiviewPresetCameras = new global::System.Data.DataRelation("MultiviewPresets_MultiviewPresetCameras", new global::System.Data.DataColumn[] {
                        this.tableMultiviewPresets.MultiviewPresetIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableMultiviewPresetCameras.MultiviewPresetIDColumn}, false);
            this.Relations.Add(this.relationMultiviewPresets_MultiviewPresetCameras);
        }

        /// <summary>
        /// Each ShouldSerialize method returns false. Component-model serialization looks for a
        /// method named ShouldSerialize plus a member name, so the matching member, here Notes, is
        /// reported as not needing to be persisted.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeNotes() {
            return false;
        }

        /// <summary>
        /// Same rule as for Notes, applied to the Groups member.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeGroups() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeMaps() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeMapActionType() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeMapActions() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeUsers() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeFileStores() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeGroupType() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeTours() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeTourStep() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeScript() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeScriptStep() {
            return false;
        }

        /// <summary>
        /// Same rule as for Notes, applied to the ScheduledPatrols member.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeScheduledPatrols() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeReportType() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeReports() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeProblems() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeProblemStatus() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeProblemType() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeGroupRemoteType() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeGroupUserSettings() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeMultiviewPresets() {
            return false;
        }

        /// <summary>
        /// Same rule as for Notes, applied to the MultiviewPresetCameras member.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeMultiviewPresetCameras() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void SchemaChanged(object sender, global::System.ComponentModel.CollectionChangeEventArgs e) {
            // Only a Remove action calls InitVars; Add and Refresh actions reported through
            // CollectionChangeEventArgs do nothing here.
            if ((e.Action == global::System.ComponentModel.CollectionChangeAction.Remove)) {
                this.InitVars();
            }
        }

        /// <summary>
        /// Supplies the XML schema for this dataset type. It returns a complex type whose content
        /// is an any-element scoped to the dataset's namespace, and it puts the dataset's own
        /// schema into xs unless the comparison below finds a copy already there.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
            // A fresh GroupData instance is created just to read its Namespace and its
            // serializable schema.
            GroupData ds = new GroupData();
            global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
            global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
            // The any particle accepts any element from the dataset's namespace, so the returned
            // type leaves the actual layout to the schema held in xs.
            global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
            // When xs already has schemas for the target namespace, each one is serialized and
            // compared with this dataset's schema to avoid registering a duplicate; with no entry
            // for that namespace, control goes straight to xs.Add.
            if (xs.Contains(dsSchema.TargetNamespace)) {
                global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                try {
                    global::System.Xml.Schema.XmlSchema schema = null;
                    // s1 receives the dataset schema once; s2 is reused for every candidate, and
                    // SetLength(0) empties it before each write so bytes from an earlier candidate
                    // never remain.
                    dsSchema.Write(s1);
                    for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                        schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                        s2.SetLength(0);
                        schema.Write(s2);
                        // Only outputs of equal length are compared byte by byte; for example, a
                        // 2,400-byte candidate is skipped at once against a 2,380-byte dataset
                        // schema.
                        if ((s1.Length == s2.Length)) {
                            s1.Position = 0;
                            s2.Position = 0;
                            // Both streams advance one byte per test; the loop stops at the first
                            // unequal pair or when s1 runs out, and ending with s1 at its end is
                            // treated as a match.
                            for (; ((s1.Position != s1.Length) 
                                        && (s1.ReadByte() == s2.ReadByte())); ) {
                                ;
                            }
                            if ((s1.Position == s1.Length)) {
                                // A match returns the type without adding anything, so xs keeps
                                // the schema already there for this namespace.
                                return type;
                            }
                        }
                    }
                }
                finally {
                    // The finally block closes both memory streams whether the search returns
                    // early or runs to the end.
                    if ((s1 != null)) {
                        s1.Close();
                    }
                    if ((s2 != null)) {
                        s2.Close();
                    }
                }
            }
            // Reached when xs had no schema for the namespace or no candidate matched;
            // XmlSchemaSet.Add then registers the dataset schema.
            xs.Add(dsSchema);
            return type;
        }

        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class GroupRemoteTypeDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Cached references to this table's columns. InitClass assigns them when the table is
            /// built, and InitVars reassigns them by name; the Column properties below return them
            /// as they stand.
            /// </summary>
            private global::System.Data.DataColumn columnGroupRemoteTypeID;
            private global::System.Data.DataColumn columnTitle;
            private global::System.Data.DataColumn columnDLL;
            private global::System.Data.DataColumn columnRemoteType;
            private global::System.Data.DataColumn columnConnectionData;
            private global::System.Data.DataColumn columnServerTypeID;
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public GroupRemoteTypeDataTable() {
                // The public constructor names the table, then builds columns and constraints
                // between BeginInit and EndInit, so initialization completes as one step.
                this.TableName = "GroupRemoteType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal GroupRemoteTypeDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                // CaseSensitive, Locale and Namespace are copied only when the source overrides
                // its DataSet's value; otherwise this table keeps inheriting the value from the
                // DataSet it joins.
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared through ToString, which gives the culture name, so two
                // CultureInfo objects for the same culture count as equal.
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                // Prefix and MinimumCapacity are copied whatever their values.
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected GroupRemoteTypeDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                // The deserialization constructor lets the base rebuild the columns from the
                // stream; InitVars then binds the cached fields to them by name.
                this.InitVars();
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn GroupRemoteTypeIDColumn {
                get {
                    return this.columnGroupRemoteTypeID;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn TitleColumn {
                get {
                    return this.columnTitle;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn DLLColumn {
                get {
                    return this.columnDLL;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn RemoteTypeColumn {
                get {
                    return this.columnRemoteType;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn ConnectionDataColumn {
                get {
                    return this.columnConnectionData;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn ServerTypeIDColumn {
                get {
                    return this.columnServerTypeID;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    // Count is Rows.Count, so rows marked Deleted stay counted until AcceptChanges
                    // removes them.
                    return this.Rows.Count;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public GroupRemoteTypeRow this[int index] {
                get {
                    // The cast holds because NewRowFromBuilder creates every row as a
                    // GroupRemoteTypeRow; an index outside 0 to Count-1 fails inside Rows.
                    return ((GroupRemoteTypeRow)(this.Rows[index]));
                }
            }

            /// <summary>
            /// The Changing and Changed events are raised by the OnRowChanging and OnRowChanged
            /// overrides at the end of this class, with the row already cast.
            /// </summary>
            public event GroupRemoteTypeRowChangeEventHandler GroupRemoteTypeRowChanging;

            public event GroupRemoteTypeRowChangeEventHandler GroupRemoteTypeRowChanged;

            public event GroupRemoteTypeRowChangeEventHandler GroupRemoteTypeRowDeleting;

            public event GroupRemoteTypeRowChangeEventHandler GroupRemoteTypeRowDeleted;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void AddGroupRemoteTypeRow(GroupRemoteTypeRow row) {
                // Adds a row built elsewhere, usually by NewGroupRemoteTypeRow. A null or repeated
                // GroupRemoteTypeID is rejected at this point by the key rules set in InitClass.
                this.Rows.Add(row);
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public GroupRemoteTypeRow AddGroupRemoteTypeRow(short GroupRemoteTypeID, string Title, string DLL, string RemoteType, string ConnectionData, int ServerTypeID) {
                // Builds and adds a row in one call. The value array follows the column order in
                // InitClass: ID, Title, DLL, RemoteType, ConnectionData, ServerTypeID, so
                // reordering columns there would misplace values here.
                GroupRemoteTypeRow rowGroupRemoteTypeRow = ((GroupRemoteTypeRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        GroupRemoteTypeID,
                        Title,
                        DLL,
                        RemoteType,
                        ConnectionData,
                        ServerTypeID};
                // ItemArray assigns the values by position while the row is still detached;
                // Rows.Add then attaches it and applies the key rule, so a second row with ID 3
                // fails on the add.
                rowGroupRemoteTypeRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowGroupRemoteTypeRow);
                return rowGroupRemoteTypeRow;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public GroupRemoteTypeRow FindByGroupRemoteTypeID(short GroupRemoteTypeID) {
                // Find searches on the primary key, which Constraint1 sets to GroupRemoteTypeID.
                // It returns the matching row or null, so FindByGroupRemoteTypeID(7) gives null on
                // a table holding only IDs 1 to 5.
                return ((GroupRemoteTypeRow)(this.Rows.Find(new object[] {
                            GroupRemoteTypeID})));
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                // Enumerates Rows directly, so foreach yields the rows as plain objects, including
                // rows marked Deleted that are still in the collection.
                return this.Rows.GetEnumerator();
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public override global::System.Data.DataTable Clone() {
                // base.Clone copies the schema into a new instance obtained from CreateInstance;
                // InitVars then points the cached column fields at the clone's own columns.
                GroupRemoteTypeDataTable cln = ((GroupRemoteTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Data.DataTable CreateInstance() {
                // Lets base operations such as Clone produce a GroupRemoteTypeDataTable rather
                // than a plain DataTable.
                return new GroupRemoteTypeDataTable();
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal void InitVars() {
                // Each column is looked up by name, and a name missing from Columns leaves its
                // field null, so a column renamed in InitClass must be renamed here too.
                this.columnGroupRemoteTypeID = base.Columns["GroupRemoteTypeID"];
                this.columnTitle = base.Columns["Title"];
                this.columnDLL = base.Columns["DLL"];
                this.columnRemoteType = base.Columns["RemoteType"];
                this.columnConnectionData = base.Columns["ConnectionData"];
                this.columnServerTypeID = base.Columns["ServerTypeID"];
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            private void InitClass() {
                // Columns are added in the order that the value array in AddGroupRemoteTypeRow
                // depends on.
                this.columnGroupRemoteTypeID = new global::System.Data.DataColumn("GroupRemoteTypeID", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGroupRemoteTypeID);
                this.columnTitle = new global::System.Data.DataColumn("Title", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnDLL = new global::System.Data.DataColumn("DLL", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDLL);
                this.columnRemoteType = new global::System.Data.DataColumn("RemoteType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRemoteType);
                this.columnConnectionData = new global::System.Data.DataColumn("ConnectionData", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnConnectionData);
                this.columnServerTypeID = new global::System.Data.DataColumn("ServerTypeID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnServerTypeID);
                // The true argument marks Constraint1 as the primary key, which is what Rows.Find
                // in FindByGroupRemoteTypeID relies on.
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnGroupRemoteTypeID}, true));
                // The ID column rejects nulls, and its Unique flag matches the key constraint
                // above.
                this.columnGroupRemoteTypeID.AllowDBNull = false;
                this.columnGroupRemoteTypeID.Unique = true;
                // Title rejects nulls but carries a default value, so a fresh row from
                // NewGroupRemoteTypeRow already meets that rule; its length is capped at 50
                // characters.
                this.columnTitle.AllowDBNull = false;
                this.columnTitle.DefaultValue = "";
                this.columnTitle.MaxLength = 50;
                // DLL, RemoteType and ConnectionData accept nulls and are capped at 100, 100 and
                // 300 characters; ServerTypeID gets no rule and also accepts nulls.
                this.columnDLL.MaxLength = 100;
                this.columnRemoteType.MaxLength = 100;
                this.columnConnectionData.MaxLength = 300;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public GroupRemoteTypeRow NewGroupRemoteTypeRow() {
                // NewRow returns a detached row made by NewRowFromBuilder, so the cast succeeds;
                // the row joins the table only when passed to AddGroupRemoteTypeRow or Rows.Add.
                return ((GroupRemoteTypeRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                // NewRow calls this hook to create rows; returning GroupRemoteTypeRow is what
                // makes every row in this table typed.
                return new GroupRemoteTypeRow(builder);
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Type GetRowType() {
                // Tells DataTable which row class to use when it allocates arrays of rows for this
                // table.
                return typeof(GroupRemoteTypeRow);
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                // The base method runs first, so plain RowChanged handlers fire before the typed
                // event. The typed event is raised only when a handler is attached, and it carries
                // the cast row and the same action.
                base.OnRowChanged(e);
                if ((this.GroupRemoteTypeRowChanged != null)) {
                    this.GroupRemoteTypeRowChanged(this, new GroupRemoteTypeRowChangeEvent(((GroupRemoteTypeRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                // The same pattern applies to the changing phase: plain RowChanging handlers run
                // first, then the typed GroupRemoteTypeRowChanging handlers with the cast row.
                base.OnRowChanging(e);
                if ((this.GroupRemoteTypeRowChanging != null)) {
                    this.GroupRemoteTypeRowChanging(this, new GroupRemoteTypeRowChangeEvent(((GroupRemoteTypeRow)(e.Row)), e.Action));
                }
            }
        }
    }
}
