using System;
using System.Threading;
using MidaDex.Services.Monitors;

namespace MidaDex.Services
{
    /// <summary>
    /// Base of the server monitors: runs Check on its own thread every CheckInterval milliseconds
    /// from Start until Stop. A Check that throws is logged and the monitor keeps running.
    /// </summary>
    public abstract class Monitor : IDisposable
    {
        protected volatile bool _running;
        private Thread _thread;

        public string Name { get; set; }

        /// <summary>
        /// A helper monitor that is not shown as a monitor of its own (the process monitor).
        /// </summary>
        public bool Hidden { get; set; }

        /// <summary>
        /// Milliseconds between two checks.
        /// </summary>
        public int CheckInterval { get; set; } = 5000;

        public bool StillRunning
        {
            get { return _thread != null && _thread.IsAlive; }
        }

        public void Start()
        {
            if (StillRunning) return;
            _running = true;
            _thread = new Thread(Run) { IsBackground = true, Name = Name };
            _thread.Start();
        }

        public void Stop()
        {
            _running = false;
        }

        public virtual void Dispose()
        {
            Stop();
        }

        protected abstract CheckResult Check();

        private void Run()
        {
            while (_running)
            {
                try
                {
                    Check();
                }
                catch (Exception ex)
                {
                    MonitorManager.Instance.Log(Name + " check failed: " + ex.Message);
                }
                for (int waited = 0; _running && waited < CheckInterval; waited += 50)
                    Thread.Sleep(Math.Min(50, CheckInterval - waited));
            }
        }
    }
}
