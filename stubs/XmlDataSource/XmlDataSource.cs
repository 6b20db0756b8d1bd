// STAND-IN: the product's data source talks to SQL Server, which these machines lack. This IDataSource
// keeps every table of the five typed DataSets in one DataSet loaded from an XML file (the DataSourceInit
// string names it), answers the Get/List calls by filtering those tables and writes Update calls back to
// the file. Calls that nothing makes throw NotSupportedException; so do the licence calls: no licence is
// stored here.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using MidaDex.Types;

namespace MidaDex.Data
{
    public class XmlDataSource : IDataSource
    {
        private readonly DataSet _data = new DataSet("MidaDexData");
        private readonly object _lock = new object();
        private string[] _inits;
        private int _initIndex;

        public XmlDataSource(string init)
        {
            foreach (DataSet typed in new DataSet[] { new GroupData(), new ServerData(), new EventData(), new ResponseData(), new SystemData() })
                foreach (DataTable table in typed.Tables)
                    _data.Tables.Add(table.Clone());
            Inits = new string[] { init };
            _data.ReadXml(Init);
            _data.AcceptChanges();
        }

        public string[] Inits
        {
            get { return _inits; }
            set { _inits = value; _initIndex = 0; }
        }

        public int InitIndex
        {
            get { return _initIndex; }
            set { _initIndex = value; }
        }

        // A relative file name is taken from the folder of this assembly when it is not found from the
        // working folder.
        public string Init
        {
            get
            {
                string file = _inits[_initIndex];
                if (!File.Exists(file) && !Path.IsPathRooted(file))
                    file = Path.Combine(Path.GetDirectoryName(typeof(XmlDataSource).Assembly.Location), file);
                return file;
            }
            set { _inits[_initIndex] = value; }
        }

        public void TestConnection(int testIndex) { if (!File.Exists(Init)) throw new FileNotFoundException("Data file not found.", Init); }
        public string CurrentDataConnection() { return Init; }
        public bool FindWorkingConnection() { return File.Exists(Init); }
        public DateTime GetServerTime() { return DateTime.Now; }
        public LicenseCode GetLicense() { throw new NotSupportedException(); }
        public int SetLicense(string encryptedLicense) { throw new NotSupportedException(); }
        public LicenseCode GetLicenseStatus() { throw new NotSupportedException(); }

        // Copies the rows of the stored table that match the filter into the caller's table; rows with
        // the same key are overwritten.
        private int Fill(DataTable target, string filter, string sort = null)
        {
            lock (_lock)
            {
                // Filters are DataColumn expressions, not T-SQL: LIKE takes * as well as % as a
                // wildcard, only at the start or end of the pattern (one inside the text makes
                // Select throw), and _ matches only itself, whereas SQL Server's LIKE accepts %
                // and _ anywhere and treats * as a plain character.
                DataRow[] rows = _data.Tables[target.TableName].Select(filter, sort);
                target.BeginLoadData();
                foreach (DataRow row in rows)
                    target.LoadDataRow(row.ItemArray, LoadOption.OverwriteChanges);
                target.EndLoadData();
                return rows.Length;
            }
        }

        // Writes the caller's added, changed and deleted rows to the stored table and the file. A new row
        // of a table whose key counts itself gets the next key of the stored table, as a database would
        // give it.
        private int Save(DataTable changes)
        {
            lock (_lock)
            {
                DataTable store = _data.Tables[changes.TableName];
                DataColumn[] key = changes.PrimaryKey;
                bool counts = key.Length == 1 && key[0].AutoIncrement, readOnly = counts && key[0].ReadOnly;
                // The next key is one more than the highest key now stored, so an empty table
                // starts at 1 and, once the row with the highest key is deleted and saved, that
                // key is given out again; a SQL Server identity column does not hand a value out
                // again after a delete.
                long next = counts ? store.Rows.Cast<DataRow>().Select(r => Convert.ToInt64(r[key[0].ColumnName])).DefaultIfEmpty(0).Max() : 0;
                int count = 0;
                foreach (DataRow row in changes.Rows)
                {
                    if (row.RowState == DataRowState.Unchanged || row.RowState == DataRowState.Detached)
                        continue;
                    count++;
                    if (row.RowState == DataRowState.Added && counts)
                    {
                        key[0].ReadOnly = false;
                        row[key[0]] = Convert.ChangeType(++next, key[0].DataType);
                        key[0].ReadOnly = readOnly;
                    }
                }
                DataTable delta = changes.GetChanges();
                if (delta == null)
                    return 0;
                store.Merge(delta, false, MissingSchemaAction.Ignore);
                store.AcceptChanges();
                changes.AcceptChanges();
                _data.WriteXml(Init);
                return count;
            }
        }

