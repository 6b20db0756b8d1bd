using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using MidaDex.Types;

namespace MidaDex.Proxy
{
    /// <summary>
    /// The proxy's reads and writes of the central database, made through 017's DataStore over the
    /// IDataSource plug-in that the settings name (DataSourceFile, DataSourceType, DataSourceInit).
    /// Each call opens its own store, so nothing is cached between calls.
    /// </summary>
    public static class DataFactory
    {
        /// <summary>
        /// A response action row as the proxy hands it on (also to other proxies).
        /// </summary>
        public class ResponseActionInfo
        {
            public long ObjectId { get; set; }
            public int OrderNum { get; set; }
            public int ResponseActionTypeId { get; set; }
            public long ResponseId { get; set; }
            public string SettingsMeta { get; set; }
        }

        internal static DataStore OpenStore()
        {
            IDataSource source = DataStore.LoadDataSource();
            if (source == null)
                throw new ConfigurationErrorsException("No data source is configured (DataSourceFile, DataSourceType, DataSourceInit)");
            return new DataStore(source);
        }

        /// <summary>
        /// Throws UnauthorizedAccessException unless the user name and password match a user.
        /// </summary>
        public static void CheckUserDetails(string username, string password, long serverId)
        {
            using (DataStore store = OpenStore())
            {
                GroupData.UsersDataTable users = new GroupData.UsersDataTable();
                if (store.DataSource.UsersCheckLogin(users, username, password) < 1 || users.Count < 1)
                    throw new UnauthorizedAccessException("Invalid username or password.");
            }
        }

        /// <summary>
        /// [server type id, plug-in file, plug-in type, host, port, user, password, extra value, URL template]
        /// </summary>
        public static string[] GetServerDetails(long serverId)
        {
            using (DataStore store = OpenStore())
            {
                ServerData.ServersRow server = store.GetServer((int)serverId);
                ServerData.ServerTypeRow type = store.GetServerType(server.ServerTypeID);
                return new string[] { server.ServerTypeID.ToString(), type.DLL, type.DLLDeviceType, server.Host, server.Port.ToString(),
                    Text(server, "Username"), Text(server, "Password"), Text(server, "ExtraValue"), null };
            }
        }

        /// <summary>
        /// [plug-in file, plug-in type, URL template]
        /// </summary>
        public static string[] GetServerTypeDetails(int serverTypeId)
        {
            using (DataStore store = OpenStore())
            {
                ServerData.ServerTypeRow type = store.GetServerType(serverTypeId);
                return new string[] { type.DLL, type.DLLDeviceType, null };
            }
        }

        public static void GetInfoFromDeviceId(long deviceId, out int serverTypeId, out long serverId)
        {
            using (DataStore store = OpenStore())
            {
                ServerData.DevicesRow device = store.GetDevice(deviceId);
                serverId = device.ServerID;
                serverTypeId = store.GetServer(device.ServerID).ServerTypeID;
            }
        }

        public static void GetCameraNumberAndExtraValueFromDeviceId(long deviceId, out int cameraNumber, out string extraValue)
        {
            using (DataStore store = OpenStore())
            {
                ServerData.DevicesRow device = store.GetDevice(deviceId);
                cameraNumber = device.Input1;
                extraValue = device.IsNull("Comment") ? "" : device.Comment;
            }
        }

        public static MetaCamera GetCameraSettingsFromDeviceId(long deviceId)
        {
            using (DataStore store = OpenStore())
            {
                ServerData.DevicesRow device = store.GetDevice(deviceId);
                if (device.IsNull("SettingsMeta") || string.IsNullOrEmpty(device.SettingsMeta))
                    return new MetaCamera();
                return (MetaCamera)Metadata.Import(device.SettingsMeta, typeof(MetaCamera));
            }
        }

