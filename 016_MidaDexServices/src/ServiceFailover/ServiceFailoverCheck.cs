/*
 * Polls a failover data source once per second for a named service and reports changes in whether
 * it is active and where the active location is. Start creates the timer and Stop disposes it.
 * Each tick calls UpdateDatabase and compares the result with the last Status and ActiveLocation.
 * StatusChanged fires on the first result, on any change of the active flag, or on a change of
 * location while the flag stays the same.
 */
using System;
using System.Threading;


namespace MidaDex.Services.ServiceFailover
{
    using System.Diagnostics;

    public class ServiceFailoverCheck
    {
        public event EventHandler<StatusChangedEventArgs> StatusChanged;

        Timer UpdateTimer;

        internal IServiceFailoverData DataSource { get; set; }
        public string ServiceName { get; set; }
        public string ActiveLocation { get; set; }
        public bool? Status { get; set; }

        internal ServiceFailoverCheck(string ServiceName)
        {
            this.ServiceName = ServiceName;
        }

        /// <summary>
        /// This constructor builds its data source from an SQL connection string, while the
        /// internal one leaves DataSource for the caller to set.
        /// </summary>
        public ServiceFailoverCheck(string ServiceName, string SQLConnectionString) : this(ServiceName)
        {
            this.DataSource = new ServiceFailoverData(SQLConnectionString);
        }

        public void Start()
        {
            UpdateTimer = new Timer(UpdateStatus, null, 0, 1000);
        }

        public void Stop()
        {
            if (UpdateTimer != null)
            {
                UpdateTimer.Dispose();
                UpdateTimer = null;
            }
        }

        internal void UpdateStatus(object ThreadState)
        {
            try
            {
                ActiveResult r = DataSource.UpdateDatabase(ServiceName);
                bool NewStatus = r.Active;
                // A null Status means no poll has succeeded yet, so the first successful result
                // raises StatusChanged.
                if (this.Status == null ||
                    this.Status.Value != NewStatus)
                {
                    ActiveLocation = r.ActiveLocation;
                    this.Status = NewStatus;
                    if (StatusChanged != null)
                        StatusChanged(this, new StatusChangedEventArgs(NewStatus, ActiveLocation));
                }
                else if (this.Status != null && r.ActiveLocation != ActiveLocation)
                {
                    ActiveLocation = r.ActiveLocation;
                    if (StatusChanged != null)
                        StatusChanged(this, new StatusChangedEventArgs(Status.Value, ActiveLocation));
                }
            }
            catch (Exception e)
            {
                // Errors from the data source are only written to debug output, and Status keeps
                // its last value until a poll succeeds.
                Debug.WriteLine(e.ToString());
            }
        }
    }

    public class StatusChangedEventArgs : EventArgs
    {
        public StatusChangedEventArgs(bool NewActiveStatus, string ActiveLocation)
        {
            ActiveStatus = NewActiveStatus;
            this.ActiveLocation = ActiveLocation;
        }
        public bool ActiveStatus { get; private set; }
        public string ActiveLocation { get; private set; }
    }
}
