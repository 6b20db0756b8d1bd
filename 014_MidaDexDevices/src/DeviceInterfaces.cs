using System;
using System.Collections.Generic;
using MidaDex.Types;

namespace MidaDex.Devices
{
    /// <summary>
    /// Common device interface, servers need to be assigned
    /// </summary>
    public interface IDevice
    {
        /// <summary>
        /// Servers class, used for communication to and from servers
        /// </summary>
        ServerDetails Server { get; set; }
    }

    /// <summary>
    /// Device data formats
    /// </summary>
    public enum DeviceDataFormat { YUV, JPEG, MPEG4, H264, PCM, RGB, YV12, MULTICASTH264, H265,
        VideoYUV = YUV, YUV420p = YUV, Jpeg = JPEG, AudioPCM = PCM, AudioWaveFormat = PCM, BITMAP = RGB, VideoWidthHeightInYUV12 = YUV, YUV_12 = YUV }
    /// <summary>
    /// Camera and multiview directions
    /// </summary>
    public enum Direction { None, Up, Down, Left, Right, UpLeft, UpRight, DownLeft, DownRight };

    /// <summary>
    /// Callback used when enumerating windows
    /// </summary>
    public delegate bool EnumWindowsCallback(IntPtr handle, IntPtr parameter);

    /// <summary>
    /// Raises status change events
    /// </summary>
    public interface IDeviceStatus : IDevice
    {
        /// <summary>
        /// Current status of the device
        /// </summary>
        Status DeviceStatus { get; }
        /// <summary>
        /// Fires when the status changes
        /// </summary>
        event EventHandler<StatusEventArgs> DeviceStatusChanged;
    }

    /// <summary>
    /// Interface for Cameras
    /// </summary>
    public interface ICamera : IDevice 
    {
        /// <summary>
        /// Start live view of camera
        /// </summary>
        void CameraStartLive();
        /// <summary>
        /// Stop recording or playback the camera
        /// </summary>
        void CameraStop();
    }

    /// <summary>
    /// Cameras that supporting playback back in time
    /// </summary>
    public interface ICameraBackInTime: ICamera
    {
        /// <summary>
        /// Start playback of camera at the given time
        /// </summary>
        /// <param name="start">Time to play from</param>
        void CameraStartPlayback(DateTime start);
    }

    /// <summary>
    /// Cameras that support setting the current quality
    /// </summary>
    public interface ICameraQuality : ICamera
    {
        /// <summary>
        /// Quality to choose
        /// </summary>
        Quality CameraQuality { get; set; }
    }
    /// <summary>
    /// Raises an event when a new image has been captured
    /// </summary>
    public interface ICameraNewImageEvent : ICamera 
    {
        /// <summary>
        /// Fires when a new image is available
        /// </summary>
        event EventHandler<NewImageEventArgs> CameraNewImage;
    }
    /// <summary>
    /// Raises an event with new data
    /// </summary>
    public interface ICameraDataEvent : ICamera
    {
        /// <summary>
        /// Fires when new camera data is available
        /// </summary>
        event EventHandler<DeviceDataEventArgs> CameraDataReceived;
    }
    /// <summary>
    /// Cameras that can describe their data streams
    /// 
    /// <para>Please note: Right now only Video OCX implement this interface</para>
    /// </summary>
    public interface ICameraDataInfo : ICameraDataEvent
    {
        /// <summary>
        /// Retrieve the camera data format
        /// </summary>
        /// <returns>Data format</returns>
        DeviceDataFormat CameraDataFormat { get; }
        /// <summary>
        /// Retrieve the camera data start code
        /// </summary>
        /// <returns>Data start code</returns>
        byte[] CameraDataGetStartCode();
    }

    /// <summary>
    /// Cameras that use additional IDs for multiple cameras
    /// See StreamPix and VExpress as examples
    /// </summary>
    public interface ICameraExtraID : ICamera
    {
        /// <summary>
        /// Extra ID
        /// </summary>
        int CameraAdditionalID { get; set; }
    }

    /// <summary>
    /// Cameras that support changing the frame rate
    /// </summary>
    public interface ICameraFrameRate : ICamera
    {
        /// <summary>
        /// Frame rate 
        /// </summary>
        int CameraFrameRate { get; set; }
    }

    /// <summary>
    /// Cameras that can record
    /// </summary>
    public interface ICameraIsRecorder : ICamera
    {
        /// <summary>
        /// Is the camera a recorder?
        /// </summary>
        bool CameraIsRecorder { get; set; }
    }

