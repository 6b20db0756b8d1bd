/*
 * Declares four data-access contracts, split into group, response, server and system data, over
 * strongly typed DataTables nested in GroupData, ResponseData, ServerData and SystemData. Almost
 * every method takes the caller's table as its first argument and returns an int rather than a
 * table. Any rows read or saved therefore travel through a table the caller creates and owns. The
 * Get methods add filter arguments after the table, and each Update method takes only the table. A
 * few members take plain ids or flags instead of a table, and ProcessIncomingAlarm returns its own
 * result type.
 */
using System;
using System.Net.Sockets;
using System.IO.Ports;
using System.Xml.XPath;

namespace MidaDex.Types
{
    #region Group Data Source

    /// <summary>
    /// Contract for everything keyed around groups: file stores, groups and their types, notes,
    /// maps, patrols, tours, users, scripts, reports, problems, per-user group settings and
    /// multiview presets. Each family follows the same shape: one or more Get methods that take a
    /// table plus filters, then one Update method over the same table type.
    /// </summary>
    public interface IGroupDataSource
    {
		/// <summary>
		/// The table comes first in every file-store call, so one FileStoresDataTable instance can
		/// be reused across these calls; the int result's meaning is up to the implementation.
		/// </summary>
		int FileStoresGetList(GroupData.FileStoresDataTable fileStores);
		int FileStoresGetByID(GroupData.FileStoresDataTable fileStores, Int32 fileStoreID);
		int FileStoresGetByGroupID(GroupData.FileStoresDataTable fileStores, Int32 groupID);
		int FileStoresUpdate(GroupData.FileStoresDataTable fileStores);
        /// <summary>
        /// Unlike its neighbours, this takes only an id and the new flag, so a caller can change
        /// one store without first loading it into a FileStoresDataTable.
        /// </summary>
        int FileStoresSetStatus(Int32 fileStoreId, bool active);
        int FileStoresGetPathContains(GroupData.FileStoresDataTable fileStores, string contains);
		
		int GroupsGetList(GroupData.GroupsDataTable groups);
		int GroupsGetByID(GroupData.GroupsDataTable groups, Int32 groupID);
        /// <summary>
        /// The lookup needs both values: a String account and an Int32 remote type id, so the same
        /// account text under two type ids names two different queries.
        /// </summary>
        int GroupsGetByRemoteAccountAndRemoteTypeID(GroupData.GroupsDataTable groups, String remoteAccount, Int32 remoteTypeID);
		int GroupsGetGroupAndSubs(GroupData.GroupsDataTable groups, Int32 groupID);
		int GroupsGetRequiresToggleArm(GroupData.GroupsDataTable groups);
		int GroupsGetByFileStoreID(GroupData.GroupsDataTable groups, Int32 fileStoreID);
        int GroupsGetOnBackupFileStore(GroupData.GroupsDataTable groups, Int32 primaryFileStoreID);
		int GroupsUpdate(GroupData.GroupsDataTable groups);
		/// <summary>
		/// GroupsUpdate, GroupsUpdateArmStatusOnly and GroupsUpdateNoArmStatus all accept the same
		/// GroupsDataTable. The signatures don't tell them apart, so a caller has to choose the
		/// method by name to match the change it made to the rows.
		/// </summary>
		int GroupsUpdateArmStatusOnly(GroupData.GroupsDataTable groups);
        int GroupsUpdateNoArmStatus(GroupData.GroupsDataTable groups);

        int GroupsGetForMaintainer(GroupData.GroupsDataTable groups, Int32 maintainerUserId);

        int GroupTypeGetList(GroupData.GroupTypeDataTable groupTypes);
        int GroupTypeUpdate(GroupData.GroupTypeDataTable groupTypes);

        int GroupRemoteTypeGetList(GroupData.GroupRemoteTypeDataTable groupRemoteTypes);
        int GroupRemoteTypeUpdate(GroupData.GroupRemoteTypeDataTable groupRemoteTypes);

        int NotesGetList(GroupData.NotesDataTable notes);
        int NotesGetListByGroupID(GroupData.NotesDataTable notes, Int32 groupID);
        int NotesUpdate(GroupData.NotesDataTable notes);

        int MapsGetList(GroupData.MapsDataTable maps);
        int MapsGetByID(GroupData.MapsDataTable maps, int mapId);
        int MapsGetListByGroupID(GroupData.MapsDataTable maps, Int32 groupID);
        int MapsUpdate(GroupData.MapsDataTable maps);

