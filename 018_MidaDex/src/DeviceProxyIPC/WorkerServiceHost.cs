using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using MidaDex.Proxy;

namespace DeviceProxyIPC
{
    /// <summary>
    /// Hosts the IProxyChannel endpoint that workers reach over net.tcp on the loopback address.
    /// </summary>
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
            // No base addresses are given, because the single endpoint below carries a full
            // absolute address.
            svcHost = new ServiceHost(typeof(ProxyChannel), new Uri[] {});

            int port;
            Port = int.TryParse(System.Configuration.ConfigurationManager.AppSettings["WorkerPort"], out port) ? port : DeviceProxy.DEFAULT_HTTP_PORT;
            svcHost.AddServiceEndpoint(typeof(IProxyChannel), CreateBinding(), "net.tcp://127.0.0.1:" + Port + "/DeviceProxyIPC/ProxyChannel");
            svcHost.Open();
        }

        /// <summary>
        /// The binding of both directions between the proxy and its workers, with quotas for video.
        /// </summary>
        public static NetTcpBinding CreateBinding()
        {
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
            // 16777216 bytes is 16 MiB. In buffered transfer mode WCF requires MaxBufferSize to
            // equal MaxReceivedMessageSize, so they are set together.
            binding.MaxReceivedMessageSize = binding.MaxBufferPoolSize = binding.MaxBufferSize = 16777216;
            binding.ReaderQuotas.MaxArrayLength = binding.ReaderQuotas.MaxBytesPerRead = binding.ReaderQuotas.MaxStringContentLength = 16777216;
            return binding;
        }

        /// <summary>
        /// A channel to the worker's own IWorkerChannel host: the proxy calls the worker from its own
        /// threads, and Mono answers a two-way callback only inside a call from the worker.
        /// </summary>
        public static IWorkerChannel CreateWorkerChannel(string address)
        {
            // The channel is opened here, so an unreachable address fails at creation rather than
            // on the first call. The caller owns closing it.
            IWorkerChannel channel = ChannelFactory<IWorkerChannel>.CreateChannel(CreateBinding(), new EndpointAddress(address));
            ((IClientChannel)channel).Open();
            return channel;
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
