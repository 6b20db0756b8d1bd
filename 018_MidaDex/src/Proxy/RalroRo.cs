using System.ServiceProcess;
using System.Configuration.Install;
using System.Security.Principal;
using System.Threading;

namespace MidaDex.Proxy
{
    public class RalroRo : ServiceBase
    {
        private DeviceProxy proxy;

        private System.ComponentModel.IContainer components;

        public RalroRo()
        {
            InitializeComponent();
            this.proxy = new DeviceProxy();
        }

        protected override void OnStart(string[] args)
        {
            // Raises the thread pool limit to 10000 worker and 10000 I/O threads before any server
            // starts; Mono's WCF holds a pool thread for each open net.tcp channel, so the pool
            // starts with as many as the worker's, or a new channel waits seconds to be accepted.
            ThreadPool.SetMaxThreads(10000, 10000);
            ThreadPool.SetMinThreads(1000, 1000);
            // An exception from Start, such as an RTMP bind failure, makes the service fail to
            // start.
            proxy.Start();
        }

        protected override void OnStop()
        {
            proxy.Stop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            // 
            // RalroRo
            // 
            this.ServiceName = "MidaDex Device Proxy";

        }

        #endregion
    }
}