        /// <summary>
        /// The streaming size a client asks for as "Resolution=WIDTHxHEIGHT" (or "WIDTHxHEIGHT")
        /// among its arguments, else 640x480.
        /// </summary>
        public static Size GetDeviceResolution(long deviceId, params string[] args)
        {
            foreach (string arg in args ?? new string[0])
            {
                string[] parts = (arg ?? "").ToLowerInvariant().Replace("resolution=", "").Split('x');
                int width, height;
                if (parts.Length == 2 && int.TryParse(parts[0], out width) && int.TryParse(parts[1], out height))
                    return new Size(width, height);
            }
            return new Size(640, 480);
        }

        /// <summary>
        /// The ids of the streaming sizes, from the "Resolutions" setting ("WIDTHxHEIGHT=id;...").
        /// </summary>
        public static Dictionary<string, int> GetResolutions()
        {
            Dictionary<string, int> resolutions = new Dictionary<string, int>();
            foreach (string entry in (ConfigurationManager.AppSettings["Resolutions"] ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = entry.Split('=');
                resolutions[pair[0].Trim()] = int.Parse(pair[1]);
            }
            return resolutions;
        }

        /// <summary>
        /// The save path is the client's "SaveFile=PATH" argument; else the recording of an event
        /// record's device goes to the file store of the device's group, as
        /// "EVENTRECORDID_DEVICEID.flv". Without either nothing is saved.
        /// </summary>
        public static string GetSavePath(long? eventRecordId, long? deviceId, params string[] args)
        {
            foreach (string arg in args ?? new string[0])
            {
                if (arg != null && arg.StartsWith("SaveFile=", StringComparison.OrdinalIgnoreCase) && arg.Length > "SaveFile=".Length)
                    return arg.Substring("SaveFile=".Length);
            }
            if (eventRecordId == null || eventRecordId < 0 || deviceId == null || deviceId < 0)
                return null;
            using (DataStore store = OpenStore())
            {
                GroupData.GroupsRow group = store.GetGroup(store.GetDevice(deviceId.Value).GroupID);
                return Path.Combine(store.GetFileStore(group.FileStoreID).Path, eventRecordId + "_" + deviceId + ".flv");
            }
        }

        public static string GetPrefValue(int prefId)
        {
            using (DataStore store = OpenStore())
            {
                SystemData.PrefsRow pref = store.GetPref(prefId);
                return pref.IsValueNull() ? "" : pref.Value;
            }
        }

        public static ResponseActionInfo GetResponseAction(long responseActionId)
        {
            using (DataStore store = OpenStore())
            {
                ResponseData.ResponseActionsDataTable actions = new ResponseData.ResponseActionsDataTable();
                store.DataSource.ResponseActionsGetByID(actions, responseActionId);
                ResponseData.ResponseActionsRow row = actions.Cast<ResponseData.ResponseActionsRow>().FirstOrDefault(a => a.ResponseActionID == responseActionId);
                if (row == null)
                    throw new ArgumentOutOfRangeException("responseActionId", responseActionId, "No response action exists with this ID.");
                return new ResponseActionInfo { ObjectId = row.ObjectID, OrderNum = row.OrderNum, ResponseActionTypeId = row.ResponseActionTypeID, ResponseId = row.ResponseID, SettingsMeta = row.SettingsMeta };
            }
        }

        /// <summary>
        /// A recorder action's object is the device it records.
        /// </summary>
        public static long GetServerIdFromResponseActionId(long responseActionId)
        {
            ResponseActionInfo info = GetResponseAction(responseActionId);
            using (DataStore store = OpenStore())
            {
                return store.GetDevice(info.ObjectId).ServerID;
            }
        }

        /// <summary>
        /// A notification action's object is the server that sends it.
        /// </summary>
        public static long GetServerIdFromNotificationResponseActionId(long responseActionId)
        {
            return GetResponseAction(responseActionId).ObjectId;
        }

        /// <summary>
        /// The event an event record belongs to; -1 when there is none.
        /// </summary>
        public static long GetEventIdFromEventRecordId(long eventRecordId)
        {
            using (DataStore store = OpenStore())
            {
                EventData.EventRecordDataTable records = new EventData.EventRecordDataTable();
                store.DataSource.EventRecordsGetByID(records, eventRecordId);
                EventData.EventRecordRow record = records.FindByEventRecordID(eventRecordId);
                return record == null ? -1 : record.EventID;
            }
        }

        /// <summary>
        /// The template's message and its users as recipients (full name: the user name, external id:
        /// the user id).
        /// </summary>
        public static MidaDex.Devices.NotificationMessage GetNotificationTemplateUsersAndMessage(long notificationMessageTemplateId)
        {
            using (DataStore store = OpenStore())
            {
                SystemData.NotificationMessageTemplatesDataTable templates = new SystemData.NotificationMessageTemplatesDataTable();
                store.DataSource.NotificationMessageTemplatesGetByID(templates, notificationMessageTemplateId);
                SystemData.NotificationMessageTemplatesRow template = templates.FindByNotificationMessageTemplateID(notificationMessageTemplateId);
                if (template == null)
                    throw new ArgumentOutOfRangeException("notificationMessageTemplateId", notificationMessageTemplateId, "No notification message template exists with this ID.");
                GroupData.UsersRow[] users = template.UserIDs.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(id => store.GetUser(int.Parse(id))).ToArray();
                return new MidaDex.Devices.NotificationMessage
                {
                    Message = new MidaDex.Devices.Message { Subject = template.Subject, Content = template.Message },
                    Recipients = users.Select(u => new MidaDex.Devices.Recipient { Fullname = u.Username, ExternalID = u.UserID.ToString(), Email = u.IsNull("EmailAddress") ? null : u.EmailAddress }).ToArray()
                };
            }
        }

        public static void AddAuditEventRecord(long eventId, int eventRecordTypeId, string details)
        {
            if (eventId < 0)
                return;
            using (DataStore store = OpenStore())
            {
                EventData.EventRecordDataTable records = new EventData.EventRecordDataTable();
                EventData.EventRecordRow record = records.NewEventRecordRow();
                record.EventID = eventId;
                record.EventRecordTypeID = (short)eventRecordTypeId;
                record.Details = details;
                record.Created = DateTime.Now;
                records.AddEventRecordRow(record);
                store.DataSource.EventRecordsUpdate(records);
            }
        }

        /// <summary>
        /// The device setting type of reference shots: a device's shots are its device settings of
        /// this type, numbered by SettingNumber, the image as base64 in Setting.
        /// </summary>
        public const short REFERENCE_SHOT_SETTING_TYPE = 1;

        /// <summary>
        /// The event type and event record type of the proxy's own alarms.
        /// </summary>
        public const short SYSTEM_ALARM_EVENT_TYPE = 2;
        public const short SYSTEM_ALARM_EVENT_RECORD_TYPE = 2;

        /// <summary>
        /// Stores the image as the device's reference shot number settingNumber, replacing the one
        /// that was there.
        /// </summary>
        public static void SaveReferenceShot(long deviceId, int settingNumber, byte[] imageData)
        {
            using (DataStore store = OpenStore())
            {
                ServerData.DeviceSettingsDataTable settings = new ServerData.DeviceSettingsDataTable();
                store.DataSource.DeviceSettingsGetByDevice(settings, deviceId, REFERENCE_SHOT_SETTING_TYPE);
                ServerData.DeviceSettingsRow shot = settings.Cast<ServerData.DeviceSettingsRow>().FirstOrDefault(s => s.SettingNumber == settingNumber);
                if (shot == null)
                {
                    shot = settings.NewDeviceSettingsRow();
                    shot.DeviceID = deviceId;
                    shot.DeviceSettingTypeID = REFERENCE_SHOT_SETTING_TYPE;
                    shot.SettingNumber = settingNumber;
                    shot.Title = "Reference shot " + settingNumber;
                    settings.AddDeviceSettingsRow(shot);
                }
                shot.Setting = Convert.ToBase64String(imageData);
                store.DataSource.DeviceSettingsUpdate(settings);
            }
        }

        /// <summary>
        /// Stores the image as a further reference shot of the device; the default shot is number 0.
        /// </summary>
        public static void SaveNewReferenceShot(long deviceId, byte[] imageData, bool isDefault)
        {
            int settingNumber = 0;
            if (!isDefault)
            {
                using (DataStore store = OpenStore())
                {
                    ServerData.DeviceSettingsDataTable settings = new ServerData.DeviceSettingsDataTable();
                    store.DataSource.DeviceSettingsGetByDevice(settings, deviceId, REFERENCE_SHOT_SETTING_TYPE);
                    settingNumber = settings.Cast<ServerData.DeviceSettingsRow>().Select(s => s.SettingNumber).DefaultIfEmpty(0).Max() + 1;
                }
            }
            SaveReferenceShot(deviceId, settingNumber, imageData);
        }

        /// <summary>
        /// Raises an alarm of the proxy itself: written to the trace and the event log, and to the
        /// database as an event of the system alarm type (of no site, group 0) with the message as
        /// its record.
        /// </summary>
        public static void ProcessIncomingSystemAlarm(string message)
        {
            DeviceProxy.LogError("[SYSTEM_ALARM] " + message);
            using (DataStore store = OpenStore())
            {
                EventData.EventDataTable events = new EventData.EventDataTable();
                EventData.EventRow ev = events.NewEventRow();
                ev.GroupID = 0;
                ev.EventTypeID = SYSTEM_ALARM_EVENT_TYPE;
                ev.Created = DateTime.Now;
                events.AddEventRow(ev);
                store.DataSource.EventsUpdate(events);
                AddAuditEventRecord(ev.EventID, SYSTEM_ALARM_EVENT_RECORD_TYPE, message);
            }
        }

        private static string Text(System.Data.DataRow row, string column)
        {
            return row.IsNull(column) ? "" : row[column].ToString();
        }
    }
}

namespace MidaDex.Proxy.Device_Control
{
    using MidaDex.Types;

