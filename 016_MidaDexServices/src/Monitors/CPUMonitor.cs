/*
 * Grades machine-wide CPU use into nested threshold levels and raises events when high use
 * persists and when it falls back. Each Check reads the total CPU figure from the registered
 * ProcessMonitor, keeps a sliding window of recent readings and compares their average with three
 * thresholds. High use must last FailStateThresholdTime before an exceeded event and a populated
 * CheckResult appear. A later average under the lowest threshold clears the timer and, only after
 * an exceeded event, raises a restored event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace MidaDex.Services.Monitors
{
    public class CPUMonitor : Monitor
    {
        #region Events
        public event CPULimitExceeded CPULimitExceeded;
        public event CPULimitRestored CPULimitRestored;
        #endregion

        #region Handlers
        /// <summary>
        /// Raises CPULimitExceeded only when a handler is attached; because the method is virtual,
        /// derived monitors can change how the event is raised.
        /// </summary>
        protected virtual void LimitExceeded(CPULimitEventArgs e)
        {
            if (CPULimitExceeded != null)
                CPULimitExceeded(this, e);
        }
        protected virtual void LimitRestored(CPULimitEventArgs e)
        {
            if (CPULimitRestored != null)
                CPULimitRestored(this, e);
        }
        #endregion

        #region Variables
        private Status CurrentStatus;
        /// <summary>
        /// Set once an exceeded event has been raised, so the restored event never fires without a
        /// prior exceeded event and fires at most once per high-use spell.
        /// </summary>
        private bool _failThresholdBroken = false;
        /// <summary>
        /// The defaults give descending levels of 90, 80 and 70 percent, and the properties below
        /// keep the three strictly ordered.
        /// </summary>
        private int _maximumThreshold = 90;
        private int _videowallThreshold = 80;
        private int _endUserThreshold = 70;
        private int _checksToAverageOver = 1;
        /// <summary>
        /// Holds the recent readings used for the average; Check caps it at ChecksToAverageOver + 1
        /// entries.
        /// </summary>
        private List<double> _previousCPUCheckValues = new List<double>();
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor.  Sets threshold of 90%.
        /// </summary>
        public CPUMonitor()
        {
            Initialize();
        }

        /// <summary>
        /// Stops CPU Monitor.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Constructor for a Monitor object that checks for a high level of CPU use.
        /// </summary>
        /// <param name="MaximumUse">Threshold for CPU usage in percent.</param>
        public CPUMonitor(int MaximumUse)
        {
            MaximumThreshold = MaximumUse;
            Initialize();
        }

        private void Initialize()
        {
            CurrentStatus = Status.Normal;
            CpuCount = Environment.ProcessorCount;

            FailStateThresholdTime = new TimeSpan(0, 0, 10);
            Name = "CPU Monitor";
        }
        #endregion

        #region Properties
        public int CpuCount { get; set; }

        public uint CpuSpeed { get; set; }

        public int MaximumThreshold
        {
            get { return _maximumThreshold; }
            set { _maximumThreshold = value; }
        }

        public int VideowallThreshold
        {
            // Clamped below MaximumThreshold on both read and write, so lowering MaximumThreshold
            // later still keeps the order; with Maximum at 90, setting 95 stores 89.
            get { return _videowallThreshold >= MaximumThreshold ? MaximumThreshold - 1 : _videowallThreshold; }
            set { if (value >= MaximumThreshold) _videowallThreshold = MaximumThreshold - 1; else _videowallThreshold = value; }
        }

        public int EndUserThreshold
        {
            // Uses the same clamping against VideowallThreshold, which is itself clamped, so
            // EndUser < Videowall < Maximum holds when read; with 90 and 80, setting 85 stores 79.
            get { return _endUserThreshold >= VideowallThreshold ? VideowallThreshold - 1 : _endUserThreshold; }
            set { if (value >= VideowallThreshold) _endUserThreshold = VideowallThreshold - 1; else _endUserThreshold = value; }
        }

        public int ChecksToAverageOver
        {
            get { return _checksToAverageOver; }
            set { _checksToAverageOver = value; }
        }

        public double CurrentCPUUsage { get; set; }

        public double AverageCPUUsage
        {
            get
            {
                double total = 0;
                double counter = 0;
                foreach (double checkValue in _previousCPUCheckValues)
                {
                    double value = checkValue;
                    counter++;
                    total += value;
                }
                // Plain mean of the window; with no entries this is 0/0, which is NaN for doubles,
                // but Check adds a reading before it reads the average.
                return total / (double)counter;
            }
            private set { }
        }

        private DateTime? MaximumExceededStartTime { get; set; }
        public TimeSpan FailStateThresholdTime { get; set; }
        #endregion

        #region Monitor
        protected override CheckResult Check()
        {
            // The clock speed is queried from WMI only while it is still 0; a failure is traced
            // and leaves it at 0, so the query is retried on the next Check.
            if (CpuSpeed == 0)
            {
                try
                {
                    ManagementObject manObj = new ManagementObject("Win32_Processor.DeviceID='CPU0'");
                    CpuSpeed = (uint)manObj["CurrentClockSpeed"];
                }
                catch (Exception e) { System.Diagnostics.Trace.WriteLine(e); }
                // Returns null instead of a result when _running is false after the query.
                if (!_running)
                    return null;
            }
       
            ProcessMonitor pm = (ProcessMonitor)MonitorManager.Instance.FindByType(typeof(ProcessMonitor)).FirstOrDefault();
            // Skips grading until the process monitor is registered and has finished its first
            // full pass, so no figure is read before it exists.
            if (pm == null || !pm.FinishedFirstRun)
                return new CheckResult();

            // Capped at 100 so the average stays within percent range even if the summed machine
            // figure is higher.
            CurrentCPUUsage = Math.Min(pm.TotalCPUForMachine, 100);
            
            // Adds readings until the window holds ChecksToAverageOver + 1 of them, then drops the
            // oldest for each new one; with the default of 1, the average covers the last two
            // readings.
            if (_previousCPUCheckValues.Count <= ChecksToAverageOver)
            {
                _previousCPUCheckValues.Add(CurrentCPUUsage);
            }
            else
            {
                _previousCPUCheckValues.RemoveAt(0);
                _previousCPUCheckValues.Add(CurrentCPUUsage);
            }

            // The levels nest, so each higher threshold is tested only after the lower one is
            // passed; an average of 85 with the defaults gives Videowall, since 85 > 80 but not >
            // 90.
            if (AverageCPUUsage > EndUserThreshold)
            {
                CurrentStatus = Status.EndUser;
                if (AverageCPUUsage > VideowallThreshold)
                {
                    CurrentStatus = Status.Videowall;
                    if(AverageCPUUsage > MaximumThreshold)
                    {
                        CurrentStatus = Status.Maximum;
                    }
                }

                // The start time is kept across checks until use drops, so once the grace period
                // has passed, every further high check raises the exceeded event again.
                if (MaximumExceededStartTime == null)
                {
                    MaximumExceededStartTime = DateTime.Now;
                }
                TimeSpan diff = DateTime.Now.Subtract((DateTime)MaximumExceededStartTime);
                if (diff < FailStateThresholdTime)
                {
                    return new CheckResult();
                }

                string codMediaMessage = "Immix has detected high CPU use on " + Environment.MachineName + "." + Environment.NewLine
                                       + "CPU at " + Math.Round(AverageCPUUsage, 2) + "%" + Environment.NewLine;

                if (pm != null)
                {
                    codMediaMessage += "High CPU processes : " + Environment.NewLine;
                    foreach(ProcessMonitor.ProcessUsage p in pm.Processes.OrderByDescending(p => p.CPU).Take(5))
                    {
                        codMediaMessage += p.Process.ProcessName + " (" + Math.Round(p.CPU, 2) + "%)" + Environment.NewLine;
                    }
                    if (!_running)
                        return null;
                }

                // Picks the threshold that matches CurrentStatus, so the message cites the level
                // that was actually passed.
                string value = "";
                switch (CurrentStatus)
                {
                    case Status.EndUser:
                        value = EndUserThreshold.ToString();
                        break;
                    case Status.Videowall:
                        value = VideowallThreshold.ToString();
                        break;
                    case Status.Maximum:
                        value = MaximumThreshold.ToString();
                        break;
                }
                codMediaMessage += Environment.NewLine + "Alert triggered due to settings monitoring CPU use at the " + CurrentStatus + " threshold of " + value + "%";

                string header = "High CPU use on " + Environment.MachineName + " : Current CPU at " + Math.Round(CurrentCPUUsage, 2) + "%";
                // Set before the event is raised, so a later drop below all thresholds triggers
                // the restored event.
                _failThresholdBroken = true;
                LimitExceeded(new CPULimitEventArgs(header, codMediaMessage, true, CurrentStatus));
                return new CheckResult(header, codMediaMessage);
            }

            // The average is below the lowest threshold here, so the timer and status reset and
            // the next high reading starts a new grace period.
            MaximumExceededStartTime = null;
            CurrentStatus = Status.Normal;
            string diffHeader = "CPU use on " + Environment.MachineName + " restored to below fail threshold : Current CPU at " + Math.Round(CurrentCPUUsage, 2) + "%";
            if (_failThresholdBroken)
            {
                LimitRestored(new CPULimitEventArgs(diffHeader, "", false, CurrentStatus));
                _failThresholdBroken = false;
            }
            return new CheckResult();
        }
        #endregion
    }
}
