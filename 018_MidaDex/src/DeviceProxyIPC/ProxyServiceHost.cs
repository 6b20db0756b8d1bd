/*
 * Hosts the proxy's HTTP command service as a process-wide singleton. Start reads the binding
 * interface and port from app settings and opens one WCF ServiceHost. That host exposes the
 * command handler over REST and SOAP, plus a policy endpoint at the base address. Start then loads
 * the worker timeout and DNS exclusion settings into fields that callers read through the getters.
 * Because Start calls Stop first when a host exists, Start also serves as a restart. The worker
 * and DNS settings are read only after Open returns, so an exception from Open leaves them at
 * their previous values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using MidaDex.Proxy;
using System.Configuration;

namespace DeviceProxyIPC
{
    public class ProxyServiceHost
    {
        const int DEFAULT_RTMP_PORT = 1935;
        const int DEFAULT_HTTP_PORT = 8000;
        const int DEFAULT_TRACE_PORT = 16046; // Trace Port
        /// <summary>
        /// Stays false unless the KillBlockedWorkers setting parses as a boolean during Start.
        /// </summary>
        bool _killBlockedWorkers = false;

        /// <summary>
        /// #WI12701 - post 3.6.3.5
        /// Timeout used to kill blocked workers. Default to 30 seconds
        /// </summary>
        int _blockedWorkersTimeout = 30;
        public bool KillBlockedWorkers
        {
            get { return _killBlockedWorkers; }
        }
        public int BlockedWorkersTimeout
        {
            get { return _blockedWorkersTimeout; }
        }
        string _host;
        int _port;

        /// <summary>
        /// #WI12701 - post 3.6.3.5
        /// Timeout used to kill stuck workers. Default to 60 seconds
        /// </summary>
        int _stuckWorkerTimeout = 60;
        public int StuckWorkerTimeout
        {
            get { return _stuckWorkerTimeout; }
        }

        /// <summary>
        /// Null until the first Start, which replaces it with a new list on every call.
        /// </summary>
        List<string> _dnsLookupExlusions;

        /// <summary>
        /// #WI12803 - 3.6.3.5
        /// exclusion criteria for DNS lookup 
        /// </summary>
        public List<string> DNSLookupExlusions
        {
            get { return _dnsLookupExlusions; }
            set { _dnsLookupExlusions = value; }
        }

        public string Host
        {
            get { return _host; }
            set { _host = value; }
        }

        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        // Double-lock static instance
        private static volatile ProxyServiceHost _instance;
        private ServiceHost _svcHost;
        private static object _syncRoot = new Object();

        /// <summary>
        /// The volatile field and the second null check under the lock ensure that concurrent first
        /// calls create a single instance.
        /// </summary>
        public static ProxyServiceHost Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_syncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new ProxyServiceHost();
                        }
                    }
                }

                return _instance;
            }
        }

        public void Start()
        {
            // A second Start closes the existing host before building a new one on possibly
            // changed settings.
            if (_svcHost != null)
            {
                Stop();
            }


            // read from settings here
            String setHost = ConfigurationManager.AppSettings["BindingInterface"];
            String setPort = ConfigurationManager.AppSettings["HTTPPort"];
            _host = string.IsNullOrEmpty(setHost) ? "0.0.0.0" : setHost;
            _port = int.Parse(string.IsNullOrEmpty(setPort) ? DEFAULT_HTTP_PORT.ToString() : setPort);

            // manually build the ws binding
            Uri httpBaseAddress = new Uri("http://" + _host + ":" + _port);

            _svcHost = new ServiceHost(typeof(CommandHandler), httpBaseAddress);
            
            // Both endpoints serve the same contract: REST with a generated help page at
            // base/RESTCommandHandler, and SOAP at base/CommandHandler.
            _svcHost.AddServiceEndpoint(typeof(ICommandHandler), new WebHttpBinding(), new Uri(httpBaseAddress, "RESTCommandHandler")).Behaviors.Add(new WebHttpBehavior { HelpEnabled = true });
            _svcHost.AddServiceEndpoint(typeof(ICommandHandler), new BasicHttpBinding(), new Uri(httpBaseAddress, "CommandHandler"));
            // Last, so that Mono matches the longer addresses above before the base address.
            _svcHost.AddServiceEndpoint(typeof(IPolicyRetriever), new WebHttpBinding(), httpBaseAddress).Behaviors.Add(new WebHttpBehavior());
      

            // Turn on Metadataexchange -> http://localhost:8000/CommandHandler?wsdl
            ServiceMetadataBehavior md = new ServiceMetadataBehavior();
            // WSDL is served by HTTP GET at the base address.
            md.HttpGetEnabled = true;
            md.HttpGetUrl = httpBaseAddress;
            // add throttling config to enable managed clients to open more than 10 connections
            ServiceThrottlingBehavior throttle = new ServiceThrottlingBehavior();
            // Lifts all three WCF throttles to int.MaxValue, so concurrent calls, instances and
            // sessions are effectively unbounded.
            throttle.MaxConcurrentCalls = int.MaxValue;
            throttle.MaxConcurrentInstances = int.MaxValue;
            throttle.MaxConcurrentSessions = int.MaxValue;

            _svcHost.Description.Behaviors.Add(md);
            _svcHost.Description.Behaviors.Add(throttle);
            // Binds the port here. If it throws, _svcHost stays assigned but unopened, and the
            // settings below are not read.
            _svcHost.Open();

            // #WI12701 - post 3.6.3.5
            try
            {
                bool killBlocked = false;
                // A missing or unparsable value leaves the field as it was, which after an earlier
                // Start may not be the default.
                if (bool.TryParse(ConfigurationManager.AppSettings["KillBlockedWorkers"], out killBlocked))
                {
                    _killBlockedWorkers = killBlocked;
                }
            }
            catch(Exception)
            {
                _killBlockedWorkers = false;
            }

            // #WI12701 - post 3.6.3.5
            try
            {
                Int32 killTimeout = 30;
                // For example "45" gives 45, while "abc" leaves the field unchanged. There is no
                // range check, so 0 or negative values are accepted.
                if (Int32.TryParse(ConfigurationManager.AppSettings["BlockedWorkersTimeout"], out killTimeout))
                {
                    _blockedWorkersTimeout = killTimeout;
                }
            }
            catch (Exception)
            {
                _blockedWorkersTimeout = 30;
            }

            // #WI12701 - post 3.6.3.5
            try
            {
                Int32 stuckTimeout = 60;
                if (Int32.TryParse(ConfigurationManager.AppSettings["StuckWorkerTimeout"], out stuckTimeout))
                {
                    _stuckWorkerTimeout = stuckTimeout;
                }
            }
            catch (Exception)
            {
                _stuckWorkerTimeout = 60;
            }

            // #WI12803 - 3.6.3.5
            _dnsLookupExlusions = new List<string>();
            try
            {
                string lookupExceptions = "";
                lookupExceptions = ConfigurationManager.AppSettings["DNSLookupExcludeRule"];
                if (lookupExceptions != null && lookupExceptions != "")
                {
                    // For example "10.0.*|localhost" yields two rules, and "a||b" yields an empty
                    // middle rule.
                    var lookupRules = lookupExceptions.Split('|');
                    foreach(var Rule in lookupRules)
                    {
                        _dnsLookupExlusions.Add(Rule);
                    }                        
                }
            }
            catch
            {
                //do nothing
            }
        }

        public void Stop()
        {
            if (_svcHost != null)
            {
                try
                {
                    // The field is nulled only after Close succeeds. If Close throws, the error is
                    // swallowed, the reference stays, and the next Start calls Stop again.
                    _svcHost.Close();
                    _svcHost = null;
                }
                catch { }
            }
        }
    }
}
