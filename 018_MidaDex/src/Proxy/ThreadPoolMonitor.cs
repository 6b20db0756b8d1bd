using System;
using System.Linq;
using System.Threading;
using System.Diagnostics;

namespace MidaDex.Proxy
{
    /// <summary>
    /// This class is used to monitor the thread pool for availability of threads.
    /// It will detect low thread pool availability below a certain threshold and then heal
    /// itself on revivial above a separate threshold.
    /// </summary>
    public class ThreadPoolMonitor
    {
        private int _threadPoolMonitorInterval;
        private int _failureThreshold;
        private int _reviveThreshold;
        private bool _inFailure;
        private bool _enableThreadPoolMonitoring;
        private bool _running;
        private Thread _monitorThread;
        private bool _killWorkers;

        private static volatile ThreadPoolMonitor _instance;
        private static object _syncRoot = new Object();

        private readonly object _TIME_LOCK = new object();

        private ThreadPoolMonitor()
        {
            _running = false;
            _inFailure = false;
            _threadPoolMonitorInterval = 10000;
            _failureThreshold = 50;
            _reviveThreshold = 200;
            _killWorkers = true;
            _enableThreadPoolMonitoring = true;
        }

        /// <summary>
        /// Gets and sets the monitoring Interval
        /// </summary>
        public int ThreadPoolMonitorInterval
        {
            get
            {
                return _threadPoolMonitorInterval;
            }
            set
            {
                _threadPoolMonitorInterval = value;
            }
        }

        /// <summary>
        /// Gets and sets threadpool monitoring ability.
        /// </summary>
        public bool EnableThreadPoolMonitoring
        {
            get
            {
                return _enableThreadPoolMonitoring;
            }
            set
            {
                _enableThreadPoolMonitoring = value;
            }
        }

        /// <summary>
        /// Set the flag to instruct the monitor to kill the blocked workers if it is in failure.
        /// </summary>
        public bool KillBlockedWorkers
        {
            get
            {
                return _killWorkers;
            }
            set
            {
                _killWorkers = value;
            }
        }

        /// <summary>
        /// Sets the threshold to enter failure when less than a certain percentage of threads are available.
        /// </summary>
        public int FailureThresholdPercentage
        {
            set
            {
                if (value >= 1)
                {
                    // Integer division runs before the multiply, so the result is a whole multiple
                    // of value. For example, 1000 completion port threads at 5 gives (1000/100)*5
                    // = 50, and fewer than 100 threads gives 0. Values below 1 are ignored and the
                    // previous threshold stays.
                    _failureThreshold = (GetMaximumThreadCount / 100) * value;
                }
            }
        }

        /// <summary>
        /// Sets the revive threshold when a greater percentage of threads are available than for failure.
        /// </summary>
        public int ReviveThresholdPercentage
        {
            set
            {
                if (value >= 1)
                {
                    // Uses the same truncating arithmetic as the failure threshold: 1000 threads
                    // at 20 gives 200. Values below 1 leave the threshold unchanged.
                    _reviveThreshold = (GetMaximumThreadCount / 100) * value;
                }
            }
        }

        /// <summary>
        /// Gets the threshold for failure.
        /// </summary>
        public int FailureThreshold
        {
            get
            {
                return _failureThreshold;
            }
        }

        /// <summary>
        /// Gets the threshold for revive.
        /// </summary>
        public int ReviveThreshold
        {
            get
            {
                return _reviveThreshold;
            }
        }

