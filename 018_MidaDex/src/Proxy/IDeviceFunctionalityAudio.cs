namespace MidaDex.Proxy {
    /// <summary>
    /// Contract for a device's audio channel selection and two-way mp3 audio; capture and receive
    /// each run from their On call until the matching Off call.
    /// </summary>
    public interface IDeviceFunctionalityAudio {
        /// <summary>
        /// Set audio channel number
        /// </summary>
        /// <param name="audioNumber">the index of the new audio channel</param>
        void SetAudioNumber(int audioNumber);

        /// <summary>
        /// Get the current audio channel number
        /// </summary>
        /// <returns>The current audio channel number</returns>
        int GetAudioNumber();

        /// <summary>
        /// Start capturing the audio as mp3
        /// </summary>
        void AudioTransmitOn(int channel, string savePath);

        /// <summary>
        /// Stop capturing the audio
        /// </summary>
        void AudioTransmitOff();

        /// <summary>
        /// Send mp3 audio to device
        /// </summary>
        /// <param name="data">mp3 data</param>
        void TransmitAudioToDevice(byte[] data);

        /// <summary>
        /// Start receiving the audio as mp3
        /// </summary>
        void AudioReceiveOn(int channel, string savePath);

        /// <summary>
        /// Stop receiving the audio
        /// </summary>
        void AudioReceiveOff();

        /// <summary>
        /// Will give a boolean return value if the camera provides the integration functionality implementation
        /// </summary>
        bool ImplementsDeviceFunctionality(string deviceFunctionality);
    }
}
