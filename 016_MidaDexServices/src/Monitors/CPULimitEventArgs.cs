/*
 * Carries one CPU threshold event: a short header, longer details text, whether the limit was
 * exceeded, and the status level at that moment. The constructor sets all four values, and they
 * stay settable afterwards.
 */
using System;

namespace MidaDex.Services.Monitors
{
    public sealed class CPULimitEventArgs : EventArgs
    {
        private string _header;
        private string _details;
        /// <summary>
        /// These defaults are always overwritten by the constructor, which is the only one.
        /// </summary>
        private bool _exceeded = false;
        private Status _status = Status.Normal;

        public CPULimitEventArgs(string header, string details, bool exceeded, Status currentStatus)
        {
            Header = header;
            Details = details;
            LimitExceeded = exceeded;
            CurrentStatus = currentStatus;
        }

        public string Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public string Details
        {
            get { return _details; }
            set { _details = value; }
        }

        public bool LimitExceeded
        {
            get { return _exceeded; }
            set { _exceeded = value; }
        }

        public Status CurrentStatus
        {
            get { return _status; }
            set { _status = value; }
        }
    }
}
