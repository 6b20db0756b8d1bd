/*
 * Keeps one lazily created object that starts the shared MonitorManager, looks up its CPU and
 * memory monitors and records the last status each one reports, so that new worker sessions can be
 * admitted or refused. TRACE is defined so the Trace.WriteLine calls below are compiled in. The
 * constructor reads app settings and pushes the per-class limits into the monitors through the
 * Max* setters. It subscribes to a monitor's limit events only when that monitor's limit flag is
 * on. The event handlers copy status and details into properties that PermissionToStartWorker
 * reads. Stop halts the manager and disposes monitors whose limit flag is on.
 */
#define TRACE

using System;
using System.Configuration;
using System.Linq;
using System.Diagnostics;
using MidaDex.Media;
using MidaDex.Proxy.RalroRoCommander;
using MidaDex.Services;
using MidaDex.Services.Monitors;
using Status = MidaDex.Services.Monitors.Status;

namespace MidaDex.Proxy
{
    class ThresholdMonitor
    {
        #region Static
        /// <summary>
        /// Volatile so that a thread reading the field outside the lock in Instance sees either
        /// null or a fully constructed object.
        /// </summary>
        static volatile ThresholdMonitor instance;
        /// <summary>
        /// Private lock object that serializes first creation in Instance.
        /// </summary>
        static object syncRoot = new Object();

        #endregion
        
        private ThresholdMonitor()
        {
            string checkInterval = ConfigurationManager.AppSettings["UpdateMonitor"];

            int interval;
            // A missing or non-numeric UpdateMonitor setting falls back to 5 * 1000, i.e. 5000.
            if (int.TryParse(checkInterval, out interval))
            {
                MonitorManager.Instance.CheckInterval = interval;
            }
            else
            {
                MonitorManager.Instance.CheckInterval = 5 * 1000;
            }

            // The manager is started before FindByType is called below.
            MonitorManager.Instance.Start();

            bool cpuThresholdEnabled = false;
            // TryParse already yields false on failure; bool.TryParse accepts "True" or "true" but
            // not "yes" or "1", which leave the limits off.
            if (!bool.TryParse(ConfigurationManager.AppSettings["EnableCPUThresholdLimits"], out cpuThresholdEnabled))
            {
                cpuThresholdEnabled = false;
            }

            // Load balancing needs readings even with limits off, so the monitor is looked up, but
            // no limit handlers are attached and CPUStatus then stays Normal.
            if (cpuThresholdEnabled || DeviceProxy.ProxyLoadBalancingEnabled)
            {
                // The "as" cast gives null if no CPUMonitor is registered; CurrentCPU and the Max*
                // properties fall back to defaults in that case.
                _cpuMonitor = MonitorManager.Instance.FindByType(typeof (CPUMonitor)).FirstOrDefault() as CPUMonitor;
                CPUStatus = Status.Normal;

                if ( cpuThresholdEnabled )
                {
                    // Must run after _cpuMonitor is assigned, because the Max* setters forward to
                    // the monitor and silently drop values while it is null.
                    SetCPUThresholds();
                    _cpuMonitor.CPULimitExceeded += new CPULimitExceeded( _cpuMonitor_CPULimitExceeded );
                    _cpuMonitor.CPULimitRestored += new CPULimitRestored( _cpuMonitor_CPULimitRestored );
                }
            }

            bool memoryThresholdEnabled = false;
            if( !bool.TryParse( ConfigurationManager.AppSettings[ "EnableRAMThresholdLimits" ], out memoryThresholdEnabled ) )
            {
                memoryThresholdEnabled = false;
            }

            if (memoryThresholdEnabled || DeviceProxy.ProxyLoadBalancingEnabled)
            {
                _memoryMonitor = MonitorManager.Instance.FindByType(typeof (MemoryMonitor)).FirstOrDefault() as MemoryMonitor;
                MemoryStatus = Status.Normal;

                if ( memoryThresholdEnabled )
                {
                    SetMemoryThresholds();
                    _memoryMonitor.MemoryLimitExceeded += new MemoryLimitExceeded( _memoryMonitor_MemoryLimitExceeded );
                    _memoryMonitor.MemoryLimitRestored += new MemoryLimitRestored( _memoryMonitor_MemoryLimitRestored );
                }
            }

            // Placeholder details with empty header and text and no exceeded flag, so readers
            // never see null before the first limit event.
            CPUThresholdDetails = new ThresholdFailedDetails( "", "", false );
            RAMThresholdDetails = new ThresholdFailedDetails( "", "", false );
        }