        /// <summary>
        /// Gets the maximum thread count.
        /// </summary>
        public int GetMaximumThreadCount
        {
            get
            {
                try
                {
                    // GetMaxThreads fills the worker count first and the completion port count
                    // second. This property returns the second. The -1 initial values only matter
                    // if the call throws, and then the catch returns -1 anyway.
                    int totalThreadCount = -1;
                    int temp = -1;
                    ThreadPool.GetMaxThreads(out temp, out totalThreadCount);
                    return totalThreadCount;
                }
                catch
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Gets the maximum worker thread count.
        /// </summary>
        public int GetMaximumWorkerThreadCount
        {
            // Same call as GetMaximumThreadCount, but it returns the first out value, the worker
            // thread count.
            get
            {
                try
                {
                    int totalThreadCount = -1;
                    int temp = -1;
                    ThreadPool.GetMaxThreads(out temp, out totalThreadCount);
                    return temp;
                }
                catch
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Gets the minimum thread count.
        /// </summary>
        public int GetMinimumThreadCount
        {
            // Returns the completion port minimum, the second out value of GetMinThreads. It
            // returns -1 if the call throws.
            get
            {
                try
                {
                    int totalThreadCount = -1;
                    int temp = -1;
                    ThreadPool.GetMinThreads(out temp, out totalThreadCount);
                    return totalThreadCount;
                }
                catch
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Gets the minimum worker thread count.
        /// </summary>
        public int GetMinimumWorkerThreadCount
        {
            get
            {
                try
                {
                    int totalThreadCount = -1;
                    int temp = -1;
                    ThreadPool.GetMinThreads(out temp, out totalThreadCount);
                    return temp;
                }
                catch
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Gets the number of available threads to operate on.
        /// </summary>
        public int GetAvailableThreadCount
        {
            // Returns the completion port threads still free, the second out value. A -1 from the
            // catch feeds into the remaining-count formula in Monitor as if it were a real count.
            get
            {
                try
                {
                    int availableThreadCount = -1;
                    int temp = -1;
                    ThreadPool.GetAvailableThreads(out temp, out availableThreadCount);
                    return availableThreadCount;
                }
                catch
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Gets the number of available workerthreads to operate on.
        /// </summary>
        public int GetAvailableWorkerThreadCount
        {
            // Returns the free worker threads, the first out value of GetAvailableThreads.
            get
            {
                try
                {
                    int availableThreadCount = -1;
                    int temp = -1;
                    ThreadPool.GetAvailableThreads(out temp, out availableThreadCount);
                    return temp;
                }
                catch
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Gets a singleton instance of the ThreadPoolMonitor.
        /// </summary>
        public static ThreadPoolMonitor Instance
        {
            get
            {
                // Double-checked locking. The outer check skips the lock once the instance exists.
                // The inner check stops two threads that both saw null from each creating an
                // instance. The volatile field ensures a reader never sees a partly built object.
                if (_instance == null)
                {
                    lock (_syncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new ThreadPoolMonitor();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// This method is used to monitor the threadpool and on threshold scenarios it will raise a
        /// system alarm and enter failure.  If it is revived, it will leave failure.
        /// </summary>
        private void Monitor()
        {
            // Polls until Stop clears _running. _inFailure makes the monitor a two-state switch,
            // so the alarm and any worker kill happen once on entering failure. They do not repeat
            // every interval until the revive check clears the state.
            while (_running)
            {
                if (!_inFailure)
                {
                    // Look at remaining threads for work
                    int remainingThreadCount = Math.Max(0, this.GetMinimumThreadCount - (this.GetMaximumThreadCount - this.GetAvailableThreadCount));
                    if (remainingThreadCount < _failureThreshold)
                    {
                        // These log lines record the pool figures at the moment failure is
                        // entered. Each getter queries the pool again, so the printed values can
                        // differ slightly from the ones used in the check.
                        DeviceProxy.Log("Minimum Worker Threads: " + this.GetMinimumWorkerThreadCount.ToString());
                        DeviceProxy.Log("Maximum Worker Threads: " + this.GetMaximumWorkerThreadCount.ToString());
                        DeviceProxy.Log("Available Worker Threads: " + this.GetAvailableWorkerThreadCount.ToString());
                        DeviceProxy.Log("Remaining Worker Threads: " + Math.Max(0, this.GetMinimumWorkerThreadCount - (this.GetMaximumWorkerThreadCount - this.GetAvailableWorkerThreadCount)));

                        DeviceProxy.Log("Minimum Threads: " + this.GetMinimumThreadCount.ToString());
                        DeviceProxy.Log("Maximum Threads: " + this.GetMaximumThreadCount.ToString());
                        DeviceProxy.Log("Available Threads: " + this.GetAvailableThreadCount.ToString());
                        DeviceProxy.Log("Remaining Threads: " + remainingThreadCount.ToString());

                        DeviceProxy.Log("Active Threads: " + System.Diagnostics.Process.GetCurrentProcess().Threads.Count.ToString());

                        // Set before the alarm and the kills, so an exception from the alarm or
                        // event-log calls still leaves the monitor in failure. Such an exception
                        // is not caught here and would end this thread.
                        _inFailure = true;

                        if (_killWorkers == true)
                        {                        
                            DataFactory.ProcessIncomingSystemAlarm("Proxy service thread pool is close to depletion! This could be caused by saturation of the service or a non-responsive device proxy worker. The service will now close all active device proxy workers.");
                            DeviceProxy.WriteToEventLog("Proxy service thread pool is close to depletion! This could be caused by saturation of the service or a non-responsive device proxy worker. The service will now close all active device proxy workers.", 0);

                            // The outer catch covers process enumeration failing. The inner catch
                            // lets one process that cannot be killed, for example because it
                            // already exited or access was denied, leave the rest of the loop
                            // running.
                            try
                            {
                                // Matches every process with this name on the machine, not only
                                // children of this service.
                                System.Diagnostics.Process[] processes = Process.GetProcessesByName("DeviceProxyWorker");

                                foreach (Process proc in processes)
                                {
                                    try
                                    {
                                        proc.Kill();
                                    }
                                    catch (Exception ex)
                                    {
                                        DeviceProxy.Log(ex.Message);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                DeviceProxy.Log(ex.Message);
                            }
                        }
                        else
                        {
                            DataFactory.ProcessIncomingSystemAlarm("Proxy service thread pool is close to depletion! This could be caused by saturation of the service or a non-responsive device proxy worker.");
                            DeviceProxy.WriteToEventLog("Proxy service thread pool is close to depletion! This could be caused by saturation of the service or a non-responsive device proxy worker.", 0);
                        }
                    }
                }
                else
                {
                    // Look at remaining threads for success
                    int remainingThreadCount = Math.Max(0, this.GetMinimumThreadCount - (this.GetMaximumThreadCount - this.GetAvailableThreadCount));
                    if (remainingThreadCount >= _reviveThreshold)
                    {
                        // Process now passes health check.
                        _inFailure = false;
                    }
                }

                // The interval is slept in 100 ms steps so Stop takes effect within about 100 ms
                // instead of a full interval. Intervals that are not a multiple of 100 round up:
                // 250 sleeps 300 ms. An interval of 0 or less does not sleep at all.
                for (int i = 0; i < _threadPoolMonitorInterval; i += 100)
                {
                    if (!_running)
                    {
                        break;
                    }
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Starts the monitor service.
        /// </summary>
        public void Start()
        {
            // Does nothing when monitoring is disabled or the monitor is already running. The
            // check and the set of _running are not under a lock, so two concurrent Start calls
            // can each create a thread.
            if (_enableThreadPoolMonitoring == true)
            {
                if (!_running)
                {
                    _running = true;
                    _monitorThread = new Thread(Monitor);
                    // Runs as a background thread so it never keeps the process alive on shutdown.
                    _monitorThread.IsBackground = true;
                    _monitorThread.Name = "Thread Pool Monitor Thread";
                    _monitorThread.Start();
                }
            }
        }

        /// <summary>
        /// Stops the monitor service.
        /// </summary>
        public void Stop()
        {
            if (_running)
            {
                _running = false;
                if (_monitorThread != null)
                {
                    // Waits at most 5 seconds, then returns whether or not the thread has
                    // finished. The sleep loop checks _running about every 100 ms, but a kill pass
                    // in progress can take longer.
                    _monitorThread.Join(5000);
                }
            }
        }
    }
}
