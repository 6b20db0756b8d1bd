/*
 * Collects camera numbers, per-camera extra values, stream size and quality from the form and
 * raises them as live-start, playback-start, input-change, stop and quality-change events.
 * UpdateUI enables each group from the device's interface names, and ResetUI disables them all.
 * GetInputs is shared by the three buttons that carry inputs, so they parse the text the same way.
 * A parse failure logs and raises nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DeviceAPITestHarness.RalroRo;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for ctrlProxiedCamera.xaml: gathers the camera inputs and raises them for
    /// ctrlProxied to send to the proxy.
    /// </summary>
    public partial class ctrlProxiedCamera : UserControl
    {
        public event EventHandler<CameraInputsEventArgs> OnCameraStartLive;
        public event EventHandler<CameraPlaybackInputsEventArgs> OnCameraStartPlayback;
        public event EventHandler OnCameraStop;
        public event EventHandler<CameraInputsEventArgs> OnCameraInputChange;
        public event EventHandler<CameraQualityEventArgs> OnCameraQualityChange;

        public ctrlProxiedCamera()
        {
            InitializeComponent();
        }

        public void UpdateUI(List<string> interfaces)
        {
            // Either of the two multiple-camera interfaces enables the numbers box; the
            // extra-value box below works the same way with its two interfaces.
            gbCameraInputs.IsEnabled = interfaces.Contains("MidaDex.Devices.ICameraMultipleNumbers") || interfaces.Contains("MidaDex.Devices.ICameraMultiple");
            gbCameraExtraValue.IsEnabled = interfaces.Contains("MidaDex.Devices.ICameraMultipleExtraValue") || interfaces.Contains("MidaDex.Devices.ICameraMultipleNumbersExtraValue");
            gbCameraQuality.IsEnabled = interfaces.Contains("MidaDex.Devices.ICameraQuality");
            gbCameraLive.IsEnabled = interfaces.Contains("MidaDex.Devices.ICamera");
            gbCameraPlayback.IsEnabled = interfaces.Contains("MidaDex.Devices.ICameraBackInTime");
        }

        public void ResetUI()
        {
            gbCameraInputs.IsEnabled = false;
            gbCameraExtraValue.IsEnabled = false;
            gbCameraQuality.IsEnabled = false;
            gbCameraLive.IsEnabled = false;
            gbCameraPlayback.IsEnabled = false;
        }

        /// <summary>
        /// Null when the camera numbers do not parse; that is logged and nothing is raised.
        /// </summary>
        private CameraInputsEventArgs GetInputs()
        {
            List<int> cameras = Tools.GetSortedDistinctCameraNumbers(tbCameraNumbers.Text);
            // A null list and an empty list both count as invalid input.
            if (cameras == null || cameras.Count == 0)
            {
                Logger.Log("Invalid camera numbers: " + tbCameraNumbers.Text);
                return null;
            }
            // Extra values are split on commas and trimmed, so "a, b" gives ["a", "b"] and an
            // empty box gives one empty string. Empty size boxes give 640x480. The quality is the
            // combo's index cast to Quality.
            return new CameraInputsEventArgs(cameras, tbCameraExtraValue.Text.Split(',').Select(v => v.Trim()).ToList(),
                new Size(nudWidth.Value ?? 640, nudHeight.Value ?? 480), (Quality)comboCameraQuality.SelectedIndex);
        }

        private void btnStartLive_Click(object sender, RoutedEventArgs e)
        {
            CameraInputsEventArgs inputs = GetInputs();
            // Only this handler call is wrapped. Exceptions from the handlers of the other events
            // reach the click's caller.
            if (inputs != null && OnCameraStartLive != null)
            {
                try
                {
                    OnCameraStartLive(this, inputs);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex.Message);
                }
            }
        }

        private void btnStartPlayback_Click(object sender, RoutedEventArgs e)
        {
            CameraInputsEventArgs inputs = GetInputs();
            // Inputs are parsed before the time check, so bad camera numbers and a missing time
            // are both logged on the same click.
            if (!dateTimePicker.Value.HasValue)
            {
                Logger.Log("Enter the playback start time");
            }
            else if (inputs != null && OnCameraStartPlayback != null)
            {
                // Copies the parsed inputs into playback arguments together with the chosen start
                // time.
                OnCameraStartPlayback(this, new CameraPlaybackInputsEventArgs(inputs, dateTimePicker.Value.Value));
            }
        }

        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            if (OnCameraStop != null)
                OnCameraStop(this, EventArgs.Empty);
        }

        private void btnInputChange_Click(object sender, RoutedEventArgs e)
        {
            CameraInputsEventArgs inputs = GetInputs();
            if (inputs != null && OnCameraInputChange != null)
                OnCameraInputChange(this, inputs);
        }

        /// <summary>
        /// Runs on every selection change, including changes made in code. A cleared selection
        /// (index -1) raises nothing.
        /// </summary>
        private void comboCameraQuality_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Items are listed in the order of Quality, so the index is the member.
            if (OnCameraQualityChange != null && comboCameraQuality.SelectedIndex >= 0)
                OnCameraQualityChange(this, new CameraQualityEventArgs((Quality)comboCameraQuality.SelectedIndex));
        }
    }

    /// <summary>
    /// Built by GetInputs at click time, so it holds the values the boxes had when the button was
    /// pressed.
    /// </summary>
    public class CameraInputsEventArgs : EventArgs
    {
        public List<int> CameraNumbers { get; set; }
        /// <summary>
        /// One identifier per camera number, in the same order.
        /// </summary>
        public List<string> CameraExtraValue { get; set; }
        public Size StreamRes { get; set; }
        public Quality CameraQuality { get; set; }

        public CameraInputsEventArgs(List<int> cameraNumbers, List<string> cameraExtraValue, Size streamRes, Quality cameraQuality)
        {
            CameraNumbers = cameraNumbers;
            CameraExtraValue = cameraExtraValue;
            StreamRes = streamRes;
            CameraQuality = cameraQuality;
        }
    }

    public class CameraPlaybackInputsEventArgs : CameraInputsEventArgs
    {
        public DateTime StartTime { get; set; }

        /// <summary>
        /// The lists are passed on by reference, not cloned, so both arguments share the same
        /// CameraNumbers and CameraExtraValue lists.
        /// </summary>
        public CameraPlaybackInputsEventArgs(CameraInputsEventArgs inputs, DateTime startTime)
            : base(inputs.CameraNumbers, inputs.CameraExtraValue, inputs.StreamRes, inputs.CameraQuality)
        {
            StartTime = startTime;
        }
    }

    public class CameraQualityEventArgs : EventArgs
    {
        public Quality Quality { get; set; }

        public CameraQualityEventArgs(Quality quality)
        {
            Quality = quality;
        }
    }
}
