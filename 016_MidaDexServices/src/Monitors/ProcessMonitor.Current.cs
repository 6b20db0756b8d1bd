using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;

namespace MidaDex.Services.Monitors
{
    /// <summary>
    /// Samples the machine's processor load (the "Processor" performance counter) and each
    /// process's share of it (change in its processor time between two checks) on every Check.
    /// </summary>
    public class ProcessMonitor : Monitor
    {
        /// <summary>
        /// One process and its processor use, in percent of all processors, over the last check.
        /// </summary>
        public class ProcessUsage
        {
            public Process Process { get; set; }
            public double CPU { get; set; }
            internal TimeSpan LastProcessorTime;
        }

        private readonly Dictionary<int, ProcessUsage> _usage = new Dictionary<int, ProcessUsage>();
        private PerformanceCounter _total;
        private DateTime _lastCheck;

        public ProcessMonitor()
        {
            Hidden = true;
            Name = "Process Monitor";
        }

        public bool FinishedFirstRun { get; private set; }

        public double TotalCPUForMachine { get; set; }

        public List<ProcessUsage> Processes
        {
            get { lock (_usage) return _usage.Values.ToList(); }
        }

        protected override CheckResult Check()
        {
            if (_total == null)
                _total = new PerformanceCounter("Processor", "% Processor Time", "_Total");
            double total = _total.NextValue();
            DateTime now = DateTime.Now;
            double elapsed = (now - _lastCheck).TotalMilliseconds * Environment.ProcessorCount;
            var seen = new HashSet<int>();
            lock (_usage)
            {
                foreach (Process p in Process.GetProcesses())
                {
                    if (!_running) return null;
                    TimeSpan time;
                    try
                    {
                        time = p.TotalProcessorTime;
                        // Read while the process runs: the name stays known once it has exited.
                        if (!_usage.ContainsKey(p.Id)) _ = p.ProcessName;
                    }
                    catch (Exception) { p.Dispose(); continue; }
                    seen.Add(p.Id);
                    ProcessUsage u;
                    if (_usage.TryGetValue(p.Id, out u))
                    {
                        u.CPU = FinishedFirstRun ? Math.Max(0, (time - u.LastProcessorTime).TotalMilliseconds * 100 / elapsed) : 0;
                        p.Dispose();
                    }
                    else
                    {
                        _usage.Add(p.Id, u = new ProcessUsage { Process = p });
                    }
                    u.LastProcessorTime = time;
                }
                foreach (int id in _usage.Keys.Where(id => !seen.Contains(id)).ToList())
                {
                    _usage[id].Process.Dispose();
                    _usage.Remove(id);
                }
            }
            // The counter's first reading has no earlier sample to compare with, so it is not published.
            if (FinishedFirstRun)
                TotalCPUForMachine = Math.Min(total, 100);
            _lastCheck = now;
            FinishedFirstRun = true;
            return new CheckResult();
        }

        public override void Dispose()
        {
            base.Dispose();
            lock (_usage)
            {
                foreach (ProcessUsage u in _usage.Values) u.Process.Dispose();
                _usage.Clear();
            }
            if (_total != null) _total.Dispose();
        }
    }

    /// <summary>
    /// Raw times of a process as kernel32's GetProcessTimes returns them.
    /// </summary>
    public class ProcessTimes
    {
        public FILETIME RawCreationTime;
        public FILETIME RawExitTime;
        public FILETIME RawKernelTime;
        public FILETIME RawUserTime;
    }
}
