/*
 * Hosts a loaded integration directly in the window. On load it creates the device on the
 * IntegrationContext, enables each tab whose interface the device implements, and tells each child
 * control to refresh. A device that is itself a Windows Forms UserControl is docked to fill
 * integrationHost. If any step fails, the device is destroyed, the error is shown and the
 * exception is rethrown. On dispose all tabs are disabled and the device is destroyed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ServiceModel;

using MidaDex.Devices;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for ctrlNonProxied.xaml
    /// </summary>
    public partial class ctrlNonProxied : UserControl
    {
        public ctrlNonProxied()
        {
            InitializeComponent();
        }

        private void ctrlIntegration_OnIntegrationLoad(object sender, EventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;

            if (context != null)
            {
                try
                {
                    context.CreateDevice();

                    tabConnection.IsEnabled = (context.Device is IDeviceConnectDisconnect);
                    tabCamera.IsEnabled = (context.Device is ICamera);
                    tabOutput.IsEnabled = (context.Device is IOutput);
                    tabPtz.IsEnabled = (context.Device is ITelemetry);
                    tabAudio.IsEnabled = (context.Device is IAudio);
                    tabConfiguration.IsEnabled = (context.Device is IDeviceConfigurationGet);
                    tabNotify.IsEnabled = (context.Device is INotify);

                    // Runs after CreateDevice and the tab updates so that controls reading the
                    // device through an IntegrationContext, as ctrlAudio.UpdateUI does, see the
                    // new device.
                    connectDisconnectControl.UpdateUI();
                    cameraControl.UpdateUI();
                    relayControl.UpdateUI();
                    ptzControl.UpdateUI();
                    audioControl.UpdateUI();
                    configControl.UpdateUI();
                    notificationControl.UpdateUI();

					// Some integrations provide their own Windows Forms UI. Such a device is
					// placed in the host, while other devices leave the host unchanged.
					System.Windows.Forms.UserControl userControl = context.Device as System.Windows.Forms.UserControl;

					if (userControl != null)
					{
						userControl.Dock = System.Windows.Forms.DockStyle.Fill;
						integrationHost.Child = userControl;
					}
                }
                catch (Exception ex)
                {
                    try
                    {
                        // Removes a partly created device from the context. Errors from this
                        // cleanup are swallowed so that the original exception is the one
                        // reported.
                        context.DestroyDevice();
                    }
                    catch
                    {
                        // ignore
                    }
                    finally
                    {
                        // Placed in finally so the error dialog appears whether or not the cleanup
                        // succeeded, before the exception is rethrown.
                        MessageBox.Show(ex.ToString(), "Error creating device integration", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    throw ex;
                }
            }
        }

        public void DisposeIntegration()
        {
            IntegrationContext context = this.DataContext as IntegrationContext;

            if (context != null)
            {
                context.DestroyDevice();
            }
        }

        private void ctrlIntegration_OnIntegrationDispose(object sender, EventArgs e)
        {
            // Disables every tab that load may have enabled, so no tab stays usable once its
            // device is destroyed.
            tabConnection.IsEnabled = false;
            tabCamera.IsEnabled = false;
            tabOutput.IsEnabled = false;            
            tabPtz.IsEnabled = false;
            tabAudio.IsEnabled = false;
            tabConfiguration.IsEnabled = false;
            tabNotify.IsEnabled = false;

            DisposeIntegration();
        }
    }
}
