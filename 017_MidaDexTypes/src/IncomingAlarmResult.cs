/*
 * Carries twelve values describing an incoming alarm's result: whether it was added, the event and
 * event record, the response, a server flag and the group. Each field is assigned only in the
 * constructor and exposed through get-only properties, so an instance does not change after it is
 * built. Missing IDs are marked with -1, and the Has* properties test for that marker. ToString
 * renders all twelve values in one line.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;

namespace MidaDex.Types
{
    [DebuggerStepThrough()]
    public sealed class IncomingAlarmResult
    {
        /// <summary>
        /// -1 marks an absent ID: NoValueI for the int group fields and NoValueL for the long
        /// event, record and response fields. For example, a groupId of -1 makes HasGroupId false,
        /// while 0 still counts as present.
        /// </summary>
        private const int NoValueI = -1;
        private const long NoValueL = -1;

        private bool _added;
        private long _eventId;
        private long _eventRecordId;
        private bool _eventNew;
        private long _responseId;
        private bool _responseArmed;
        private int _responsePriority;
        private bool _responseAutoHandle;
        private bool _serverReceiveUndefinedAlarms;
        private int _groupId;
        private bool _groupArmed;
        private int _groupFileStoreId;

        /// <summary>
        /// Arguments are positional, and eventId/eventRecordId are adjacent longs while
        /// responseAutoHandle/serverReceiveUndefinedAlarms are adjacent bools. Swapping either pair
        /// compiles but stores the wrong values. Nothing is validated, so -1 passes straight
        /// through as the no-value marker.
        /// </summary>
        public IncomingAlarmResult(bool added, long eventId, long eventRecordId,
            bool eventNew, long responseId, bool responseArmed, int responsePriority,
            bool responseAutoHandle, bool serverReceiveUndefinedAlarms, int groupId,
            bool groupArmed, int groupFileStoreId)
        {
            _added = added;
            _responseId = responseId;
            _responseArmed = responseArmed;
            _responsePriority = responsePriority;
            _responseAutoHandle = responseAutoHandle;
            _serverReceiveUndefinedAlarms = serverReceiveUndefinedAlarms;
            _groupId = groupId;
            _groupArmed = groupArmed;
            _groupFileStoreId = groupFileStoreId;
            _eventId = eventId;
            _eventRecordId = eventRecordId;
            _eventNew = eventNew;
        }

        #region 'Properties'

        /// <summary>
        /// Category places each property under a heading in a property grid; the Has* properties
        /// below are hidden there by Browsable(false).
        /// </summary>
        [Category("Result")]
        public bool Added
        {
            get { return _added; }
        }

        [Category("Event")]
        public long EventId
        {
            get { return _eventId; }
        }

        [Category("Event")]
        public long EventRecordId
        {
            get { return _eventRecordId; }
        }

        [Category("Event")]
        public bool EventNew
        {
            get { return _eventNew; }
        }

        [Category("Response")]
        public long ResponseId
        {
            get { return _responseId; }
        }

        [Category("Response")]
        public bool ResponseArmed
        {
            get { return _responseArmed; }
        }

        /// <summary>
        /// ResponsePriority has no Has* companion, so this class never treats -1 here as missing.
        /// </summary>
        [Category("Response")]
        public int ResponsePriority
        {
            get { return _responsePriority; }
        }

        [Category("Response")]
        public bool ResponseAutoHandle
        {
            get { return _responseAutoHandle; }
        }

        [Category("Server")]
        public bool ServerReceiveUndefinedAlarms
        {
            get { return _serverReceiveUndefinedAlarms; }
        }

        [Category("Group")]
        public int GroupId
        {
            get { return _groupId; }
        }

        [Category("Group")]
        public bool GroupArmed
        {
            get { return _groupArmed; }
        }

        [Category("Group")]
        public int GroupFileStoreId
        {
            get { return _groupFileStoreId; }
        }

        [Browsable(false)]
        public bool HasEventId
        {
            get { return _eventId != NoValueL; }
        }

        [Browsable(false)]
        public bool HasEventRecordId
        {
            get { return _eventRecordId != NoValueL; }
        }

        [Browsable(false)]
        public bool HasResponseId
        {
            get { return _responseId != NoValueL; }
        }

        [Browsable(false)]
        public bool HasGroupId
        {
            get { return _groupId != NoValueI; }
        }

        /// <summary>
        /// Uses the same int marker as HasGroupId, so groupId 5 with groupFileStoreId -1 gives
        /// HasGroupId true and HasGroupFileStoreId false.
        /// </summary>
        [Browsable(false)]
        public bool HasGroupFileStoreId
        {
            get { return _groupFileStoreId != NoValueI; }
        }

        #endregion 'Properties'

        public override string ToString()
        {
            // Numbers are formatted with the current culture and bools as True or False. Absent
            // IDs are printed raw, so a result with no event shows EventID=-1.
            return 
                "{Added=" + Added.ToString() +
                ", EventID=" + EventId.ToString(
                    CultureInfo.CurrentCulture) +
                ", EventRecordID=" + EventRecordId.ToString(
                    CultureInfo.CurrentCulture) +
                ", EventNew=" + EventNew.ToString() +
                ", ResponseID=" + ResponseId.ToString(
                    CultureInfo.CurrentCulture) +
                ", ResponseArmed=" + ResponseArmed.ToString() +
                ", ResponsePriority=" + ResponsePriority.ToString(
                    CultureInfo.CurrentCulture) +
                ", ResponseAutoHandle=" + ResponseAutoHandle.ToString() +
                ", ServerReceiveUndefinedAlarms=" + 
                    ServerReceiveUndefinedAlarms.ToString() +
                ", GroupID=" + GroupId.ToString(
                    CultureInfo.CurrentCulture) +
                ", GroupArmed=" + GroupArmed.ToString() +
                ", GroupFileStoreID=" + GroupFileStoreId.ToString(
                    CultureInfo.CurrentCulture) +
                "}";
        }
    }
}
