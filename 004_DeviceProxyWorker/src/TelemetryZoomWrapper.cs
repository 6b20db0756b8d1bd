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
    public sealed class TelemetryZoomWrapper
    {
        #region Singleton
        private static object syncRoot = new object();
        private static volatile TelemetryZoomWrapper instance;
        public static TelemetryZoomWrapper Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new TelemetryZoomWrapper();
                    }
                }

                return instance;
            }
        }

        private TelemetryZoomWrapper() { }
        #endregion

        Thread steppedMovementThread;
        /// <summary>
        /// Shared with the stepping thread; setting it to Stop is what ends that thread's loop.
        /// </summary>
        frmMain.ZoomAction steppingZoomAction;

        /// <summary>
        /// This method instigates zooming of a telescope, based on the type of device emulated.
        /// The device is cast into the proper telemetry type if it is not null and passed in.
        /// If it is a continuous zoom or stepped zoom, this method uses the device and parent handle to instigate zooming.
        /// Unlike stepped zoom, continuous zoom happens until frmMain.ZoomAction.Stop is sent into this method.
        /// </summary>
        /// <param name="device">IDevice object to wrap continuous move/stepped move/speed within</param>
        /// <param name="zoomAction">Direction to move the telescope</param>
        /// <param name="parent">Form that handled the user interface. Used to safely call device integration code on the UI thread, to ensure the device is not busy.</param>
        public void Zoom(IDevice device, frmMain.ZoomAction zoomAction, Form parent)
        {
            ITelemetrySpeed speed = device as ITelemetrySpeed;
            ITelemetryZoom zoomStepped = device as ITelemetryZoom;
            ITelemetryZoomContinuous zoomContinuous = device as ITelemetryZoomContinuous;

            if (zoomContinuous != null)
            {
                // Device supports continuous ptz
                if (zoomAction == frmMain.ZoomAction.Stop)
                    frmMain.InvokeOnUIThread(parent, () => { zoomContinuous.TelemetryZoomStop(); });
                else
                {
                    frmMain.InvokeOnUIThread(parent, () =>
                    {
                        // Stop is handled above, so only Tele and Wide reach here; any other
                        // action does nothing.
                        switch (zoomAction)
                        {
                            case frmMain.ZoomAction.Tele: zoomContinuous.TelemetryZoomTele(); break;
                            case frmMain.ZoomAction.Wide: zoomContinuous.TelemetryZoomWide(); break;
                        }
                    });
                }
            }
            else if (zoomStepped != null)
            {
                // Set before the branch so a running zoom thread picks up a new action without
                // being restarted.
                steppingZoomAction = zoomAction;

                if (zoomAction == frmMain.ZoomAction.Stop)
                {
                    if (steppedMovementThread != null) // This will ensure the device finishes a zoom, before allowing more movement.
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
                        // Higher speed gives a shorter wait between zoom steps: Slowest gives 2000 ms,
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

                        // Only one zoom thread runs at a time; later calls only change the shared
                        // action.
                        if (steppedMovementThread == null)
                        {
                            steppedMovementThread = new Thread(() => TelemetryMoveSteppedLoop(parent, zoomStepped, delay));
                            steppedMovementThread.Name = "Stepped movement thread";
                            steppedMovementThread.IsBackground = true;
                            steppedMovementThread.Start();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used by TelemetryZoom, this spawns a thread to zoom the telescope and uses delay from the TelemetrySpeed.
        /// </summary>
        /// <param name="parent">Form that handled the user interface. Used to safely call device integration code on the UI thread, to ensure the device is not busy.</param>
        /// <param name="zoomStepped">ITelemetryZoom which causes a device integration to zoom in a step/nudge</param>
        /// <param name="delay">TelemetrySpeed converted ot a delay</param>
        private void TelemetryMoveSteppedLoop(Form parent, ITelemetryZoom zoomStepped, int delay)
        {
            try
            {
                while (steppingZoomAction != frmMain.ZoomAction.Stop)
                {
                    // Each zoom step runs through the parent form's UI-thread invoke, and the
                    // action is read inside it, so a Stop set in between sends no step.
                    frmMain.InvokeOnUIThread(parent, () =>
                    {
                        switch (steppingZoomAction)
                        {
                            case frmMain.ZoomAction.Tele: zoomStepped.TelemetryZoomTele(); break;
                            case frmMain.ZoomAction.Wide: zoomStepped.TelemetryZoomWide(); break;
                        }
                    });

                    // Allows telemetry speed slider to be respected, but allow a thread to quit quickly if in action is Stop..
                    for (int i = 0; i < 10 && steppingZoomAction != frmMain.ZoomAction.Stop; i++)
                        Thread.Sleep(delay / 10);
                }
            }
            catch { /* Ignore Exceptions */ }
        }

        /// <summary>
        /// Emulates a ITelemetryZoom, or a stepped zoom as a "close" control, by passing in frmMain.ZoomAction.Stop
        /// </summary>
        /// <param name="device">IDevice object to pass to Zoom(...). </param>
        /// <param name="parent">Form that handled the user interface. Used to safely call device integration code on the UI thread, to ensure the device is not busy.</param>
        public void Close(IDevice device, Form parent)
        {
            Zoom(device, frmMain.ZoomAction.Stop, parent);
        }
    }
}
