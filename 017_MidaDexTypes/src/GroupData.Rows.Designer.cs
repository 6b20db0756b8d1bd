#pragma warning disable 1591

namespace MidaDex.Types {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class GroupData : global::System.Data.DataSet {

        public partial class TourStepRow : global::System.Data.DataRow {

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ToursRow ToursRow {
                get {
                    return ((ToursRow)(GetParentRow(this.Table.ParentRelations["Tours_TourStep"])));
                }
                set {
                    SetParentRow(value, this.Table.ParentRelations["Tours_TourStep"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDeviceIDNull() {
                return this.IsNull(this.tableTourStep.DeviceIDColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDeviceIDNull() {
                this[this.tableTourStep.DeviceIDColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCommentNull() {
                return this.IsNull(this.tableTourStep.CommentColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCommentNull() {
                this[this.tableTourStep.CommentColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStepOrderNull() {
                return this.IsNull(this.tableTourStep.StepOrderColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStepOrderNull() {
                this[this.tableTourStep.StepOrderColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPresetNull() {
                return this.IsNull(this.tableTourStep.PresetColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPresetNull() {
                this[this.tableTourStep.PresetColumn] = global::System.Convert.DBNull;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ScriptRow : global::System.Data.DataRow {

            private ScriptDataTable tableScript;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ScriptRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableScript = ((ScriptDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ScriptID {
                get {
                    return ((int)(this[this.tableScript.ScriptIDColumn]));
                }
                set {
                    this[this.tableScript.ScriptIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Title {
                get {
                    try {
                        return ((string)(this[this.tableScript.TitleColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Title\' in table \'Script\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableScript.TitleColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long StartStep {
                get {
                    try {
                        return ((long)(this[this.tableScript.StartStepColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'StartStep\' in table \'Script\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableScript.StartStepColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ScriptStepRow ScriptStepRow {
                get {
                    return ((ScriptStepRow)(this.GetParentRow(this.Table.ParentRelations["ScriptStep_Script"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["ScriptStep_Script"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTitleNull() {
                return this.IsNull(this.tableScript.TitleColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTitleNull() {
                this[this.tableScript.TitleColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStartStepNull() {
                return this.IsNull(this.tableScript.StartStepColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStartStepNull() {
                this[this.tableScript.StartStepColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ScriptStepRow[] GetScriptStepRows() {
                if ((this.Table.ChildRelations["Script_ScriptStep"] == null)) {
                    return new ScriptStepRow[0];
                }
                else {
                    return ((ScriptStepRow[])(base.GetChildRows(this.Table.ChildRelations["Script_ScriptStep"])));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ScheduledPatrolsRow[] GetScheduledPatrolsRows() {
                if ((this.Table.ChildRelations["Script_ScheduledPatrols"] == null)) {
                    return new ScheduledPatrolsRow[0];
                }
                else {
                    return ((ScheduledPatrolsRow[])(base.GetChildRows(this.Table.ChildRelations["Script_ScheduledPatrols"])));
                }
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ScriptStepRow : global::System.Data.DataRow {

            private ScriptStepDataTable tableScriptStep;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ScriptStepRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableScriptStep = ((ScriptStepDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long ScriptStepID {
                get {
                    return ((long)(this[this.tableScriptStep.ScriptStepIDColumn]));
                }
                set {
                    this[this.tableScriptStep.ScriptStepIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ScriptID {
                get {
                    return ((int)(this[this.tableScriptStep.ScriptIDColumn]));
                }
                set {
                    this[this.tableScriptStep.ScriptIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Step {
                get {
                    try {
                        return ((string)(this[this.tableScriptStep.StepColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Step\' in table \'ScriptStep\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableScriptStep.StepColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long SuccessStep {
                get {
                    try {
                        return ((long)(this[this.tableScriptStep.SuccessStepColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SuccessStep\' in table \'ScriptStep\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableScriptStep.SuccessStepColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long FailStep {
                get {
                    try {
                        return ((long)(this[this.tableScriptStep.FailStepColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'FailStep\' in table \'ScriptStep\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableScriptStep.FailStepColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long ErrorStep {
                get {
                    try {
                        return ((long)(this[this.tableScriptStep.ErrorStepColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ErrorStep\' in table \'ScriptStep\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableScriptStep.ErrorStepColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ScriptRow ScriptRow {
                get {
                    return ((ScriptRow)(this.GetParentRow(this.Table.ParentRelations["Script_ScriptStep"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Script_ScriptStep"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStepNull() {
                return this.IsNull(this.tableScriptStep.StepColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStepNull() {
                this[this.tableScriptStep.StepColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSuccessStepNull() {
                return this.IsNull(this.tableScriptStep.SuccessStepColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSuccessStepNull() {
                this[this.tableScriptStep.SuccessStepColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFailStepNull() {
                return this.IsNull(this.tableScriptStep.FailStepColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFailStepNull() {
                this[this.tableScriptStep.FailStepColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsErrorStepNull() {
                return this.IsNull(this.tableScriptStep.ErrorStepColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetErrorStepNull() {
                this[this.tableScriptStep.ErrorStepColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ScriptRow[] GetScriptRows() {
                if ((this.Table.ChildRelations["ScriptStep_Script"] == null)) {
                    return new ScriptRow[0];
                }
                else {
                    return ((ScriptRow[])(base.GetChildRows(this.Table.ChildRelations["ScriptStep_Script"])));
                }
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ReportTypeRow : global::System.Data.DataRow {

            private ReportTypeDataTable tableReportType;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ReportTypeRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableReportType = ((ReportTypeDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ReportTypeID {
                get {
                    return ((int)(this[this.tableReportType.ReportTypeIDColumn]));
                }
                set {
                    this[this.tableReportType.ReportTypeIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Title {
                get {
                    return ((string)(this[this.tableReportType.TitleColumn]));
                }
                set {
                    this[this.tableReportType.TitleColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Description {
                get {
                    try {
                        return ((string)(this[this.tableReportType.DescriptionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Description\' in table \'ReportType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportType.DescriptionColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte GroupTypeID {
                get {
                    try {
                        return ((byte)(this[this.tableReportType.GroupTypeIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GroupTypeID\' in table \'ReportType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportType.GroupTypeIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Hidden {
                get {
                    return ((bool)(this[this.tableReportType.HiddenColumn]));
                }
                set {
                    this[this.tableReportType.HiddenColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDynamic {
                get {
                    return ((bool)(this[this.tableReportType.IsDynamicColumn]));
                }
                set {
                    this[this.tableReportType.IsDynamicColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GroupTypeRow GroupTypeRow {
                get {
                    return ((GroupTypeRow)(this.GetParentRow(this.Table.ParentRelations["GroupType_ReportType"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["GroupType_ReportType"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDescriptionNull() {
                return this.IsNull(this.tableReportType.DescriptionColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDescriptionNull() {
                this[this.tableReportType.DescriptionColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGroupTypeIDNull() {
                return this.IsNull(this.tableReportType.GroupTypeIDColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGroupTypeIDNull() {
                this[this.tableReportType.GroupTypeIDColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ReportsRow[] GetReportsRows() {
                if ((this.Table.ChildRelations["ReportType_Reports"] == null)) {
                    return new ReportsRow[0];
                }
                else {
                    return ((ReportsRow[])(base.GetChildRows(this.Table.ChildRelations["ReportType_Reports"])));
                }
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ReportsRow : global::System.Data.DataRow {

            private ReportsDataTable tableReports;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ReportsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableReports = ((ReportsDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ReportID {
                get {
                    return ((int)(this[this.tableReports.ReportIDColumn]));
                }
                set {
                    this[this.tableReports.ReportIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ReportTypeID {
                get {
                    return ((int)(this[this.tableReports.ReportTypeIDColumn]));
                }
                set {
                    this[this.tableReports.ReportTypeIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Created {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableReports.CreatedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Created\' in table \'Reports\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReports.CreatedColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int GroupID {
                get {
                    try {
                        return ((int)(this[this.tableReports.GroupIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GroupID\' in table \'Reports\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReports.GroupIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool FileCreated {
                get {
                    return ((bool)(this[this.tableReports.FileCreatedColumn]));
                }
                set {
                    this[this.tableReports.FileCreatedColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ReportTypeRow ReportTypeRow {
                get {
                    return ((ReportTypeRow)(this.GetParentRow(this.Table.ParentRelations["ReportType_Reports"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["ReportType_Reports"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GroupsRow GroupsRow {
                get {
                    return ((GroupsRow)(this.GetParentRow(this.Table.ParentRelations["Groups_Reports"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Groups_Reports"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCreatedNull() {
                return this.IsNull(this.tableReports.CreatedColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCreatedNull() {
                this[this.tableReports.CreatedColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGroupIDNull() {
                return this.IsNull(this.tableReports.GroupIDColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGroupIDNull() {
                this[this.tableReports.GroupIDColumn] = global::System.Convert.DBNull;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ProblemsRow : global::System.Data.DataRow {

            private ProblemsDataTable tableProblems;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ProblemsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableProblems = ((ProblemsDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ProblemID {
                get {
                    return ((int)(this[this.tableProblems.ProblemIDColumn]));
                }
                set {
                    this[this.tableProblems.ProblemIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int GroupID {
                get {
                    try {
                        return ((int)(this[this.tableProblems.GroupIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GroupID\' in table \'Problems\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableProblems.GroupIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RaisedUserID {
                get {
                    try {
                        return ((int)(this[this.tableProblems.RaisedUserIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RaisedUserID\' in table \'Problems\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableProblems.RaisedUserIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Title {
                get {
                    return ((string)(this[this.tableProblems.TitleColumn]));
                }
                set {
                    this[this.tableProblems.TitleColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Created {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableProblems.CreatedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Created\' in table \'Problems\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableProblems.CreatedColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Comment {
                get {
                    return ((string)(this[this.tableProblems.CommentColumn]));
                }
                set {
                    this[this.tableProblems.CommentColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte ProblemStatusID {
                get {
                    return ((byte)(this[this.tableProblems.ProblemStatusIDColumn]));
                }
                set {
                    this[this.tableProblems.ProblemStatusIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte ProblemTypeID {
                get {
                    try {
                        return ((byte)(this[this.tableProblems.ProblemTypeIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ProblemTypeID\' in table \'Problems\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableProblems.ProblemTypeIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Resolved {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableProblems.ResolvedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Resolved\' in table \'Problems\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableProblems.ResolvedColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ProblemStatusRow ProblemStatusRow {
                get {
                    return ((ProblemStatusRow)(this.GetParentRow(this.Table.ParentRelations["ProblemStatus_Problems"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["ProblemStatus_Problems"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ProblemTypeRow ProblemTypeRow {
                get {
                    return ((ProblemTypeRow)(this.GetParentRow(this.Table.ParentRelations["ProblemType_Problems"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["ProblemType_Problems"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GroupsRow GroupsRow {
                get {
                    return ((GroupsRow)(this.GetParentRow(this.Table.ParentRelations["Groups_Problems"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Groups_Problems"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UsersRow UsersRow {
                get {
                    return ((UsersRow)(this.GetParentRow(this.Table.ParentRelations["Users_Problems"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Users_Problems"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGroupIDNull() {
                return this.IsNull(this.tableProblems.GroupIDColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGroupIDNull() {
                this[this.tableProblems.GroupIDColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRaisedUserIDNull() {
                return this.IsNull(this.tableProblems.RaisedUserIDColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRaisedUserIDNull() {
                this[this.tableProblems.RaisedUserIDColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCreatedNull() {
                return this.IsNull(this.tableProblems.CreatedColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCreatedNull() {
                this[this.tableProblems.CreatedColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsProblemTypeIDNull() {
                return this.IsNull(this.tableProblems.ProblemTypeIDColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetProblemTypeIDNull() {
                this[this.tableProblems.ProblemTypeIDColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsResolvedNull() {
                return this.IsNull(this.tableProblems.ResolvedColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetResolvedNull() {
                this[this.tableProblems.ResolvedColumn] = global::System.Convert.DBNull;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ProblemStatusRow : global::System.Data.DataRow {

            private ProblemStatusDataTable tableProblemStatus;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ProblemStatusRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableProblemStatus = ((ProblemStatusDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte ProblemStatusID {
                get {
                    return ((byte)(this[this.tableProblemStatus.ProblemStatusIDColumn]));
                }
                set {
                    this[this.tableProblemStatus.ProblemStatusIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Title {
                get {
                    try {
                        return ((string)(this[this.tableProblemStatus.TitleColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Title\' in table \'ProblemStatus\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableProblemStatus.TitleColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTitleNull() {
                return this.IsNull(this.tableProblemStatus.TitleColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTitleNull() {
                this[this.tableProblemStatus.TitleColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ProblemsRow[] GetProblemsRows() {
                if ((this.Table.ChildRelations["ProblemStatus_Problems"] == null)) {
                    return new ProblemsRow[0];
                }
                else {
                    return ((ProblemsRow[])(base.GetChildRows(this.Table.ChildRelations["ProblemStatus_Problems"])));
                }
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ProblemTypeRow : global::System.Data.DataRow {

            private ProblemTypeDataTable tableProblemType;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ProblemTypeRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableProblemType = ((ProblemTypeDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte ProblemTypeID {
                get {
                    return ((byte)(this[this.tableProblemType.ProblemTypeIDColumn]));
                }
                set {
                    this[this.tableProblemType.ProblemTypeIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Title {
                get {
                    try {
                        return ((string)(this[this.tableProblemType.TitleColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Title\' in table \'ProblemType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableProblemType.TitleColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTitleNull() {
                return this.IsNull(this.tableProblemType.TitleColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTitleNull() {
                this[this.tableProblemType.TitleColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ProblemsRow[] GetProblemsRows() {
                if ((this.Table.ChildRelations["ProblemType_Problems"] == null)) {
                    return new ProblemsRow[0];
                }
                else {
                    return ((ProblemsRow[])(base.GetChildRows(this.Table.ChildRelations["ProblemType_Problems"])));
                }
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class GroupRemoteTypeRow : global::System.Data.DataRow {

            private GroupRemoteTypeDataTable tableGroupRemoteType;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GroupRemoteTypeRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableGroupRemoteType = ((GroupRemoteTypeDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short GroupRemoteTypeID {
                get {
                    return ((short)(this[this.tableGroupRemoteType.GroupRemoteTypeIDColumn]));
                }
                set {
                    this[this.tableGroupRemoteType.GroupRemoteTypeIDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Title {
                get {
                    return ((string)(this[this.tableGroupRemoteType.TitleColumn]));
                }
                set {
                    this[this.tableGroupRemoteType.TitleColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DLL {
                get {
                    try {
                        return ((string)(this[this.tableGroupRemoteType.DLLColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DLL\' in table \'GroupRemoteType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGroupRemoteType.DLLColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string RemoteType {
                get {
                    try {
                        return ((string)(this[this.tableGroupRemoteType.RemoteTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RemoteType\' in table \'GroupRemoteType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGroupRemoteType.RemoteTypeColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ConnectionData {
                get {
                    if ((this.IsConnectionDataNull() == true)) {
                        return string.Empty;
                    }
                    else {
                        return ((string)(this[this.tableGroupRemoteType.ConnectionDataColumn]));
                    }
                }
                set {
                    this[this.tableGroupRemoteType.ConnectionDataColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ServerTypeID {
                get {
                    try {
                        return ((int)(this[this.tableGroupRemoteType.ServerTypeIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ServerTypeID\' in table \'GroupRemoteType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGroupRemoteType.ServerTypeIDColumn] = value;
                }
            }
        }
    }
}

#pragma warning restore 1591
