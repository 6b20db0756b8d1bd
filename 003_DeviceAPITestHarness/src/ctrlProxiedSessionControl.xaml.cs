/*
 * Raises session create and destroy requests and keeps the two buttons in step. Create is disabled
 * once a create handler returns, and both buttons are reset after a destroy, whatever its outcome.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for ctrlProxiedSessionControl.xaml: creates and destroys the proxy session.
    /// A failed create is logged and leaves Create enabled.
    /// </summary>
    public partial class ctrlProxiedSessionControl : UserControl
    {
        public event EventHandler OnSessionCreate;
        public event EventHandler OnSessionDestroy;

        public ctrlProxiedSessionControl()
        {
            InitializeComponent();
        }

        private void btnCreateSession_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When a handler throws, the lines that switch the buttons are skipped. With no
                // handler attached, the buttons still switch.
                if (OnSessionCreate != null)
                    OnSessionCreate(this, EventArgs.Empty);
                btnCreateSession.IsEnabled = false;
                btnDestroySession.IsEnabled = true;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private void btnDestroySession_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (OnSessionDestroy != null)
                    OnSessionDestroy(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            // These run after the catch, so a failing destroy still lets a new session be created.
            btnCreateSession.IsEnabled = true;
            btnDestroySession.IsEnabled = false;
        }
    }
}