        private static string Q(string text) { return "'" + (text ?? "").Replace("'", "''") + "'"; }
        private static string D(DateTime date) { return "#" + date.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "#"; }
        private static string B(bool value) { return value ? "true" : "false"; }
        private static string Group(int groupID) { return groupID == -1 ? "GroupID IS NULL" : "GroupID = " + groupID; }

        #region IServerDataSource
        public int ServerTypeGetList(ServerData.ServerTypeDataTable serverTypes) { return Fill(serverTypes, ""); }
        public int ServerTypeGetByID(ServerData.ServerTypeDataTable serverTypes, int serverTypeID) { return Fill(serverTypes, "ServerTypeID = " + serverTypeID); }
        public int ServerTypeUpdate(ServerData.ServerTypeDataTable serverTypes) { return Save(serverTypes); }
        public int ServerTypeEventsGetList(ServerData.ServerTypeEventsDataTable serverTypeEvents) { return Fill(serverTypeEvents, ""); }
        public int ServerTypeEventsGetListByServerTypeID(ServerData.ServerTypeEventsDataTable serverTypeEvents, int serverTypeID, string titleLike)
        {
            string filter = "ServerTypeID = " + serverTypeID;
            if (!string.IsNullOrEmpty(titleLike))
                filter += " AND Title LIKE " + Q("%" + titleLike + "%");
            return Fill(serverTypeEvents, filter);
        }
        public int ServerTypeEventsUpdate(ServerData.ServerTypeEventsDataTable serverTypeEvents) { return Save(serverTypeEvents); }
        public int ServerTypeEventProtocolTypeGetList(ServerData.ServerTypeEventProtocolTypeDataTable serverTypeEventProtocolTypes) { return Fill(serverTypeEventProtocolTypes, ""); }
        public int ServerTypeEventProtocolTypeUpdate(ServerData.ServerTypeEventProtocolTypeDataTable serverTypeEventProtocolTypes) { return Save(serverTypeEventProtocolTypes); }
        public int ServersGetList(ServerData.ServersDataTable servers) { return Fill(servers, ""); }
        public int ServersGetListByGroupID(ServerData.ServersDataTable servers, int groupID) { return Fill(servers, Group(groupID)); }
        public int ServersGetByID(ServerData.ServersDataTable servers, int serverID) { return Fill(servers, "ServerID = " + serverID); }
        public int ServersGetByTypeID(ServerData.ServersDataTable servers, int serverTypeID) { return Fill(servers, "ServerTypeID = " + serverTypeID); }
        public int ServersGetByHost(ServerData.ServersDataTable servers, string host) { return Fill(servers, "Host LIKE " + Q(host)); }
        public int ServersGetRequireChecking(ServerData.ServersDataTable servers) { throw new NotSupportedException(); }
        public int ServersGetByAccountNumber(ServerData.ServersDataTable servers, string accountNumber, short lineNumber)
        {
            string filter = accountNumber != null ? "AccountNumber = " + Q(accountNumber) : "";
            if (lineNumber != -1)
                filter += (filter.Length > 0 ? " AND " : "") + "LineNumber = " + lineNumber;
            return Fill(servers, filter);
        }
        public int ServersUpdate(ServerData.ServersDataTable servers) { return Save(servers); }
        public int ServersUpdateECareOnly(ServerData.ServersDataTable servers) { throw new NotSupportedException(); }
        public int ServerConnectionTypeGetList(ServerData.ServerConnectionTypeDataTable serverConnectionTypes) { return Fill(serverConnectionTypes, ""); }
        public int ServerConnectionTypeUpdate(ServerData.ServerConnectionTypeDataTable serverConnectionTypes) { return Save(serverConnectionTypes); }
        public int DeviceTypeGetList(ServerData.DeviceTypeDataTable deviceTypes) { return Fill(deviceTypes, ""); }
        public int DeviceTypeUpdate(ServerData.DeviceTypeDataTable deviceTypes) { return Save(deviceTypes); }
        public int DevicesGetList(ServerData.DevicesDataTable devices) { return Fill(devices, ""); }
        public int DevicesGetListByGroupID(ServerData.DevicesDataTable devices, int groupID) { return Fill(devices, Group(groupID)); }
        public int DevicesGetListByServerID(ServerData.DevicesDataTable devices, int serverID) { return Fill(devices, "ServerID = " + serverID); }
        public int DevicesGetByID(ServerData.DevicesDataTable devices, long deviceID) { return Fill(devices, "DeviceID = " + deviceID); }
        public int DevicesGetWebViewing(ServerData.DevicesDataTable devices) { throw new NotSupportedException(); }
        public int DevicesSetWebViewing(long deviceId, bool setStartedAt) { throw new NotSupportedException(); }
        public int DevicesUpdate(ServerData.DevicesDataTable devices) { return Save(devices); }
        public int DeviceSettingTypeGetList(ServerData.DeviceSettingTypeDataTable deviceSettingTypes) { return Fill(deviceSettingTypes, ""); }
        public int DeviceSettingTypeUpdate(ServerData.DeviceSettingTypeDataTable deviceSettingTypes) { return Save(deviceSettingTypes); }
        public int DeviceSettingsGetList(ServerData.DeviceSettingsDataTable deviceSettings) { return Fill(deviceSettings, ""); }
        public int DeviceSettingsGetByDevice(ServerData.DeviceSettingsDataTable deviceSettings, long deviceID, short deviceSettingTypeID)
        {
            return Fill(deviceSettings, "DeviceID = " + deviceID + (deviceSettingTypeID > -1 ? " AND DeviceSettingTypeID = " + deviceSettingTypeID : ""));
        }
        public int DeviceSettingsUpdate(ServerData.DeviceSettingsDataTable deviceSettings) { return Save(deviceSettings); }
        public int ServerLineProfilesGetList(ServerData.ServerLineProfilesDataTable profiles) { return Fill(profiles, ""); }
        public int ServerLineProfilesUpdate(ServerData.ServerLineProfilesDataTable profiles) { return Save(profiles); }
        public int ServerLineProfileEntriesGetList(ServerData.ServerLineProfileEntriesDataTable profileEntries) { return Fill(profileEntries, ""); }
        public int ServerLineProfileEntriesGetListByProfileID(ServerData.ServerLineProfileEntriesDataTable profileEntries, int profileID) { return Fill(profileEntries, "ServerLineProfileID = " + profileID); }
        public int ServerLineProfileEntriesUpdate(ServerData.ServerLineProfileEntriesDataTable profileEntries) { return Save(profileEntries); }
        #endregion

