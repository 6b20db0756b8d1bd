/*
 * Typed row classes and row-change event types for the ResponseData data set, covering the
 * response queue, schedules, schedule types, alarm types and the restore and runaway queues. Row
 * classes with a constructor here store their typed table once, and every column accessor reads by
 * casting the boxed cell value. A DBNull cell therefore throws InvalidCastException, or
 * StrongTypingException for the columns that wrap the cast, so callers test the matching IsXNull
 * method first. Parent and child rows are reached through data relations looked up by name. Each
 * event-args class pairs one row with the DataRowAction applied to it, and the delegates at the
 * top pass those args to handlers.
 */
namespace MidaDex.Types {
using System;
using System.Data;
/// <summary>
///Represents a strongly typed in-memory cache of data.
///</summary>
public partial class ResponseData : global::System.Data.DataSet {
	/// <summary>
	/// Handler signature for ResponseActions row changes; e carries the affected row and the
	/// DataRowAction, and the delegates below follow the same two-argument shape for their own
	/// tables.
	/// </summary>
	public delegate void ResponseActionsRowChangeEventHandler(object sender, ResponseActionsRowChangeEvent e);
	
	public delegate void ResponseActionTypeRowChangeEventHandler(object sender, ResponseActionTypeRowChangeEvent e);
	
	public delegate void ScheduleTypeRowChangeEventHandler(object sender, ScheduleTypeRowChangeEvent e);
	
	public delegate void SchedulesRowChangeEventHandler(object sender, SchedulesRowChangeEvent e);
	
	public delegate void DisarmReasonsRowChangeEventHandler(object sender, DisarmReasonsRowChangeEvent e);
	
	public delegate void ResponseAlarmTypeRowChangeEventHandler(object sender, ResponseAlarmTypeRowChangeEvent e);
	
	public delegate void ResponsesRowChangeEventHandler(object sender, ResponsesRowChangeEvent e);
	
	/// <summary>
	/// The ResponseQueue handler takes ResponseQueueRowChangeEvent, whose Row property is typed as
	/// ResponseQueueRow, so handlers need no cast from DataRow.
	/// </summary>
	public delegate void ResponseQueueRowChangeEventHandler(object sender, ResponseQueueRowChangeEvent e);
	
	public delegate void RestoreQueueRowChangeEventHandler(object sender, RestoreQueueRowChangeEvent e);
	
	public delegate void RunawayQueueRowChangeEventHandler(object sender, RunawayQueueRowChangeEvent e);
	
    /// <summary>
    ///Represents strongly named DataRow class.
    ///</summary>
	public partial class ResponseQueueRow : global::System.Data.DataRow {
		/// <summary>
		/// Parent Responses row, found through the relation named "Responses_ResponseQueue" in this
		/// table's ParentRelations; the getter returns null when no parent row matches this row's
		/// key values, and the setter links this row to value by copying value's key into this
		/// row's related columns.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public ResponsesRow ResponsesRow {
			get {
				return ((ResponsesRow)(this.GetParentRow(this.Table.ParentRelations["Responses_ResponseQueue"])));
			}
			set {
				this.SetParentRow(value, this.Table.ParentRelations["Responses_ResponseQueue"]);
			}
		}
		
