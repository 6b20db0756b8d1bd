/*
 * Runs a site configuration sync against a device and manages the service session around it.
 * Loading the integration creates the device through the IntegrationContext and shows the sync
 * panel only if the device implements IDeviceConfigurationGetForSite. Otherwise it destroys the
 * session by ClientId through a CommandHandlerClient proxy and tells the user that sync is
 * unsupported. Sync fetches the configurations for the entered site ID, builds a tree from them
 * and appends their text to the result box and the log. Disconnect destroys the device, then the
 * session, and switches back to the connect panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ServiceModel;

using MidaDex.Devices;
using MidaDex.Types;
using DeviceAPITestHarness.RalroRo;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for ctrlDeviceSync.xaml
    /// </summary>
    public partial class ctrlDeviceSync : UserControl
    {
        public ctrlDeviceSync()
        {
            InitializeComponent();
        }

        #region Device Sync

        private void btnSync_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;
            if (context != null && context.Device != null)
            {
                IDeviceConfigurationGetForSite ccs = context.Device as IDeviceConfigurationGetForSite;
                if (ccs != null)
                {
                    try
                    {
                        // Asks the device for every configuration of the site ID typed in the box.
                        // A null result leaves the tree and the result text unchanged.
                        DeviceConfiguration[] configs = ccs.ConfigurationGetForSite(txtSyncID.Text.ToString());

                        if (configs != null)
                        {
                            // Tree errors are caught inside PopulateTreeView, so a failure there
                            // still lets the loop below write the configurations as text.
                            PopulateTreeView(configs);
                            foreach (DeviceConfiguration config in configs)
                            {
                                // Text is appended, not replaced, so the output of earlier syncs
                                // stays in the box.
                                txtSyncResult.Text += config.ToString();
                                Logger.Log(config.ToString());
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                }
            }
        }

        private void PopulateTreeView(DeviceConfiguration[] configs)
        {
            try
            {
                TreeViewControl tvc = new TreeViewControl(configs, null);
                tvc.PopulateTreeView(ref tvSyncResults, true);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged here, not the full exception.
                Logger.Log(string.Format("Error converting Device Sync result to TreeView: {0}", ex.Message));
            }
        }

        private void btnLoadIntegration_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;

            context.CreateDevice();

            if (context.Device != null)
            {
                // The two panels are kept mutually exclusive. If the device supports site sync,
                // the sync panel is shown and the connect panel is hidden. Otherwise the reverse
                // happens.
                dpDeviceSync.Visibility = context.Device is IDeviceConfigurationGetForSite ? Visibility.Visible : Visibility.Collapsed;
                dpConnect.Visibility = (dpDeviceSync.Visibility == Visibility.Collapsed) ? Visibility.Visible : Visibility.Collapsed;
            }

            // When CreateDevice leaves Device null, the panels are not touched. If the sync panel
            // was already hidden, the session is still destroyed and the message is shown.
            if (dpDeviceSync.Visibility != Visibility.Visible)
            {
                if (context != null)
                {
                    CommandHandlerClient proxy = ProxyConnection.CreateClient();
                    try
                    {
                        proxy.DestroySession(context.ClientId);
                        Logger.Log("Destroyed session with ClientId: " + context.ClientId);
                        proxy.Close();
                    }
                    catch
                    {
                        // A failed call can leave the channel faulted. In WCF, Close can then
                        // throw, so Abort releases the channel and the original exception is
                        // rethrown.
                        proxy.Abort();
                        throw;
                    }
                }
                CustomMessageBox.Show("Device Sync", "Sync is not supported by this integration", CustomMessageDisplayIcon.Default);
            }
        }

        private void btnSyncDisconnect_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;

            // The device loaded for the sync is destroyed before the session is torn down.
            context.DestroyDevice();

            if (context != null)
            {
                CommandHandlerClient proxy = ProxyConnection.CreateClient();
                try
                {
                    proxy.DestroySession(context.ClientId);
                    Logger.Log("Destroyed session with ClientId: " + context.ClientId);
                    proxy.Close();
                }
                catch
                {
                    proxy.Abort();
                    throw;
                }
            }

            // Returns the UI to the connect panel, matching the state that load produces for a
            // device without sync support.
            dpDeviceSync.Visibility = Visibility.Collapsed;
            dpConnect.Visibility = Visibility.Visible;
        }
        #endregion Device Sync

    }
}