        int MapActionsGetList(GroupData.MapActionsDataTable mapActions);
        int MapActionsGetListByMapID(GroupData.MapActionsDataTable mapActions, Int32 mapID);
        int MapActionsGetListByGroupID(GroupData.MapActionsDataTable mapActions, Int32 groupID);
        int MapActionsUpdate(GroupData.MapActionsDataTable mapActions);

        int MapActionTypesGetList(GroupData.MapActionTypeDataTable mapActionTypes);
        int MapActionTypesUpdate(GroupData.MapActionTypeDataTable mapActionTypes);

        int ScheduledPatrolsGetList(GroupData.ScheduledPatrolsDataTable scheduledPatrols);
        int ScheduledPatrolsGetListByGroupID(GroupData.ScheduledPatrolsDataTable scheduledPatrols, Int32 groupID);
        int ScheduledPatrolsGetDue(GroupData.ScheduledPatrolsDataTable scheduledPatrols);
        int ScheduledPatrolsRaise(Int32 scheduledPatrolId);
        int ScheduledPatrolsUpdate(GroupData.ScheduledPatrolsDataTable scheduledPatrols);

        int ToursGetList(GroupData.ToursDataTable tours);
        int ToursGetListByGroupID(GroupData.ToursDataTable tours, Int32 groupID);
        /// <summary>
        /// Tour ids are Int64, while group ids in the same interface are Int32. Code that passes
        /// ids between these methods must keep the wider type.
        /// </summary>
        int ToursGetByID(GroupData.ToursDataTable tours, Int64 tourID);
        int ToursUpdate(GroupData.ToursDataTable tours);

		int TourStepsGetList(GroupData.TourStepDataTable toursteps);
		int TourStepsGetByTourID(GroupData.TourStepDataTable toursteps, Int64 tourID);
		int TourStepsUpdate(GroupData.TourStepDataTable toursteps);

        int UsersGetList(GroupData.UsersDataTable users);
        int UsersGetListByID(GroupData.UsersDataTable users, Int32 userID);
        int UsersGetListByGroupID(GroupData.UsersDataTable users, Int32 groupID);
        /// <summary>
        /// The flag is a parameter rather than fixed, so the same method serves both settings for a
        /// given group; the next method follows the same pattern.
        /// </summary>
        int UsersGetListByCallList(GroupData.UsersDataTable users, Int32 groupID, bool isCallList);
        int UsersGetReceiveIncidentEmails(GroupData.UsersDataTable users, Int32 groupID, bool receiveIncidentEmails);
        int UsersUpdate(GroupData.UsersDataTable users);
        int UsersGetByEmail(GroupData.UsersDataTable users, String emailAddress);
        int UsersGetByMachineName(GroupData.UsersDataTable users, String machineName);
        int UsersGetIsLoggedIn(GroupData.UsersDataTable users, bool hasValue);
        /// <summary>
        /// One string accepts either a user name or an e-mail address, so the caller does not say
        /// which form it passed.
        /// </summary>
        int UsersCheckLogin(GroupData.UsersDataTable users, String usernameOrEmail, String password);
        int UsersGetListByUsername(GroupData.UsersDataTable users, String userName);

        int ScriptsGetList(GroupData.ScriptDataTable scripts);
        int ScriptsGetByID(GroupData.ScriptDataTable scripts, Int32 scriptID);
        int ScriptsUpdate(GroupData.ScriptDataTable scripts);

        int ScriptStepsGetList(GroupData.ScriptStepDataTable scriptsteps);
        /// <summary>
        /// Script step ids are Int64 while script ids are Int32. Fetching the steps of one script
        /// goes through the method below, with the Int32 script id.
        /// </summary>
        int ScriptStepsGetByID(GroupData.ScriptStepDataTable scriptsteps, Int64 stepID);
        int ScriptStepsGetByScriptID(GroupData.ScriptStepDataTable scriptsteps, Int32 scriptID);
        int ScriptStepsUpdate(GroupData.ScriptStepDataTable scriptsteps);

        int ReportTypeGetList(GroupData.ReportTypeDataTable reportTypes);
        int ReportTypeUpdate(GroupData.ReportTypeDataTable reportTypes);

