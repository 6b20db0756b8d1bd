namespace MidaDex.Proxy {
    /// <summary>
    /// Contract for pushing raw audio and video buffers into a device.
    /// </summary>
    public interface IDeviceMedia {
        /// <summary>
        /// Write audio to the device.
        /// </summary>
        /// <param name="data">Byte buffer to get audio data from.</param>
        void WriteAudio(byte[] data);

        /// <summary>
        /// Write video to the device.
        /// </summary>
        /// <param name="data">Byte buffer to get Video data from.</param>
        void WriteVideo(byte[] data);
    }
}
