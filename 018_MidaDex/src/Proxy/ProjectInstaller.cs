/*
 * Registers the device proxy as an automatically started Windows service running under
 * LocalSystem. During install, it writes database, network binding and device library settings
 * into the installed executable's configuration file. Install first lets the base installer
 * register the service, then builds a SQL Server connection string from installer parameters and
 * saves it with the other settings. It then tries one connection and reports a failure in a
 * message box without stopping the install.
 */
using System.Windows.Forms;
namespace MidaDex.Proxy
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Configuration.Install;
    using System.Data.SqlClient;
    using System.Dynamic;
    using System.IO;


    [System.ComponentModel.RunInstaller(true)]
    public class ProjectInstaller : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components = null;
        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;
        private System.ServiceProcess.ServiceInstaller serviceInstaller1;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
            this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            this.serviceInstaller1.Description = "Responsible for proxying device connections to remote clients";
            this.serviceInstaller1.DisplayName = "MidaDex Device Proxy";
            this.serviceInstaller1.ServiceName = "RalroRo";
            this.serviceInstaller1.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
                this.serviceProcessInstaller1,
                this.serviceInstaller1});
        }

        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            try
            {
                // Values come from the installer context parameters; dbPort falls back to 1433
                // when it is absent or empty.
                string installPath = Context.Parameters["targetdir"];
                string dbHost = Context.Parameters["dbHost"];
                string dbPort = Context.Parameters["dbPort"];
                if (string.IsNullOrEmpty(dbPort))
                {
                    dbPort = "1433";
                }
                string dbUser = Context.Parameters["dbUser"];
                string dbPass = Context.Parameters["dbPass"];
                string nicBinding = Context.Parameters["binding"];
                string deviceDllLocation = Context.Parameters["deviceDllLocation"];
                var exePath = Path.Combine(installPath, "RalroRo.exe");
                // Opens the .config file of RalroRo.exe in the target directory, not the
                // installer's own configuration.
                var appSettings = ConfigurationManager.OpenExeConfiguration(exePath);

                // dbHost is split on either slash into server and database. For example,
                // "db01/Media" with no port and no user gives "Data Source=db01,1433;Initial
                // Catalog=Media;Integrated Security=True;".
                string[] dbServerParts = dbHost.Split(new char[] { '/', '\\' });

                string connectionString = string.Format("Data Source={0},{1};Initial Catalog={2};", dbServerParts[0], dbPort, dbServerParts[1]);
                if (string.IsNullOrEmpty(dbUser))
                {
                    connectionString += "Integrated Security=True;";
                }
                else
                {
                    connectionString += string.Format("user id={0};password={1};", dbUser, dbPass);
                }
                // These three keys must already exist in the file's appSettings, because the
                // indexer only updates existing entries. Any exception in this outer block is
                // caught, and the install carries on.
                appSettings.AppSettings.Settings["DataSource"].Value = connectionString;
                appSettings.AppSettings.Settings["BindingInterface"].Value = nicBinding;
                appSettings.AppSettings.Settings["DeviceDllLocation"].Value = deviceDllLocation;
                appSettings.Save();

                try
                {
                    // Opening and immediately disposing a connection only tests the details; the
                    // saved settings are kept whether or not it succeeds.
                    using (var conn = new SqlConnection(connectionString))
                    {
                        conn.Open();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString(), "Database details were incorrect. You must resolve this manually in the configuration file.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }


            }
            catch
            {
            }
        }
    }
}