        #region IResponseDataSource
        public int DisarmReasonsGetList(ResponseData.DisarmReasonsDataTable disarmReasons) { return Fill(disarmReasons, ""); }
        public int DisarmReasonsUpdate(ResponseData.DisarmReasonsDataTable disarmReasons) { return Save(disarmReasons); }
        public int ResponseActionTypeGetList(ResponseData.ResponseActionTypeDataTable responseActionTypes) { return Fill(responseActionTypes, ""); }
        public int ResponseActionTypeUpdate(ResponseData.ResponseActionTypeDataTable responseActionTypes) { return Save(responseActionTypes); }
        public int ResponseActionsGetList(ResponseData.ResponseActionsDataTable responseActions) { return Fill(responseActions, ""); }
        public int ResponseActionsGetByID(ResponseData.ResponseActionsDataTable responseActions, long responseActionID) { return Fill(responseActions, "ResponseActionID = " + responseActionID); }
        public int ResponseActionsGetListByResponseID(ResponseData.ResponseActionsDataTable responseActions, long responseID) { return Fill(responseActions, "ResponseID = " + responseID, "OrderNum"); }
        public int ResponseActionsGetRequiresToggleArm(ResponseData.ResponseActionsDataTable responseActions) { throw new NotSupportedException(); }
        public int ResponseActionsUpdate(ResponseData.ResponseActionsDataTable responseActions) { return Save(responseActions); }
        public int ResponseAlarmTypeGetList(ResponseData.ResponseAlarmTypeDataTable responseAlarmTypes) { return Fill(responseAlarmTypes, ""); }
        public int ResponseAlarmTypeUpdate(ResponseData.ResponseAlarmTypeDataTable responseAlarmTypes) { return Save(responseAlarmTypes); }
        public int ResponsesGetList(ResponseData.ResponsesDataTable responses) { return Fill(responses, ""); }
        public int ResponsesGetByID(ResponseData.ResponsesDataTable responses, long responseID) { return Fill(responses, "ResponseID = " + responseID); }
        public int ResponsesGetListByServerID(ResponseData.ResponsesDataTable responses, int serverID) { return Fill(responses, "ServerID = " + serverID); }
        public int ResponsesGetListByGroupID(ResponseData.ResponsesDataTable responses, int groupID) { return Fill(responses, Group(groupID)); }
        public int ResponsesGetListAwaitingRestore(ResponseData.ResponsesDataTable responses, int groupID) { return Fill(responses, Group(groupID) + " AND AwaitingRestore = true"); }
        // FilterBy says which of server, input 1, input 2 and event the rows must match.
        public int ResponsesGetListByServerInputEvent(ResponseData.ResponsesDataTable responses, int serverID, int input1, int input2, int eventType, bool[] FilterBy)
        {
            string[] terms = { "ServerID = " + serverID, "Input1 = " + input1, "Input2 = " + input2, "ServerTypeEventNum = " + eventType };
            return Fill(responses, string.Join(" AND ", terms.Where((term, i) => FilterBy == null || (i < FilterBy.Length && FilterBy[i]))));
        }
        public int ResponsesGetRequiresToggleArm(ResponseData.ResponsesDataTable responses) { throw new NotSupportedException(); }
        public int ResponsesUpdate(ResponseData.ResponsesDataTable responses) { return Save(responses); }
        public int ResponseQueueGetList(ResponseData.ResponseQueueDataTable responseQueue) { return Fill(responseQueue, "", "Created"); }
        public int ResponseQueueUpdate(ResponseData.ResponseQueueDataTable responseQueue) { return Save(responseQueue); }
        public int RestoreQueueGetList(ResponseData.RestoreQueueDataTable restoreQueue) { return Fill(restoreQueue, "", "Created"); }
        public int RestoreQueueUpdate(ResponseData.RestoreQueueDataTable restoreQueue) { return Save(restoreQueue); }
        public int RunawayQueueGetList(ResponseData.RunawayQueueDataTable runawayQueue) { return Fill(runawayQueue, ""); }
        public int RunawayQueueHousekeep() { throw new NotSupportedException(); }
        public int RunawayQueueUpdate(ResponseData.RunawayQueueDataTable runawayQueue) { return Save(runawayQueue); }
        public int ScheduleTypeGetList(ResponseData.ScheduleTypeDataTable scheduleTypes) { return Fill(scheduleTypes, ""); }
        public int ScheduleTypeUpdate(ResponseData.ScheduleTypeDataTable scheduleTypes) { return Save(scheduleTypes); }
        public int SchedulesGetList(ResponseData.SchedulesDataTable schedules) { return Fill(schedules, ""); }
        public int SchedulesGetByTypeAndID(ResponseData.SchedulesDataTable schedules, byte scheduleTypeId, long objectId) { return Fill(schedules, "ScheduleTypeID = " + scheduleTypeId + " AND ObjectID = " + objectId); }
        public int SchedulesGetDue(ResponseData.SchedulesDataTable schedules) { throw new NotSupportedException(); }
        public int SchedulesUpdate(ResponseData.SchedulesDataTable schedules) { return Save(schedules); }
        public IncomingAlarmResult ProcessIncomingAlarm(IncomingAlarm alarm) { throw new NotSupportedException(); }
        #endregion

