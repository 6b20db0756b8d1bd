/*
 * Declares the contract for the data store behind this namespace, plus the exception that wraps
 * its failures. IDataSource merges five narrower interfaces with connection, server-time and
 * license members, so one implementation serves every area. IEventDataSource is the event part;
 * its methods take a caller-supplied typed table from EventData, or plain keys and filters.
 * DataSourceException keeps the underlying exception as InnerException and repeats its message
 * after a fixed prefix.
 */
using System;

namespace MidaDex.Types
{
    [System.Diagnostics.DebuggerStepThrough()]
    public class DataSourceException : System.Exception
    {
        /// <summary>
        /// The base message is built by reading innerException.Message, so a null argument throws
        /// NullReferenceException here instead of producing a DataSourceException. An inner message
        /// "timeout" becomes "Data source error - timeout".
        /// </summary>
        public DataSourceException(Exception innerException) :
            base("Data source error - " + innerException.Message, innerException) { }
    }

    /// <summary>
    /// An implementer must supply every member of the five base interfaces as well as the ones
    /// below, so adding a member to any of them breaks every implementation.
    /// </summary>
    public interface IDataSource : IServerDataSource, IResponseDataSource,
        ISystemDataSource, IEventDataSource, IGroupDataSource
    {
        string[] Inits
        {
            get;
            set;
        }

        int InitIndex
        {
            get;
            set;
        }

        string Init
        {
            get;
            set;
        }

        void TestConnection(int testIndex);
        string CurrentDataConnection();
        bool FindWorkingConnection();
        DateTime GetServerTime();
        LicenseCode GetLicense();
        int SetLicense(string encryptedLicense);
        LicenseCode GetLicenseStatus();
    }

    #region Event Source

    public interface IEventDataSource
    {
        int EventsGetList(EventData.EventDataTable events);
        int EventsGetByGroup(EventData.EventDataTable events, int groupID);
        int EventsGetByID(EventData.EventDataTable events, long eventID);
        /// <summary>
        /// Filters on a group and a start/end range in one call; whether the bounds are inclusive
        /// is decided by the implementation.
        /// </summary>
        int EventsGetBetween(EventData.EventDataTable events, int groupID,
            DateTime start, DateTime end);
        int EventsGetByVideoCreate(EventData.EventDataTable events,
            bool videoCreate);
        int EventsGetByVideoCreated(EventData.EventDataTable events,
            bool videoCreated);
        int EventsSetVideoCreate(long eventId, bool videoCreate);
        int EventsGetByFilesDeleted(EventData.EventDataTable events,
            bool filesDeleted, DateTime before, bool includePreserved);
        int EventsGetByRequiresIncidentProcessing(EventData.EventDataTable events,
            bool requiresIncidentProcessing);
        int EventsGetByOutcome(EventData.EventDataTable events, int outcomeID);
        int EventsGetBySession(EventData.EventDataTable events,
            long sessionID);
        /// <summary>
        /// This member and EventsGetByFilesDeleted are the only ones that take both a cutoff date
        /// and an includePreserved flag.
        /// </summary>
        int EventsAndRecordsDelete(DateTime before, bool includePreserved);
        int EventsUpdate(EventData.EventDataTable events);
        int EventRecordsGetList(EventData.EventRecordDataTable eventRecords);
        int EventRecordsGetByID(EventData.EventRecordDataTable eventRecords,
            long eventRecordID);
        int EventRecordsGetByEvent(EventData.EventRecordDataTable eventRecords,
            long eventID);
        int EventRecordsGetByEvent(EventData.EventRecordDataTable eventRecords,
            long eventID, long afterEventRecordID);
        int EventRecordsGetBetweenEventDates(EventData.EventRecordDataTable eventRecords,
            int groupID, DateTime eventStart, DateTime eventEnd);
        int EventRecordsUpdate(EventData.EventRecordDataTable eventRecords);
        int EventOutcomesGetList(EventData.EventOutcomesDataTable eventOutcomes);
        int EventOutcomesGetByEventType(EventData.EventOutcomesDataTable eventOutcomes,
            int eventTypeID);
        int EventOutcomesGetByID(EventData.EventOutcomesDataTable eventOutcomes,
            int eventOutcomeID);
        int EventOutcomesUpdate(EventData.EventOutcomesDataTable eventOutcomes);
        int EventRecordTypesGetList(EventData.EventRecordTypeDataTable eventRecordTypes);
        int EventRecordTypesUpdate(EventData.EventRecordTypeDataTable eventRecordTypes);
        int EventTypesGetList(EventData.EventTypeDataTable eventTypes);
        int EventTypesUpdate(EventData.EventTypeDataTable eventTypes);
        int EventQueueGetList(EventData.EventQueueDataTable eventQueue);
        int EventQueueGetList(EventData.EventQueueDataTable eventQueue,
            int MaxNumberOfEvents);
        int EventQueueGetRequiresUnPark(EventData.EventQueueDataTable eventQueue);
        int EventQueueUpdate(EventData.EventQueueDataTable eventQueue);
        /// <summary>
        /// The Try members report their outcome only through the return value (bool here, long for
        /// EventQueueTryAdd), with no table to inspect, so callers must check it.
        /// </summary>
        bool EventQueueTryProcess(long eventID, int userID, string username,
            long sessionID, bool ignoreUserID);
        long EventQueueTryAdd(long groupID, int userID, short eventTypeID,
            long sessionID, bool ignoreInUse);
    }
    #endregion 'Event Source'
}