        /// <summary>
        /// IsNull reads the stored cell, so this returns true both for a value never set and after
        /// SetTimeOnServerNull has written DBNull.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsTimeOnServerNull() {
            return this.IsNull(this.tableResponseQueue.TimeOnServerColumn);
        }
        /// <summary>
        /// Writing DBNull goes through the row indexer, so it raises the table's column-change
        /// events just as assigning a real value would.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetTimeOnServerNull() {
            this[this.tableResponseQueue.TimeOnServerColumn] = global::System.Convert.DBNull;
        }
        
        /// <summary>
        /// ToString below calls this before touching EventID, so a row without an event still
        /// prints.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsEventIDNull() {
            return this.IsNull(this.tableResponseQueue.EventIDColumn);
        }
        
        /// <summary>
        /// Clearing EventID makes IsEventIDNull true, which ToString turns into an empty EventID
        /// field.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetEventIDNull() {
            this[this.tableResponseQueue.EventIDColumn] = global::System.Convert.DBNull;
        }
        
        /// <summary>
        /// Same guard role as IsEventIDNull, for the EventRecordID field of ToString.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsEventRecordIDNull() {
            return this.IsNull(this.tableResponseQueue.EventRecordIDColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetEventRecordIDNull() {
            this[this.tableResponseQueue.EventRecordIDColumn] = global::System.Convert.DBNull;
        }
        
        /// <summary>
        /// GroupRemoteTypeID is tested and cleared the same way, but ToString does not include it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsGroupRemoteTypeIDNull() {
            return this.IsNull(this.tableResponseQueue.GroupRemoteTypeIDColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetGroupRemoteTypeIDNull() {
            this[this.tableResponseQueue.GroupRemoteTypeIDColumn] = global::System.Convert.DBNull;
        }

		#region Overridden Methods
		/// <summary>
		/// Builds "{ID=..|Created=..|EventID=..|EventRecordID=..|ExtraText=..}". A null EventID or
		/// EventRecordID becomes empty text, so a row with ResponseID 7 and both IDs null gives
		/// "{ID=7|Created=&lt;date&gt;|EventID=|EventRecordID=|ExtraText=&lt;text&gt;}". Created
		/// uses DateTime.ToString, so its text follows the current culture.
		/// </summary>
		public override string ToString()
		{
			string eventID;
			// Testing first keeps the typed EventID getter from being read on a DBNull cell.
			if (IsEventIDNull())
			{
				eventID = "";
			}
			else
			{
				eventID = EventID.ToString();
			}

			string eventRecordID;
			// Same guard as for EventID, so either ID can be missing independently.
			if (IsEventRecordIDNull())
			{
				eventRecordID = "";
			}
			else
			{
				eventRecordID = EventRecordID.ToString();
			}

			// Fields are separated by pipes inside braces; ExtraText is appended as is, so a pipe
			// inside it looks the same as a separator.
			return ("{" + "ID=" + ResponseID.ToString() + "|Created=" + Created.ToString() + "|EventID=" + eventID + "|EventRecordID=" + eventRecordID + "|ExtraText=" + ExtraText + "}");
		}
		#endregion
    }
    
    /// <summary>
    ///Represents strongly named DataRow class.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThrough()]
	public class SchedulesRow : global::System.Data.DataRow {
		/// <summary>
		/// Typed table of this row, stored once so each accessor reaches its column object without
		/// casting Table again.
		/// </summary>
		private SchedulesDataTable tableSchedules;
		
		/// <summary>
		/// Only code holding a DataRowBuilder can create rows, so rows come from the table rather
		/// than from callers; the cast fails with InvalidCastException if the builder's table is
		/// not a SchedulesDataTable.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SchedulesRow(global::System.Data.DataRowBuilder rb) : 
                base(rb) {
            this.tableSchedules = ((SchedulesDataTable)(this.Table));
        }
        
        /// <summary>
        /// Unboxes the cell as long, so the column must hold Int64 values; there is no null guard,
        /// and a DBNull cell throws InvalidCastException.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public long ScheduleID {
            get {
                return ((long)(this[this.tableSchedules.ScheduleIDColumn]));
            }
            set {
                this[this.tableSchedules.ScheduleIDColumn] = value;
            }
        }
        
        /// <summary>
        /// Stored as a byte, so values are 0–255; the ScheduleTypeRow property finds the parent
        /// through the named relation rather than reading this value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte ScheduleTypeID {
            get {
                return ((byte)(this[this.tableSchedules.ScheduleTypeIDColumn]));
            }
            set {
                this[this.tableSchedules.ScheduleTypeIDColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public long ObjectID {
            get {
                return ((long)(this[this.tableSchedules.ObjectIDColumn]));
            }
            set {
                this[this.tableSchedules.ObjectIDColumn] = value;
            }
        }
        
        /// <summary>
        /// Plain bool with no null guard, printed as True or False by ToString.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Action {
            get {
                return ((bool)(this[this.tableSchedules.ActionColumn]));
            }
            set {
                this[this.tableSchedules.ActionColumn] = value;
            }
        }
        
        /// <summary>
        /// Times are kept as separate hour and minute bytes; the byte type bounds them to 0–255,
        /// and no 0–23 or 0–59 check happens here, so 25 is stored as given.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte StartHour {
            get {
                return ((byte)(this[this.tableSchedules.StartHourColumn]));
            }
            set {
                this[this.tableSchedules.StartHourColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte StartMinute {
            get {
                return ((byte)(this[this.tableSchedules.StartMinuteColumn]));
            }
            set {
                this[this.tableSchedules.StartMinuteColumn] = value;
            }
        }
        
        /// <summary>
        /// End time uses the same hour and minute split as the start; nothing here compares end
        /// with start.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte EndHour {
            get {
                return ((byte)(this[this.tableSchedules.EndHourColumn]));
            }
            set {
                this[this.tableSchedules.EndHourColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte EndMinute {
            get {
                return ((byte)(this[this.tableSchedules.EndMinuteColumn]));
            }
            set {
                this[this.tableSchedules.EndMinuteColumn] = value;
            }
        }
        
        /// <summary>
        /// One flag per weekday plus OnPublicHoliday, each a separate non-nullable bool read, so a
        /// DBNull in any flag throws InvalidCastException on access.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool OnMonday {
            get {
                return ((bool)(this[this.tableSchedules.OnMondayColumn]));
            }
            set {
                this[this.tableSchedules.OnMondayColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool OnTuesday {
            get {
                return ((bool)(this[this.tableSchedules.OnTuesdayColumn]));
            }
            set {
                this[this.tableSchedules.OnTuesdayColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool OnWednesday {
            get {
                return ((bool)(this[this.tableSchedules.OnWednesdayColumn]));
            }
            set {
                this[this.tableSchedules.OnWednesdayColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool OnThursday {
            get {
                return ((bool)(this[this.tableSchedules.OnThursdayColumn]));
            }
            set {
                this[this.tableSchedules.OnThursdayColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool OnFriday {
            get {
                return ((bool)(this[this.tableSchedules.OnFridayColumn]));
            }
            set {
                this[this.tableSchedules.OnFridayColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool OnSaturday {
            get {
                return ((bool)(this[this.tableSchedules.OnSaturdayColumn]));
            }
            set {
                this[this.tableSchedules.OnSaturdayColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool OnSunday {
            get {
                return ((bool)(this[this.tableSchedules.OnSundayColumn]));
            }
            set {
                this[this.tableSchedules.OnSundayColumn] = value;
            }
        }
        
        /// <summary>
        /// Public holidays have their own flag, independent of the seven weekday flags.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool OnPublicHoliday {
            get {
                return ((bool)(this[this.tableSchedules.OnPublicHolidayColumn]));
            }
            set {
                this[this.tableSchedules.OnPublicHolidayColumn] = value;
            }
        }
        
        /// <summary>
        /// Another unguarded bool; ToString does not read it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsEnabled {
            get {
                return ((bool)(this[this.tableSchedules.IsEnabledColumn]));
            }
            set {
                this[this.tableSchedules.IsEnabledColumn] = value;
            }
        }
        
        /// <summary>
        /// Nullable date: when the cell is DBNull the unboxing cast fails, and the
        /// InvalidCastException is rethrown as StrongTypingException naming the column, with the
        /// original kept as inner exception. Call IsStartFromNull first.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.DateTime StartFrom {
            get {
                try {
                    return ((global::System.DateTime)(this[this.tableSchedules.StartFromColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'StartFrom\' in table \'Schedules\' is DBNull.", e);
                }
            }
            set {
                this[this.tableSchedules.StartFromColumn] = value;
            }
        }
        
        /// <summary>
        /// Same DBNull handling as StartFrom; IsDeleteAfterNull is its guard.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.DateTime DeleteAfter {
            get {
                try {
                    return ((global::System.DateTime)(this[this.tableSchedules.DeleteAfterColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'DeleteAfter\' in table \'Schedules\' is DBNull.", e);
                }
            }
            set {
                this[this.tableSchedules.DeleteAfterColumn] = value;
            }
        }
        
        /// <summary>
        /// Same DBNull handling again; IsProcessedAtNull tells an unprocessed row apart before the
        /// getter is read.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.DateTime ProcessedAt {
            get {
                try {
                    return ((global::System.DateTime)(this[this.tableSchedules.ProcessedAtColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'ProcessedAt\' in table \'Schedules\' is DBNull.", e);
                }
            }
            set {
                this[this.tableSchedules.ProcessedAtColumn] = value;
            }
        }

        /// <summary>
        /// Parent schedule type, found through relation "ScheduleType_Schedules";
        /// ScheduleTypeRow.GetSchedulesRows uses the same relation name from the parent side, so
        /// both names must stay in step.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ScheduleTypeRow ScheduleTypeRow {
			get {
                return ((ScheduleTypeRow)(this.GetParentRow(this.Table.ParentRelations["ScheduleType_Schedules"])));
            }
			set {
                this.SetParentRow(value, this.Table.ParentRelations["ScheduleType_Schedules"]);
            }
        }

    	/// <summary>
    	/// Null test and clear pairs for the three nullable dates; after SetXNull stores DBNull,
    	/// the matching getter throws StrongTypingException until a date is assigned again.
    	/// </summary>
    	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsStartFromNull() {
            return this.IsNull(this.tableSchedules.StartFromColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetStartFromNull() {
            this[this.tableSchedules.StartFromColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDeleteAfterNull() {
            return this.IsNull(this.tableSchedules.DeleteAfterColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetDeleteAfterNull() {
            this[this.tableSchedules.DeleteAfterColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsProcessedAtNull() {
            return this.IsNull(this.tableSchedules.ProcessedAtColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetProcessedAtNull() {
            this[this.tableSchedules.ProcessedAtColumn] = global::System.Convert.DBNull;
        }

		/// <summary>
		/// Prints identity and time window only; weekday flags, IsEnabled and the three dates are
		/// left out, so nullable dates never reach a getter here. Integers print without padding:
		/// StartHour 8 and StartMinute 5 give "StartHour=8; StartMinute=5". Any of the printed
		/// columns holding DBNull makes this throw.
		/// </summary>
		public override string ToString()
		{
			return
					"{" +
					"ScheduleID=" + this.ScheduleID + "; " +
					"ScheduleTypeID=" + this.ScheduleTypeID + "; " +
					"ObjectID=" + this.ObjectID + "; " +
					"Action=" + this.Action.ToString() + "; " +
					"StartHour=" + this.StartHour.ToString() + "; " +
					"StartMinute=" + this.StartMinute.ToString() + "; " +
					"EndHour=" + this.EndHour.ToString() + "; " +
					"EndMinute=" + this.EndMinute.ToString() +
					"}";

		}
	}
    
    /// <summary>
    ///Represents strongly named DataRow class.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
	public class ScheduleTypeRow : global::System.Data.DataRow {
		/// <summary>
		/// Typed table stored at construction, as in SchedulesRow.
		/// </summary>
		private ScheduleTypeDataTable tableScheduleType;
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ScheduleTypeRow(global::System.Data.DataRowBuilder rb) : 
                base(rb) {
			// Cast fails with InvalidCastException if the builder's table is not a
			// ScheduleTypeDataTable.
			this.tableScheduleType = ((ScheduleTypeDataTable)(this.Table));
        }
        
        /// <summary>
        /// Byte identifier, 0–255, read without a null guard.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte ScheduleTypeID {
            get {
                return ((byte)(this[this.tableScheduleType.ScheduleTypeIDColumn]));
            }
            set {
                this[this.tableScheduleType.ScheduleTypeIDColumn] = value;
            }
        }
        
        /// <summary>
        /// Cast to string: a DBNull cell throws InvalidCastException, since this getter has no null
        /// guard.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Title {
            get {
                return ((string)(this[this.tableScheduleType.TitleColumn]));
            }
            set {
                this[this.tableScheduleType.TitleColumn] = value;
            }
        }

		/// <summary>
		/// Looks up the child relation by name; if the table has no relation of that name it
		/// returns an empty array instead of throwing, otherwise it returns the child rows cast to
		/// SchedulesRow[]. The cast holds only when the child table supplies its rows as a
		/// SchedulesRow array.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public SchedulesRow[] GetSchedulesRows() {
			if ((this.Table.ChildRelations["ScheduleType_Schedules"] == null)) {
				return new SchedulesRow[0];
			}
			else {
				return ((SchedulesRow[])(base.GetChildRows(this.Table.ChildRelations["ScheduleType_Schedules"])));
            }
        }
	}
    
    /// <summary>
    ///Represents strongly named DataRow class.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
	public class ResponseAlarmTypeRow : global::System.Data.DataRow {
		/// <summary>
		/// Typed table stored once, used by every accessor below.
		/// </summary>
		private ResponseAlarmTypeDataTable tableResponseAlarmType;
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ResponseAlarmTypeRow(global::System.Data.DataRowBuilder rb) : 
                base(rb) {
            this.tableResponseAlarmType = ((ResponseAlarmTypeDataTable)(this.Table));
        }
        
        /// <summary>
        /// Alarm type identifier as a 32-bit int, unlike the byte key of ScheduleTypeRow.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int ResponseAlarmTypeID {
            get {
                return ((int)(this[this.tableResponseAlarmType.ResponseAlarmTypeIDColumn]));
            }
            set {
                this[this.tableResponseAlarmType.ResponseAlarmTypeIDColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Title {
            get {
                return ((string)(this[this.tableResponseAlarmType.TitleColumn]));
            }
            set {
                this[this.tableResponseAlarmType.TitleColumn] = value;
            }
        }
        
        /// <summary>
        /// Unguarded bool, so a DBNull cell throws InvalidCastException.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsIncident {
            get {
                return ((bool)(this[this.tableResponseAlarmType.IsIncidentColumn]));
            }
            set {
                this[this.tableResponseAlarmType.IsIncidentColumn] = value;
            }
        }
        
        /// <summary>
        /// Nullable bool, so a row can hold no value, which is distinct from false; a DBNull read
        /// is rethrown as StrongTypingException, and IsAlwaysRaiseNull tells the cases apart.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool AlwaysRaise {
            get {
                try {
                    return ((bool)(this[this.tableResponseAlarmType.AlwaysRaiseColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'AlwaysRaise\' in table \'ResponseAlarmType\' is DBNull.", e);
                }
            }
            set {
                this[this.tableResponseAlarmType.AlwaysRaiseColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsAlwaysRaiseNull() {
            return this.IsNull(this.tableResponseAlarmType.AlwaysRaiseColumn);
        }
        
        /// <summary>
        /// After this call the AlwaysRaise getter throws until a bool is stored again.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetAlwaysRaiseNull() {
            this[this.tableResponseAlarmType.AlwaysRaiseColumn] = global::System.Convert.DBNull;
        }
        
		/// <summary>
		/// Same name-lookup pattern as GetSchedulesRows, over relation
		/// "ResponseAlarmType_Responses": an empty array when the relation is absent, otherwise the
		/// child rows cast to ResponsesRow[].
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ResponsesRow[] GetResponsesRows() {
			if ((this.Table.ChildRelations["ResponseAlarmType_Responses"] == null)) {
				return new ResponsesRow[0];
			}
			else {
				return ((ResponsesRow[])(base.GetChildRows(this.Table.ChildRelations["ResponseAlarmType_Responses"])));
			}
        }
	}
    
    /// <summary>
    ///Represents strongly named DataRow class.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
	public class RestoreQueueRow : global::System.Data.DataRow {
		/// <summary>
		/// Restore queue rows carry the same ServerID, Input1, Input2 and ServerTypeEventNum
		/// columns as RunawayQueueRow, with Created in place of Started and Count.
		/// </summary>
		private RestoreQueueDataTable tableRestoreQueue;
		
		/// <summary>
		/// Cast fails with InvalidCastException if the builder's table is not a
		/// RestoreQueueDataTable.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal RestoreQueueRow(global::System.Data.DataRowBuilder rb) : 
                base(rb) {
            this.tableRestoreQueue = ((RestoreQueueDataTable)(this.Table));
        }
        
        /// <summary>
        /// All five accessors of this row are unguarded casts; a DBNull cell throws
        /// InvalidCastException straight from the getter.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int ServerID {
            get {
                return ((int)(this[this.tableRestoreQueue.ServerIDColumn]));
            }
            set {
                this[this.tableRestoreQueue.ServerIDColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Input1 {
            get {
                return ((int)(this[this.tableRestoreQueue.Input1Column]));
            }
            set {
                this[this.tableRestoreQueue.Input1Column] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Input2 {
            get {
                return ((int)(this[this.tableRestoreQueue.Input2Column]));
            }
            set {
                this[this.tableRestoreQueue.Input2Column] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int ServerTypeEventNum {
            get {
                return ((int)(this[this.tableRestoreQueue.ServerTypeEventNumColumn]));
            }
            set {
                this[this.tableRestoreQueue.ServerTypeEventNumColumn] = value;
            }
        }
        
        /// <summary>
        /// Unboxed as DateTime and returned unchanged, with no conversion inside the row.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.DateTime Created {
            get {
                return ((global::System.DateTime)(this[this.tableRestoreQueue.CreatedColumn]));
            }
            set {
                this[this.tableRestoreQueue.CreatedColumn] = value;
            }
        }
    }
    
    /// <summary>
    ///Represents strongly named DataRow class.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
	public class RunawayQueueRow : global::System.Data.DataRow {
		/// <summary>
		/// Typed table stored once, as in RestoreQueueRow.
		/// </summary>
		private RunawayQueueDataTable tableRunawayQueue;
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal RunawayQueueRow(global::System.Data.DataRowBuilder rb) : 
                base(rb) {
            // Cast fails with InvalidCastException if the builder's table is not a
            // RunawayQueueDataTable.
            this.tableRunawayQueue = ((RunawayQueueDataTable)(this.Table));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int ServerID {
            get {
                return ((int)(this[this.tableRunawayQueue.ServerIDColumn]));
            }
            set {
                this[this.tableRunawayQueue.ServerIDColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Input1 {
            get {
                return ((int)(this[this.tableRunawayQueue.Input1Column]));
            }
            set {
                this[this.tableRunawayQueue.Input1Column] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Input2 {
            get {
                return ((int)(this[this.tableRunawayQueue.Input2Column]));
            }
            set {
                this[this.tableRunawayQueue.Input2Column] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int ServerTypeEventNum {
            get {
                return ((int)(this[this.tableRunawayQueue.ServerTypeEventNumColumn]));
            }
            set {
                this[this.tableRunawayQueue.ServerTypeEventNumColumn] = value;
            }
        }
        
        /// <summary>
        /// Start time of the entry, unboxed as DateTime with no null guard.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.DateTime Started {
            get {
                return ((global::System.DateTime)(this[this.tableRunawayQueue.StartedColumn]));
            }
            set {
                this[this.tableRunawayQueue.StartedColumn] = value;
            }
        }

        /// <summary>
        /// Stored int only; the row has no increment logic, so changing it means reading, adjusting
        /// and writing it back through this setter.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Count {
            get {
                return ((int)(this[this.tableRunawayQueue.CountColumn]));
            }
            set {
                this[this.tableRunawayQueue.CountColumn] = value;
            }
        }
	}

    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
	public class DisarmReasonsRowChangeEvent : global::System.EventArgs {
		/// <summary>
		/// Holds a reference to the row rather than a copy, so changes a handler makes through Row
		/// land in the table's row.
		/// </summary>
		private DisarmReasonsRow eventRow;
		
		private global::System.Data.DataRowAction eventAction;
		
		/// <summary>
		/// Arguments are stored as given with no checks, so a null row is accepted and Row then
		/// returns null.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DisarmReasonsRowChangeEvent(DisarmReasonsRow row, global::System.Data.DataRowAction action) {
			this.eventRow = row;
			this.eventAction = action;
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DisarmReasonsRow Row {
			get {
				return this.eventRow;
			}
		}
		
		/// <summary>
		/// Tells handlers which DataRowAction the event reports, such as Add for a new row or
		/// Delete for a removal.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Data.DataRowAction Action {
			get {
				return this.eventAction;
			}
		}
	}
    
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
	public class ResponseActionsRowChangeEvent : global::System.EventArgs {
		/// <summary>
		/// Same shape as DisarmReasonsRowChangeEvent: row and action are set once in the
		/// constructor and exposed only through read-only properties.
		/// </summary>
		private ResponseActionsRow eventRow;
		
		private global::System.Data.DataRowAction eventAction;
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ResponseActionsRowChangeEvent(ResponseActionsRow row, global::System.Data.DataRowAction action) {
			this.eventRow = row;
			this.eventAction = action;
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ResponseActionsRow Row {
			get {
				return this.eventRow;
			}
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Data.DataRowAction Action {
			get {
				return this.eventAction;
			}
		}
	}
    
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
	public class ResponseActionTypeRowChangeEvent : System.EventArgs {
		/// <summary>
		/// Uses the unqualified System.EventArgs and System.Data.DataRowAction, the same types as
		/// the global-qualified names in its sibling classes.
		/// </summary>
		private ResponseActionTypeRow eventRow;
		
		private System.Data.DataRowAction eventAction;
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ResponseActionTypeRowChangeEvent(ResponseActionTypeRow row, System.Data.DataRowAction action) {
			this.eventRow = row;
			this.eventAction = action;
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ResponseActionTypeRow Row {
			get {
				return this.eventRow;
			}
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Data.DataRowAction Action {
			get {
				return this.eventAction;
			}
		}
	}
    
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
	public class ResponsesRowChangeEvent : System.EventArgs {
		/// <summary>
		/// Args for Responses row changes, carrying the same read-only row and action pair.
		/// </summary>
		private ResponsesRow eventRow;
		
		private global::System.Data.DataRowAction eventAction;
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ResponsesRowChangeEvent(ResponsesRow row, global::System.Data.DataRowAction action) {
			this.eventRow = row;
			this.eventAction = action;
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ResponsesRow Row {
			get {
				return this.eventRow;
			}
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Data.DataRowAction Action {
			get {
				return this.eventAction;
			}
		}
	}
    
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
	public class ResponseQueueRowChangeEvent : System.EventArgs {
		/// <summary>
		/// Args for ResponseQueue changes; its Row is typed ResponseQueueRow, so handlers can call
		/// ToString or IsEventIDNull directly.
		/// </summary>
		private ResponseQueueRow eventRow;
		
		private global::System.Data.DataRowAction eventAction;
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ResponseQueueRowChangeEvent(ResponseQueueRow row, global::System.Data.DataRowAction action) {
			this.eventRow = row;
			this.eventAction = action;
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ResponseQueueRow Row {
			get {
				return this.eventRow;
			}
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Data.DataRowAction Action {
			get {
				return this.eventAction;
			}
		}
	}
    
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
	public class SchedulesRowChangeEvent : global::System.EventArgs {
		/// <summary>
		/// Args for Schedules changes, typed so handlers reach the schedule columns without a cast.
		/// </summary>
		private SchedulesRow eventRow;
		
		private global::System.Data.DataRowAction eventAction;
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public SchedulesRowChangeEvent(SchedulesRow row, global::System.Data.DataRowAction action) {
			this.eventRow = row;
			this.eventAction = action;
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public SchedulesRow Row {
			get {
				return this.eventRow;
			}
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Data.DataRowAction Action {
			get {
				return this.eventAction;
			}
		}
	}
    
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
	public class ScheduleTypeRowChangeEvent : global::System.EventArgs {
		/// <summary>
		/// Args for ScheduleType changes; GetSchedulesRows is reachable from Row.
		/// </summary>
		private ScheduleTypeRow eventRow;
		
		private global::System.Data.DataRowAction eventAction;
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ScheduleTypeRowChangeEvent(ScheduleTypeRow row, global::System.Data.DataRowAction action) {
			this.eventRow = row;
			this.eventAction = action;
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ScheduleTypeRow Row {
			get {
				return this.eventRow;
			}
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Data.DataRowAction Action {
			get {
				return this.eventAction;
			}
		}
	}
    
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
	public class ResponseAlarmTypeRowChangeEvent : global::System.EventArgs {
		
		/// <summary>
		/// Args for ResponseAlarmType changes; Row gives access to GetResponsesRows and the
		/// AlwaysRaise null test.
		/// </summary>
		private ResponseAlarmTypeRow eventRow;
		
		private global::System.Data.DataRowAction eventAction;
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ResponseAlarmTypeRowChangeEvent(ResponseAlarmTypeRow row, global::System.Data.DataRowAction action) {
			this.eventRow = row;
			this.eventAction = action;
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ResponseAlarmTypeRow Row {
			get {
				return this.eventRow;
			}
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Data.DataRowAction Action {
			get {
				return this.eventAction;
			}
		}
	}
    
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
	public class RestoreQueueRowChangeEvent : global::System.EventArgs {
		
		/// <summary>
		/// Args for RestoreQueue changes, carrying the live row and the action.
		/// </summary>
		private RestoreQueueRow eventRow;
		
		private global::System.Data.DataRowAction eventAction;
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public RestoreQueueRowChangeEvent(RestoreQueueRow row, global::System.Data.DataRowAction action) {
			this.eventRow = row;
			this.eventAction = action;
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public RestoreQueueRow Row {
			get {
				return this.eventRow;
			}
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Data.DataRowAction Action {
			get {
				return this.eventAction;
			}
		}
    }
	
    /// <summary>
    ///Row event argument class
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
	public class RunawayQueueRowChangeEvent : global::System.EventArgs {
		
		/// <summary>
		/// Args for RunawayQueue changes; Row exposes Count and Started for handlers.
		/// </summary>
		private RunawayQueueRow eventRow;
		
		private global::System.Data.DataRowAction eventAction;
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public RunawayQueueRowChangeEvent(RunawayQueueRow row, global::System.Data.DataRowAction action) {
			this.eventRow = row;
			this.eventAction = action;
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public RunawayQueueRow Row {
			get {
				return this.eventRow;
			}
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Data.DataRowAction Action {
			// Returns the action captured at construction, even if the row has changed since.
			get {
				return this.eventAction;
			}
		}
    }
	
}
}
