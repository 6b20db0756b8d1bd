/*
 * Reads the configuration of the device held in the IntegrationContext set as DataContext and
 * draws it into tvConfiguration. UpdateUI has to be called after the context's Device changes,
 * because the button is enabled only while that device implements IDeviceConfigurationGet.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MidaDex.Devices;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for ctrlConfiguration.xaml: shows the in-process device's configuration as
    /// a tree whose camera entries can start that camera.
    /// </summary>
    public partial class ctrlConfiguration : UserControl
    {
        public ctrlConfiguration()
        {
            InitializeComponent();
        }

        public void UpdateUI()
        {
            IntegrationContext context = this.DataContext as IntegrationContext;
            if (context != null)
            {
                // A null Device also fails the is test, so the button is disabled when nothing is
                // loaded.
                btnGetConfig.IsEnabled = context.Device is IDeviceConfigurationGet;
            }
        }

        private void btnGetConfig_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;
            // The device is looked up again on each click, so a device destroyed since the last
            // UpdateUI makes the click do nothing.
            IDeviceConfigurationGet device = context == null ? null : context.Device as IDeviceConfigurationGet;
            if (device != null)
            {
                try
                {
                    DeviceConfiguration[] configs = device.DeviceConfigurationGet();
                    // A null array leaves the tree as it was but still logs the read; exceptions
                    // from the read or the tree build are logged, not thrown.
                    if (configs != null)
                        new TreeViewControl(configs, context).PopulateTreeView(ref tvConfiguration);
                    Logger.Log("Device configuration read");
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                }
            }
        }
    }
}
