/*
 * Gives the user buttons and fields to drive the camera features of the device in the DataContext,
 * which is expected to be an IntegrationContext. Each handler re-reads the context, casts the
 * device to one capability interface, calls it, and sends either a success message or the caught
 * exception to Logger. UpdateUI enables each group box only for interfaces the device implements.
 * Split numbers are re-parsed on every edit of tbSplits. Choosing a single camera or starting
 * playback first clears the splits by setting CameraNumbers to null before applying its own
 * setting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using MidaDex.Devices;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for ctrlCamera.xaml
    /// </summary>
    public partial class ctrlCamera : UserControl
    {
        public ctrlCamera()
        {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// Enables each group box from a type test on the device. When Device is null every test is
        /// false, so all boxes are disabled. When the DataContext is not an IntegrationContext
        /// nothing is touched and the boxes keep their previous state.
        /// </summary>
        public void UpdateUI()
        {
            IntegrationContext context = this.DataContext as IntegrationContext;

            if (context != null)
            {
                // The extra-value box serves both extra-value interfaces, because
                // ChangeCam(string) handles either one.
                this.gbCameraExtraValue.IsEnabled = (context.Device is ICameraMultipleNumbersExtraValue) ||
                                                    (context.Device is ICameraMultipleExtraValue);
                this.gbCameraNumbers.IsEnabled = (context.Device is ICameraMultipleNumbers);
                this.gbCameraSplits.IsEnabled = (context.Device is ICameraMultiple);
                this.gbCameraQuality.IsEnabled = (context.Device is ICameraQuality);
                this.gbCameraFps.IsEnabled = (context.Device is ICameraFrameRate);
                this.gbCameraLive.IsEnabled = (context.Device is ICamera);
                this.gbCameraPlayback.IsEnabled = (context.Device is ICameraBackInTime);
                this.gbCameraSnapshot.IsEnabled = (context.Device is ICameraSave);
            }
        }

        private void btnStartLive_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;
            if ((context != null) && (context.Device != null))
            {
                ICamera device = context.Device as ICamera;
                if (device != null)
                {
                    try
                    {
                        device.CameraStartLive();
                        Logger.Log("Live camera started");
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                }
            }
        }

        private void btnStopLive_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;

            if ((context != null) && (context.Device != null))
            {
                ICamera device = context.Device as ICamera;

                if (device != null)
                {
                    try
                    {
                        device.CameraStop();
                        Logger.Log("Camera stopped");
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Switches camera on each spin of the number box, but only while the auto checkbox is
        /// ticked. A change from or to a null value is ignored, so filling in the first value does
        /// not send a camera number.
        /// </summary>
        private void IntegerUpDown_ValueChanged(object sender, RoutedPropertyChangedEventArgs<Object> e)
        {
            if (e.OldValue != null && e.NewValue != null)
            {
                if (this.cbAutoCam.IsChecked != null && this.cbAutoCam.IsChecked.Value)
                {
                    ChangeCam((int) e.NewValue);
                }
            }
        }

        /// <summary>
        /// Sends a text camera identifier. A device implementing both extra-value interfaces
        /// receives only the array form, because ICameraMultipleExtraValue is tested first. The
        /// single value goes in as a one-element array.
        /// </summary>
        private void ChangeCam(string cameraExtraValue)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;

            if ((context != null) && (context.Device != null))
            {
                try
                {
                    if (context.Device is ICameraMultipleExtraValue)
                    {
                        ICameraMultipleExtraValue device = context.Device as ICameraMultipleExtraValue;

                        if (device != null)
                        {
                            device.CameraExtraValues = new[]{ cameraExtraValue };
                            Logger.Log("Camera Identifier changed to " + cameraExtraValue);
                        }
                    }
                    else
                    {
                        ICameraMultipleNumbersExtraValue device = context.Device as ICameraMultipleNumbersExtraValue;

                        if (device != null)
                        {
                            device.CameraExtraValue = cameraExtraValue;
                            Logger.Log("Camera Identifier changed to " + cameraExtraValue);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                }
            }
        }

        /// <summary>
        /// Selects one camera. Clearing tbSplits raises tbSplits_TextChanged, which re-enables the
        /// splits button and the playback box. Splits are then set to null before CameraNumber is
        /// assigned, so that a device implementing both interfaces is left on a single camera.
        /// </summary>
        private void ChangeCam(int cameraNumber)
        {
            this.tbSplits.Text = "";

            IntegrationContext context = this.DataContext as IntegrationContext;

            if ((context != null) && (context.Device != null))
            {
                try
                {
                    ICameraMultiple device1 = context.Device as ICameraMultiple;

                    if (device1 != null)
                    {
                        device1.CameraNumbers = null;
                        Logger.Log("Camera splits set to null");
                    }

                    ICameraMultipleNumbers device2 = context.Device as ICameraMultipleNumbers;

                    if (device2 != null)
                    {
                        device2.CameraNumber = cameraNumber;
                        Logger.Log("Camera number changed to " + cameraNumber);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                }
            }
        }

        private void btnCameraExtraValueSet_Click(object sender, RoutedEventArgs e)
        {
            ChangeCam(this.txtCameraExtraValue.Text);
        }

        private void btnCameraSet_Click(object sender, RoutedEventArgs e)
        {
            // With an empty number box nothing is sent.
            if (this.nudCameraNumber.Value.HasValue)
            {
                ChangeCam(this.nudCameraNumber.Value.Value);
            }
        }

        /// <summary>
        /// Applies the split list parsed from tbSplits, where null means the text could not be
        /// parsed. In that case ArgumentOutOfRangeException is thrown before the device is touched.
        /// The throw is outside the try/catch, so it does not reach Logger.
        /// </summary>
        private void btnSplitsSet_Click(object sender, RoutedEventArgs e)
        {
            List<int> cameras = Tools.GetSortedDistinctCameraNumbers(this.tbSplits.Text);

            if (cameras == null)
            {
                throw new ArgumentOutOfRangeException("Invalid split range");
            }

            IntegrationContext context = this.DataContext as IntegrationContext;

            if ((context != null) && (context.Device != null))
            {
                ICameraMultiple device = context.Device as ICameraMultiple;

                if (device != null)
                {
                    try
                    {
                        device.CameraNumbers = cameras.ToArray();
                        // The log joins the numbers with commas, so a list of 1, 3 and 4 is
                        // written as "1,3,4".
                        Logger.Log("Camera splits set to " + String.Join(",", cameras));
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                }
            }
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;

            if ((context != null) && (context.Device != null))
            {
                ICameraQuality device = context.Device as ICameraQuality;

                if (device != null)
                {
                    try
                    {
                        // The Low, Medium, High items follow Quality's Lowest, so the index is one
                        // below the member.
                        Quality newValue = (Quality) (this.comboCameraQuality.SelectedIndex + 1);
                        // If nothing is selected, SelectedIndex is -1 and the value sent is the
                        // Quality member numbered 0.
                        device.CameraQuality = newValue;
                        Logger.Log("Camera quality changed to " + newValue);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Prepares and starts playback in a fixed order: splits are cleared, the identifier typed
        /// in txtCameraExtraValue is applied, then playback starts. One try block covers all three
        /// steps. If a later step throws, the earlier device changes stay in effect and only the
        /// exception is logged.
        /// </summary>
        private void btnPlaybackStart_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;

            if ((context != null) && (context.Device != null))
            {
                try
                {
                    // splits must be turned off
                    ICameraMultiple device1 = context.Device as ICameraMultiple;

                    if (device1 != null)
                    {
                        device1.CameraNumbers = null;
                        Logger.Log("Camera splits set to null");
                    }

                    // set camera extra value
                    string camvalue = this.txtCameraExtraValue.Text;

                    // Follows the same precedence as ChangeCam(string): the array form wins when
                    // the device implements both interfaces.
                    if (context.Device is ICameraMultipleExtraValue)
                    {
                        ICameraMultipleExtraValue device = context.Device as ICameraMultipleExtraValue;

                        if (device != null)
                        {
                            device.CameraExtraValues = new[] {camvalue};
                            Logger.Log("Camera Identifier changed to " + camvalue);
                        }
                    }
                    else if (context.Device is ICameraMultipleNumbersExtraValue)
                    {
                        ICameraMultipleNumbersExtraValue device = context.Device as ICameraMultipleNumbersExtraValue;

                        if (device != null)
                        {
                            device.CameraExtraValue = camvalue;
                            Logger.Log("Camera Identifier changed to " + camvalue);
                        }
                    }

                    // start playback
                    ICameraBackInTime device2 = context.Device as ICameraBackInTime;

                    if (device2 != null)
                    {
                        // Reading Value.Value with an empty picker throws
                        // InvalidOperationException, which the surrounding catch logs after the
                        // splits and identifier have already been changed.
                        DateTime camstart = this.dateTimePicker.Value.Value;
                        device2.CameraStartPlayback(camstart);
                        Logger.Log("Playback started at timestamp " + camstart);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                }
            }
        }

        private void btnPlaybackStop_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;

            if ((context != null) && (context.Device != null))
            {
                try
                {
                    // Stops playback through the ICameraBackInTime view of the device;
                    // btnStopLive_Click calls CameraStop through ICamera instead.
                    ICameraBackInTime device = context.Device as ICameraBackInTime;

                    if (device != null)
                    {
                        device.CameraStop();
                        Logger.Log("Playback stopped");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                }
            }
        }

        /// <summary>
        /// Saves a snapshot to a temporary file, shows it, then deletes the file. A save failure is
        /// logged, but the display is still attempted on whatever the file holds, for example the
        /// empty file created by GetTempFileName.
        /// </summary>
        private void btnSnapshot_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;

            if ((context != null) && (context.Device != null))
            {
                ICameraSave device = context.Device as ICameraSave;

                if (device != null)
                {
                    // GetTempFileName creates a new zero-byte file and returns its path, so the
                    // device writes to an existing file.
                    string path = Path.GetTempFileName();
                    
                    try
                    {
                        device.CameraSaveImage(path);
                        Logger.Log("Snapshot taken");
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }

                    try
                    {
                        try
                        {
                            wndImage wndimage = new wndImage();
                            wndimage.Width = 640;
                            wndimage.Height = 480;
                            wndimage.SetImage(path);
                            // ShowDialog blocks until the window is closed, so the finally block
                            // deletes the file only after the user has dismissed the image.
                            wndimage.ShowDialog();
                        }
                        catch
                        {
                            // Any display exception is replaced by this fixed message, and the
                            // original exception is not logged.
                            Logger.Log(new Exception("Error displaying the JPEG snapshot. Most likely the image is invalid or corrupt"));
                        }
                    }
                    finally
                    {
                        if (File.Exists(path))
                        {
                            File.Delete(path);
                        }
                    }
                }
            }
        }

        private void btnFpxSet_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;

            if ((context != null) && (context.Device != null))
            {
                ICameraFrameRate device = context.Device as ICameraFrameRate;

                if (device != null)
                {
                    try
                    {
                        // An empty fps box makes Value.Value throw InvalidOperationException,
                        // which the catch logs. The device is then left unchanged.
                        device.CameraFrameRate = this.nudFps.Value.Value;
                        Logger.Log("Camera frame rate changed to " + this.nudFps.Value.Value);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Re-validates the split text on each change, including the clearing done by
        /// ChangeCam(int). Non-empty text that parses to null disables the set button and colours
        /// the box orange-red. Any other text enables the button and removes the colour.
        /// </summary>
        private void tbSplits_TextChanged(object sender, TextChangedEventArgs e)
        {
            List<int> cameras = Tools.GetSortedDistinctCameraNumbers(this.tbSplits.Text);

            if (!String.IsNullOrEmpty(this.tbSplits.Text) && cameras == null)
            {
                this.btnSplitsSet.IsEnabled = false;
                this.tbSplits.Background = System.Windows.Media.Brushes.OrangeRed;
            }
            else
            {
                this.btnSplitsSet.IsEnabled = true;
                
                this.tbSplits.Background = null;
            }

            // The playback box is disabled when more than one camera is listed. For example, "1,2"
            // gives a count of 2 and disables it, while "3" keeps it enabled.
            if (cameras != null && (cameras.Count > 1))
            {
                this.gbCameraPlayback.IsEnabled = false;
            }
            else
            {
                // This enables the box whatever the device type, overriding the result UpdateUI
                // set from ICameraBackInTime.
                this.gbCameraPlayback.IsEnabled = true;
            }
        }
    }
}
