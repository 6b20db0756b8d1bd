/*
 * Starts the worker process: raises the thread pool's minimum worker and I/O threads to 1000 each,
 * then runs frmMain's message loop until the form closes. WorkerTrace writes timestamped lines to
 * the trace listeners and ignores null.
 */
using System;
using System.Threading;
using System.Diagnostics;

namespace DeviceProxyWorker
{
    public static class WorkerTrace
    {
        public static void Log(object obj)
        {
            if (obj == null)
            {
                return;
            }
            System.Diagnostics.Trace.WriteLine(DateTime.Now.ToString("G") + "-" + obj.ToString());
        }
    }

    static class Program
    {
        [STAThread]
        static void Main(params string[] args)
        {
            WorkerTrace.Log("Setting min threadpool threads to 1000,1000");
            ThreadPool.SetMinThreads(1000, 1000);

            WorkerTrace.Log("Constructing a new worker form");
            System.Windows.Forms.Application.Run(new frmMain(args));

            WorkerTrace.Log("Worker Process closed");
        }
    }
}
