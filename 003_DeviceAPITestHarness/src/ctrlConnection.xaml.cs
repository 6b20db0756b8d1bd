/*
 * Sends connect and disconnect straight to the in-process device held in the IntegrationContext
 * set as DataContext. UpdateUI enables the group only while that device implements
 * IDeviceConnectDisconnect. Each click looks the device up again, so a device replaced or
 * destroyed since the last UpdateUI is caught by the cast check rather than by the enabled state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MidaDex.Devices;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for ctrlConnection.xaml: connects and disconnects the in-process device.
    /// </summary>
    public partial class ctrlConnection : UserControl
    {
        public ctrlConnection()
        {
            InitializeComponent();
        }

        public void UpdateUI()
        {
            IntegrationContext context = this.DataContext as IntegrationContext;
            if (context != null)
            {
                // A null Device gives false here, which disables the whole group.
                gbConnectDisconnect.IsEnabled = context.Device is IDeviceConnectDisconnect;
            }
        }

        private void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;
            IDeviceConnectDisconnect device = context == null ? null : context.Device as IDeviceConnectDisconnect;
            // Without a context, or with a device lacking the interface, the click does nothing
            // and logs nothing.
            if (device != null)
            {
                try
                {
                    device.DeviceConnect();
                    Logger.Log("Device connected");
                }
                catch (Exception ex)
                {
                    // A failing device call is logged with its exception instead of escaping the
                    // click handler, and the success line is not written.
                    Logger.Log(ex);
                }
            }
        }

        private void btnDisconnect_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;
            IDeviceConnectDisconnect device = context == null ? null : context.Device as IDeviceConnectDisconnect;
            if (device != null)
            {
                try
                {
                    device.DeviceDisconnect();
                    Logger.Log("Device disconnected");
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                }
            }
        }
    }
}
