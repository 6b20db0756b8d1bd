/*
 * Detects stalls in a video feed. Callers report each frame with Announce, and a background thread
 * raises VideoFeedLost once the time since the last report exceeds Interval seconds. Interval must
 * be set to a non-zero value before Start, since that is what activates the monitor. Stop ends and
 * joins the thread. After the event fires it stays silent until Announce clears the failure flag.
 */
using System;
using System.Threading;

namespace DeviceProxyWorker
{
    public class VideoDataMonitor
    {
        private bool _inFailure;
        private bool _running;
        private Thread _monitorThread;
        private DateTime _lastFrameReceived;

        public event OnVideoFeedLost VideoFeedLost;
        private readonly object _TIME_LOCK = new object();

        private bool _active;
        private int _interval = 30;

        private readonly object _CONTROL_LINK = new object();

        public VideoDataMonitor()
        {
            _running = false;
            _inFailure = false;
            _active = false;
        }

        public int Interval
        {
            get { return _interval; }
            set
            {
                // Zero disables the monitor: Start and Stop then do nothing, and Announce stops
                // recording frames.
                if (value == 0)
                {
                    Log("Monitor is disabled");
                    _active = false;

                    _interval = 0;
                    return;
                }

                Log("Monitor is enabled");
                _active = true;

                // Values above 5 are kept, and any other non-zero value, including a negative one,
                // becomes 30. For example, 3 gives 30 and 6 gives 6.
                if (value > 5)
                {
                    _interval = value;
                    return;
                }
                //enforce a minimum
                _interval = 30;
            }
        }

        public void Announce()
        {
            if (_active)
            {
                lock (_TIME_LOCK)
                {
                    // Done under the same lock as the check in Monitor, so the timestamp and the
                    // failure flag change together.
                    _lastFrameReceived = DateTime.Now;
                    _inFailure = false;
                }
            }
        }

        public void Monitor()
        {
            while (_running)
            {
                if (!_inFailure)
                {
                    lock (_TIME_LOCK)
                    {
                        TimeSpan span = (DateTime.Now - _lastFrameReceived);

                        // The handler runs on the monitor thread while _TIME_LOCK is held, so any
                        // Announce call waits until it returns.
                        if (span.TotalSeconds > _interval)
                        {
                            _inFailure = true;
                            if (VideoFeedLost != null)
                            {
                                VideoFeedLost();
                            }
                        }
                    }
                }

                // MUST pass control threads in this watch...
                for (int i = 0; i < 2000; i += 100)
                {
                    // The pause is 20 sleeps of 100 ms, about 2 s between checks. _running is
                    // tested before each sleep, so Stop is noticed within about 100 ms.
                    if (!_running)
                        break;

                    Thread.Sleep(100);
                }
            }
        }

        public void Start()
        {
            if (_active && _interval > 0)
            {
                lock (_CONTROL_LINK)
                {
                    if (!_running)
                    {
                        _running = true;
                        // Resetting the timestamp makes the first check measure from this start
                        // rather than from an older frame.
                        _lastFrameReceived = DateTime.Now;

                        if (_monitorThread == null)
                        {
                            _monitorThread = new Thread(new ThreadStart(Monitor));
                            _monitorThread.IsBackground = true;
                            _monitorThread.Name = "Video Data Monitor Thread";
                            _monitorThread.Start();
                        }
                    }
                }
            }
        }

        public void Stop()
        {
            if (_active)
            {
                lock (_CONTROL_LINK)
                {
                    if (_running)
                    {
                        _running = false;
                        if (_monitorThread != null)
                        {
                            // Waits at most 2 s, and the reference is dropped either way, so a
                            // later Start creates a fresh thread.
                            _monitorThread.Join(2000);
                            _monitorThread = null;
                        }
                    }
                }
            }
        }

        private void Log(string message)
        {
            WorkerTrace.Log("[VideoDataMonitor]-" + message);
        }

        public delegate void OnVideoFeedLost();
    }
}