        /// <summary>
        /// Reads the three per-class CPU limits and the averaging count, defaulting to 80, 70, 60
        /// and 1; each value goes through its property setter into _cpuMonitor.
        /// </summary>
        private void SetCPUThresholds()
        {
            int maxCPUAlarms;
            if (!int.TryParse(ConfigurationManager.AppSettings["MaxCPUAlarms"], out maxCPUAlarms))
            {
                MaxCPUAlarms = 80;
            }
            else
            {
                MaxCPUAlarms = maxCPUAlarms;
            }

            int maxCPUVideowall;
            if (!int.TryParse(ConfigurationManager.AppSettings["MaxCPUVideowall"], out maxCPUVideowall))
            {
                MaxCPUVideowall = 70;
            }
            else
            {
                MaxCPUVideowall = maxCPUVideowall;
            }

            int maxCPUEndUser;
            if (!int.TryParse(ConfigurationManager.AppSettings["MaxCPUEndUser"], out maxCPUEndUser))
            {
                MaxCPUEndUser = 60;
            }
            else
            {
                MaxCPUEndUser = maxCPUEndUser;
            }

            int checksToAverageOver;
            if( !int.TryParse( ConfigurationManager.AppSettings[ "AverageNumberOfChecks" ], out checksToAverageOver ) )
            {
                ChecksToAverageOver = 1;
            }
            else
            {
                ChecksToAverageOver = checksToAverageOver;
            }
        }

        /// <summary>
        /// Same pattern for memory: 80 for alarms, 70 for videowall and 60 for end users when a
        /// setting is missing or not an integer.
        /// </summary>
        private void SetMemoryThresholds()
        {
            int maxRAMAlarms;
            if (!int.TryParse(ConfigurationManager.AppSettings["MaxRAMAlarms"], out maxRAMAlarms))
            {
                MaxRAMAlarms = 80;
            }
            else
            {
                MaxRAMAlarms = maxRAMAlarms;
            }

            Trace.WriteLine("maxRAMAlarms: " + maxRAMAlarms);

            int maxRAMVideowall;
            if (!int.TryParse(ConfigurationManager.AppSettings["MaxRAMVideowall"], out maxRAMVideowall))
            {
                MaxRAMVideowall = 70;
            }
            else
            {
                MaxRAMVideowall = maxRAMVideowall;
            }

            Trace.WriteLine("maxRAMVideowall: " + maxRAMVideowall);

            int maxRAMEndUser;
            if (!int.TryParse(ConfigurationManager.AppSettings["MaxRAMEndUser"], out maxRAMEndUser))
            {
                MaxRAMEndUser = 60;
            }
            else
            {
                MaxRAMEndUser = maxRAMEndUser;
            }

            Trace.WriteLine("maxRamEndUser: " + maxRAMEndUser);
        }

