/*
 * Wires the PTZ button panel to the device held in the IntegrationContext. UpdateUI passes the
 * names of the device's implemented interfaces to the panel, or resets the panel when no device is
 * loaded. Each panel event runs one telemetry call through Run, which skips the call when there is
 * no context or device and logs any exception. A device that lacks a cast interface therefore ends
 * in a logged InvalidCastException, not a crash.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using MidaDex.Devices;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for ctrlTelemetry.xaml: the PTZ buttons of the proxied tab, sent straight
    /// to the in-process device. Releasing a button stops a continuous move or zoom.
    /// </summary>
    public partial class ctrlTelemetry : UserControl
    {
        public ctrlTelemetry()
        {
            InitializeComponent();
        }

        public void UpdateUI()
        {
            IntegrationContext context = this.DataContext as IntegrationContext;
            if (context != null)
            {
                if (context.Device == null)
                    ptzButtons.ResetUI();
                else
                    ptzButtons.UpdateUI(context.Device.GetType().GetInterfaces().Select(i => i.FullName).ToList());
            }
        }

        private void Run(Action<IDevice> action)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;
            if (context != null && context.Device != null)
            {
                try
                {
                    action(context.Device);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                }
            }
        }

        private void ptzButtons_OnPTZMove(object sender, PTZMoveEventArgs e)
        {
            // The proxy's Direction has the members of the device's, in the same order.
            Direction direction = (Direction)(int)e.Direction;
            // None is the release signal. It stops a continuous move when the device supports one
            // and is otherwise only logged; any other direction needs ITelemetryMove.
            Run(device =>
            {
                if (direction == Direction.None)
                {
                    ITelemetryMoveContinuous continuous = device as ITelemetryMoveContinuous;
                    if (continuous != null)
                        continuous.TelemetryMoveStop();
                }
                else
                {
                    ((ITelemetryMove)device).TelemetryMove(direction);
                }
                Logger.Log("PTZ move: " + direction);
            });
        }

        private void ptzButtons_OnPTZZoom(object sender, PTZZoomEventArgs e)
        {
            Run(device =>
            {
                // ZoomIn is nullable: true zooms tele, false zooms wide, and null is a release
                // that stops a continuous zoom. On a device without continuous zoom, null is only
                // logged.
                if (e.ZoomIn == true)
                    ((ITelemetryZoom)device).TelemetryZoomTele();
                else if (e.ZoomIn == false)
                    ((ITelemetryZoom)device).TelemetryZoomWide();
                else if (device is ITelemetryZoomContinuous)
                    ((ITelemetryZoomContinuous)device).TelemetryZoomStop();
                Logger.Log("PTZ zoom: " + (e.ZoomIn == null ? "stop" : e.ZoomIn.Value ? "in" : "out"));
            });
        }

        private void ptzButtons_OnPTZSpeedChange(object sender, PTZSpeedEventArgs e)
        {
            // Speed is converted through its integer value, so the two Speed enums must keep the
            // same members in the same order.
            Run(device =>
            {
                ((ITelemetrySpeed)device).TelemetrySpeed = (Speed)(int)e.Speed;
                Logger.Log("PTZ speed set to: " + e.Speed);
            });
        }

        private void ptzButtons_OnPTZPresetGoto(object sender, PTZPresetEventArgs e)
        {
            // The log line runs only after the device call returns, so a failed call logs just its
            // exception.
            Run(device =>
            {
                ((ITelemetryPresetGoTo)device).TelemetryPresetGoTo(e.PresetNumber);
                Logger.Log("PTZ preset goto: " + e.PresetNumber);
            });
        }
    }
}
