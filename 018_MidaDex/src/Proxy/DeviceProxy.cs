/*
 * Runs the device proxy service. Start reads app settings into static fields and hooks up trace
 * output. It then kills leftover DeviceProxyWorker processes and brings up, in order, the RTMP
 * server, the Flash policy server, the worker host, the inter-proxy host when load balancing is
 * on, the web host and the threshold monitor. Stop shuts the hosts down, then the RTMP server,
 * optionally kills workers, disposes the controllers and closes the TCP trace listener last. The
 * static Log methods are the shared logging path: they filter by a TraceSwitch that LoadTrace
 * creates, and write every message while it is not yet set.
 */
using MidaDex.Media;
using System;
using System.Net;
using System.Threading;
using System.Configuration;
using DeviceProxyIPC;
using System.Diagnostics;
using System.Linq;
using MidaDex.MediaServer;
using MidaDex.MediaServer.Rtmp;
using MidaDex.Services;
using MidaDex.Proxy.Database;

namespace MidaDex.Proxy
{
    public class DeviceProxy
    {
        /// <summary>
        /// Fallback ports. The RTMP and trace ports can be overridden by the RtmpPort and TracePort
        /// settings, while Start always opens the Flash policy server on DEFAULT_FPP_PORT.
        /// </summary>
        public static int DEFAULT_RTMP_PORT = 1935;
        public static int DEFAULT_FPP_PORT = 843;
        public static int DEFAULT_HTTP_PORT = 8002;
        public static int DEFAULT_INTER_PROXY_PORT = 8001;
        public static int DEFAULT_TRACE_PORT = 16046;

        /// <summary>
        /// Passed as maxStackSize when creating dedicated threads, as RTMPMessageDispatcher does
        /// for its dispatch thread.
        /// </summary>
        public static int MAX_THREAD_HEAP_SIZE = 64000;        // Max thread stack size in bytes

        /// <summary>
        /// The controller manager
        /// </summary>
        public DeviceControllers DeviceControllers { get { return DeviceControllers.Instance; } }
        /// <summary>
        /// The proxy service host
        /// </summary>
        public ProxyServiceHost ProxyServiceHost { get { return ProxyServiceHost.Instance; } }

        /// <summary>
        /// The current trace level
        /// </summary>
        private static TraceSwitch traceSwitch;

        /// <summary>
        /// TCP trace provider. This is for trace listeners outside of the local domain.
        /// </summary>
        private TcpTraceListener tcpTrace;

        /// <summary>
        /// The current RTMP server
        /// </summary>
        private IMediaServer rtmpMediaServer;
        /// <summary>
        /// The current flash policy provider server
        /// </summary>
        private FlashPolicyProviderServer flashPolicyProviderServer;

        /// <summary>
        /// Start the local proxy
        /// </summary>
        public void Start()
        {
            // Lifts the working set ceiling so the OS does not hold the process to the default
            // working set size; Mono has no such ceiling and throws.
            try { System.Diagnostics.Process.GetCurrentProcess().MaxWorkingSet = new IntPtr(Int32.MaxValue); } catch (Exception ex) { Log("The working set ceiling is left as it is: " + ex.Message); }

            //get load balancing setting
            bool loadBalancingEnabled = false;
            // If the setting is missing or not a valid bool, ProxyLoadBalancingEnabled keeps its
            // current value, which is false unless set elsewhere.
            if (bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["ProxyLoadBalancingEnabled"], out loadBalancingEnabled))
            {
                ProxyLoadBalancingEnabled = loadBalancingEnabled;
            }

            //get worker grace period
            int gracePeriod = GracePeriod;
            // A failed parse leaves gracePeriod at 0, so the 10000 default is stored instead; for
            // example "abc" gives 10000 and "2500" gives 2500.
            if (!int.TryParse(System.Configuration.ConfigurationManager.AppSettings["WorkerGracePeriod"], out gracePeriod))
            {
                GracePeriod = 10000;
            }
            else
            {
                GracePeriod = gracePeriod;
            }

            //load trace listeners
            LoadTrace();

            //kill active workers
            KillActiveWorkers();

            //start rtmp server
            StartRTMPServer();