        int ReportsGetList(GroupData.ReportsDataTable reports);
        int ReportsGetNeedsCreate(GroupData.ReportsDataTable reports);
        int ReportsGetByGroupID(GroupData.ReportsDataTable reports, Int32 groupID);
        int ReportsGetByID(GroupData.ReportsDataTable reports, Int32 reportID);
        int ReportsUpdate(GroupData.ReportsDataTable reports);

        int ProblemTypeGetList(GroupData.ProblemTypeDataTable problemTypes);
        int ProblemTypeUpdate(GroupData.ProblemTypeDataTable problemTypes);

        int ProblemStatusGetList(GroupData.ProblemStatusDataTable problemStatus);
        int ProblemStatusUpdate(GroupData.ProblemStatusDataTable problemStatus);

        int ProblemsGetList(GroupData.ProblemsDataTable problems);
        int ProblemsGetListByGroup(GroupData.ProblemsDataTable problems, Int32 GroupID);
        int ProblemsUpdate(GroupData.ProblemsDataTable problems);

        int GroupUserSettingsGetList(GroupData.GroupUserSettingsDataTable groupUserSettings);
        int GroupUserSettingsGetByGroupID(GroupData.GroupUserSettingsDataTable groupUserSettings, Int32 groupId);
        int GroupUserSettingsGetByUserID(GroupData.GroupUserSettingsDataTable groupUserSettings, Int32 userId);
        int GroupUserSettingsUpdate(GroupData.GroupUserSettingsDataTable groupUserSettings);

        int MultiviewPresetsGetByGroupID(GroupData.MultiviewPresetsDataTable multiviewPresetsDataTable, int groupID);
        int MultiviewPresetsUpdate(GroupData.MultiviewPresetsDataTable multiviewPresetsDataTable);

        /// <summary>
        /// Presets are fetched by an int group id but keyed here by a long preset id, so a preset
        /// id must not be narrowed when moving from MultiviewPresetsDataTable rows to this call.
        /// </summary>
        int MultiviewPresetCamerasGetByMultiviewPresetID(GroupData.MultiviewPresetCamerasDataTable multiviewPresetCamerasDataTable, long multiviewPresetID);
        int MultiviewPresetCamerasUpdate(GroupData.MultiviewPresetCamerasDataTable multiviewPresetCamerasDataTable);

    }

    #endregion

    #region Response Data Source

    /// <summary>
    /// Contract for the alarm-response side: disarm reasons, response actions and their types,
    /// responses, the response, restore and runaway queues, and schedules. It also holds
    /// ProcessIncomingAlarm, the one member that works on a single alarm object rather than a
    /// table.
    /// </summary>
    public interface IResponseDataSource
    {
        int DisarmReasonsGetList(ResponseData.DisarmReasonsDataTable disarmReasons);
        int DisarmReasonsUpdate(ResponseData.DisarmReasonsDataTable disarmReasons);

        int ResponseActionTypeGetList(ResponseData.ResponseActionTypeDataTable responseActionTypes);
        int ResponseActionTypeUpdate(ResponseData.ResponseActionTypeDataTable responseActionTypes);

        int ResponseActionsGetList(ResponseData.ResponseActionsDataTable responseActions);
        int ResponseActionsGetByID(ResponseData.ResponseActionsDataTable responseActions, Int64 responseActionID);
        int ResponseActionsGetListByResponseID(ResponseData.ResponseActionsDataTable responseActions, Int64 responseID);
        int ResponseActionsGetRequiresToggleArm(ResponseData.ResponseActionsDataTable responseActions);
        int ResponseActionsUpdate(ResponseData.ResponseActionsDataTable responseActions);

        int ResponseAlarmTypeGetList(ResponseData.ResponseAlarmTypeDataTable responseAlarmTypes);
        int ResponseAlarmTypeUpdate(ResponseData.ResponseAlarmTypeDataTable responseAlarmTypes);

        int ResponsesGetList(ResponseData.ResponsesDataTable responses);
        int ResponsesGetByID(ResponseData.ResponsesDataTable responses, Int64 responseID);
        int ResponsesGetListByServerID(ResponseData.ResponsesDataTable responses, Int32 serverID);
        int ResponsesGetListByGroupID(ResponseData.ResponsesDataTable responses, Int32 groupID);
        int ResponsesGetListAwaitingRestore(ResponseData.ResponsesDataTable responses, Int32 groupID);
        /// <summary>
        /// Besides the server id, two input numbers and an event type, a Boolean array is passed.
        /// Its length is not fixed by the signature and the reference may be null, so callers and
        /// implementations must agree on its layout.
        /// </summary>
        int ResponsesGetListByServerInputEvent(ResponseData.ResponsesDataTable responses, Int32 serverID, Int32 input1, Int32 input2, Int32 eventType, Boolean[] FilterBy);
        int ResponsesGetRequiresToggleArm(ResponseData.ResponsesDataTable responses);
        int ResponsesUpdate(ResponseData.ResponsesDataTable responses);

