using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Xml.Serialization;
using System.Configuration;
using System.Globalization;

namespace MidaDex.Types
{
	/// <summary>
	/// Debugger stepping passes over the members of this class instead of entering them.
	/// </summary>
	[DebuggerStepThrough]
	public class DataStore : IDisposable
	{
		private bool _disposed = false;
		private GroupData _group;
		private ServerData _server;
		private EventData _event;
		private ResponseData _response;
		private SystemData _system;

		/// <summary>
		/// May stay null; cached rows stay readable, and DataSrc throws at the first access that
		/// needs the database.
		/// </summary>
		private IDataSource _dataSrc = null;
		private GroupData.UsersRow _user = null;
		private EventData.EventRow _session = null;
		/// <summary>
		/// -1 until a session ID is assigned through SessionID.
		/// </summary>
		private long _sessionID = -1;
		private LicenseCode _license = null;

		[DebuggerStepThrough]
		public DataStore()
		{
			// All five datasets exist from construction, so the properties return null only after
			// a setter assigns null.
			_group = new GroupData();
			_server = new ServerData();
			_event = new EventData();
			_response = new ResponseData();
			_system = new SystemData();
		}

		[DebuggerStepThrough]
		public DataStore(IDataSource dataSource) : this()
		{
			// A null dataSource is accepted here; it fails later, at the first cache miss, through
			// DataSrc.
			_dataSrc = dataSource;
		}

		// Implementation of IDisposable.
		public void Dispose()
		{
			// Dispose(true) releases the datasets. Suppressing finalization afterwards stops the
			// runtime from finalizing an object already cleaned up.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// Repeat calls do nothing once _disposed is set.
			if(!_disposed)
			{
				if(disposing)
				{
					// Datasets are released in the reverse of their creation order. Each is
					// checked for null because the public setters accept null.
					if(_system != null)
						_system.Dispose();
					if(_response != null)
						_response.Dispose();
					if(_event != null)
						_event.Dispose();
					if(_server != null)
						_server.Dispose();
					if(_group != null)
						_group.Dispose();

					// The data source is only dereferenced, not disposed, so whoever supplied it
					// keeps ownership.
					_dataSrc = null;
				}
				_disposed = true;
			}
		}

		public GroupData GroupDS
		{
			[DebuggerStepThrough] get { return _group; }
			[DebuggerStepThrough] set { _group = value; }
		}

		public ServerData ServerDS
		{
			[DebuggerStepThrough] get { return _server; }
			[DebuggerStepThrough] set { _server = value; }
		}

		public EventData EventDS
		{
			[DebuggerStepThrough] get { return _event; }
			[DebuggerStepThrough] set { _event = value; }
		}

		public ResponseData ResponseDS
		{
			[DebuggerStepThrough] get { return _response; }
			[DebuggerStepThrough] set { _response = value; }
		}

		public SystemData SystemDS
		{
			[DebuggerStepThrough] get { return _system; }
			[DebuggerStepThrough] set { _system = value; }
		}

		/// <summary>
		/// XmlIgnore keeps the data source, user, session, session ID and license out of
		/// XmlSerializer output; the five dataset properties are serialized.
		/// </summary>
		[XmlIgnore()]
		public IDataSource DataSource
		{
			[DebuggerStepThrough] get { return _dataSrc; }
			[DebuggerStepThrough] set { _dataSrc = value; }
		}

		/// <summary>
		/// Every database fallback goes through here. A store without a data source still serves
		/// cached rows and throws only on a cache miss.
		/// </summary>
		private IDataSource DataSrc
		{
			[DebuggerStepThrough]
			get
			{
				if(_dataSrc == null)
					throw new InvalidOperationException("You must set a DataSource first.");

				return _dataSrc;
			}
		}

		[XmlIgnore()]
		public GroupData.UsersRow CurrentUser
		{
			[DebuggerStepThrough] get { return _user; }
			[DebuggerStepThrough] set { _user = value; }
		}

		[XmlIgnore()]
		public EventData.EventRow Session
		{
			[DebuggerStepThrough] get { return _session; }
			[DebuggerStepThrough] set { _session = value; }
		}

		[XmlIgnore()]
		public long SessionID
		{
			[DebuggerStepThrough] get { return _sessionID; }
			[DebuggerStepThrough] set { _sessionID = value; }
		}

		[XmlIgnore()]
		public LicenseCode License
		{
			[DebuggerStepThrough] get { return _license; }
			[DebuggerStepThrough] set { _license = value; }
		}

		/// <summary>
		///  Load a DataSource plugin based on the app.config settings.
		/// </summary>
		/// <returns>DataSource to use with project, or null if unable to load.</returns>
		public static IDataSource LoadDataSource ()
		{
			string dataSourceFile = ConfigurationManager.AppSettings["DataSourceFile"];
			if (dataSourceFile == null || dataSourceFile.Length == 0)
				dataSourceFile = "MidaDex.Data.dll";
			string dataSourceType = ConfigurationManager.AppSettings["DataSourceType"];
			if (dataSourceType == null || dataSourceType.Length == 0)
				dataSourceType = "MidaDex.Data.SqlDb";
			string dataSourceInit = ConfigurationManager.AppSettings["DataSourceInit"];
			if (dataSourceInit == null || dataSourceInit.Length == 0)
				dataSourceInit = ".";

			// Check if dataSourceFile has the DataSourceType embedded, so as to
			//	allow plugging in various DataProviders/DataSinks.
			int p = dataSourceFile.IndexOf('|');
			if (p != -1)
			{
				dataSourceType = dataSourceFile.Substring(p+1);
				dataSourceFile = dataSourceFile.Remove(p);
			}

			// The defaults above make all three strings non-empty, so only a pipe at either end of
			// DataSourceFile can leave one empty and return null. DataSourceInit becomes the
			// single constructor argument, so the plugin type needs a constructor taking one
			// string.
			if (dataSourceFile.Length > 0 && dataSourceType.Length > 0 && dataSourceInit.Length > 0)
			{
				// Load the DLL and generate the DataSink object.
				return DataStore.LoadDataSource(dataSourceFile, dataSourceType, dataSourceInit);
			}

			return null;
		}

