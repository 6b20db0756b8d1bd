using System;

namespace MidaDex.Services.Monitors
{
    /// <summary>
    /// Memory limit event args details information about the memory limit that has been exceeded.
    /// </summary>
    public sealed class MemoryLimitEventArgs : EventArgs
    {
        string _header;
        /// <summary>
        /// The message header of the event
        /// </summary>
        public string Header { get { return _header; } set { _header = value; } }

        string _details;
        /// <summary>
        /// The message body of the event.
        /// </summary>
        public string Details { get { return _details; } set { _details = value; } }

        bool _exceeded = false;
        /// <summary>
        /// If the limit has been exceeded.
        /// </summary>
        public bool LimitExceeded { get { return _exceeded; } set { _exceeded = value; } }

        /// <summary>
        /// This is the Status enum declared in MidaDex.Services.Monitors (Normal, EndUser,
        /// Videowall, Maximum), not MidaDex.Services.Status, because the enclosing namespace
        /// resolves it first.
        /// </summary>
        Status _status = Status.Normal;
        /// <summary>
        /// The current status of the machine monitored.
        /// </summary>
        public Status CurrentStatus { get { return _status; } set { _status = value; } }

        /// <summary>
        /// Constructor for this class.
        /// </summary>
        /// <param name="header">The message header of the event.</param>
        /// <param name="details">The message body of the event.</param>
        /// <param name="exceeded">If a limit has been exceeded.</param>
        /// <param name="currentStatus">The current status. <see cref="Status"/></param>
        public MemoryLimitEventArgs(string header, string details, bool exceeded, Status currentStatus)
        {
            // Values go through the property setters, so any logic later added to a setter also
            // runs on construction.
            this.Header = header;
            this.Details = details;
            this.LimitExceeded = exceeded;
            this.CurrentStatus = currentStatus;
        }
    }
}
