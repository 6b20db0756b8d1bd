namespace DeviceAPITestHarness
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Diagnostics;
    using System.IO;
    using System.ServiceModel;
    using System.Windows;
    using System.Windows.Controls;
    using DeviceAPITestHarness.RalroRo;
    using MidaDex.Devices;
    using Microsoft.Win32;
    using System.Reflection;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Net.Mail;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        private IntegrationContext integrationContext;
        private Process proxyTestHarness;


        public MainWindow()
        {      
            InitializeComponent();

            //set the harness data context to a new IntegrationContext - database Binding controls will use this
            integrationContext = new IntegrationContext();
            this.DataContext = integrationContext;

            //Close down any running Proxy Test Harness processes before starting one
            Process[] processes = Process.GetProcessesByName("APIProxyTestHarness");
            // Stale proxy instances are killed so that only the one started in Window_Loaded runs.
            // Kill failures, such as a process that already exited, are ignored so the window
            // still opens.
            foreach (Process process in processes)
            {
                try
                {
                    process.Kill();
                }
                catch
                {
                }
            }
        }

        #region EventHandlers

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //Load Proxy Test Harness
            try
            {
                string proihPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "APIProxyTestHarness.exe");
                Logger.Log("Loading Proxy Test Harness");
                // If the start fails, proxyTestHarness stays null, and Window_Closing then skips
                // the proxy shutdown.
                proxyTestHarness = Process.Start(proihPath); 
                
            }
            catch (Exception ex)
            {
                // Logger.Log shows only this outer message; the inner exception is not displayed.
                Exception exception = new Exception("Unable to start the Proxy Test Harness. Proxied functionality may be unavailable.", ex);
                Logger.Log(exception);
            }

            //fill the UI with the users saved settings from previous sessions
            UpdateUIConnectionDetails();
            // Order matters here: UpdateUIIntegrationTypes reads integrationContext.Dll, which
            // UpdateUIIntegrationDll sets.
            UpdateUIIntegrationDll();
            UpdateUIIntegrationTypes();
        }

        private void tbHost_TextChanged(object sender, TextChangedEventArgs e)
        {
            Properties.Settings.Default["Host"] = tbHost.Text;
            Properties.Settings.Default.Save();
        }

        private void numericPort_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // OldValue is null when the control receives its first value. This keeps the initial
            // load from writing the port straight back to settings.
            if (e.OldValue != null)
            {
                Properties.Settings.Default["Port"] = numericPort.Value;
                Properties.Settings.Default.Save();
            }
        }
        
        private void tbUser_TextChanged(object sender, TextChangedEventArgs e)
        {
            Properties.Settings.Default["User"] = tbUser.Text;
            Properties.Settings.Default.Save();
        }

        private void tbPass_TextChanged(object sender, TextChangedEventArgs e)
        {
            Properties.Settings.Default["Password"] = tbPass.Text;
            Properties.Settings.Default.Save();
        }

        private void tbExtra_TextChanged(object sender, TextChangedEventArgs e)
        {
            Properties.Settings.Default["Extra"] = tbExtra.Text;
            Properties.Settings.Default.Save();
        }

        private void btnSelectIntegration_Click(object sender, RoutedEventArgs e)
        {
            var ofd = new OpenFileDialog();            
            ofd.Title = "Select Immix Integration Dll";
            ofd.Filter = "Correctly Named Immix Integration Dll (Dev*.dll)|Dev*.dll|Any Immix Integration Dll (*.dll)|*.dll";
            ofd.FileName = tblkIntegrationDll.Text;
            var result = ofd.ShowDialog(this);

            if (result.HasValue && result.Value)
            {
                //check the selected dll has a valid extension
                if (Path.GetExtension(ofd.FileName) != ".dll")
                {
                    MessageBox.Show(this, "Not a valid Immix integration DLL");                  
                    return;
                }               
                
                integrationContext.Dll = ofd.FileName;

                //change settings and refresh UI
                Properties.Settings.Default["Dll"] = integrationContext.Dll;
                Properties.Settings.Default.Save();
                // Reloads the types from the new dll. The previous DllType is reselected only if
                // the new dll contains it.
                UpdateUIIntegrationTypes();
            }
        }

        private void comboDeviceTypes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the items in UpdateUIIntegrationTypes raises this with no selection.
            // Skipping that case keeps the saved DllType, so it can be reselected afterwards.
            if (comboDeviceTypes.SelectedItem != null)
            {
                integrationContext.DllType = comboDeviceTypes.SelectedItem.ToString();
                Properties.Settings.Default["DllType"] = integrationContext.DllType;
                Properties.Settings.Default.Save();
            }
        }               

        /// <summary>
        /// When the harness is closing ensure any integrations are dissposed of correctly and kill the proxied harness
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // All exceptions are swallowed so that a failed dispose or kill never interrupts
            // closing.
            try
            {
                this.ctrlNonProxied.DisposeIntegration();
                this.ctrlProxied.DisposeIntegration();
                
                Logger.Log("Closing Proxy Test Harness. This could take up to 10 seconds to complete");
                
                //Close down the proxied harness - warn the user to wait        
                if (proxyTestHarness != null)
                {                    
                    // Asks the proxy to close gracefully and waits up to 30000 ms. It is killed
                    // only if it is still running after that.
                    proxyTestHarness.CloseMainWindow();
                    proxyTestHarness.WaitForExit(30000);
                    if (!proxyTestHarness.HasExited)
                    {
                        try
                        {
                            proxyTestHarness.Kill();
                        }
                        catch
                        {
                        }
                    }
                }                
            }
            catch { }
        }

        //Make a ping request to the host to see if its connectible
        private void btnCheckConnection_Click(object sender, RoutedEventArgs e)
        {
            // Ping.Send blocks the UI thread for up to 10000 ms, so the window is disabled until
            // it returns. Both error paths end up re-enabling it.
            this.IsEnabled = false;
            try
            {
                Ping pingSender = new Ping();
                PingReply reply = pingSender.Send(tbHost.Text, 10000);
                // A non-success status is turned into an exception so that it shares the failure
                // message with exceptions thrown by Ping.Send.
                if (reply.Status != IPStatus.Success)
                    throw new Exception(reply.Status.ToString());

                CustomMessageBox.Show("Ping Test Completed", string.Format("Test Harness successfully pinged the host at address {0}", tbHost.Text), CustomMessageDisplayIcon.Success);
            }
            catch (Exception ex) 
            {
                CustomMessageBox.Show("Ping Test Completed", string.Format("Test Harness was unable to get a valid reply from host {1}{0}{0}Please ensure the address is correct{0}Ping Result: {2}", Environment.NewLine, tbHost.Text, ex.Message), CustomMessageDisplayIcon.Failure);
            }

            this.IsEnabled = true;
        }

        //Create a connection tot he address/port combination
        private void btnCheckPort_Click(object sender, RoutedEventArgs e)
        {
            //test connection to port
            string host = tbHost.Text;
            // If the box is empty, port.Value throws. The catch below reports that as a failed
            // connection.
            int? port = numericPort.Value;

            this.IsEnabled = false;
            try
            {
                // Connect is synchronous, so the UI thread waits for success or the system connect
                // timeout.
                using (TcpClient tcpClient = new TcpClient())
                {
                    //test connection to port
                    tcpClient.Connect(host, port.Value);
                }
                CustomMessageBox.Show("Telnet Test Completed", string.Format("Test harness was able to get a stable connection to {0}:{1}", host, port), CustomMessageDisplayIcon.Success);
            }
            catch
            {
                CustomMessageBox.Show("Telnet Test Completed", string.Format("Test harness was unable to get a stable connection to {1}:{2}{0}Please check connection details", Environment.NewLine, host, port), CustomMessageDisplayIcon.Failure);

            }
            this.IsEnabled = true;
        }
        #endregion

        #region UIHelpers
        /// <summary>
        /// Set UI controls with stored settings values
        /// </summary>
        private void UpdateUIConnectionDetails()
        {           
            integrationContext.Host = (string)Properties.Settings.Default["Host"];
            // Unboxing cast; the setting defaults to 0 when none has been saved.
            integrationContext.Port = (int)Properties.Settings.Default["Port"];
            integrationContext.UserName = (string)Properties.Settings.Default["User"];
            integrationContext.Password = (string)Properties.Settings.Default["Password"];
            integrationContext.ExtraValue = (string)Properties.Settings.Default["Extra"];
        }

        /// <summary>
        /// Set UI controls with stored settings values
        /// </summary>
        private void UpdateUIIntegrationDll()
        {
            //display last harness dll path
            integrationContext.Dll = (string)Properties.Settings.Default["Dll"];
        }
       
        /// <summary>
        /// Set UI controls with stored settings values and update to select the correct integrations
        /// </summary>
        private void UpdateUIIntegrationTypes()
        {
            integrationContext.DllType = (string)Properties.Settings.Default["DllType"];
            lbImplementedInterfaces.Items.Clear();
            comboDeviceTypes.Items.Clear();
            // Lists are cleared first, so a missing, invalid or failing dll leaves them empty.
            comboDeviceTypes.Text = "";

            //if its no file then return 
            if (string.IsNullOrEmpty(integrationContext.Dll) || (!File.Exists(integrationContext.Dll)))
                return;

            //check the selected dll has a valid extension
            if (Path.GetExtension(integrationContext.Dll) != ".dll")
            {
                integrationContext.Dll = "";
                integrationContext.DllType = "";
                return;
            }

            try
            {
                Assembly designAssembly = integrationContext.AssemblyLoader.LoadAssembly(integrationContext.Dll);
                Type[] designTypes = designAssembly.GetTypes();

                //find all the valid integration definitions in the dll
                foreach (Type designType in designTypes)
                {
                    //collect all the interfaces implemented by the integration and display them
                    if ((designType != null) && (!designType.IsAbstract) && (designType.GetInterface("IDevice") != null))
                    {

                        comboDeviceTypes.Items.Add(designType.FullName);

                        //fine all the interfaces implemented and add them to the listbox
                        List<Type> myInterfaces = designType.GetInterfaces().Where(t => t.Namespace.Equals("MidaDex.Devices")).ToList();
                        foreach (Type myInterface in myInterfaces)
                        {
                            lbImplementedInterfaces.Items.Add(myInterface.FullName);
                        }
                    }
                }

                //add alarmdecoder related stuff (before the selection below, which returns once it finds the last used type)
                this.ctrlAlarmDecoder.UpdateUI();

                //select the correct integration type  from dropdown
                if (comboDeviceTypes.Items.Count > 0)
                {
                    //Aim to select last used combo value
                    if (!string.IsNullOrEmpty(integrationContext.DllType))
                    {
                        foreach (string item in comboDeviceTypes.Items)
                        {
                            if (item.Equals(integrationContext.DllType))
                            {
                                comboDeviceTypes.SelectedValue = item;
                                return;
                            }
                        }
                    }

                    //otherwise set combobox selection to the first item
                    comboDeviceTypes.SelectedItem = comboDeviceTypes.Items[0];
                }
            }
            //if errors occur reset all the fields
            catch (ReflectionTypeLoadException ex)
            {
                string message = "";                
                foreach (Exception iex in ex.LoaderExceptions)
                {
                    // Each loader failure gets its own line, so every unresolved dependency is
                    // listed.
                    message += iex.Message + Environment.NewLine;
                }
                MessageBox.Show(message, "Unable to resolve one or more integration dependencies", MessageBoxButton.OK, MessageBoxImage.Error);
                integrationContext.Dll = "";
                integrationContext.DllType = "";
                comboDeviceTypes.Items.Clear();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Unable to load integration", MessageBoxButton.OK, MessageBoxImage.Error);
                integrationContext.Dll = "";
                integrationContext.DllType = "";
                comboDeviceTypes.Items.Clear();
            }   
        }

        #endregion

    }
}
