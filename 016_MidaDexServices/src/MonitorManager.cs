using System;
using System.Collections.Generic;
using System.Linq;
using MidaDex.Services.Monitors;
using System.Diagnostics;
using System.Threading;
using System.Configuration;
using System.Collections;

namespace MidaDex.Services
{
    /// <summary>
    /// Singleton manager of server Monitors
    /// </summary>
    public class MonitorManager : IDisposable
    {
        /// <summary>
        /// Singleton instance of the MonitorManager
        /// </summary>
        private static MonitorManager instance;
        /// <summary>
        /// Controls whether to write to Trace output (used for debugging)
        /// </summary>
        private static bool m_TraceOutput;
        /// <summary>
        /// Controls whether to write to Trace output (used for debugging)
        /// </summary>
        public static bool TraceOutput { get { return m_TraceOutput; } private set { m_TraceOutput = value; } }

        /// <summary>
        /// Singleton instance of the MonitorManager
        /// </summary>
        public static MonitorManager Instance
        {
            // The manager is created on first access, so the configuration read and monitor list
            // setup happen at that moment.
            get
            {
                // If we haven't created it yet - create it now
                if (instance == null)
                {
                    instance = new MonitorManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// The current list of managed Monitors
        /// </summary>
        private List<Monitor> m_monitorList;
        /// <summary>
        /// The current list of managed Monitors
        /// </summary>
        public List<Monitor> MonitorList { get { return m_monitorList; } set { m_monitorList = value; } }

        /// <summary>
        /// How often to check the Monitors
        /// </summary>
        private int _checkInterval = 5000;
        /// <summary>
        /// Use to set the interval between server checks
        /// </summary>
        /// <remarks>The interval is in milliseconds; before any set it is 5000, five seconds.</remarks>
        public int CheckInterval
        {
            get
            {
                return _checkInterval;
            }
            set
            {
                _checkInterval = value;
            }
        }


        /// <summary>
        /// Returns monitors of the specified type
        /// </summary>
        /// <param name="MonitorType">Type of monitor to return</param>
        /// <returns>List of monitors of the specified type</returns>
        public IEnumerable<Monitor> FindByType(Type MonitorType)
        {
            // Matches the exact runtime type, so subclasses are not returned. The query runs
            // lazily against MonitorList each time it is enumerated.
            return MonitorList.Where<Monitor>(m => m.GetType() == MonitorType);
        }

        /// <summary>
        /// Logs timestamped output to Trace
        /// </summary>
        /// <param name="message"></param>
        public void Log(string message)
        {
            if (TraceOutput) Trace.WriteLine(DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToLongTimeString() + ": " + message);

        }

        /// <summary>
        /// Constructor - Creates a new Process Monitor and the base CPU and Memory Monitors
        /// </summary>
        public MonitorManager()
        {
            // Check whether we should output to Trace
            bool showLoadInTrace = false;
            // A missing or unparseable value leaves trace output off; TryParse accepts True or
            // False in any letter case.
            string show = ConfigurationManager.AppSettings["ShowServerLoadInTrace"];
            if (show != null)
            {
                if(!Boolean.TryParse(show,out showLoadInTrace))
                {
                    showLoadInTrace = false;    
                }
            }
            // Set the property based on this value
            TraceOutput = showLoadInTrace;

            // Create a new list of monitors
            MonitorList = new List<Monitor>();
            // Start the process monitor
            Log("Starting new Process Monitor");
            // The Process Monitor is always added. The CPU and Memory monitors are added only if
            // no monitor of exactly that type is already listed.
            MonitorList.Add(new ProcessMonitor());

            // Make sure the base monitors are there
            if(!MonitorTypePresent(typeof(CPUMonitor)))
            {
                Log("Starting Base Monitors [CPU]");
                AddIfNotPresent(new CPUMonitor());
            }


            if(!MonitorTypePresent(typeof(MemoryMonitor)))
            {
                Log("Starting Base Monitors [Memory]");
                AddIfNotPresent(new MemoryMonitor());
            }

           
           
        }

        /// <summary>
        /// Compares exact runtime types, so this adds at most one monitor of each concrete type.
        /// </summary>
        private void AddIfNotPresent(Monitor AddMonitor)
        {
            if(!(MonitorList.Any<Monitor>(m => m.GetType() == AddMonitor.GetType())))
                MonitorList.Add(AddMonitor);
        }

        private bool MonitorTypePresent(Type MonitorType)
        {
            return MonitorList.Any<Monitor>(m => m.GetType() == MonitorType);
        }

        /// <summary>
        /// If the monitors are currently running
        /// </summary>
        public bool IsRunning { get; set; }

        /// <summary>
        /// Start the managed Monitors
        /// </summary>
        public void Start()
        {
            // If not running, start the monitors
            if (!IsRunning)
            {
                // Mark as running
                IsRunning = true;
                // Start the monitors
                foreach (Monitor m in MonitorList)
                {
                    // Set the check interval
                    m.CheckInterval = CheckInterval;
                    // Start the monitor
                    m.Start();
                }
            }
        }
        /// <summary>
        /// Stop the managed Monitors
        /// </summary>
        public void Stop()
        {
            // If we're currently running
            if (IsRunning)
            {
                foreach (Monitor item in MonitorList)
                {
                    Log("Stopping " + item.Name);
                    // Tell the monitor to stop
                    item.Stop();
                }

                // Waits up to 300 polls of 100 ms, about 30 seconds, for every monitor to report
                // StillRunning as false.
                bool stillRunning = MonitorList.Any(m => m.StillRunning);
                int i = 0;
                while (i < 300 && stillRunning)
                {
                    Thread.Sleep(100);
                    i++;
                    stillRunning = MonitorList.Any(m => m.StillRunning);
                }
                // IsRunning is cleared even when monitors remain running; those monitors are only
                // logged, never forced to stop.
                if (stillRunning)
                {
                    Log("Error : " + MonitorList.Count(m => m.StillRunning) + " monitors running.");
                    foreach (var m in MonitorList.Where(m => m.StillRunning))
                    {
                        Log("Error : " + m.Name + " is still running");
                    }
                }
                else
                {
                    Log("All monitors stopped");
                }
                // Mark as not running
                IsRunning = false;
            }


        }

        /// <summary>
        /// Dispose does not call Stop or wait for monitors. MonitorList is null afterwards, so this
        /// instance cannot be reused.
        /// </summary>
        public void Dispose()
        {
            Log("Disposing monitors");
            foreach (var item in MonitorList)
            {
                item.Dispose();
            }
            MonitorList.Clear();
            MonitorList = null;
            Log("Monitors disposed");
            
        }
    }
}