    /// <summary>
    /// Cameras that support multiple cameras via an array of camera numbers
    /// </summary>
    public interface ICameraMultiple : ICamera
    {
        /// <summary>
        /// List of camera numbers
        /// </summary>
        int[] CameraNumbers { get; set; }
    }
    /// <summary>
    /// Cameras that support multiple cameras using an extra value string (semicolon separated)
    /// </summary>
    public interface ICameraMultipleExtraValue : ICameraMultiple
    {
        /// <summary>
        /// Semicolon separated camera ids
        /// </summary>
        string[] CameraExtraValues { get; set; }
    }
    /// <summary>
    /// Cameras that have numbers
    /// </summary>
    public interface ICameraMultipleNumbers : ICamera
    {
        /// <summary>
        /// Camera number
        /// </summary>
        int CameraNumber { get; set; }
    }
    /// <summary>
    /// Cameras that have numbers as well as an extra value
    /// </summary>
    public interface ICameraMultipleNumbersExtraValue : ICameraMultipleNumbers
    {
        /// <summary>
        /// Extra value
        /// </summary>
        string CameraExtraValue { get; set; }
    }

    /// <summary>
    /// Cameras that support saving the current screen to disk
    /// </summary>
    public interface ICameraSave : ICamera
    {
        /// <summary>
        /// Save the last frame to disk
        /// </summary>
        /// <param name="fileName">Path and file name</param>
        void CameraSaveImage(string fileName);
        
    }
    /// <summary>
    /// Cameras that support saving the screen to disk
    /// </summary>
    public interface ICameraSaveMultiple : ICameraMultiple
    {
        /// <summary>
        /// Save the last frame from the give camera to disk
        /// </summary>
        /// <param name="cameraIndex">Index of the camera of interest</param>
        /// <param name="fileName">Path and file name</param>
        void CameraSaveFromIndex(int cameraIndex, string fileName);
    }
    /// <summary>
    /// Camera whose control must stay visible for its images to be saved
    /// </summary>
    public interface ICameraSaveMustBeVisible : ICamera
    {
    }
    /// <summary>
    /// Camera that is shown on screen and can be saved to disk or retrieved as a handle for snapshots
    /// </summary>
    public interface ICameraSaveScreenshot : ICameraSaveMustBeVisible
    {
        /// <summary>
        /// Handle to the control for 'GetWindow' when taking snapshots
        /// </summary>
        IntPtr CameraSaveHandle { get; }
        /// <summary>
        /// Does this camera support transparency?
        /// </summary>
        bool CameraSupportsTransparency { get; }
    }
    /// <summary>
    /// Cameras that support a unique camera number
    /// </summary>
    public interface ICameraTakeUniqueNumber
    {
        /// <summary>
        /// Unique number
        /// </summary>
        int UniqueNumber { get; set; }
    }

    /// <summary>
    /// Cameras that can provide information about their on screen position
    /// </summary>
    public interface ICameraVideoPosition : ICamera 
    {
        /// <summary>
        /// Retrieve the current position of the control on the Main Form
        /// </summary>
        System.Drawing.Rectangle VideoPosition { get; }
    }

    /// <summary>
    /// Devices that support sending keystrokes to hot spots
    /// </summary>
    public interface IDeviceEdge : IDevice
    {
        /// <summary>
        /// Send keystrokes to active hot spot
        /// </summary>
        void DeviceEdgeExecute();
    }

    /// <summary>
    /// Device that raises errors
    /// </summary>
    public interface IDeviceRaisesErrors : IDevice
    {
        /// <summary>
        /// Raises errors with the device
        /// </summary>
        event System.IO.ErrorEventHandler DeviceError;
    }
    /// <summary>
    /// Cameras that support multiple cameras where the device
    /// can report how many cameras there are and the name
    /// of each camera (if queried)
    /// </summary>
    public interface IDeviceRequestCameraInfo : IDevice 
    {
        /// <summary>
        /// Number of available cameras
        /// </summary>
        int NumberOfCameras { get; }
        /// <summary>
        /// Name of the camera with the given number
        /// </summary>
        /// <param name="CameraNumber">Camera number</param>
        /// <returns>Name</returns>
        string CameraName(int CameraNumber);
    }
    /// <summary>
    /// Device that expects a pref to be configured
    /// </summary>
    public interface IDeviceRequiresPref : IDevice 
    {
        /// <summary>
        /// Get the pref ID for the pref
        /// </summary>
        int PrefID { get; }
        /// <summary>
        /// Value of the pref
        /// </summary>
        string PrefValue { get; set; }
    }
    /// <summary>
    /// Device that connects and disconnects
    /// </summary>
    public interface IDeviceConnectDisconnect : IDevice
    {
        /// <summary>
        /// Connect the device
        /// </summary>
        void DeviceConnect();
        /// <summary>
        /// Disconnect the device
        /// </summary>
        void DeviceDisconnect();
    }
    /// <summary>
    /// Device that has a timeout for connect and disconnect operations
    /// </summary>
    public interface IDeviceConnectTimeout : IDevice
    {
        /// <summary>
        /// Time in ms to wait for connect/disconnect
        /// </summary>
        int DeviceConnectTimeout { get; set; }
    }

