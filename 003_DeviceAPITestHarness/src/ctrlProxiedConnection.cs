namespace DeviceAPITestHarness
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using MidaDex.Devices;
	using DeviceAPITestHarness.RalroRo;
	
	public partial class ctrlProxiedConnection
	{
       
        public ctrlProxiedConnection()
        {
            this.InitializeComponent();
        }

        public void UpdateUI(List<string> interfaces)
        {
            //disable the whole timeout group box if the connection timeout interface is not implemented
            gbConnectTimeout.IsEnabled = interfaces.Contains("MidaDex.Devices.IDeviceConnectTimeout");
        }

        public void ResetUI()
        {
            gbConnectTimeout.IsEnabled = false;
        }

        //set the device connect timeout
        private void IntegerUpDown_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            //When the value changes and the old value wasn't null the integration should have been initialized
            //bear in mind that this function will be called in two instances - 
            //1. When the value changes by the user
            //2. When the value is explicitly set by SetDeviceConnectTimeout
            if (e.OldValue == null)
                return;

           
            var context = this.DataContext as IntegrationContext;
            // The timeout is sent only when a proxy client id exists. Without one, nothing is
            // applied.
            if (context != null && context.HasClientId)
            {               
                // A new client is created for each change. Close is used on success and Abort on
                // failure, because closing a faulted channel throws.
                CommandHandlerClient proxy = ProxyConnection.CreateClient();
                try
                {                    
                    proxy.SetDeviceTimeout(context.ClientId, (int)e.NewValue);
                    proxy.Close();
                }
                catch (Exception ex)
                {
                    // The failure goes to the trace only; no dialog is shown.
                    Logger.Log(ex.Message);
                    proxy.Abort();                    
                }
            }           
        }

	}
}