        #region ISystemDataSource
        public int PrefsGetList(SystemData.PrefsDataTable prefs) { return Fill(prefs, ""); }
        public int PrefsGetByID(SystemData.PrefsDataTable prefs, params int[] prefIDs) { return Fill(prefs, "PrefID IN (" + string.Join(",", prefIDs) + ")"); }
        public int PrefsUpdate(SystemData.PrefsDataTable prefs) { return Save(prefs); }
        public int PublicHolidaysGetList(SystemData.PublicHolidaysDataTable publicHolidays) { return Fill(publicHolidays, ""); }
        public int PublicHolidaysGetOnDay(SystemData.PublicHolidaysDataTable publicHolidays, DateTime date) { return Fill(publicHolidays, "Day >= " + D(date.Date) + " AND Day < " + D(date.Date.AddDays(1))); }
        public int PublicHolidaysUpdate(SystemData.PublicHolidaysDataTable publicHolidays) { return Save(publicHolidays); }
        public int NotificationMessageTemplatesGetByID(SystemData.NotificationMessageTemplatesDataTable templates, long notificationMessageTemplateID) { return Fill(templates, "NotificationMessageTemplateID = " + notificationMessageTemplateID); }
        #endregion

        #region IEventDataSource
        public int EventsGetList(EventData.EventDataTable events) { return Fill(events, ""); }
        public int EventsGetByGroup(EventData.EventDataTable events, int groupID) { return Fill(events, "GroupID = " + groupID); }
        public int EventsGetByID(EventData.EventDataTable events, long eventID) { return Fill(events, "EventID = " + eventID); }
        public int EventsGetBetween(EventData.EventDataTable events, int groupID, DateTime start, DateTime end) { return Fill(events, "GroupID = " + groupID + " AND Created >= " + D(start) + " AND Created <= " + D(end)); }
        public int EventsGetByVideoCreate(EventData.EventDataTable events, bool videoCreate) { return Fill(events, "VideoCreate = " + B(videoCreate)); }
        public int EventsGetByVideoCreated(EventData.EventDataTable events, bool videoCreated) { return Fill(events, "VideoCreated = " + B(videoCreated)); }
        public int EventsSetVideoCreate(long eventId, bool videoCreate) { throw new NotSupportedException(); }
        public int EventsGetByFilesDeleted(EventData.EventDataTable events, bool filesDeleted, DateTime before, bool includePreserved)
        {
            return Fill(events, "FilesDeleted = " + B(filesDeleted) + " AND Created < " + D(before) + (includePreserved ? "" : " AND Preserved = false"));
        }
        public int EventsGetByRequiresIncidentProcessing(EventData.EventDataTable events, bool requiresIncidentProcessing) { return Fill(events, "RequiresIncidentProcessing = " + B(requiresIncidentProcessing)); }
        public int EventsGetByOutcome(EventData.EventDataTable events, int outcomeID) { return Fill(events, "EventOutcomeID = " + outcomeID); }
        public int EventsGetBySession(EventData.EventDataTable events, long sessionID) { return Fill(events, "SessionID = " + sessionID); }
        public int EventsAndRecordsDelete(DateTime before, bool includePreserved) { throw new NotSupportedException(); }
        public int EventsUpdate(EventData.EventDataTable events) { return Save(events); }
        public int EventRecordsGetList(EventData.EventRecordDataTable eventRecords) { return Fill(eventRecords, ""); }
        public int EventRecordsGetByID(EventData.EventRecordDataTable eventRecords, long eventRecordID) { return Fill(eventRecords, "EventRecordID = " + eventRecordID); }
        public int EventRecordsGetByEvent(EventData.EventRecordDataTable eventRecords, long eventID) { return Fill(eventRecords, "EventID = " + eventID); }
        public int EventRecordsGetByEvent(EventData.EventRecordDataTable eventRecords, long eventID, long afterEventRecordID) { return Fill(eventRecords, "EventID = " + eventID + " AND EventRecordID > " + afterEventRecordID); }
        public int EventRecordsGetBetweenEventDates(EventData.EventRecordDataTable eventRecords, int groupID, DateTime eventStart, DateTime eventEnd) { throw new NotSupportedException(); }
        public int EventRecordsUpdate(EventData.EventRecordDataTable eventRecords) { return Save(eventRecords); }
        public int EventOutcomesGetList(EventData.EventOutcomesDataTable eventOutcomes) { return Fill(eventOutcomes, ""); }
        public int EventOutcomesGetByEventType(EventData.EventOutcomesDataTable eventOutcomes, int eventTypeID) { return Fill(eventOutcomes, "EventTypeID = " + eventTypeID); }
        public int EventOutcomesGetByID(EventData.EventOutcomesDataTable eventOutcomes, int eventOutcomeID) { return Fill(eventOutcomes, "EventOutcomeID = " + eventOutcomeID); }
        public int EventOutcomesUpdate(EventData.EventOutcomesDataTable eventOutcomes) { return Save(eventOutcomes); }
        public int EventRecordTypesGetList(EventData.EventRecordTypeDataTable eventRecordTypes) { return Fill(eventRecordTypes, ""); }
        public int EventRecordTypesUpdate(EventData.EventRecordTypeDataTable eventRecordTypes) { return Save(eventRecordTypes); }
        public int EventTypesGetList(EventData.EventTypeDataTable eventTypes) { return Fill(eventTypes, ""); }
        public int EventTypesUpdate(EventData.EventTypeDataTable eventTypes) { return Save(eventTypes); }
        public int EventQueueGetList(EventData.EventQueueDataTable eventQueue) { return Fill(eventQueue, "", "Created"); }
        public int EventQueueGetList(EventData.EventQueueDataTable eventQueue, int MaxNumberOfEvents)
        {
            lock (_lock)
            {
                int count = Fill(eventQueue, "", "Created");
                while (eventQueue.Rows.Count > MaxNumberOfEvents)
                    eventQueue.Rows.RemoveAt(eventQueue.Rows.Count - 1);
                return Math.Min(count, MaxNumberOfEvents);
            }
        }
        public int EventQueueGetRequiresUnPark(EventData.EventQueueDataTable eventQueue) { throw new NotSupportedException(); }
        public int EventQueueUpdate(EventData.EventQueueDataTable eventQueue) { return Save(eventQueue); }
        public bool EventQueueTryProcess(long eventID, int userID, string username, long sessionID, bool ignoreUserID) { throw new NotSupportedException(); }
        public long EventQueueTryAdd(long groupID, int userID, short eventTypeID, long sessionID, bool ignoreInUse) { throw new NotSupportedException(); }
        #endregion