		/// <summary>
		/// Resolves the file, loads it and creates typeName with constructorArgs. Every failure
		/// throws rather than returning null.
		/// </summary>
		public static IDataSource LoadDataSource( string assemblyFile, string typeName, params object[] constructorArgs )
		{
			// An empty string is rejected with the same exception as null.
			if (assemblyFile == null || assemblyFile.Length == 0)
				throw new ArgumentNullException("assemblyFile");

			if (typeName == null || typeName.Length == 0)
				throw new ArgumentNullException("typeName");

			// A bare file name is resolved against the folder of this assembly, not the process
			// working directory.
			if(assemblyFile == Path.GetFileName(assemblyFile))
			{
				assemblyFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), assemblyFile);
			}

			bool assemblyFileExists = File.Exists(assemblyFile);
			// A missing file given with some other folder is retried by name beside this assembly.
			// For example, a missing "D:\plugins\X.dll" becomes "X.dll" in this assembly's folder.
			if (!assemblyFileExists &&
				Path.GetDirectoryName(assemblyFile) != Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location))
			{
				string newAssemblyFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Path.GetFileName(assemblyFile));
				if (File.Exists(newAssemblyFile))
				{
					assemblyFile = newAssemblyFile;
					assemblyFileExists = true;
				}
			}

			if (!assemblyFileExists)
				throw new FileNotFoundException("File '" + assemblyFile + "' does not exist.", assemblyFile);


			// LoadFile loads exactly this path, with no probing.
			Assembly plugin = Assembly.LoadFile(assemblyFile);
			// True makes a missing type throw TypeLoadException instead of returning null.
			Type pluginType = plugin.GetType(typeName, true);
			// The constructor is chosen to match constructorArgs; MissingMethodException is thrown
			// if none does.
			object instance = Activator.CreateInstance(pluginType, constructorArgs);

			// Throws InvalidCastException when the type does not implement IDataSource.
			return (IDataSource) instance;
		}

		/// <summary>
		/// This uses the same path handling as LoadDataSource but without the retry beside this
		/// assembly. The type needs a public parameterless constructor.
		/// </summary>
		public static IncomingAlarm LoadAlarm( string assemblyFile, string typeName )
		{
			if (assemblyFile == null || assemblyFile.Length == 0)
				throw new ArgumentNullException("assemblyFile");

			if (typeName == null || typeName.Length == 0)
				throw new ArgumentNullException("typeName");

			if(assemblyFile == Path.GetFileName(assemblyFile))
			{
				assemblyFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), assemblyFile);
			}

			if (!File.Exists(assemblyFile))
				throw new FileNotFoundException("File '" + assemblyFile + "' does not exist.", assemblyFile);

			Assembly plugin = Assembly.LoadFile(assemblyFile);
			Type pluginType = plugin.GetType(typeName, true);
			object instance = Activator.CreateInstance(pluginType);

			return (IncomingAlarm) instance;
		}

		/// <summary>
		/// Clear all tables in the dataset.
		/// </summary>
		public void Clear()
		{
			Clear(false);	// false = Don't exclude lookups.
		}

		/// <summary>
		/// Clear all tables in the dataset.
		/// </summary>
		/// <param name="excludeLookups">Exclude clearing the lookup tables.</param>
		public void Clear(bool excludeLookups)
		{
			// False empties every table of the five datasets. True empties only the tables listed
			// below; the lookup tables filled by GetLookups, and every other table not named, keep
			// their rows.
			if (excludeLookups == false)
			{
				GroupDS.Clear();
				ServerDS.Clear();
				EventDS.Clear();
				ResponseDS.Clear();
				SystemDS.Clear();
			}
			else
			{
                GroupDS.Groups.Clear();
                GroupDS.Maps.Clear();
                GroupDS.MapActions.Clear();
                GroupDS.Notes.Clear();
                GroupDS.ScheduledPatrols.Clear();
                GroupDS.Users.Clear();

                ServerDS.Devices.Clear();
                ServerDS.Servers.Clear();

                EventDS.Event.Clear();
                EventDS.EventQueue.Clear();
                EventDS.EventRecord.Clear();

                ResponseDS.ResponseActions.Clear();
                ResponseDS.ResponseQueue.Clear();
                ResponseDS.Responses.Clear();
                ResponseDS.Schedules.Clear();

                SystemDS.PublicHolidays.Clear();
            }
		}

		/// <summary>
		/// Call all lookup methods (which pull only information that does not require a user).
		/// </summary>
		public void GetLookups()
		{
			// Each call clears and reloads one table. An exception stops the sequence and leaves
			// the later lookups as they were.
			GetEventType();
			GetEventOutcome();
			GetEventRecordType();
			GetFileStore();
			GetMapActionType();
			GetResponseActionType();
			GetDisarmReason();
			GetDeviceType();
			GetServerType();
			// GetPref needs the data source to implement ISystemDataSource.
			GetPref();
		}

		/// <summary>
		/// Get the current time of the server.
		/// </summary>
		public DateTime Now
		{
			// Any failure, including a missing data source, falls back silently to the local
			// clock, so callers cannot tell which clock they got.
			get
			{
				try
				{
					return DataSrc.GetServerTime();
				}
				catch
				{
					return DateTime.Now;
				}
			}
		}

		/// <summary>
		/// Get a single Event (from the user if not from database).
		/// </summary>
		/// <param name="eventId">Event ID</param>
		/// <returns>Event data for event.</returns>
		public EventData.EventRow GetEvent(long eventId)
		{
			// This lookup pattern is used throughout: search the cache, and on a miss load the
			// record into the same table and search again. Single-row getters throw
			// ArgumentOutOfRangeException when the record still does not exist.
			EventData.EventRow retVal = this.EventDS.Event.FindByEventID(eventId);
			if (retVal == null)
			{
				DataSrc.EventsGetByID(this.EventDS.Event, eventId);
				retVal = this.EventDS.Event.FindByEventID(eventId);
			}

			// If we still didn't find it throw exception.
			if (retVal == null)
				throw new ArgumentOutOfRangeException("eventId", eventId, "No event exists with this ID.");

			return retVal;
		}

		/// <summary>
		/// Get all EventRecords (from the database if user doesn't have them).
		/// </summary>
		/// <param name="eventId">Event ID</param>
		/// <returns>EventRecord data for event.</returns>
		public EventData.EventRecordRow[] GetEventRecords(long eventId)
		{
			// Array getters go to the database only when the cache holds no matching row. Any
			// cached match, even a partial set loaded by another query, is returned unchanged. An
			// empty array means the database had nothing either.
			EventData.EventRecordRow[] retVal = this.EventDS.EventRecord.FindByEventID(eventId);
			if (retVal == null || retVal.Length == 0)
			{
				((IEventDataSource)this.DataSrc).EventRecordsGetByEvent(this.EventDS.EventRecord, eventId);
				retVal = this.EventDS.EventRecord.FindByEventID(eventId);
			}

			return retVal;
		}

		/// <summary>
		/// Get the contents of the EventQueue database table.
		/// </summary>
		/// <returns>Number of records returned</returns>
		public int GetEventQueue()
		{
			// Queue tables are emptied and reloaded on every call, so they mirror the database
			// rather than the cache. Rows from an earlier call leave the table.
			this.EventDS.EventQueue.Clear();
			// Throws InvalidCastException if the data source does not implement IEventDataSource.
			return ((IEventDataSource)this.DataSrc).EventQueueGetList(this.EventDS.EventQueue);
		}

		/// <summary>
		/// Retreive all events types from the database.
		/// </summary>
		/// <returns>Number of records returned.</returns>
		public int GetEventType()
		{
			this.EventDS.EventType.Clear();
			return this.DataSrc.EventTypesGetList(this.EventDS.EventType);
		}

		/// <summary>
		/// Retreive all event outcomes from the database.
		/// </summary>
		/// <returns>Number of records returned.</returns>
		public int GetEventOutcome()
		{
			this.EventDS.EventOutcomes.Clear();
			return this.DataSrc.EventOutcomesGetList(this.EventDS.EventOutcomes);
		}

		/// <summary>
		/// Retreive all event record types from the database.
		/// </summary>
		/// <returns>Number of records returned.</returns>
		public int GetEventRecordType()
		{
			this.EventDS.EventRecordType.Clear();
			return this.DataSrc.EventRecordTypesGetList(this.EventDS.EventRecordType);
		}

		/// <summary>
		/// Retreive all visual groups im the database.
		/// </summary>
		/// <returns>Number of records returned.</returns>
		public int GetGroup ()
		{
			this.GroupDS.Groups.Clear();
			return this.DataSrc.GroupsGetList(this.GroupDS.Groups);
		}

		/// <summary>
		/// Retrieve a single group (try user first, and database second).
		/// </summary>
		/// <param name="groupId">Group ID.</param>
		/// <returns>Group data.</returns>
		public GroupData.GroupsRow GetGroup (int groupId)
		{
			GroupData.GroupsRow retVal = this.GroupDS.Groups.FindByGroupID(groupId);
			if (retVal == null)
			{
				DataSrc.GroupsGetByID(this.GroupDS.Groups, groupId);
				retVal = this.GroupDS.Groups.FindByGroupID(groupId);
			}

			// If we still didn't find it throw exception.
			if (retVal == null)
				throw new ArgumentOutOfRangeException("groupId", groupId, "No group exists with this ID.");

			return retVal;
		}
		/// <summary>
		/// Retrieve a number of groups, by the file store id of these groups
		/// </summary>
		/// <param name="fileStoreID"></param>
		/// <returns>Group data.</returns>
		public GroupData.GroupsRow[] GetGroupsByFileStoreID(int fileStoreID)
		{
			GroupData.GroupsRow[] groups = (GroupData.GroupsRow[]) GroupDS.Groups.Select("FileStoreID = " + fileStoreID);

			if (groups.Length == 0)
			{
				DataSrc.GroupsGetByFileStoreID(GroupDS.Groups, fileStoreID);
				groups = (GroupData.GroupsRow[]) GroupDS.Groups.Select("FileStoreID = " + fileStoreID);
			}

			return groups;
		}
        /// <summary>
        /// Retrieve a number of groups that are on this servers backup filestore
        /// </summary>
        /// <returns></returns>
        public GroupData.GroupsRow[] GetGroupsOnBackupFileStore(int primaryFileStoreID)
        {
            // -1 means no primary filter. With 5 the filter is "FileStoreID = BackupFileStoreID
            // AND PrimaryFileStoreID = 5". The -1 is also passed unchanged to the database call.
            string andPrimaryID = "";
            if (primaryFileStoreID != -1)
                andPrimaryID = " AND PrimaryFileStoreID = " + primaryFileStoreID;

            // This compares two columns of the same row: it selects groups whose current file
            // store is their backup one.
            GroupData.GroupsRow[] groups = (GroupData.GroupsRow[])GroupDS.Groups.Select("FileStoreID = BackupFileStoreID"+andPrimaryID);

            if (groups.Length == 0)
            {
                DataSrc.GroupsGetOnBackupFileStore(GroupDS.Groups, primaryFileStoreID);
                groups = (GroupData.GroupsRow[])GroupDS.Groups.Select("FileStoreID = BackupFileStoreID" + andPrimaryID);
            }

            return groups;
        }
		/// <summary>
		/// Retrieve all the group settings for a specific group id and user account
		/// </summary>
		/// <param name="GroupId">Group id of selected group</param>
		/// <param name="UserAccountNumber">User account to fetch</param>
		/// <returns></returns>
		public GroupData.GroupUserSettingsRow[] GetGroupUserSettingsByGroupIdAndUserAccount(int GroupId, int UserAccountNumber)
		{
			// The database call loads the settings of the whole group for every account; the
			// account is applied only in this filter.
			GroupData.GroupUserSettingsRow[] groupusersettings = (GroupData.GroupUserSettingsRow[]) GroupDS.GroupUserSettings.Select("GroupID = " + GroupId + " AND GroupAccountID = " + UserAccountNumber);

			if (groupusersettings.Length == 0)
			{
				// If We didn't have any lets try to fetch some from the data store
				DataSrc.GroupUserSettingsGetByGroupID(GroupDS.GroupUserSettings, GroupId);
				// Reselect again based on our settings
				groupusersettings = (GroupData.GroupUserSettingsRow[]) GroupDS.GroupUserSettings.Select("GroupID = " + GroupId + " AND GroupAccountID = " + UserAccountNumber);
			}

			return groupusersettings;
		}

		/// <summary>
		/// Get user from user ID.
		/// </summary>
		/// <param name="userId">User ID</param>
		/// <returns>User data.</returns>
		public GroupData.UsersRow GetUser(int userId)
		{
			// Check local data store first.
			GroupData.UsersRow retVal = this.GroupDS.Users.FindByUserID(userId);
			if (retVal == null)
			{
				DataSrc.UsersGetListByID(this.GroupDS.Users, userId);
				retVal = this.GroupDS.Users.FindByUserID(userId);
			}

			// If we still didn't find it throw exception.
			if (retVal == null)
				throw new ArgumentOutOfRangeException("userId", userId, "No user exists with this ID.");

			return retVal;
		}

		/// <summary>
		/// Get user from username.
		/// </summary>
		/// <param name="userName">Username</param>
		/// <returns>User data.</returns>
		public GroupData.UsersRow GetUser(string userName)
		{
			// Single quotes are doubled for the DataTable filter literal, so O'Brien becomes
			// 'O''Brien'. The unescaped name goes to the database. A null name becomes the empty
			// literal ''.
			string escapedName = userName == null ? null : userName.Replace("'", "''");

			// Check local data store first.
			GroupData.UsersRow[] rows = (GroupData.UsersRow[])
				this.GroupDS.Users.Select("Username='" + escapedName + "'");
			if (rows.Length == 0)
			{
				DataSrc.UsersGetListByUsername(this.GroupDS.Users, userName);
				rows = (GroupData.UsersRow[])
					this.GroupDS.Users.Select("Username='" + escapedName + "'");
			}

			// If we still didn't find it throw exception.
			if (rows.Length == 0)
				throw new ArgumentOutOfRangeException("Username", userName, "No user exists with this Username.");

			// With several matches, the first row Select returns is used.
			return rows[0];
		}

		/// <summary>
		/// Returns the users who are currently logged in, to this server (not the database).
		/// </summary>
		/// <returns>Number of logged in users who are logged into this server to our knowledge.</returns>
		public int GetUsersLoggedIn ()
		{
			this.DataSource.UsersGetIsLoggedIn(this.GroupDS.Users, true);
			// The count covers every cached user that matches, including rows loaded before this
			// call.
			GroupData.UsersRow[] rows = (GroupData.UsersRow[])
				this.GroupDS.Users.Select("WorkstationName IS NOT NULL AND GroupID IS NULL");
			return rows.Length;
		}

		/// <summary>
		/// Retreive all file stores im the database.
		/// </summary>
		/// <returns>Number of records returned.</returns>
		public int GetFileStore()
		{
			this.GroupDS.FileStores.Clear();
			return this.DataSrc.FileStoresGetList(this.GroupDS.FileStores);
		}

		/// <summary>
		/// Get a single Filestore (from the user if not from database).
		/// </summary>
		/// <param name="fileStoreId">FileStore ID</param>
		/// <returns>FileStore data</returns>
		public GroupData.FileStoresRow GetFileStore(int fileStoreId)
		{
			GroupData.FileStoresRow retVal = this.GroupDS.FileStores.FindByFileStoreID(fileStoreId);
			if (retVal == null)
			{
				DataSrc.FileStoresGetByID(this.GroupDS.FileStores, fileStoreId);
				retVal = this.GroupDS.FileStores.FindByFileStoreID(fileStoreId);
			}

			// If we still didn't find it throw exception.
			if (retVal == null)
				throw new ArgumentOutOfRangeException("fileStoreId", fileStoreId, "No file store exists with this ID.");

			return retVal;
		}


		/// <summary>
		/// Retreive all map action types from the database.
		/// </summary>
		/// <returns>Number of records returned.</returns>
		public int GetMapActionType()
		{
			this.GroupDS.MapActionType.Clear();
			return DataSrc.MapActionTypesGetList(this.GroupDS.MapActionType);
		}

		/// <summary>
		/// Get a single Script (from the user if not from database).
		/// </summary>
		/// <param name="scriptId">Scrip ID</param>
		/// <returns>Script and Script steps.</returns>
		public GroupData.ScriptRow GetScriptAndSteps (int scriptId)
		{
			// Get the script
			GroupData.ScriptRow retVal = this.GroupDS.Script.FindByScriptID(scriptId);
			if (retVal == null)
			{
				DataSrc.ScriptsGetByID(this.GroupDS.Script, scriptId);
				retVal = this.GroupDS.Script.FindByScriptID(scriptId);
			}

			// Don't check for return, as the user will always have a root node
			// Get the root script step
			GroupData.ScriptStepRow[] stepinfo = (GroupData.ScriptStepRow[])
				this.GroupDS.ScriptStep.Select("ScriptID = " + scriptId);
			// Steps are loaded only when none are cached. The script row is what gets returned;
			// its steps are read from the ScriptStep table.
			if (stepinfo == null || stepinfo.Length == 0)
			{
				DataSrc.ScriptStepsGetByScriptID(this.GroupDS.ScriptStep, scriptId);
			}

			// If we still didn't find it throw exception.
			if (retVal == null)
				throw new ArgumentOutOfRangeException("scriptId", scriptId, "No script exists with this ID.");

			return retVal;
		}

		/// <summary>
		/// Get Steps of a specified scriptid.
		/// </summary>
		/// <param name="scriptId">Script ID</param>
		/// <returns>Array of ScriptSteps</returns>
		public GroupData.ScriptStepRow[] GetScriptStepsByScriptID (int scriptId)
		{
			GroupData.ScriptStepRow[] retVal = (GroupData.ScriptStepRow[])
				this.GroupDS.ScriptStep.Select("ScriptID = " + scriptId);

			if (retVal == null || retVal.Length == 0)
			{
				DataSrc.ScriptStepsGetByScriptID(this.GroupDS.ScriptStep, scriptId);
				retVal = (GroupData.ScriptStepRow[])
					this.GroupDS.ScriptStep.Select("ScriptID = " + scriptId);
			}

			return retVal;
		}

		/// <summary>
		/// Get notes by their group id
		/// </summary>
		/// <param name="groupID">Group id</param>
		/// <returns>array of notes for a group</returns>
		public GroupData.NotesRow[] GetNotesByGroupID(int groupID)
		{
			string select = "GroupID ";
			// -1 selects notes with no group and is passed unchanged to the database call. Results
			// are ordered by Created, ascending.
			if (groupID == -1)
			{
				select += "IS NULL";
			}
			else
			{
				select += "= " + groupID;
			}

			GroupData.NotesRow[] retVal = (GroupData.NotesRow[])this.GroupDS.Notes.Select(select, "Created");
			if (retVal.Length == 0)
			{
				DataSrc.NotesGetListByGroupID(this.GroupDS.Notes, groupID);
				retVal = (GroupData.NotesRow[])this.GroupDS.Notes.Select(select, "Created");
			}
			return retVal;
		}

		/// <summary>
		/// Get a single Response (from the user if not from database).
		/// </summary>
		/// <param name="responseId">Response ID</param>
		/// <returns>Response data.</returns>
		public ResponseData.ResponsesRow GetResponse(long responseId)
		{
			ResponseData.ResponsesRow retVal = this.ResponseDS.Responses.FindByResponseID(responseId);
			if (retVal == null)
			{
				DataSrc.ResponsesGetByID(this.ResponseDS.Responses, responseId);
				retVal = this.ResponseDS.Responses.FindByResponseID(responseId);
			}

			// If we still didn't find it throw exception.
			if (retVal == null)
				throw new ArgumentOutOfRangeException("responseId", responseId, "No response exists with this ID.");

			return retVal;
		}

		/// <summary>
		/// Get a single Response based on the server ID, input numbers, and event type.
		/// </summary>
		/// <param name="serverId">Server ID</param>
		/// <param name="input1">Device input1 number</param>
		/// <param name="input2">Device input2 number</param>
		/// <param name="eventTypeId">Event type</param>
		/// <returns>Response data.</returns>
		public ResponseData.ResponsesRow GetResponseByServerInputEvent(int serverId, int input1, int input2, int eventTypeId)
		{
			// Key arguments go in the order the finder names them: event type, input2, input1,
			// server. Unlike the other single-row getters, this one returns null when nothing
			// matches.
			ResponseData.ResponsesRow retVal = this.ResponseDS.Responses.FindByServerTypeEventNumInput2Input1ServerID(eventTypeId, input2, input1, serverId);
			if (retVal == null)
			{
				DataSrc.ResponsesGetListByServerInputEvent (
					this.ResponseDS.Responses, serverId, input1, input2, eventTypeId, new bool[] {true, true, true, true}
				);
				retVal = this.ResponseDS.Responses.FindByServerTypeEventNumInput2Input1ServerID(eventTypeId, input2, input1, serverId);
			}

			return retVal;
		}

		/// <summary>
		///  Get response actions based on response ID.
		/// </summary>
		/// <param name="responseId">Response ID</param>
		/// <returns>Associated response actions.</returns>
		public ResponseData.ResponseActionsRow[] GetResponseActions(long responseId)
		{
			ResponseData.ResponseActionsRow[] retVal = this.ResponseDS.ResponseActions.FindByResponseID(responseId);
			if (retVal == null || retVal.Length == 0)
			{
				DataSrc.ResponseActionsGetListByResponseID(ResponseDS.ResponseActions, responseId);
				retVal = this.ResponseDS.ResponseActions.FindByResponseID(responseId);
			}

			return retVal;
		}

		/// <summary>
		///  Get the contents of the ResponseQueue database table.
		/// </summary>
		/// <returns>Number of records returned</returns>
		public int GetResponseQueue()
		{
			this.ResponseDS.ResponseQueue.Clear();
			return this.DataSrc.ResponseQueueGetList(this.ResponseDS.ResponseQueue);
		}

		/// <summary>
		///  Get the contents of the ResponseActionType database table.
		/// </summary>
		/// <returns>Number of records returned</returns>
		public int GetResponseActionType()
		{
			this.ResponseDS.ResponseActionType.Clear();
			return this.DataSrc.ResponseActionTypeGetList(this.ResponseDS.ResponseActionType);
		}

		/// <summary>
		///  Get the contents of the DisarmReasons database table.
		/// </summary>
		/// <returns>Number of records returned</returns>
		public int GetDisarmReason()
		{
			this.ResponseDS.DisarmReasons.Clear();
			return this.DataSrc.DisarmReasonsGetList(this.ResponseDS.DisarmReasons);
		}

		/// <summary>
		///  Get the contents of the DeviceType database table.
		/// </summary>
		/// <returns>Number of records returned</returns>
		public int GetDeviceType()
		{
			this.ServerDS.DeviceType.Clear();
			return this.DataSrc.DeviceTypeGetList(this.ServerDS.DeviceType);
		}

		/// <summary>
		/// Get the contents of the ServerType database table.
		/// </summary>
		/// <returns>Number of records returned</returns>
		public int GetServerType()
		{
			this.ServerDS.ServerType.Clear();
			return this.DataSrc.ServerTypeGetList(this.ServerDS.ServerType);
		}

		/// <summary>
		/// Get a single server type from pass on ID.
		/// </summary>
		/// <param name="serverTypeId">Server type ID</param>
		/// <returns>Server type data.</returns>
		public ServerData.ServerTypeRow GetServerType(int serverTypeId)
		{
			// Check local data store first.
			ServerData.ServerTypeRow retVal = this.ServerDS.ServerType.FindByServerTypeID(serverTypeId);
			if (retVal == null)
			{
				DataSrc.ServerTypeGetByID(this.ServerDS.ServerType, serverTypeId);
				retVal = this.ServerDS.ServerType.FindByServerTypeID(serverTypeId);
			}

			// If we still didn't find it throw exception.
			if (retVal == null)
				throw new ArgumentOutOfRangeException("serverTypeId", serverTypeId, "No server type exists with this ID.");

			return retVal;
		}

		/// <summary>
		/// Gets a server type event with the specified id and num.
		/// </summary>
		/// <param name="serverTypeId"></param>
		/// <param name="serverEventId"></param>
		/// <returns></returns>
		public ServerData.ServerTypeEventsRow GetServerTypeEvent(int serverTypeId, int serverEventId)
		{
			// Check local data store first.
			ServerData.ServerTypeEventsRow retVal = this.ServerDS.ServerTypeEvents.FindByServerTypeIDEventNum(serverTypeId, serverEventId);
			if (retVal == null)
			{
				// Loads every event of the server type, not just serverEventId; "" is passed for
				// the last parameter.
				DataSrc.ServerTypeEventsGetListByServerTypeID(this.ServerDS.ServerTypeEvents, serverTypeId, "");
				retVal = this.ServerDS.ServerTypeEvents.FindByServerTypeIDEventNum(serverTypeId, serverEventId);
			}

			// If we still didn't find it throw exception.
			if (retVal == null)
				throw new ArgumentOutOfRangeException("serverTypeId", serverTypeId, "No server type event exists with these values.");

			return retVal;
		}

		/// <summary>
		/// Get a single server from server ID.
		/// </summary>
		/// <param name="serverId">Server ID</param>
		/// <returns>Server data.</returns>
		public ServerData.ServersRow GetServer(int serverId)
		{
			// Check local data store first.
			ServerData.ServersRow retVal = this.ServerDS.Servers.FindByServerID(serverId);
			if (retVal == null)
			{
				DataSrc.ServersGetByID(this.ServerDS.Servers, serverId);
				retVal = this.ServerDS.Servers.FindByServerID(serverId);
			}

			// If we still didn't find it throw exception.
			if (retVal == null)
				throw new ArgumentOutOfRangeException("serverId", serverId, "No server exists with this ID.");

			return retVal;
		}

		/// <summary>
		/// Get a single server row.
		/// </summary>
		/// <param name="host">Server location</param>
		/// <returns>Server data row</returns>
		public ServerData.ServersRow[] GetServers(string host)
		{
			// Exact match on Host. GetServersByHost uses LIKE instead, so * or % in host act as
			// wildcards in its cache filter. Both pass host unchanged to ServersGetByHost.
			string filter = this.ServerDS.Servers.HostColumn.ColumnName + "='" + host + "'";
			ServerData.ServersRow[] retVal = (ServerData.ServersRow[]) ServerDS.Servers.Select(filter);
			if (retVal == null || retVal.Length == 0)
			{
				DataSrc.ServersGetByHost(ServerDS.Servers, host);
				retVal = (ServerData.ServersRow[]) ServerDS.Servers.Select(filter);
			}

			return retVal;
		}

		/// <summary>
		/// Get a list of servers in the specific visual group.
		/// </summary>
		/// <param name="groupId">Visual group ID to list devices for, -1 for none</param>
		/// <returns>Server data row</returns>
		public ServerData.ServersRow[] GetServersByGroup(int groupId)
		{
			string filter;

			// -1 selects servers with no group and is passed unchanged to the database call.
			if (groupId == -1)
			{
				filter = "GroupID IS NULL";
			}
			else
			{
				filter = "GroupID = " + groupId.ToString(CultureInfo.InvariantCulture);
			}

			ServerData.ServersRow[] retVal = (ServerData.ServersRow[]) ServerDS.Servers.Select(filter);
			if (retVal == null || retVal.Length == 0)
			{
				DataSrc.ServersGetListByGroupID(ServerDS.Servers, groupId);
				retVal = (ServerData.ServersRow[]) ServerDS.Servers.Select(filter);
			}

			return retVal;
		}

		/// <summary>
		/// Get a single server row.
		/// </summary>
		/// <param name="host">Server location</param>
		/// <returns>Server data row</returns>
		public ServerData.ServersRow[] GetServersByHost(string host)
		{
			string filter = "Host LIKE '" + host + "'";
			ServerData.ServersRow[] retVal = (ServerData.ServersRow[]) ServerDS.Servers.Select(filter);
			if (retVal == null || retVal.Length == 0)
			{
				DataSrc.ServersGetByHost(ServerDS.Servers, host);
				retVal = (ServerData.ServersRow[]) ServerDS.Servers.Select(filter);
			}

			return retVal;
		}

		/// <summary>
		/// Get a server from its account number.
		/// </summary>
		/// <param name="accountNumber">Account number, null, if not used in filter</param>
		/// <param name="lineNumber">Line number to limit search by, -1  if not used in filter</param>
		/// <returns>Server Row</returns>
		public ServerData.ServersRow[] GetServersByAccountNumber (string accountNumber, short lineNumber)
		{
			// A null account or a -1 line drops its clause. ("A1", 2) gives "AccountNumber='A1'
			// AND LineNumber=2" and (null, 2) gives "LineNumber=2". (null, -1) gives an empty
			// filter, which Select treats as every cached server.
			string filter = "";
			if (accountNumber != null) filter += "AccountNumber='" + accountNumber + "'";
			if (accountNumber != null && lineNumber != -1) filter += " AND ";
			if (lineNumber != -1) filter += "LineNumber=" + lineNumber.ToString(CultureInfo.InvariantCulture);

			ServerData.ServersRow[] retVal = (ServerData.ServersRow[]) ServerDS.Servers.Select(filter);
			if (retVal == null || retVal.Length == 0)
			{
				DataSrc.ServersGetByAccountNumber(ServerDS.Servers, accountNumber, lineNumber);
				retVal = (ServerData.ServersRow[]) ServerDS.Servers.Select(filter);
			}

			return retVal;
		}

		/// <summary>
		/// Get a list of servers associated with a specific server line profile.
		/// </summary>
		/// <param name="profileId"></param>
		/// <returns></returns>
		public ServerData.ServerLineProfileEntriesRow[] GetServerLineProfileEntriesByProfile(int profileId)
		{
			string filter = "ServerLineProfileID = '" + profileId.ToString() + "'";

			ServerData.ServerLineProfileEntriesRow[] retVal = (ServerData.ServerLineProfileEntriesRow[]) ServerDS.ServerLineProfileEntries.Select(filter);


			if (retVal == null || retVal.Length == 0)
			{
				DataSrc.ServerLineProfileEntriesGetListByProfileID(ServerDS.ServerLineProfileEntries, profileId);
				retVal = (ServerData.ServerLineProfileEntriesRow[]) ServerDS.ServerLineProfileEntries.Select(filter);
			}

			return retVal;
		}

		/// <summary>
		/// Get a single device from database.
		/// </summary>
		/// <param name="deviceId">Device ID</param>
		/// <returns>Device data.</returns>
		public ServerData.DevicesRow GetDevice(long deviceId)
		{
			// Check local data store first.
			ServerData.DevicesRow retVal = this.ServerDS.Devices.FindByDeviceID(deviceId);
			if (retVal == null)
			{
				DataSrc.DevicesGetByID(this.ServerDS.Devices, deviceId);
				retVal = this.ServerDS.Devices.FindByDeviceID(deviceId);
			}

			// If we still didn't find it throw exception.
			if (retVal == null)
				throw new ArgumentOutOfRangeException("deviceId", deviceId, "No device exists with this ID.");

			return retVal;
		}

		/// <summary>
		/// Get a list of devices from database.
		/// </summary>
		/// <param name="serverId">Server ID to list devices for</param>
		/// <returns>Array of Devices.</returns>
		public ServerData.DevicesRow[] GetDevices(int serverId)
		{
			// Check local data store first.
			ServerData.DevicesRow[] retVal = this.ServerDS.Devices.FindByServerID(serverId);
			if (retVal == null || retVal.Length == 0)
			{
				DataSrc.DevicesGetListByServerID(this.ServerDS.Devices, serverId);
				retVal = this.ServerDS.Devices.FindByServerID(serverId);
			}

			return retVal;
		}


		/// <summary>
		/// Get a list of devices from database.
		/// </summary>
		/// <param name="groupId">Group ID to list devices for</param>
		/// <returns>Array of Devices.</returns>
		public ServerData.DevicesRow[] GetDevicesByGroup(int groupId)
		{
			// Unsorted.
			return GetDevicesByGroup(groupId, false);
		}

		/// <summary>
		/// Get a list of devices from database.
		/// </summary>
		/// <param name="groupId">Group ID to list devices for</param>
		/// <param name="sort">whether or not to sort the devices</param>
		/// <returns>Array of Devices.</returns>
		public ServerData.DevicesRow[] GetDevicesByGroup(int groupId, bool sort)
		{
			// Check local data store first.
			ServerData.DevicesRow[] retVal = this.ServerDS.Devices.FindByGroupID(groupId, sort);
			if (retVal == null || retVal.Length == 0)
			{
				DataSrc.DevicesGetListByGroupID(this.ServerDS.Devices, groupId);
				retVal = this.ServerDS.Devices.FindByGroupID(groupId, sort);
			}

			return retVal;
		}

		/// <summary>
		/// Get a single device setting
		/// </summary>
		/// <param name="deviceId">Device Id</param>
		/// <param name="deviceSettingTypeId">Device Setting Type. Set to -1 to get all type.</param>
		/// <returns>Data</returns>
		public ServerData.DeviceSettingsRow[] GetDeviceSettings (long deviceId, short deviceSettingTypeId)
		{
			string filter = "DeviceID=" + deviceId.ToString();

			// Any negative type id, not just -1, drops the type clause and selects all setting
			// types. The id goes unchanged to the database call.
			if (deviceSettingTypeId > -1)
				filter += " AND DeviceSettingTypeID=" + deviceSettingTypeId.ToString();

			ServerData.DeviceSettingsRow[] retVal = (ServerData.DeviceSettingsRow[]) ServerDS.DeviceSettings.Select(filter);

			if (retVal == null || retVal.Length == 0)
			{
				DataSrc.DeviceSettingsGetByDevice(ServerDS.DeviceSettings, deviceId, deviceSettingTypeId);
				retVal = (ServerData.DeviceSettingsRow[]) ServerDS.DeviceSettings.Select(filter);
			}

			return retVal;
		}

		/// <summary>
		/// Get the tour steps for a tour
		/// </summary>
		/// <param name="tourId">tour ID</param>
		/// <returns>Tour steps</returns>
		public GroupData.TourStepRow[] GetTourSteps (int tourId)
		{
			// Check local data store first.
			GroupData.TourStepRow[] retVal = this.GroupDS.TourStep.FindByTourID(tourId);
			if (retVal == null || retVal.Length == 0)
			{
				DataSrc.TourStepsGetByTourID(this.GroupDS.TourStep, tourId);
				retVal = this.GroupDS.TourStep.FindByTourID(tourId);
			}

			return retVal;
		}

		/// <summary>
		/// Get the tours for a specified group
		/// </summary>
		/// <param name="groupId"></param>
		/// <returns></returns>
		public GroupData.ToursRow[] GetToursByGroup (int groupId)
		{
			// Check local data store first.
			GroupData.ToursRow[] retVal = this.GroupDS.Tours.FindByGroupID(groupId);
			if (retVal == null || retVal.Length == 0)
			{
				DataSrc.ToursGetListByGroupID(this.GroupDS.Tours, groupId);
				retVal = this.GroupDS.Tours.FindByGroupID(groupId);
			}

			return retVal;
		}

		/// <summary>
		/// Get all preferences for this server.
		/// </summary>
		/// <returns>Number of prefs acquired.</returns>
		public int GetPref()
		{
			// Cleared and reloaded on each call. GetPref(int) reads these rows until the next
			// reload.
			this.SystemDS.Prefs.Clear();
			return ((ISystemDataSource) this.DataSrc).PrefsGetList(this.SystemDS.Prefs);
		}

		/// <summary>
		/// Get a single preference for the server.
		/// </summary>
		/// <param name="preferenceId">Preference Id to get.</param>
		/// <returns>Information if preference value.</returns>
		public SystemData.PrefsRow GetPref(int preferenceId)
		{
			// A single preference fetched on a miss is added to the table without clearing it.
			SystemData.PrefsRow retVal = this.SystemDS.Prefs.FindByPrefID(preferenceId);
			if (retVal == null)
			{
				((ISystemDataSource) this.DataSrc).PrefsGetByID(this.SystemDS.Prefs, preferenceId);
				retVal = this.SystemDS.Prefs.FindByPrefID(preferenceId);
			}

			// If we still didn't find it throw exception.
			if (retVal == null)
				throw new ArgumentOutOfRangeException("preferenceId", preferenceId, "No preference has been created with this value.");

			return retVal;
		}

	}
}
