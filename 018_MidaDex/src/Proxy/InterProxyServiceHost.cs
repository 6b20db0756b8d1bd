/*
 * Hosts the inter-proxy WCF service and registers this server in a shared data source. Start reads
 * timeouts, host, port and load-balancing rules from app settings, opens a net.tcp endpoint for
 * IRemoteProxyChannel, registers the server to get its ID, and starts a background thread that
 * reports CPU and RAM under that ID each refresh interval. Stop reverses these steps. The server
 * ID is read and written by that thread, Start, Stop and the ServerID property under one lock.
 * ProxyDataSource must be assigned before Start.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using MidaDex.Proxy.Database;

namespace MidaDex.Proxy
{
    public class InterProxyServiceHost
    {
        #region Member Variables
        // Static members are lazily initialized.
        // .NET guarantees thread safety for static initialization
        private static volatile InterProxyServiceHost _instance;
        private static object _syncRoot = new Object();
        /// <summary>
        /// Guards _serverId against the threshold thread, Start, Stop and the ServerID property;
        /// UpdateServer calls run inside it too.
        /// </summary>
        private static object _SERVERID_LOCK = new object();

        private ServiceHost _serviceHost;
        private RemoteProxyChannel _remoteProxyChannel;
        /// <summary>
        /// Milliseconds: the threshold thread sleeps in 100 ms steps until this total is reached.
        /// </summary>
        private int _refreshRate = 5000;    // default value, but will be updated in Start()
        /// <summary>
        /// Open and command timeouts are in seconds and feed TimeSpan(0, 0, x) on the binding.
        /// </summary>
        private int _interProxyOpenTimeout = 3;    // default value, but will be updated in Start()
        private int _interProxyCommandTimeout = 30;    // default value, but will be updated in Start()
        /// <summary>
        /// The creation and additional timeouts are stored in milliseconds after Start, which
        /// multiplies the setting by 1000; before Start these getters return the unscaled
        /// initializers.
        /// </summary>
        private int _interProxyControllerCreationTimeout = 4;    // default value, but will be updated in Start()
        private int _interProxyAdditionalTimeout = 3;    // default value, but will be updated in Start()

        private int _port;
        private string _host;
        private bool _running;
        /// <summary>
        /// Zero means not registered; Stop only removes the server row when this is non-zero.
        /// </summary>
        private long _serverId;
        /// <summary>
        /// Keyed by "WidthxHeight", for example "640x480", and used by GetSizeID.
        /// </summary>
        private Dictionary<string, int> _resolutions;

        private IProxyDataSource _proxyDataSource;
        private RuleType _ruleType;
        private List<string> _rules;
        private Thread _threshholdThread;
        #endregion

        public InterProxyServiceHost() { }

        #region Public

        /// <summary>
        /// Double-checked creation: the outer test skips the lock once the instance exists, and the
        /// inner test stops two racing threads from both constructing one.
        /// </summary>
        public static InterProxyServiceHost Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Same object lock as locking this meaning this can't then be locked
                    // from the consumer of the class (As this can cause a deadlock).
                    // Thus, ensure that the private static lock object is different
                    // from the static Instance property being used as the lock object
                    lock (_syncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new InterProxyServiceHost();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Needs ProxyDataSource set first, since the cleanup and registration calls dereference
        /// it. Calling Start twice would open a second ServiceHost and register the server again.
        /// </summary>
        public void Start()
        {
            string refreshRate = ConfigurationManager.AppSettings["WeightRefreshRate"];
            int refreshRateValue = 0;
            // A missing or non-numeric setting falls back to 5000 ms.
            _refreshRate = int.TryParse(refreshRate, out refreshRateValue) ? refreshRateValue : 5000;

            string interProxyTimeout = ConfigurationManager.AppSettings["InterProxyOpenTimeout"];
            int interProxyTimeoutValue = 0;
            _interProxyOpenTimeout = int.TryParse(interProxyTimeout, out interProxyTimeoutValue) ? interProxyTimeoutValue : 3;

            string interProxyCommand = ConfigurationManager.AppSettings["InterProxyCommandTimeout"];
            int interProxyCommandValue = 0;
            _interProxyCommandTimeout = int.TryParse(interProxyCommand, out interProxyCommandValue) ? interProxyCommandValue : 30;

            string interProxyControllerCreation = ConfigurationManager.AppSettings["InterProxyControllerCreationTimeout"];
            int interProxyControllerCreationValue = 0;
            // Example: "6" gives 6000, and a missing or bad value gives 4 * 1000 = 4000.
            _interProxyControllerCreationTimeout = (int.TryParse(interProxyControllerCreation, out interProxyControllerCreationValue) ? interProxyControllerCreationValue : 4) * 1000;

            string interProxyAdditional = ConfigurationManager.AppSettings["InterProxyAdditionalTimeout"];
            int interProxyAdditionalValue = 0;
            // A missing or bad value gives 2 * 1000 = 2000, not the field's initial 3.
            _interProxyAdditionalTimeout = (int.TryParse(interProxyAdditional, out interProxyAdditionalValue) ? interProxyAdditionalValue : 2) * 1000;

            string setProxyHost = ConfigurationManager.AppSettings["InterProxyHost"];
            string setProxyPort = ConfigurationManager.AppSettings["InterProxyPort"];

            _host = string.IsNullOrEmpty(setProxyHost) ? "localhost" : setProxyHost;
            // Unlike the other settings, a non-numeric port throws FormatException here instead of
            // falling back.
            _port = string.IsNullOrEmpty(setProxyPort) ? DeviceProxy.DEFAULT_INTER_PROXY_PORT : int.Parse(setProxyPort);

            _serviceHost = new ServiceHost(typeof(RemoteProxyChannel));

            NetTcpBinding binding = new NetTcpBinding();
            binding.Security.Mode = SecurityMode.None;
            binding.ListenBacklog = 256;
            binding.MaxConnections = 256;
            // Uses the getters, so these spans are whole seconds read just above.
            binding.OpenTimeout = new System.TimeSpan(0, 0, InterProxyOpenTimeout);
            binding.SendTimeout = new System.TimeSpan(0, 0, InterProxyCommandTimeout);
            binding.ReceiveTimeout = new System.TimeSpan(0, 0, InterProxyCommandTimeout);
            binding.MaxBufferPoolSize = 124288; // double max buffer and max received
            // In WCF's default buffered transfer mode MaxBufferSize must equal
            // MaxReceivedMessageSize, so change both together; larger messages are rejected.
            binding.MaxBufferSize = 124288; // set max buffer to the same as max received
            binding.MaxReceivedMessageSize = 124288;
            binding.ReaderQuotas.MaxArrayLength = 124288; // set array length to max received
            binding.ReaderQuotas.MaxBytesPerRead = 124288; // set bytes per read to max received
            binding.ReaderQuotas.MaxDepth = 24;
            binding.ReaderQuotas.MaxStringContentLength = 124288; // set string content to max received
            binding.ReaderQuotas.MaxNameTableCharCount = 124288; // set name table to max received

            // Lifts WCF's per-service limits, leaving the binding's 256 connections and backlog as
            // the caps.
            ServiceThrottlingBehavior throttleBehaviour = new ServiceThrottlingBehavior
            {
                MaxConcurrentSessions = int.MaxValue,
                MaxConcurrentCalls = int.MaxValue,
                MaxConcurrentInstances = int.MaxValue
            };

            // The URI always uses localhost with the configured port, not _host.
            Uri baseAddress = new Uri("net.tcp://localhost:" + _port + "/InterProxyService");
            _serviceHost.AddServiceEndpoint(typeof(IRemoteProxyChannel), binding, baseAddress);
            _serviceHost.Description.Behaviors.Add(throttleBehaviour); // add the new throttle behaviour to the service
            _serviceHost.Open();

            _running = true;

            _resolutions = DataFactory.GetResolutions();
            // Both cleanups run before AddServer, so the new row for this host is added after any
            // earlier entries are handled.
            _proxyDataSource.ServerCleanup();
            _proxyDataSource.ServerDuplicationCleanup(_host);
            lock (_SERVERID_LOCK)
            {
                // The zeros stand where UpdateServer later passes current CPU and RAM, so the
                // first real figures come from the threshold thread.
                _serverId = _proxyDataSource.AddServer(_host, _port, 0, 0);
                DeviceProxy.Log("Server ID has been set to: " + _serverId);
            }

            // The thread starts before the rules are loaded and runs alongside the rest of Start.
            _threshholdThread = new Thread(ThresholdThread, DeviceProxy.MAX_THREAD_HEAP_SIZE);
            _threshholdThread.IsBackground = true;
            _threshholdThread.Name = "InterProxy Threshold Thread";
            _threshholdThread.Start();

            // get the rules from config, included takes precedence over excluded
            string includeRuleSetting = ConfigurationManager.AppSettings["LoadBalancingIncludeRule"];
            string excludeRuleSetting = ConfigurationManager.AppSettings["LoadBalancingExcludeRule"];

            // default to no rule
            _ruleType = RuleType.NONE;
            _rules = new List<string>();

            // apply any rules from config
            if (!string.IsNullOrEmpty(includeRuleSetting))
            {
                _ruleType = RuleType.INCLUDE;
                // Split keeps empty entries, so "A||B" gives rules "A", "", "B"; each is stored
                // locally and in the data source with the include flag true.
                string[] include = includeRuleSetting.Split('|');

                foreach (string rule in include)
                {
                    _rules.Add(rule);
                    _proxyDataSource.AddRule(_serverId, true, rule);
                }
            }
            else if (!string.IsNullOrEmpty(excludeRuleSetting))
            {
                _ruleType = RuleType.EXCLUDE;
                string[] exclude = excludeRuleSetting.Split('|');

                foreach (string rule in exclude)
                {
                    _rules.Add(rule);
                    _proxyDataSource.AddRule(_serverId, false, rule);
                }
            }
        }

        /// <summary>
        /// Order matters: clearing _running lets the thread exit within about 100 ms, Join waits up
        /// to 2 s, then the server row is removed and the host closed. Start must have run first,
        /// since _rules is null until then.
        /// </summary>
        public void Stop()
        {
            _running = false;

            if (_threshholdThread != null)
            {
                _threshholdThread.Join(2000);
                _threshholdThread = null;
            }

            _rules.Clear();

            if (_serverId != 0)
            {
                _proxyDataSource.RemoveServer(_serverId);
                // lock the server ID property so nothing can use it as we are in the middle of cleanup
                lock (_SERVERID_LOCK)
                {
                    _serverId = 0;
                }
            }

            if (_serviceHost != null)
            {
                _serviceHost.Close();
                _serviceHost = null;
            }
        }

        public bool IsLocal(string host)
        {
            if (host == Host)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// With EXCLUDE ["X"], "X" gives false and "Y" gives true; with INCLUDE ["X"], "Y" gives
        /// false. Matching is exact and case-sensitive.
        /// </summary>
        public bool CanRunLocally(string deviceType)
        {
            switch (_ruleType)
            {
                case RuleType.EXCLUDE:
                    if (_rules.Contains(deviceType))
                        return false;
                    
                    return true;
                case RuleType.INCLUDE:
                    if (_rules.Contains(deviceType))
                        return true;
                    
                    return false;
                case RuleType.NONE:
                default:
                    return true;
            }
        }

        /// <summary>
        /// Builds the "WidthxHeight" key. Sizes not in the table get 10, and Resolutions is null
        /// until Start loads it.
        /// </summary>
        public int GetSizeID(Size size)
        {
            if (Resolutions.ContainsKey(size.Width + "x" + size.Height))
            {
                return Resolutions[size.Width + "x" + size.Height];
            }
            return 10;
        }
        #endregion

        #region Private
        /// <summary>
        /// Each pass reports load under the lock and adopts a different ID if the data source
        /// returns one. Failures are logged and the loop continues. With _refreshRate 5000 the wait
        /// is 50 sleeps of 100 ms; a rate of 0 or less skips the wait.
        /// </summary>
        private void ThresholdThread()
        {
            while (_running)
            {
                try
                {
                    // lock the server ID while we are running, this will avoid the issue of the
                    // ID suddenly changing while this is running
                    lock (_SERVERID_LOCK)
                    {
                        long id = _proxyDataSource.UpdateServer(_serverId, _host, _port, ThresholdMonitor.Instance.CurrentCPU, ThresholdMonitor.Instance.CurrentRAM);
                        if (id != _serverId)
                        {
                            DeviceProxy.Log("Server ID has changed from: " + _serverId + " to: " + id); _serverId = id;
                        }
                    }
                }
                catch (Exception e)
                {
                    DeviceProxy.Log(e.Message);
                }

                for (int i = 0; i < _refreshRate; i += 100)
                {
                    if (!_running)
                        return;
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Each alarm type builds its own message from _host, destinationHost or deviceIntegration.
        /// A type outside the switch leaves the message empty, so nothing is logged or raised.
        /// Exceptions from logging or alarm processing are caught and logged with the message.
        /// </summary>
        public void RaiseAlarm(PLBAlarmType type, string destinationHost = "", string deviceIntegration = "")
        {
            string alarmMessage = "";

            try
            {
                switch (type)
                {
                    case PLBAlarmType.OUTGOING_NETWORK_CONNECTION:
                        alarmMessage = "Outgoing network connection issue has been detected at proxy: " + _host 
                                     + ". Please ensure this proxy server is able to connect to other servers on the network.";
                        break;
                    case PLBAlarmType.INCOMMING_NETWORK_CONNECTION:
                        alarmMessage = "Incoming network connection issue has been detected at proxy: " + destinationHost
                                     + ". Please ensure the proxy server is online and connectable.";
                        break;
                    case PLBAlarmType.DEVICE_RULE_VIOLATION:
                        alarmMessage = "Device rule violation detected! Load balancing rules mean that the integration: '" + deviceIntegration
                                     + "' is not able to run on any available proxy servers. Please ensure your rule configuration is set up correctly.";
                        break;
                }

                if (alarmMessage != "")
                {
                    DeviceProxy.Log(alarmMessage);
                    DataFactory.ProcessIncomingSystemAlarm(alarmMessage);
                }
            }
            catch (Exception e)
            {
                DeviceProxy.Log("Failed to raise system alarm: '" + alarmMessage + "'. "+ e.Message);
            }
        }
        #endregion 

        #region Properties
        public IProxyDataSource ProxyDataSource
        {
            get { return _proxyDataSource; }
            set { _proxyDataSource = value; }
        }

        public RemoteProxyChannel RemoteProxyChannel
        {
            get { return _remoteProxyChannel; }
            set { _remoteProxyChannel = value; }
        }

        public Dictionary<string, int> Resolutions
        {
            get { return _resolutions; }
            set { _resolutions = value; }
        }

        public int InterProxyOpenTimeout
        {
            get { return _interProxyOpenTimeout; }
        }

        public int InterProxyCommandTimeout
        {
            get { return _interProxyCommandTimeout; }
        }

        public int InterProxyControllerCreationTimeout
        {
            get { return _interProxyControllerCreationTimeout; }
        }

        public int InterProxyAdditionalTimeout
        {
            get { return _interProxyAdditionalTimeout; }
        }

        /// <summary>
        /// Both accessors take the same lock as the thread, so a long written on one thread is
        /// never read half-updated on another.
        /// </summary>
        public long ServerID
        {
            get
            {
                long serverId;
                lock (_SERVERID_LOCK)
                {
                    serverId = _serverId;
                }

                return serverId;
            }

            set
            {
                lock (_SERVERID_LOCK)
                {
                    _serverId = value;
                }
            }
        }

        public int Port 
        {
            get { return _port; }
            set { _port = value; }
        }

        public string Host 
        {
            get { return _host; }
            set { _host = value; }
        }
        #endregion
    }
}