    /// <summary>
    /// Device for audio devices
    /// </summary>
    public interface IAudio : IDevice 
    {
    }
    /// <summary>
    /// Audio interface for reception of audio data
    /// </summary>
    public interface IAudioReceive : IAudio
    {
        /// <summary>
        /// Turn on audio reception
        /// </summary>
        void AudioReceiveOn();
        /// <summary>
        /// Turn off audio reception
        /// </summary>
        void AudioReceiveOff();
    }

    /// <summary>
    /// Audio interface for XPort audio
    /// </summary>
    public interface IAudioReceiveStatusEvent : IAudioReceive
    {
        /// <summary>
        /// Fires when status changes
        /// </summary>
        event EventHandler<StatusEventArgs> AudioReceiveStatusChanged;
    }

    /// <summary>
    /// Audio interface for XPort audio
    /// </summary>
    public interface IAudioReceiveDataEvent : IAudioReceive
    {
        /// <summary>
        /// Fires when new audio data is avaiable
        /// </summary>
        event EventHandler<DeviceDataEventArgs> AudioDataReceived;
    }
    /// <summary>
    /// Audio interface for transmission of audio data
    /// </summary>
    public interface IAudioTransmit : IAudio
    {
        /// <summary>
        /// Turn on audio transmission
        /// </summary>
        void AudioTransmitOn();
        /// <summary>
        /// Turn off audio transmission
        /// </summary>
        void AudioTransmitOff();
    }
    /// <summary>
    /// Audio interfaces for data transmission
    /// </summary>
    public interface IAudioTransmitData : IAudioTransmit
    {
        /// <summary>
        /// Transmit audio data
        /// </summary>
        /// <param name="audioData">Data</param>
        void AudioTransmit(byte[] audioData);
    }

    /// <summary>
    /// Audio interface for XPort audio
    /// </summary>
    public interface IAudioTransmitStatusEvent : IAudioTransmit
    {
        /// <summary>
        /// Fires when receive status changes
        /// </summary>
        event EventHandler<StatusEventArgs> AudioTransmitStatusChanged;
    }

    /// <summary>
    /// Audio interface for audio play back of WAV files
    /// </summary>
    public interface IAudioPlayWav : IAudio
    {
        /// <summary>
        /// Play a WAV file through the audio device
        /// </summary>
        /// <param name="wavFile"></param>
        void AudioPlayWav(string wavFile);
    }

    /// <summary>
    /// Audio interface for multiple audio devices
    /// </summary>
    public interface IAudioMultipleNumbers : IAudio
    {
        /// <summary>
        /// Audio number
        /// </summary>
        int AudioNumber { get; set; }
    }
    /// <summary>
    /// Audio interface for multiple audio devices that need an extra value
    /// </summary>
    public interface IAudioMultipleNumbersExtraValue : IAudioMultipleNumbers
    {
        /// <summary>
        /// Extra ID value
        /// </summary>
        string AudioExtraValue { get; set; }
    }

    /// <summary>
    /// Audio interface for volume
    /// </summary>
    public interface IAudioTransmitVolume : IAudioTransmit
    {
        /// <summary>
        /// Volume 0 - 100
        /// </summary>
        int AudioTransmitVolume { get; set; }
    }
    /// <summary>
    /// Audio interface for volume
    /// </summary>
    public interface IAudioReceiveVolume : IAudioReceive
    {
        /// <summary>
        /// Volume 0 - 100
        /// </summary>
        int AudioReceiveVolume { get; set; }
    }

    /// <summary>
    /// Configuration of a peripheral device
    /// </summary>
    public interface IDeviceConfigurationPeripheral
    {
        /// <summary>
        /// Display name of the peripheral.
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// Actual input number for the device - located on hardware device
        /// </summary>
        int Input1 { get; set; }
        /// <summary>
        /// Identifier used to match this peripheral during synchronisation.
        /// </summary>
        string SyncIdentifier { get; set; }
        /// <summary>
        /// Extra value associated with the device
        /// </summary>
        string ExtraValue { get; set; }
        /// <summary>
        /// Features associated with this device
        /// </summary>
        DeviceFeature[] Features { get; set; }
    }