        int ResponseQueueGetList(ResponseData.ResponseQueueDataTable responseQueue);
		int ResponseQueueUpdate(ResponseData.ResponseQueueDataTable responseQueue);

        int RestoreQueueGetList(ResponseData.RestoreQueueDataTable restoreQueue);
        int RestoreQueueUpdate(ResponseData.RestoreQueueDataTable restoreQueue);

        int RunawayQueueGetList(ResponseData.RunawayQueueDataTable runawayQueue);
        /// <summary>
        /// Takes no table and no arguments, so it works wholly on stored data; any
        /// RunawayQueueDataTable a caller already holds is not passed in.
        /// </summary>
        int RunawayQueueHousekeep();
        int RunawayQueueUpdate(ResponseData.RunawayQueueDataTable runawayQueue);

        int ScheduleTypeGetList(ResponseData.ScheduleTypeDataTable scheduleTypes);
        int ScheduleTypeUpdate(ResponseData.ScheduleTypeDataTable scheduleTypes);

        int SchedulesGetList(ResponseData.SchedulesDataTable schedules);
        /// <summary>
        /// A schedule is found by a pair: a Byte type id, limited to 0 through 255, and an Int64
        /// object id. The object id is wide enough to carry any of the Int64 ids used elsewhere in
        /// these interfaces.
        /// </summary>
        int SchedulesGetByTypeAndID(ResponseData.SchedulesDataTable schedules, Byte scheduleTypeId, Int64 objectId);
        int SchedulesGetDue(ResponseData.SchedulesDataTable schedules);
        int SchedulesUpdate(ResponseData.SchedulesDataTable schedules);

        /// <summary>
        /// The only member here that neither takes a DataTable nor returns an int: it takes one
        /// IncomingAlarm and hands back an IncomingAlarmResult.
        /// </summary>
        IncomingAlarmResult ProcessIncomingAlarm(IncomingAlarm alarm);
    }

    #endregion

    #region Server Data Source

    /// <summary>
    /// Contract for server definitions and what hangs off them: server types with their events and
    /// protocol types, servers, connection types, devices with their types and settings, and line
    /// profiles with their entries.
    /// </summary>
    public interface IServerDataSource
    {
		int ServerTypeGetList(ServerData.ServerTypeDataTable serverTypes);
		int ServerTypeGetByID(ServerData.ServerTypeDataTable serverTypes, Int32 serverTypeID);
		int ServerTypeUpdate(ServerData.ServerTypeDataTable serverTypes);

        int ServerTypeEventsGetList(ServerData.ServerTypeEventsDataTable serverTypeEvents);
        int ServerTypeEventsGetListByServerTypeID(ServerData.ServerTypeEventsDataTable serverTypeEvents, Int32 serverTypeID, String titleLike);
        int ServerTypeEventsUpdate(ServerData.ServerTypeEventsDataTable serverTypeEvents);

        int ServerTypeEventProtocolTypeGetList(ServerData.ServerTypeEventProtocolTypeDataTable serverTypeEventProtocolTypes);
        int ServerTypeEventProtocolTypeUpdate(ServerData.ServerTypeEventProtocolTypeDataTable serverTypeEventProtocolTypes);

        int ServersGetList(ServerData.ServersDataTable servers);
        int ServersGetListByGroupID(ServerData.ServersDataTable servers, Int32 groupID);
        int ServersGetByID(ServerData.ServersDataTable servers, Int32 serverID);
        int ServersGetByTypeID(ServerData.ServersDataTable servers, Int32 serverTypeID);
        int ServersGetByHost(ServerData.ServersDataTable servers, String host);
        int ServersGetRequireChecking(ServerData.ServersDataTable servers);
        /// <summary>
        /// The account number is a String and the line number an Int16, limited to -32768 through
        /// 32767. The lookup needs both values.
        /// </summary>
        int ServersGetByAccountNumber(ServerData.ServersDataTable servers, String accountNumber, Int16 lineNumber);
        int ServersUpdate(ServerData.ServersDataTable servers);
        /// <summary>
        /// Takes the same ServersDataTable as ServersUpdate; which of the two to call depends on
        /// the change being saved, as the signatures alone don't separate them.
        /// </summary>
        int ServersUpdateECareOnly(ServerData.ServersDataTable servers);

