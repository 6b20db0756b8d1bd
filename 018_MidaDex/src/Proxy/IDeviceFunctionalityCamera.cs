using System.Drawing;
using MidaDex.Devices;

namespace MidaDex.Proxy {
    /// <summary>
    /// Contract for selecting cameras and driving live or recorded video from a device, including
    /// snapshots and streaming quality.
    /// </summary>
    public interface IDeviceFunctionalityCamera {
        /// <summary>
        /// Start camera feed with stream resolution.
        /// </summary>
        void CameraStartLive(string savePath, Size resolution);

        /// <summary>
        /// Stop current live playback.
        /// </summary>
        void CameraStop();

        /// <summary>
        /// Get the current camera number.
        /// </summary>
        int GetCameraNumber();

        /// <summary>
        /// Set the number of the camera, and clear any other flags set by SetStreamingResolution()
        /// </summary>
        void SetCameraNumber(int cameraNumber, string savePath, Size resolution, string clientGuid);

        /// <summary>
        /// Sets the Camera Numbers
        /// </summary>
        /// <param name="cameraNumbers">Array of requested camera numbers.</param>
        /// <param name="savePath">Path to save camera request log.</param>
        /// <param name="resolution">Resolution to stream.</param>
        void SetCameraMultiple(int[] cameraNumbers, string savePath, Size resolution);

        /// <summary>
        /// Gets all of the current camera numbers
        /// </summary>
        int[] GetCameraMultiple();

        /// <summary>
        /// Get a single still frame of the current playback.
        /// </summary>
        byte[] CurrentCameraGetSnapshot();

        /// <summary>
        /// Start recording playback from the specified DateTime.
        /// </summary>
        void CameraStartPlayback(System.DateTime start, string savePath, Size resolution);

        /// <summary>
        /// Sets the quality for live camera streaming.
        /// </summary>
        /// <param name="quality">The streaming quality</param>
        void SetCameraQuality(Quality quality);

        /// <summary>
        /// Gets the quality for the camera
        /// </summary>
        /// <returns>The streaming quality</returns>
        Quality GetCameraQuality();

    }
}