    /// <summary>
    /// Event record reads for the recorder's back-in-time playback.
    /// </summary>
    public static class DataFactory
    {
        /// <summary>
        /// [device trigger time, client trigger time] of the event the record belongs to; empty
        /// strings when unknown.
        /// </summary>
        public static string[] GetDateTimeForBackInTime(long eventRecordId)
        {
            using (DataStore store = MidaDex.Proxy.DataFactory.OpenStore())
            {
                EventData.EventRow ev = EventOf(store, eventRecordId);
                if (ev == null)
                    return new string[] { "", "" };
                return new string[] { ev.Table.Columns.Contains("DeviceTriggeredAt") && !ev.IsNull("DeviceTriggeredAt") ? ev["DeviceTriggeredAt"].ToString() : "",
                    ev.Created.ToString() };
            }
        }

        public static string GetTimeZoneIDForEventRecord(long eventRecordId)
        {
            using (DataStore store = MidaDex.Proxy.DataFactory.OpenStore())
            {
                EventData.EventRow ev = EventOf(store, eventRecordId);
                return ev != null && ev.Table.Columns.Contains("TimeZoneID") && !ev.IsNull("TimeZoneID") ? ev["TimeZoneID"].ToString() : null;
            }
        }

        private static EventData.EventRow EventOf(DataStore store, long eventRecordId)
        {
            EventData.EventRecordDataTable records = new EventData.EventRecordDataTable();
            store.DataSource.EventRecordsGetByID(records, eventRecordId);
            EventData.EventRecordRow record = records.Cast<EventData.EventRecordRow>().FirstOrDefault(r => r.EventRecordID == eventRecordId);
            return record == null ? null : store.GetEvent(record.EventID);
        }
    }
}
