/*
 * A user control that turns pan-tilt, zoom, speed and preset input into events for its host, and
 * enables each control group from a list of interface names. The host calls UpdateUI with the
 * interface names it has, or ResetUI to disable everything. Button and combo handlers then raise
 * OnPTZMove, OnPTZZoom, OnPTZSpeedChange or OnPTZPresetGoto, carrying the small argument classes
 * declared below. Press-and-hold buttons send a start value on mouse down and a stop value on
 * mouse up, so each press reaches the host as a start/stop pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace DeviceAPITestHarness
{
    public partial class ctrlProxiedTelemetry : UserControl
    {
        /// <summary>
        /// Every handler checks its event for null first, so input made while nothing is subscribed
        /// is dropped rather than queued.
        /// </summary>
        public event EventHandler<PTZMoveEventArgs> OnPTZMove;
        public event EventHandler<PTZZoomEventArgs> OnPTZZoom;
        public event EventHandler<PTZSpeedEventArgs> OnPTZSpeedChange;
        public event EventHandler<PTZPresetEventArgs> OnPTZPresetGoto;


        public ctrlProxiedTelemetry()
        {
            InitializeComponent();
        }

        /// <summary>
        /// List.Contains matches each full interface name exactly and case-sensitively, so a list
        /// without any of these names leaves every group disabled.
        /// </summary>
        public void UpdateUI(List<string> interfaces)
        {
            gbSpeed.IsEnabled = interfaces.Contains("MidaDex.Devices.ITelemetrySpeed");
            gbPanTilt.IsEnabled = interfaces.Contains("MidaDex.Devices.ITelemetryMove");
            gbZoom.IsEnabled = interfaces.Contains("MidaDex.Devices.ITelemetryZoom");
            // The preset group opens when either goto or save is listed, but the goto button needs
            // the goto name itself, so a save-only list shows the group with goto still disabled.
            gbPresets.IsEnabled = interfaces.Contains("MidaDex.Devices.ITelemetryPresetGoTo") || interfaces.Contains("MidaDex.Devices.ITelemetryPresetSave");
            btnPresetGoto.IsEnabled = interfaces.Contains("MidaDex.Devices.ITelemetryPresetGoTo");
        }

        /// <summary>
        /// Disables the same five controls that UpdateUI can enable.
        /// </summary>
        public void ResetUI()
        {
            gbSpeed.IsEnabled = false;
            gbPanTilt.IsEnabled = false;
            gbZoom.IsEnabled = false;
            gbPresets.IsEnabled = false;
            btnPresetGoto.IsEnabled = false;
        }

        private void comboSpeed_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (OnPTZSpeedChange != null)
            {
                // The list order is reversed: selected index 0 becomes speed value 4, and index 3
                // becomes 1.
                OnPTZSpeedChange(this, new PTZSpeedEventArgs((RalroRo.Speed)(4 - comboSpeed.SelectedIndex)));
            }
        }


        // PTZ
        private void Move(RalroRo.Direction direction)
        {
            // All eight direction buttons share this method. Mouse down passes the button's
            // direction and mouse up passes Direction.None, so movement is requested only while a
            // button is held.
            if (OnPTZMove != null)
                OnPTZMove(this, new PTZMoveEventArgs(direction));
        }

        private void btnUL_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Move(RalroRo.Direction.UpLeft);
        }

        private void btnUL_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            Move(RalroRo.Direction.None);
        }

        private void btnU_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Move(RalroRo.Direction.Up);
        }

        private void btnU_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            Move(RalroRo.Direction.None);
        }

        private void btnUR_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Move(RalroRo.Direction.UpRight);
        }

        private void btnUR_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            Move(RalroRo.Direction.None);
        }

        private void btnL_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Move(RalroRo.Direction.Left);
        }

        private void btnL_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            Move(RalroRo.Direction.None);
        }

        private void btnDL_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Move(RalroRo.Direction.DownLeft);
        }

        private void btnDL_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            Move(RalroRo.Direction.None);
        }

        private void btnD_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Move(RalroRo.Direction.Down);
        }

        private void btnD_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            Move(RalroRo.Direction.None);
        }

        private void btnDR_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Move(RalroRo.Direction.DownRight);
        }

        private void btnDR_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            Move(RalroRo.Direction.None);
        }

        private void btnR_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Move(RalroRo.Direction.Right);
        }

        private void btnR_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            Move(RalroRo.Direction.None);
        }


        // Zoom
        private void btnZoomIn_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Zoom(true);
        }

        private void btnZoomIn_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            Zoom(null);
        }

        private void btnZoomOut_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Zoom(false);
        }

        private void btnZoomOut_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            Zoom(null);
        }

        /// <summary>
        /// ZoomIn is true for the zoom-in button and false for zoom-out while pressed, and null on
        /// either button's release to stop.
        /// </summary>
        private void Zoom(bool? zoomIn)
        {
            if (OnPTZZoom != null)
                OnPTZZoom(this, new PTZZoomEventArgs(zoomIn));
        }


        // Presets
        private void btnPresetGoto_Click(object sender, RoutedEventArgs e)
        {
            // The number box's Value is nullable, so an empty box raises no event.
            if (OnPTZPresetGoto != null && nudPrestNumber.Value.HasValue)
                OnPTZPresetGoto(this, new PTZPresetEventArgs(nudPrestNumber.Value.Value));
        }
    }


    /// <summary>
    /// Carries one of the RalroRo.Direction values passed to Move, including None on release.
    /// </summary>
    public class PTZMoveEventArgs : EventArgs
    {
        public RalroRo.Direction Direction { get; set; }
        public PTZMoveEventArgs(RalroRo.Direction direction)
        {
            Direction = direction;
        }
    }

    public class PTZZoomEventArgs : EventArgs
    {
        /// <summary>
        /// Null means stop: it is sent when either zoom button is released.
        /// </summary>
        public bool? ZoomIn { get; set; }
        public PTZZoomEventArgs(bool? zoomIn)
        {
            ZoomIn = zoomIn;
        }
    }

    public class PTZPresetEventArgs : EventArgs
    {
        /// <summary>
        /// Taken unchanged from the number box's value, with no range check in this class.
        /// </summary>
        public int PresetNumber { get; set; }
        public PTZPresetEventArgs(int presetNumber)
        {
            PresetNumber = presetNumber;
        }
    }

    public class PTZSpeedEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the enum value cast from 4 minus the combo's selected index.
        /// </summary>
        public RalroRo.Speed Speed { get; set; }
        public PTZSpeedEventArgs(RalroRo.Speed speed)
        {
            Speed = speed;
        }
    }
}