        public static ThresholdMonitor Instance
        {
            get
            {
                // The first check skips the lock once the object exists.
                if( instance == null )
                {
                    lock( syncRoot )
                    {
                        // The second check stops two threads that both saw null from each running
                        // the constructor, which would start MonitorManager and subscribe handlers
                        // twice.
                        if (instance == null)
                        {
                            instance = new ThresholdMonitor();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// CPUStatus and MemoryStatus are written by the limit event handlers and read by
        /// PermissionToStartWorker. They are set to Normal only when the matching monitor is looked
        /// up; otherwise they keep the enum's default value.
        /// </summary>
        public Status CPUStatus { get; private set; }
        public Status MemoryStatus { get; private set; }
        public ThresholdFailedDetails CPUThresholdDetails { get; private set; }
        public ThresholdFailedDetails RAMThresholdDetails { get; private set; }

        /// <summary>
        /// Rounds the monitor's average usage to a whole percent clamped to 0..100; a null monitor,
        /// NaN or a thrown exception all give 0.
        /// </summary>
        public int CurrentCPU 
        {
            get
            {
                if (_cpuMonitor != null)
                {
                    try
                    {
                        if (!double.IsNaN(_cpuMonitor.AverageCPUUsage))
                        {
                            if (_cpuMonitor.AverageCPUUsage <= 0)
                            {
                                return 0;
                            }

                            if (_cpuMonitor.AverageCPUUsage >= 100)
                            {
                                return 100;
                            }

                            // Midpoint rounding goes away from zero, so 42.5 becomes 43 and 42.4
                            // becomes 42; values such as 100.7 were already clamped to 100 above.
                            return Convert.ToInt32(Math.Round(_cpuMonitor.AverageCPUUsage, MidpointRounding.AwayFromZero));
                        }

                        return 0;
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged and reported as 0, so callers always get a
                        // number.
                        DeviceProxy.Log(ex.Message);
                        return 0;
                    }
                }

                return 0;
            }
        }

        public int CurrentRAM 
        {
            get
            {
                if (_memoryMonitor != null)
                {
                    // Passed through as the monitor reports it, without the clamping applied to
                    // CurrentCPU.
                    return _memoryMonitor.UsedPercent;
                }

                return 0;
            }
        }

        /// <summary>
        /// The getter returns the monitor's live threshold, or the same default SetCPUThresholds
        /// uses when there is no monitor; the setter is ignored while the monitor is null.
        /// </summary>
        public int MaxCPUEndUser
        {
            get
            {
                if (_cpuMonitor != null)
                {
                    return _cpuMonitor.EndUserThreshold;
                }

                return 60;
            }
            set 
            {
                if ( _cpuMonitor != null )
                {
                    _cpuMonitor.EndUserThreshold = value;
                }
            }
        }

        public int MaxCPUVideowall
        {
            get
            {
                if (_cpuMonitor != null)
                {
                    return _cpuMonitor.VideowallThreshold;
                }

                return 70;
            }
            set
            {
                if( _cpuMonitor != null )
                {
                    _cpuMonitor.VideowallThreshold = value;
                }
            }
        }

        public int MaxCPUAlarms 
        {
            get
            {
                if (_cpuMonitor != null)
                {
                    return _cpuMonitor.MaximumThreshold;
                }

                return 80;
            }
            set
            {
                if( _cpuMonitor != null )
                {
                    _cpuMonitor.MaximumThreshold = value;
                }
            }
        }

        /// <summary>
        /// Number of CPU checks the monitor averages over; 1 when there is no CPU monitor.
        /// </summary>
        public int ChecksToAverageOver
        {
            get
            {
                if( _cpuMonitor != null )
                {
                    return _cpuMonitor.ChecksToAverageOver;
                }
                return 1;
            }
            set
            {
                if( _cpuMonitor != null )
                {
                    _cpuMonitor.ChecksToAverageOver = value;
                }
            }
        }

        /// <summary>
        /// Memory counterpart of MaxCPUEndUser, with the same null handling and a default of 60.
        /// </summary>
        public int MaxRAMEndUser
        {
            get
            {
                if (_memoryMonitor != null)
                {
                    return _memoryMonitor.EndUserThreshold;
                }

                return 60;
            }
            set
            {
                if( _memoryMonitor != null )
                {
                    _memoryMonitor.EndUserThreshold = value;
                }
            }
        }

        public int MaxRAMVideowall
        {
            get
            {
                if (_memoryMonitor != null)
                {
                    return _memoryMonitor.VideowallThreshold;
                }

                return 70;
            }
            set
            {
                if( _memoryMonitor != null )
                {
                    _memoryMonitor.VideowallThreshold = value;
                }
            }
        }

        public int MaxRAMAlarms 
        {
            get
            {
                if (_memoryMonitor != null)
                {
                    return _memoryMonitor.MaximumThreshold;
                }

                return 80;
            }
            set
            {
                if( _memoryMonitor != null )
                {
                    _memoryMonitor.MaximumThreshold = value;
                }
            }
        }

        /// <summary>
        /// Refuses a new session by client class from the current CPU and memory status. Normal on
        /// both always admits; EndUser is refused at EndUser or above; VideoWall and EndUser are
        /// refused at Videowall; every class is refused at Maximum; any other status pair admits.
        /// </summary>
        public bool PermissionToStartWorker(ClientUsageType userType)
        {
            if (CPUStatus == Status.Normal && MemoryStatus == Status.Normal)
            {
                return true;
            }

            // A status counts if either monitor reports it, so CPU at EndUser with memory at Normal
            // still refuses EndUser.
            if (CPUStatus == Status.EndUser || MemoryStatus == Status.EndUser)
            {
                if (userType == ClientUsageType.EndUser)
                {
                    return false;
                }
            }

            if (CPUStatus == Status.Videowall || MemoryStatus == Status.Videowall)
            {
                if (userType == ClientUsageType.VideoWall || userType == ClientUsageType.EndUser)
                {
                    return false;
                }
            }

            // Checked after the class rules so that Maximum refuses every class, including any not
            // named above.
            if (CPUStatus == Status.Maximum || MemoryStatus == Status.Maximum)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The restored and exceeded handlers do identical work: whichever event fires last sets
        /// the status and replaces the details object.
        /// </summary>
        private void _memoryMonitor_MemoryLimitRestored(object sender, MemoryLimitEventArgs e)
        {
            MemoryStatus = e.CurrentStatus;
            RAMThresholdDetails = new ThresholdFailedDetails(e.Header, e.Details, e.LimitExceeded);
        }

        private void _memoryMonitor_MemoryLimitExceeded(object sender, MemoryLimitEventArgs e)
        {
            MemoryStatus = e.CurrentStatus;
            RAMThresholdDetails = new ThresholdFailedDetails(e.Header, e.Details, e.LimitExceeded);
        }

        

        /// <summary>
        /// CPU counterpart of the memory handlers; the event's CurrentStatus becomes CPUStatus and
        /// is used by the next PermissionToStartWorker call.
        /// </summary>
        void _cpuMonitor_CPULimitRestored(object sender, CPULimitEventArgs e)
        {   
            CPUStatus = e.CurrentStatus;
            CPUThresholdDetails = new ThresholdFailedDetails(e.Header, e.Details, e.LimitExceeded);
        }

        void _cpuMonitor_CPULimitExceeded(object sender, CPULimitEventArgs e)
        {   
            CPUStatus = e.CurrentStatus;
            CPUThresholdDetails = new ThresholdFailedDetails(e.Header, e.Details, e.LimitExceeded);
        }

        /// <summary>
        /// Does nothing; monitoring begins in the constructor on first access to Instance.
        /// </summary>
        public void Start()
        {
            
        }

        public void Stop()
        {
            // The manager is stopped before any monitor is disposed.
            MonitorManager.Instance.Stop();

            // Re-reads the limit flag instead of reusing the constructor's result, so a monitor
            // looked up only for load balancing is not disposed here.
            if (bool.TryParse(ConfigurationManager.AppSettings["EnableCPUThresholdLimits"], out bool cpuLimits) && cpuLimits)
            {
                if (_cpuMonitor != null)
                {
                    _cpuMonitor.Dispose();
                    _cpuMonitor = null;
                }
            }

            if (bool.TryParse(ConfigurationManager.AppSettings["EnableRAMThresholdLimits"], out bool ramLimits) && ramLimits)
            {
                if (_memoryMonitor != null)
                {
                    _memoryMonitor.Dispose();
                    _memoryMonitor = null;
                }
            }
        }

        /// <summary>
        /// Null when neither the matching limit flag nor load balancing was on, or when the manager
        /// had no monitor of that type.
        /// </summary>
        private CPUMonitor _cpuMonitor;
        private MemoryMonitor _memoryMonitor;
    }
}
