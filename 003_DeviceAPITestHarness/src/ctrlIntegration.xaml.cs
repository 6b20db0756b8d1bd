/*
 * Raises load and dispose requests for whoever owns the device and keeps the two buttons in step;
 * the handlers do the actual work.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for ctrlIntegration.xaml: loads and disposes the in-process device. A
    /// failed load leaves Load enabled; the loader has already shown the error.
    /// </summary>
    public partial class ctrlIntegration : UserControl
    {
        public event EventHandler OnIntegrationLoad;
        public event EventHandler OnIntegrationDispose;

        public ctrlIntegration()
        {
            InitializeComponent();
        }

        private void btnLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // If a handler throws, the two button lines are skipped and only the exception's
                // message is logged. With no handler attached the buttons still switch.
                if (OnIntegrationLoad != null)
                    OnIntegrationLoad(this, EventArgs.Empty);
                btnLoad.IsEnabled = false;
                btnDispose.IsEnabled = true;
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message);
            }
        }

        private void btnDispose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (OnIntegrationDispose != null)
                    OnIntegrationDispose(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            // These run after the catch, so the buttons reset even when dispose throws, and Load
            // can be used again.
            btnLoad.IsEnabled = true;
            btnDispose.IsEnabled = false;
        }
    }
}
