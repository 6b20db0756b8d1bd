using System;
using System.ComponentModel;
using MidaDex.Devices;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// The harness's data context: the plug-in and connection details the windows bind to, the
    /// device created from them in-process, and the ClientId of the proxy session.
    /// </summary>
    public class IntegrationContext : INotifyPropertyChanged
    {
        private string dll;
        private string host;
        private int port;
        private string userName;
        private string password;
        private string extraValue;

        public event PropertyChangedEventHandler PropertyChanged;

        public IntegrationContext()
        {
            AssemblyLoader = new DLLLoader();
        }

        public string Dll { get { return dll; } set { dll = value; RaisePropertyChanged("Dll"); } }
        public string Host { get { return host; } set { host = value; RaisePropertyChanged("Host"); } }
        public int Port { get { return port; } set { port = value; RaisePropertyChanged("Port"); } }
        public string UserName { get { return userName; } set { userName = value; RaisePropertyChanged("UserName"); } }
        public string Password { get { return password; } set { password = value; RaisePropertyChanged("Password"); } }
        public string ExtraValue { get { return extraValue; } set { extraValue = value; RaisePropertyChanged("ExtraValue"); } }

        /// <summary>
        /// Full name of the device type in Dll.
        /// </summary>
        public string DllType { get; set; }

        /// <summary>
        /// Session id returned by the proxy's CreateSessionEx2; empty when there is no session.
        /// </summary>
        public string ClientId { get; set; }

        public bool HasClientId { get { return !string.IsNullOrEmpty(ClientId); } }

        /// <summary>
        /// Loads plug-ins and resolves their dependencies from the plug-in's folder.
        /// </summary>
        public DLLLoader AssemblyLoader { get; private set; }

        /// <summary>
        /// The device created in-process by CreateDevice; null when none is loaded.
        /// </summary>
        public IDevice Device { get; private set; }

        /// <summary>
        /// Loads DllType from Dll as the worker does (type name matched ignoring case) and hands it
        /// the server details. A device already loaded is destroyed first.
        /// </summary>
        public void CreateDevice()
        {
            DestroyDevice();

            IDevice device = AssemblyLoader.LoadAssembly(Dll).CreateInstance(DllType, true) as IDevice;
            if (device == null)
            {
                throw new ArgumentException("Dll is not a device integration");
            }
            device.Server = new ServerDetails(Host, Port, UserName, Password, ExtraValue);
            Device = device;
        }

        /// <summary>
        /// Stops the camera, disconnects the device and disposes it, as the worker does on closing;
        /// a failing step is logged and the next one still runs.
        /// </summary>
        public void DestroyDevice()
        {
            IDevice device = Device;
            Device = null;
            if (device == null)
                return;

            try
            {
                ICamera camera = device as ICamera;
                if (camera != null)
                    camera.CameraStop();
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message);
            }
            try
            {
                IDeviceConnectDisconnect connection = device as IDeviceConnectDisconnect;
                if (connection != null)
                    connection.DeviceDisconnect();
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message);
            }
            IDisposable disposable = device as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
