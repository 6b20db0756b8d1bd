/*
 * Logs per-stream frame rates from a FrameRateLimiter on a background thread, but only when the
 * FPSLog setting parses as true. Start reads the setting and launches the thread. Stop clears the
 * shared volatile running flag and waits for the thread, and that flag is the only stop signal the
 * loop checks.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace DeviceProxyWorker
{
    public sealed class FPSLogger
    {
        #region Singleton
        private static object syncRoot = new object();
        /// <summary>
        /// Volatile so a thread that passes the unlocked null check sees a fully constructed
        /// instance.
        /// </summary>
        private static volatile FPSLogger instance;
        public static FPSLogger Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new FPSLogger();
                    }
                }

                return instance;
            }
        }
        private FPSLogger() { }
        #endregion

        private Thread fpsThread;
        private volatile bool running;

        public void Start(FrameRateLimiter frameRateLimiter)
        {
            string settingValue = frmMain.Settings["FPSLog"];
            bool enabled = false;

            // A missing or unparsable value, or false, returns before the argument check, so a
            // null limiter only throws when logging is enabled.
            if (!Boolean.TryParse(settingValue, out enabled) || !enabled) // Disabled is default.
                return;

            if (frameRateLimiter == null)
                throw new ArgumentNullException("frameRateLimiter");

            running = true;

            fpsThread = new Thread(() => CalculateFPS(frameRateLimiter));
            fpsThread.Name = "FPS Calculation Thread";
            fpsThread.IsBackground = true;
            fpsThread.Start();
        }
        public void Stop()
        {
            // Returns at once when Start never launched a thread, for example when logging is
            // disabled.
            if (fpsThread == null) return;

            running = false;
            if (fpsThread != null)
                fpsThread.Join(TimeSpan.FromSeconds(2));
            fpsThread = null;
        }

        private void CalculateFPS(FrameRateLimiter limiter)
        {
            int procId = Process.GetCurrentProcess().Id;

            while (running)
            {
                try
                {
                    // For each input the limiter reports, logs the measured device rate and the
                    // rate after limiting, to two decimals, tagged with the process id; an
                    // exception ends that pass early and is logged.
                    foreach (int cameraNumber in limiter.Inputs)
                    {
                        double fpsDevice = limiter.GetFPS(cameraNumber, FrameRateLimiter.FPSType.Device);
                        double fpsLimited = limiter.GetFPS(cameraNumber, FrameRateLimiter.FPSType.Limited);

                        WorkerTrace.Log(String.Format("{0:#0.00} (Stream #{1} Device FPS) [{2}]", fpsDevice, cameraNumber, procId));
                        WorkerTrace.Log(String.Format("{0:#0.00} (Stream #{1} Limited FPS) [{2}]", fpsLimited, cameraNumber, procId));
                    }
                }
                catch (Exception e)
                {
                    WorkerTrace.Log(e);
                }
                finally
                {
                    // Quick loop so the thread exits right away upon stopping.
                    for (int i = 0; i < 50 && running; i++)
                        Thread.Sleep(100);
                }
            }
        }
    }
}