            //start rtmp policy server
            try
            {
                // Policy server failures are logged and swallowed, so the proxy keeps starting
                // without it. By this point StartRTMPServer has succeeded, because its failure
                // throws out of Start.
                flashPolicyProviderServer = new FlashPolicyProviderServer();
                flashPolicyProviderServer.Start(System.Net.IPAddress.Any, DEFAULT_FPP_PORT);
            }
            catch (Exception fpex)
            {
                DeviceProxy.Log(fpex.ToString());
            }

            //start worker service host manager
            Log("Starting worker server...");
            WorkerServiceHost.Instance.Start();
            
            Log("Load Balancing Enabled: " + ProxyLoadBalancingEnabled);
            // The data source comes from LoadBalancingDataSource, falling back to DataSource when
            // that is missing or empty. With neither, the inter-proxy host is not started.
            if (ProxyLoadBalancingEnabled)
            {
                string connectString = "";
                try
                {
                    connectString = System.Configuration.ConfigurationManager.AppSettings["LoadBalancingDataSource"];
                }
                catch
                {
                    connectString = "";
                }
                if (string.IsNullOrEmpty(connectString))
                {
                    try
                    {
                        connectString = System.Configuration.ConfigurationManager.AppSettings["DataSource"];
                    }
                    catch
                    {
                        connectString = "";
                    }
                }

                if (!string.IsNullOrEmpty(connectString))
                {
                    //check to see if any weights are being loaded from the app settings
                    string ramWeight = System.Configuration.ConfigurationManager.AppSettings["RAMWeight"];
                    double rWeight = 0;
                    double.TryParse(ramWeight, out rWeight);
                    string cpuWeight = System.Configuration.ConfigurationManager.AppSettings["CPUWeight"];
                    double cWeight = 0;
                    double.TryParse(cpuWeight, out cWeight);

                    //assign
                    InterProxyServiceHost.Instance.ProxyDataSource = new ProxyDataSource(connectString, 1.3, 0.7);

                    //and start
                    InterProxyServiceHost.Instance.Start();
                    Log("Starting inter-proxy server...");
                }
                else
                {
                    Log("No load balancing data source provided");
                }
            }

            //start webserver
            Log("Starting web server...");
            // ProxyServiceHost returns the shared singleton instance, so this starts the same host
            // that Stop later stops.
            ProxyServiceHost.Start();

            //start threshold monitor
            Log("Starting threshold monitor...");
            ThresholdMonitor.Instance.Start();
        }

        public DeviceProxy()
        {
        }

        /// <summary>
        /// Stop the local proxy
        /// </summary>
        public void Stop()
        {
            //stop worker service host manager
            Log("Stopping worker server...");
            WorkerServiceHost.Instance.Stop();

            // The inter-proxy host is only stopped when load balancing is enabled, matching the
            // condition used in Start.
            if (ProxyLoadBalancingEnabled)
            {
                //stop inter-proxy service host manager
                Log("Stopping inter-proxy server...");
                InterProxyServiceHost.Instance.Stop();
            }

            //stop webserver
            Log("Stopping web server...");
            ProxyServiceHost.Stop();

            //stop threshold monitor
            Log("Stopping threshold monitor...");
            ThresholdMonitor.Instance.Stop();

            //stop rtmp router
            Log("Stopping RTMP server...");
            StopRTMPServer();

            //stop proixes
            if (ProxyServiceHost.KillBlockedWorkers)
            {
                // Leftover worker processes are killed only when
                // ProxyServiceHost.KillBlockedWorkers is set; otherwise they are left running
                // after the service stops.
                KillActiveWorkers();
            }

            //dispose of controllers
            try
            {
                Log("Disposing controllers...");
                // Disposal errors are ignored so that shutdown still reaches CloseTrace.
                DeviceControllers.Instance.Dispose();
            }
            catch
            {
            }

            //stop trace
            Log("Stopping trace listener...");
            CloseTrace();            
        }

