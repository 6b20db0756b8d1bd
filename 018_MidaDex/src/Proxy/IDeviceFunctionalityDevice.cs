namespace MidaDex.Proxy {
    /// <summary>
    /// Contract for a device's connection settings and lifetime; SetServerDetails must be called
    /// before DeviceConnect, which reads those settings.
    /// </summary>
    public interface IDeviceFunctionalityDevice {
        /// <summary>
        /// Set the connection settings.
        /// </summary>
        void SetServerDetails(string host, int port, string user, string password, string extraValue);

        /// <summary>
        /// Connect to the device according to the server details.
        /// </summary>
        void DeviceConnect();

        /// <summary>
        /// Close the device connection if there is one.
        /// </summary>
        void DeviceDisconnect();

        /// <summary>
        /// Set the connection timeout.
        /// </summary>
        void SetDeviceConnectionTimeout(int timeout);

        /// <summary>
        /// Returns the current device connection timeout.
        /// </summary>
        int GetDeviceConnectionTimeout();

        /// <summary>
        /// Return the current device type.
        /// </summary>
        string DeviceConfigurationGet();

        /// <summary>
        /// Return the prefId.
        /// </summary>
        int GetPrefId();

        /// <summary>
        /// Set the prefValue string.
        /// </summary>
        void SetPrefValue(string prefValue);
    }
}