        int ServerConnectionTypeGetList(ServerData.ServerConnectionTypeDataTable serverConnectionTypes);
        int ServerConnectionTypeUpdate(ServerData.ServerConnectionTypeDataTable serverConnectionTypes);

        int DeviceTypeGetList(ServerData.DeviceTypeDataTable deviceTypes);
        int DeviceTypeUpdate(ServerData.DeviceTypeDataTable deviceTypes);

        int DevicesGetList(ServerData.DevicesDataTable devices);
        int DevicesGetListByGroupID(ServerData.DevicesDataTable devices, Int32 groupID);
        int DevicesGetListByServerID(ServerData.DevicesDataTable devices, Int32 serverID);
        int DevicesGetByID(ServerData.DevicesDataTable devices, Int64 deviceID);
        int DevicesGetWebViewing(ServerData.DevicesDataTable devices);
        /// <summary>
        /// Works from a bare long device id and a flag, with no DevicesDataTable. A caller holding
        /// device rows must re-read them with a Get method to see the change.
        /// </summary>
        int DevicesSetWebViewing(long deviceId, bool setStartedAt);
        int DevicesUpdate(ServerData.DevicesDataTable devices);

        int DeviceSettingTypeGetList(ServerData.DeviceSettingTypeDataTable deviceSettingTypes);
        int DeviceSettingTypeUpdate(ServerData.DeviceSettingTypeDataTable deviceSettingTypes);

        int DeviceSettingsGetList(ServerData.DeviceSettingsDataTable deviceSettings);
        /// <summary>
        /// Needs both a device id (Int64) and a setting type id (Int16). Callers that start from a
        /// DevicesDataTable row pass its 64-bit id unchanged.
        /// </summary>
        int DeviceSettingsGetByDevice(ServerData.DeviceSettingsDataTable deviceSettings, Int64 deviceID, Int16 deviceSettingTypeID);
        int DeviceSettingsUpdate(ServerData.DeviceSettingsDataTable deviceSettings);

        int ServerLineProfilesGetList(ServerData.ServerLineProfilesDataTable profiles);
        int ServerLineProfilesUpdate(ServerData.ServerLineProfilesDataTable profiles);

        int ServerLineProfileEntriesGetList(ServerData.ServerLineProfileEntriesDataTable profileEntries);
        int ServerLineProfileEntriesGetListByProfileID(ServerData.ServerLineProfileEntriesDataTable profileEntries, Int32 profileID);
        int ServerLineProfileEntriesUpdate(ServerData.ServerLineProfileEntriesDataTable profileEntries);
    }
    #endregion

    #region System Data Source

    /// <summary>
    /// Contract for system-wide data: preferences, public holidays and notification message
    /// templates. Unlike the other three interfaces, templates have only a lookup by id and no
    /// Update.
    /// </summary>
    public interface ISystemDataSource
    {
        int PrefsGetList(SystemData.PrefsDataTable prefs);
        /// <summary>
        /// Because of params, callers may write PrefsGetByID(table, 3, 7) or pass an existing
        /// Int32[]. Calling with no ids at all gives an empty array, not null.
        /// </summary>
        int PrefsGetByID(SystemData.PrefsDataTable prefs, params Int32[] prefIDs);
        int PrefsUpdate(SystemData.PrefsDataTable prefs);
        int PublicHolidaysGetList(SystemData.PublicHolidaysDataTable publicHolidays);
        int PublicHolidaysGetOnDay(SystemData.PublicHolidaysDataTable publicHolidays, DateTime date);
        int PublicHolidaysUpdate(SystemData.PublicHolidaysDataTable publicHolidays);
        /// <summary>
        /// Template ids are Int64, and this is the only template method, so callers load templates
        /// one id at a time.
        /// </summary>
        int NotificationMessageTemplatesGetByID(SystemData.NotificationMessageTemplatesDataTable templates, Int64 notificationMessageTemplateID);
    }

    #endregion

}
