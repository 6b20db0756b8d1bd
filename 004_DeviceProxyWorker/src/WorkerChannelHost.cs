using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using DeviceProxyWorker.RalroRo;

namespace DeviceProxyWorker
{
    /// <summary>
    /// Takes the proxy's calls to the worker (its IWorkerChannel) on a net.tcp address of the
    /// worker's own, beside the callbacks of the proxy channel: under Mono a two-way callback is
    /// answered only while a call from the worker is running, and the proxy calls the worker from
    /// its own threads. The proxy reads the address from the "WorkerAddress" header.
    /// </summary>
    static class WorkerChannelHost
    {
        /// <summary>
        /// Opens the host on a free loopback port, with the binding of the channel to the proxy.
        /// </summary>
        public static ServiceHost Open(IProxyChannelCallback worker, Binding binding)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            ServiceHost host = new ServiceHost(worker);
            host.AddServiceEndpoint(typeof(IProxyChannelCallback), binding, "net.tcp://127.0.0.1:" + port + "/DeviceProxyWorker");
            host.Open();
            WorkerTrace.Log("Worker channel open at " + Address(host));
            return host;
        }

        public static string Address(ServiceHost host)
        {
            return host.Description.Endpoints[0].Address.Uri.ToString();
        }
    }
}