        /// <summary>
        /// Kills every process named DeviceProxyWorker, then checks again once a second. After five
        /// rounds (tot reaches 5000 ms) it gives up even if some remain. A failure to kill or
        /// dispose one process skips just that process, and any other error ends the method
        /// silently.
        /// </summary>
        private void KillActiveWorkers()
        {
            try
            {
                int tot = 0;
                Process[] active = Process.GetProcessesByName("DeviceProxyWorker");
                while (active.Length > 0)
                {
                    Log("Detected active workers...");
                    foreach (Process worker in active)
                    {
                        try
                        {
                            Log("Killing worker: " + worker.Id);
                            worker.Kill();
                            worker.Dispose();
                        }
                        catch
                        {
                        }
                    }
                    Thread.Sleep(1000);
                    tot += 1000;
                    if (tot >= 5000)
                        break;
                    active = Process.GetProcessesByName("DeviceProxyWorker");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the port and retry settings, then tries to start the RTMP server up to
        /// RTMPConnectionAttempts times, sleeping RTMPConnectionAttemptInterval ms after each
        /// failure. If every attempt fails, or the attempt count is zero or less, it logs, raises a
        /// system alarm and throws. That aborts Start before the later servers come up.
        /// </summary>
        private void StartRTMPServer()
        {
            int port = DEFAULT_RTMP_PORT;
            //get rtmp config
            if (!string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["RtmpPort"]))
            {
                int newPort = DEFAULT_RTMP_PORT;
                // An empty setting skips parsing and an unparsable one keeps DEFAULT_RTMP_PORT.
                // The chosen port is published in the static RTMPPort.
                if (int.TryParse(System.Configuration.ConfigurationManager.AppSettings["RtmpPort"], out newPort))
                {
                    port = newPort;
                }
            }
            RTMPPort = port;

            //get rtmp retry settings
            int rtmpConnectionAttempts = 5;
            if (!int.TryParse(System.Configuration.ConfigurationManager.AppSettings["RTMPConnectionAttempts"], out rtmpConnectionAttempts))
            {
                RTMPConnectionAttempts = 5;
            }
            else
            {
                RTMPConnectionAttempts = rtmpConnectionAttempts;
            }
            int rtmpConnectionAttemptInterval = 2000;
            if (!int.TryParse(System.Configuration.ConfigurationManager.AppSettings["RTMPConnectionAttemptInterval"], out rtmpConnectionAttemptInterval))
            {
                RTMPConnectionAttemptInterval = 2000; //ms
            }
            else
            {
                // The configured interval is read in seconds and stored in milliseconds, so 3
                // becomes 3000. When the setting is absent or unparsable, the stored value is 2000
                // ms.
                RTMPConnectionAttemptInterval = rtmpConnectionAttemptInterval * 1000;
            }

            //start RTMP server
            for (int i = 0; i < RTMPConnectionAttempts; i++)
            {
                try
                {
                    Log("Starting RTMP server (Attempt: " + (i + 1) + ")...");
                    // A new server object is created on each attempt, so rtmpMediaServer holds the
                    // last one tried, which is the one StopRTMPServer stops.
                    rtmpMediaServer = new RTMPMediaServer();
                    rtmpMediaServer.Start(System.Net.IPAddress.Any, port);
                    return;
                }
                catch(Exception ex)
                {
                    Log("Failed to start RTMP server. " + ex.Message);
                    Thread.Sleep(RTMPConnectionAttemptInterval);
                }
            }
            Log("The proxy service failed to start. The service was unable to bind to the RTMP port");
            DataFactory.ProcessIncomingSystemAlarm("The proxy service failed to start. The service was unable to bind to the RTMP port");
            throw new Exception("The proxy service failed to start. The service was unable to bind to the RTMP port");
        }

        /// <summary>
        /// Does nothing when no server was ever created; errors from Stop are swallowed so the rest
        /// of shutdown continues.
        /// </summary>
        private void StopRTMPServer()
        {
            if (rtmpMediaServer != null)
            {
                try
                {
                    rtmpMediaServer.Stop();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Adds a TCP trace listener on the TracePort setting (16046 when missing or unparsable)
        /// and then creates TraceLevelSwitch from config. A failure before the switch is built is
        /// swallowed and leaves traceSwitch null, so Log then writes messages of every level.
        /// </summary>
        private void LoadTrace()
        {
            //Add a tcp trace connection
            try
            {
                string appSetting = System.Configuration.ConfigurationManager.AppSettings["TracePort"];
                int port = DEFAULT_TRACE_PORT;
                if (!string.IsNullOrEmpty(appSetting))
                {
                    if (!int.TryParse(appSetting, out port))
                    {
                        port = DEFAULT_TRACE_PORT;
                    }
                }

                tcpTrace = new TcpTraceListener(port);
                tcpTrace.Name = "MidaDex Device Proxy V3.6";
                Trace.Listeners.Add(tcpTrace);

                //Set the trace switch
                traceSwitch = new TraceSwitch("TraceLevelSwitch", "Proxy trace switch - change in config for different verbosity levels");
                // A switch configured as Off is raised to Info, so Error, Warning and Info
                // messages are still written.
                if (traceSwitch.Level == TraceLevel.Off)
                    traceSwitch.Level = TraceLevel.Info; // This will insure that we always see something in the console..
            }
            catch
            {
            }
        }

        /// <summary>
        /// Static settings that Start and StartRTMPServer fill from app settings; the initial
        /// values shown here apply until then.
        /// </summary>
        public static int GracePeriod = 10000;

        public static int RTMPConnectionAttempts = 5;
        public static int RTMPConnectionAttemptInterval = 2000;

        public static bool ProxyLoadBalancingEnabled = false;
        public static int RTMPPort = DEFAULT_RTMP_PORT;

        /// <summary>
        /// Closes and drops the TCP listener. Stop calls it last, so all earlier shutdown messages
        /// can still be sent through it.
        /// </summary>
        private void CloseTrace()
        {
            //Close the TCP trace listener
            try
            {
                if (tcpTrace != null)
                {
                    tcpTrace.Close();
                    tcpTrace = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Prefixes the message with clientGuid's string form and logs at Verbose. It only appears
        /// when the switch is at Verbose or no switch exists yet.
        /// </summary>
        public static void WorkerStateLockLog(object clientGuid, string logMessage)
        {
            LogVerbose(clientGuid + " " + logMessage);
        }

        public static void LogError(object logMessage)
        {
            Log(logMessage, TraceLevel.Error);
        }
        public static void LogWarning(object logMessage)
        {
            Log(logMessage, TraceLevel.Warning);
        }
        public static void LogInfo(object logMessage)
        {
            Log(logMessage, TraceLevel.Info);
        }
        public static void LogVerbose(object logMessage)
        {
            Log(logMessage, TraceLevel.Verbose);
        }
        /// <summary>
        /// Log a message as an INFORMATION message, or as an ERROR message for exceptions
        /// </summary>
        /// <param name="obj"></param>
        public static void Log(object obj)
        {
            if (obj == null)
                return;

            // Exceptions are logged at Error through their ToString, which includes the stack
            // trace; anything else is logged at Info.
            if (obj is Exception)
            {
                LogError(obj);
            }
            else
            {
                LogInfo(obj);
            }
        }
        /// <summary>
        /// Logs a message to the trace listeners
        /// </summary>
        /// <param name="obj">The message</param>
        /// <param name="level">The log level</param>
        public static void Log(object obj, TraceLevel level)
        {
            if (obj == null)
                return;

            // TraceLevel values rise with verbosity (Error 1 up to Verbose 4), so a message is
            // written when its level is at or below the switch. With the switch at Info (3),
            // Warning (2) is written and Verbose (4) is dropped. The timestamp uses the general
            // "G" format of the current culture.
            string dateTime = DateTime.Now.ToString("G");
            string message = obj.ToString();
            if (traceSwitch != null)
            {
                if (level <= traceSwitch.Level)
                {
                    Trace.WriteLine(string.Format("[{0}]-{1}", dateTime,message));
                }
            }
            else
            {
                Trace.WriteLine(string.Format("[{0}]-{1}", dateTime, message));
            }
        }

        //This writes to the Local Machine's EventLog
        public static void WriteToEventLog(string message, int eventLogID)
        {
            // Registers the source under the Application log the first time it is missing, then
            // writes the message as an Error entry with the given event id.
            string machineName = "RalroRo";
            EventLog eventLog = new EventLog();

            if (!EventLog.SourceExists(machineName))
            {
                EventLog.CreateEventSource(machineName, "Application");
            }

            eventLog.Source = machineName;
            eventLog.WriteEntry(message, EventLogEntryType.Error, eventLogID);
        }
    }

}
