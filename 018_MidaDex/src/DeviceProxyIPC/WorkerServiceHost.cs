using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using MidaDex.Proxy;

namespace DeviceProxyIPC
{
    internal class WorkerServiceHost
    {
        public int Port { get; set; }

        // Double-lock static instance
        private static volatile WorkerServiceHost instance;
        private ServiceHost svcHost;
        private static object syncRoot = new Object();

        public static WorkerServiceHost Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new WorkerServiceHost();
                        }
                    }
                }

                return instance;
            }
        }

        public void Start()
        {
            svcHost = new ServiceHost(typeof(ProxyChannel), new Uri[] {});

            
            svcHost.Open();
        }

        public void Stop()
        {
            if (svcHost != null)
            {
                svcHost.Close();
                svcHost = null;
            }
        }
    }
}