        #region IGroupDataSource
        public int FileStoresGetList(GroupData.FileStoresDataTable fileStores) { return Fill(fileStores, ""); }
        public int FileStoresGetByID(GroupData.FileStoresDataTable fileStores, int fileStoreID) { return Fill(fileStores, "FileStoreID = " + fileStoreID); }
        public int FileStoresGetByGroupID(GroupData.FileStoresDataTable fileStores, int groupID) { throw new NotSupportedException(); }
        public int FileStoresUpdate(GroupData.FileStoresDataTable fileStores) { return Save(fileStores); }
        public int FileStoresSetStatus(int fileStoreId, bool active) { throw new NotSupportedException(); }
        public int FileStoresGetPathContains(GroupData.FileStoresDataTable fileStores, string contains) { return Fill(fileStores, "Path LIKE " + Q("%" + contains + "%")); }
        public int GroupsGetList(GroupData.GroupsDataTable groups) { return Fill(groups, ""); }
        public int GroupsGetByID(GroupData.GroupsDataTable groups, int groupID) { return Fill(groups, "GroupID = " + groupID); }
        public int GroupsGetByRemoteAccountAndRemoteTypeID(GroupData.GroupsDataTable groups, string remoteAccount, int remoteTypeID) { return Fill(groups, "RemoteAccount = " + Q(remoteAccount) + " AND GroupRemoteTypeID = " + remoteTypeID); }
        public int GroupsGetGroupAndSubs(GroupData.GroupsDataTable groups, int groupID) { throw new NotSupportedException(); }
        public int GroupsGetRequiresToggleArm(GroupData.GroupsDataTable groups) { throw new NotSupportedException(); }
        public int GroupsGetByFileStoreID(GroupData.GroupsDataTable groups, int fileStoreID) { return Fill(groups, "FileStoreID = " + fileStoreID); }
        public int GroupsGetOnBackupFileStore(GroupData.GroupsDataTable groups, int primaryFileStoreID)
        {
            return Fill(groups, "FileStoreID = BackupFileStoreID" + (primaryFileStoreID != -1 ? " AND PrimaryFileStoreID = " + primaryFileStoreID : ""));
        }
        public int GroupsUpdate(GroupData.GroupsDataTable groups) { return Save(groups); }
        public int GroupsUpdateArmStatusOnly(GroupData.GroupsDataTable groups) { throw new NotSupportedException(); }
        public int GroupsUpdateNoArmStatus(GroupData.GroupsDataTable groups) { throw new NotSupportedException(); }
        public int GroupsGetForMaintainer(GroupData.GroupsDataTable groups, int maintainerUserId) { return Fill(groups, "MaintainerID = " + maintainerUserId); }
        public int GroupTypeGetList(GroupData.GroupTypeDataTable groupTypes) { return Fill(groupTypes, ""); }
        public int GroupTypeUpdate(GroupData.GroupTypeDataTable groupTypes) { return Save(groupTypes); }
        public int GroupRemoteTypeGetList(GroupData.GroupRemoteTypeDataTable groupRemoteTypes) { return Fill(groupRemoteTypes, ""); }
        public int GroupRemoteTypeUpdate(GroupData.GroupRemoteTypeDataTable groupRemoteTypes) { return Save(groupRemoteTypes); }
        public int NotesGetList(GroupData.NotesDataTable notes) { return Fill(notes, ""); }
        public int NotesGetListByGroupID(GroupData.NotesDataTable notes, int groupID) { return Fill(notes, Group(groupID)); }
        public int NotesUpdate(GroupData.NotesDataTable notes) { return Save(notes); }
        public int MapsGetList(GroupData.MapsDataTable maps) { return Fill(maps, ""); }
        public int MapsGetByID(GroupData.MapsDataTable maps, int mapId) { return Fill(maps, "MapID = " + mapId); }
        public int MapsGetListByGroupID(GroupData.MapsDataTable maps, int groupID) { return Fill(maps, Group(groupID)); }
        public int MapsUpdate(GroupData.MapsDataTable maps) { return Save(maps); }
        public int MapActionsGetList(GroupData.MapActionsDataTable mapActions) { return Fill(mapActions, ""); }
        public int MapActionsGetListByMapID(GroupData.MapActionsDataTable mapActions, int mapID) { return Fill(mapActions, "MapID = " + mapID); }
        public int MapActionsGetListByGroupID(GroupData.MapActionsDataTable mapActions, int groupID) { throw new NotSupportedException(); }
        public int MapActionsUpdate(GroupData.MapActionsDataTable mapActions) { return Save(mapActions); }
        public int MapActionTypesGetList(GroupData.MapActionTypeDataTable mapActionTypes) { return Fill(mapActionTypes, ""); }
        public int MapActionTypesUpdate(GroupData.MapActionTypeDataTable mapActionTypes) { return Save(mapActionTypes); }
        public int ScheduledPatrolsGetList(GroupData.ScheduledPatrolsDataTable scheduledPatrols) { return Fill(scheduledPatrols, ""); }
        public int ScheduledPatrolsGetListByGroupID(GroupData.ScheduledPatrolsDataTable scheduledPatrols, int groupID) { return Fill(scheduledPatrols, "GroupID = " + groupID); }
        public int ScheduledPatrolsGetDue(GroupData.ScheduledPatrolsDataTable scheduledPatrols) { throw new NotSupportedException(); }
        public int ScheduledPatrolsRaise(int scheduledPatrolId) { throw new NotSupportedException(); }
        public int ScheduledPatrolsUpdate(GroupData.ScheduledPatrolsDataTable scheduledPatrols) { return Save(scheduledPatrols); }
        public int ToursGetList(GroupData.ToursDataTable tours) { return Fill(tours, ""); }
        public int ToursGetListByGroupID(GroupData.ToursDataTable tours, int groupID) { return Fill(tours, Group(groupID)); }
        public int ToursGetByID(GroupData.ToursDataTable tours, long tourID) { return Fill(tours, "TourID = " + tourID); }
        public int ToursUpdate(GroupData.ToursDataTable tours) { return Save(tours); }
        public int TourStepsGetList(GroupData.TourStepDataTable toursteps) { return Fill(toursteps, ""); }
        public int TourStepsGetByTourID(GroupData.TourStepDataTable toursteps, long tourID) { return Fill(toursteps, "TourID = " + tourID); }
        public int TourStepsUpdate(GroupData.TourStepDataTable toursteps) { return Save(toursteps); }
        public int UsersGetList(GroupData.UsersDataTable users) { return Fill(users, ""); }
        public int UsersGetListByID(GroupData.UsersDataTable users, int userID) { return Fill(users, "UserID = " + userID); }
        public int UsersGetListByGroupID(GroupData.UsersDataTable users, int groupID) { return Fill(users, Group(groupID)); }
        public int UsersGetListByCallList(GroupData.UsersDataTable users, int groupID, bool isCallList) { return Fill(users, Group(groupID) + " AND IsCallList = " + B(isCallList)); }
        public int UsersGetReceiveIncidentEmails(GroupData.UsersDataTable users, int groupID, bool receiveIncidentEmails) { return Fill(users, Group(groupID) + " AND ReceiveIncidentEmails = " + B(receiveIncidentEmails)); }
        public int UsersUpdate(GroupData.UsersDataTable users) { return Save(users); }
        public int UsersGetByEmail(GroupData.UsersDataTable users, string emailAddress) { return Fill(users, "EmailAddress = " + Q(emailAddress)); }
        public int UsersGetByMachineName(GroupData.UsersDataTable users, string machineName) { return Fill(users, "WorkstationName = " + Q(machineName)); }
        public int UsersGetIsLoggedIn(GroupData.UsersDataTable users, bool hasValue) { return Fill(users, "WorkstationName IS " + (hasValue ? "NOT NULL" : "NULL")); }
        public int UsersCheckLogin(GroupData.UsersDataTable users, string usernameOrEmail, string password)
        {
            return Fill(users, "(Username = " + Q(usernameOrEmail) + " OR EmailAddress = " + Q(usernameOrEmail) + ") AND Password = " + Q(password));
        }
        public int UsersGetListByUsername(GroupData.UsersDataTable users, string userName) { return Fill(users, "Username = " + Q(userName)); }
        public int ScriptsGetList(GroupData.ScriptDataTable scripts) { return Fill(scripts, ""); }
        public int ScriptsGetByID(GroupData.ScriptDataTable scripts, int scriptID) { return Fill(scripts, "ScriptID = " + scriptID); }
        public int ScriptsUpdate(GroupData.ScriptDataTable scripts) { return Save(scripts); }
        public int ScriptStepsGetList(GroupData.ScriptStepDataTable scriptsteps) { return Fill(scriptsteps, ""); }
        public int ScriptStepsGetByID(GroupData.ScriptStepDataTable scriptsteps, long stepID) { return Fill(scriptsteps, "ScriptStepID = " + stepID); }
        public int ScriptStepsGetByScriptID(GroupData.ScriptStepDataTable scriptsteps, int scriptID) { return Fill(scriptsteps, "ScriptID = " + scriptID); }
        public int ScriptStepsUpdate(GroupData.ScriptStepDataTable scriptsteps) { return Save(scriptsteps); }
        public int ReportTypeGetList(GroupData.ReportTypeDataTable reportTypes) { return Fill(reportTypes, ""); }
        public int ReportTypeUpdate(GroupData.ReportTypeDataTable reportTypes) { return Save(reportTypes); }
        public int ReportsGetList(GroupData.ReportsDataTable reports) { return Fill(reports, ""); }
        public int ReportsGetNeedsCreate(GroupData.ReportsDataTable reports) { return Fill(reports, "FileCreated = false"); }
        public int ReportsGetByGroupID(GroupData.ReportsDataTable reports, int groupID) { return Fill(reports, Group(groupID)); }
        public int ReportsGetByID(GroupData.ReportsDataTable reports, int reportID) { return Fill(reports, "ReportID = " + reportID); }
        public int ReportsUpdate(GroupData.ReportsDataTable reports) { return Save(reports); }
        public int ProblemTypeGetList(GroupData.ProblemTypeDataTable problemTypes) { return Fill(problemTypes, ""); }
        public int ProblemTypeUpdate(GroupData.ProblemTypeDataTable problemTypes) { return Save(problemTypes); }
        public int ProblemStatusGetList(GroupData.ProblemStatusDataTable problemStatus) { return Fill(problemStatus, ""); }
        public int ProblemStatusUpdate(GroupData.ProblemStatusDataTable problemStatus) { return Save(problemStatus); }
        public int ProblemsGetList(GroupData.ProblemsDataTable problems) { return Fill(problems, ""); }
        public int ProblemsGetListByGroup(GroupData.ProblemsDataTable problems, int GroupID) { return Fill(problems, Group(GroupID)); }
        public int ProblemsUpdate(GroupData.ProblemsDataTable problems) { return Save(problems); }
        public int GroupUserSettingsGetList(GroupData.GroupUserSettingsDataTable groupUserSettings) { return Fill(groupUserSettings, ""); }
        public int GroupUserSettingsGetByGroupID(GroupData.GroupUserSettingsDataTable groupUserSettings, int groupId) { return Fill(groupUserSettings, "GroupID = " + groupId); }
        public int GroupUserSettingsGetByUserID(GroupData.GroupUserSettingsDataTable groupUserSettings, int userId) { return Fill(groupUserSettings, "UserID = " + userId); }
        public int GroupUserSettingsUpdate(GroupData.GroupUserSettingsDataTable groupUserSettings) { return Save(groupUserSettings); }
        public int MultiviewPresetsGetByGroupID(GroupData.MultiviewPresetsDataTable multiviewPresetsDataTable, int groupID) { return Fill(multiviewPresetsDataTable, "GroupID = " + groupID); }
        public int MultiviewPresetsUpdate(GroupData.MultiviewPresetsDataTable multiviewPresetsDataTable) { return Save(multiviewPresetsDataTable); }
        public int MultiviewPresetCamerasGetByMultiviewPresetID(GroupData.MultiviewPresetCamerasDataTable multiviewPresetCamerasDataTable, long multiviewPresetID) { return Fill(multiviewPresetCamerasDataTable, "MultiviewPresetID = " + multiviewPresetID); }
        public int MultiviewPresetCamerasUpdate(GroupData.MultiviewPresetCamerasDataTable multiviewPresetCamerasDataTable) { return Save(multiviewPresetCamerasDataTable); }
        #endregion
    }
}
