using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MidaDex.Devices;

namespace DeviceProxyWorker
{
    /// <summary>
    /// This is a special singleton class designed to wrap and enhance the capabilities of telemetry/control/PTZ integrations.
    /// It can adapt control surface and web interface calls into whatever special capabilities the SDK provides.
    /// Although it can be used alone, it is used chiefly in the proxy worker via the web interface or control surface.
    /// 
    /// This wrapper can intelligently hook up continuous telemetry move and continuous telemetry zoom to telemetry control surface controls.
    /// It can make stepped telemetry move and stepped telemtry zoom emulate telemetry continuous move/zoom.
    /// Telemetry speed is also considered for Movement and Zoom. This wrapper will slow down actual calls to instigate movement and zoom.
    /// </summary>
    public sealed class TelemetryMovementWrapper
    {
        #region Singleton
        private static object syncRoot = new object();
        private static volatile TelemetryMovementWrapper instance;
        public static TelemetryMovementWrapper Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new TelemetryMovementWrapper();
                    }
                }

                return instance;
            }
        }

        private TelemetryMovementWrapper() { }
        #endregion

        Thread steppedMovementThread;
        /// <summary>
        /// Shared with the stepping thread; setting it to None is what ends that thread's loop.
        /// </summary>
        Direction telemetrySteppingDirection;

        /// <summary>
        /// This method instigates movement of a telescope, based on the type of device emulated.
        /// The device is cast into the proper telemetry type if it is not null and passed in.
        /// If it is a continuous move or stepped move, this method uses the device and parent handle to instigate movement.
        /// Unlike stepped move, continuous move happens until Direction.None is sent into this method.
        /// </summary>
        /// <param name="device">IDevice object to wrap continuous move/stepped move/speed within</param>
        /// <param name="direction">Direction to move the telescope</param>
        /// <param name="parent">Form that handled the user interface. Used to safely call device integration code on the UI thread, to ensure the device is not busy.</param>
        public void Move(IDevice device, Direction direction, Form parent)
        {
            ITelemetrySpeed speed = device as ITelemetrySpeed;
            ITelemetryMove moveStepped = device as ITelemetryMove;
            ITelemetryMoveContinuous moveContinuous = device as ITelemetryMoveContinuous;

            if (moveContinuous != null)
            {
                // Device supports continuous ptz
                if (direction == Direction.None)
                    frmMain.InvokeOnUIThread(parent, () => { moveContinuous.TelemetryMoveStop(); });
                else
                    frmMain.InvokeOnUIThread(parent, () => { moveContinuous.TelemetryMove(direction); });
            }
            else if (moveStepped != null)
            {
                // Set before the branch so a running stepping thread picks up a new direction
                // without being restarted.
                telemetrySteppingDirection = direction;

                if (direction == Direction.None)
                {
                    if (steppedMovementThread != null) // This will ensure the device finishes a move, before allowing more movement.
                    {
                        // Waits up to five seconds for the current step and sleep to end; the
                        // field is cleared even if the thread is still running.
                        steppedMovementThread.Join(5 * 1000);
                        steppedMovementThread = null;
                    }
                }
                else
                {
                    // Emulate continuous ptz; perhaps it should be optional?
                    {
                        // Higher speed gives a shorter wait between steps: Slowest gives 2000 ms,
                        // Fastest gives 100 ms, anything else 1000 ms.
                        int delay = 1000;

                        if (speed != null)
                        {
                            switch (speed.TelemetrySpeed)
                            {
                                case Speed.Slowest: delay = 2000; break;
                                case Speed.Slow: delay = 1500; break;
                                case Speed.Medium: delay = 1000; break;
                                case Speed.Fast: delay = 500; break;
                                case Speed.Fastest: delay = 100; break;
                                default: delay = 1000; break;
                            }
                        }
                        else
                            delay = 1000;

                        // Only one stepping thread runs at a time; a later call with another
                        // direction only changes the shared direction.
                        if (steppedMovementThread == null)
                        {
                            steppedMovementThread = new Thread(() => TelemetryMoveSteppedLoop(parent, moveStepped, delay));
                            steppedMovementThread.Name = "Stepped movement thread";
                            steppedMovementThread.IsBackground = true;
                            steppedMovementThread.Start();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used by TelemetryMove, this spawns a thread to move the telescope and uses delay from the TelemetrySpeed.
        /// </summary>
        /// <param name="parent">Form that handled the user interface. Used to safely call device integration code on the UI thread, to ensure the device is not busy.</param>
        /// <param name="moveStepped">ITelemetryMove which causes a device integration to move in a step/nudge</param>
        /// <param name="delay">TelemetrySpeed converted ot a delay</param>
        private void TelemetryMoveSteppedLoop(Form parent, ITelemetryMove moveStepped, int delay)
        {
            try
            {
                // Steps are called directly on this thread, not on the UI thread.
                while (telemetrySteppingDirection != Direction.None)
                {
                    moveStepped.TelemetryMove(telemetrySteppingDirection);

                    // Allows telemetry speed slider to be respected, but allow a thread to quit quickly if in direction none.
                    for (int i = 0; i < 10 && telemetrySteppingDirection != Direction.None; i++)
                        Thread.Sleep(delay / 10);
                }
            }
            catch { /* Ignore exceptions */ }
        }

        /// <summary>
        /// Emulates a ITelemetryMove, or a stepped move (one direction at a time) as a "close" control, by passing in Direction.None
        /// </summary>
        /// <param name="device">IDevice object to pass to Move(...). </param>
        /// <param name="parent">Form that handled the user interface. Used to safely call device integration code on the UI thread, to ensure the device is not busy.</param>
        public void Close(IDevice device, Form parent)
        {
            Move(device, Direction.None, parent);
        }
    }
}