    /// <summary>
    /// Device that wants IP address and port of another device
    /// </summary>
    public interface IDeviceURLTemplate : IDevice
    {
        /// <summary>
        /// Template from which the device builds the address of another device.
        /// </summary>
        string DeviceURLTemplate { get; set; }
    }

    /// <summary>
    /// Device that require manual incoming UDP port set
    /// </summary>
    public interface IDeviceRequiresUDPPort
    {
        /// <summary>
        /// Get or set device UDP port
        /// </summary>
        int IncomingUDPPort { get; set; }
    }

    /// <summary>
    /// Camera that may be a multiview
    /// </summary>
    internal interface ICameraIsMultiview
    {
        /// <summary>
        /// Indicates whether a device is a multiview device. This is useful to determine whether or not to change channels, etc. 
        /// </summary>
        bool IsMultiview { get; set; }
    }

    /// <summary>
    /// Device with edges, but restricted to setting the ExtraValue string
    /// </summary>
    public interface IDeviceSetPeripheralExtraValue : IDevice
    {
        /// <summary>
        /// Set the device extra value string
        /// </summary>
        /// <param name="ExtraValue">New extra value represented as a string</param>
        void DeviceSetPeripheralExtraValue(string ExtraValue);        
    }
    /// <summary>
    /// Device that can list all of its devices
    /// </summary>
    public interface IDeviceConfigurationGet : IDevice 
    {
        /// <summary>
        /// Retrieve all devices
        /// </summary>
        /// <returns>Array of device configurations</returns>
        DeviceConfiguration[] DeviceConfigurationGet();
    }

    /// <summary>
    /// Device that must run as administrator
    /// </summary>
    public interface IDeviceCannotRunAsSystem : IDevice
    {
        /// <summary>
        /// True when the device must run as administrator instead of the system account.
        /// </summary>
        bool DeviceMustRunAsAdministrator { get; }
    }

     /// <summary>
    /// Device that can take an HTTP Alarm and evaluate it.
    /// </summary>
    public interface IHTTPAlarm
    {
        /// <summary>
        /// Builds one alarm from the HTTP request headers and body.
        /// </summary>
        MidaDex.Types.IncomingAlarm DecodeHTTPAlarm(System.Collections.Specialized.NameValueCollection RequestHeaders, string RequestContent);
    }

    /// <summary>
    /// Device that can take an HTTP Alarm (with state) and evaluate it.
    /// </summary>
    public interface IHTTPAlarmState
    {
        /// <summary>
        /// Creates the per-device state object, which StateObject then holds across alarms.
        /// </summary>
        object InitializeStateObject();
        object StateObject { get; set; }
	}

#region Backup/Restore
    /// <summary>
    /// Device that can list all of its devices for a site
    /// </summary>
    public interface IDeviceConfigurationGetForSite: IDevice
    {
        /// <summary>
        /// Returns the device configurations belonging to the given site.
        /// </summary>
        DeviceConfiguration[] ConfigurationGetForSite(string Site);
    }

#endregion

#region Return Messages
    /// <summary>
    /// Device that can return a list of incoming alarms as a result of HTTP alarms
    /// </summary>
    public interface IHTTPAlarmMultiple
    {
        /// <summary>
        /// Like DecodeHTTPAlarm, but one request may produce several alarms.
        /// </summary>
        System.Collections.Generic.ICollection<MidaDex.Types.IncomingAlarm> DecodeHTTPAlarmList(System.Collections.Specialized.NameValueCollection RequestHeaders, string RequestContent);
    }

    /// <summary>
    /// Device that can return a result for an HTTP alarm
    /// </summary>
    public interface IHTTPAlarmResult
    {
        /// <summary>
        /// Result reported back for the HTTP alarm.
        /// </summary>
        MidaDex.Types.IncomingAlarmResult AlarmResult { get; set;}
    }

    /// <summary>
    /// Device that is given the host servers when receiving an HTTP alarm
    /// </summary>
    public interface IHTTPAlarmHostServers
    {
        /// <summary>
        /// Host servers supplied to the device when an HTTP alarm is received.
        /// </summary>
        MidaDex.Types.ServerData.ServersDataTable HostServers { get; set; }
    }

    
#endregion
}
