using System;
using System.Linq;
using System.Xml.Serialization;
using MidaDex.Proxy.RalroRoCommander;
using System.Windows.Forms;
using MidaDex.Devices;

namespace MidaDex.Proxy
{
    /// <summary>
    /// Contains the methods that the WCF interface should expose.
    /// </summary>
    [System.ServiceModel.ServiceContract]
    public interface ICommandHandler
    {
        /// <summary>
        /// Create a new the session. Setup indicates what device to connect to, connection
        /// and logon instructions, and such.
        /// </summary>
        /// <param name="serverId"> the Id for the server to use</param>
        /// <param name="settings">Specify the IP and authentication information</param>
        /// <param name="authInfo">for the client.</param>
        /// <returns>Returns a sessionId, or null, if an error occurred during the creation of the session.</returns>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/CreateSession?serverId={serverId}&authInfo={authInfo}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        string CreateSession(long serverId, SessionSettings settings, string authInfo);

        /// <summary>
        /// Create a new the session. Setup indicates what device to connect to, connection
        /// and logon instructions, and such.
        /// </summary>
        /// <param name="settings">Specify the IP and authentication information</param>
        /// <param name="authInfo">for the client.</param>
        /// <returns>Returns a sessionId, or null, if an error occurred during the creation of the session.</returns>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/CreateSessionEx?serverTypeId={serverTypeId}&host={host}&port={port}&userName={userName}&password={password}&extraValue={extraValue}&authInfo={authInfo}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        string CreateSessionEx(int serverTypeId, string host, int port, string userName, string password, string extraValue, string authInfo, SessionSettings settings);

        /// <summary>
        /// Create a new the session. Setup indicates what device to connect to, connection
        /// and logon instructions, and such.
        /// </summary>
        /// <param name="settings">Specify the IP and authentication information</param>
        /// <param name="authInfo">for the client.</param>
        /// <returns>Returns a sessionId, or null, if an error occurred during the creation of the session.</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/CreateSessionEx2?dllFileName={dllFileName}&dllTypeName={dllTypeName}&host={host}&port={port}&userName={userName}&password={password}&extraValue={extraValue}&authInfo={authInfo}&urlTemplate={urlTemplate}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        string CreateSessionEx2(string dllFileName, string dllTypeName, string host, int port, string userName, string password, string extraValue, string authInfo, SessionSettings settings, string urlTemplate);

        /// <summary>
        /// deviceId is a long bound from the query string, so a value that does not convert to a
        /// long fails before the method runs. This is a POST with both inputs in the query and an
        /// empty body. It returns a string, unlike StartMultiCastVideoSession, which takes a string
        /// clientId and returns nothing.
        /// </summary>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/CreateMulticastVideoSession?deviceId={deviceId}&authInfo={authInfo}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        string CreateMulticastVideoSession(long deviceId, string authInfo);
        /// <summary>
        /// The URI path here is spelled StartMultiCastVideoSession, while the create call uses
        /// CreateMulticastVideoSession. Clients must use each path exactly as the template gives
        /// it. This is an ordinary request/reply operation, not one-way, so the caller waits for it
        /// to finish and receives any fault. clientId and deviceId are both read from the query
        /// string.
        /// </summary>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/StartMultiCastVideoSession?clientId={clientId}&deviceId={deviceId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void StartMultiCastVideoSession(string clientId, long deviceId);
        /// <summary>
        /// This has the same shape as CreateMulticastVideoSession: a long deviceId and authInfo in
        /// the query string, an empty POST body, and a string returned as a bare JSON string.
        /// </summary>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/CreateMobileVideoSession?deviceId={deviceId}&authInfo={authInfo}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        string CreateMobileVideoSession(long deviceId, string authInfo);
        /// <summary>
        /// This has the same shape as StartMultiCastVideoSession: clientId and deviceId come from
        /// the query string. The void result is still a request/reply call, so the caller blocks
        /// until the operation completes.
        /// </summary>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/StartMobileVideoSession?clientId={clientId}&deviceId={deviceId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void StartMobileVideoSession(string clientId, long deviceId);

        /// <summary>
        /// This is the only one-way operation in the contract, which is why it returns void and
        /// cannot be given a return value or out parameters without removing IsOneWay. Over HTTP
        /// the host answers 202 Accepted once the message is received, before the operation body
        /// has run. A caller therefore gets no result, and no fault if the recorder session fails
        /// to start. Everything the operation needs (responseActionId, eventRecordId, authInfo)
        /// travels in the query string, so the POST body is empty. Each name inside braces must
        /// keep matching a parameter name, or WCF rejects the contract when the host opens.
        /// </summary>
        [System.ServiceModel.OperationContract(IsOneWay=true)]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/CreateRecorderSession?responseActionId={responseActionId}&eventRecordId={eventRecordId}&authInfo={authInfo}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void CreateRecorderSession(long responseActionId, long eventRecordId, string authInfo);

        /// <summary>
        /// Destroys the indicated session. Will stop any outstanding worker jobs, as well as any
        /// pending operations in progress (if the device supports it).
        /// </summary>
        /// <param name="sessionId">The session id to destroy</param>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/DestroySession?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        void DestroySession(string sessionId);

        /// <summary>
        /// This is a POST with workerId as the only query value. It is keyed by worker rather than
        /// session, so it ends one worker without taking a sessionId. DestroySession is the
        /// session-level counterpart. The void result is not one-way, so failures reach the caller.
        /// </summary>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/DestroyWorker?workerId={workerId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void DestroyWorker(string workerId);

        /// <summary>
        /// Sends a "heart beat" to the indicated session. The heart beat indicates that the client
        /// is still active, and if the heart beat is missing for a preset number of milliseconds,
        /// the session is removed (together with any worker processes that are still active).
        /// </summary>
        /// <param name="sessionId">The session id to send the heart beat to</param>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/HeartBeat?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        void HeartBeat(string sessionId);

        /// <summary>
        /// Check if it is  OK to start a video stream. To be used for devices like the "local USB video device".
        /// </summary>
        /// <returns>Returns true if it is OK to start the video stream, false if not.</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebGet(UriTemplate = "/IsVideoStreamConnected?clientGuid={clientGuid}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        bool IsVideoStreamConnected(string clientGuid);

        /// <summary>
        /// Check if the device supports Connect/Disconnect. Devices that don't support this instruction
        /// typically connect when you start an operation (e.g. camera play), and disconnect automatically
        /// after a certain period of inactivity. The client, however, non-the-less has to issue a Disconnect
        /// instruction to ensure the device is properly disconnected.
        /// </summary>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/SupportsDeviceConnectDisconnect?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        bool SupportsDeviceConnectDisconnect(string sessionId);

        /// <summary>
        /// Set the time (in milliseconds) before a device is automatically disconnected after use. If no parameter at all (or
        /// -1) is specified, the device may be disconnected at any time, without waiting for the client to issue the actual
        /// disconnect instruction.
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="timeout"></param>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/SetDeviceTimeout?sessionId={sessionId}&timeout={timeout}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        void SetDeviceTimeout(string sessionId, int timeout);

        /// <summary>
        /// Get the time (in milliseconds) before a device is automatically disconnected after use. If the return value is -1,
        /// the device may be disconnected at any time, without waiting for the client to issue the actual
        /// disconnect instruction.
        /// </summary>
        /// <param name="sessionId"></param>
        [System.ServiceModel.Web.WebGet(UriTemplate = "/GetDeviceTimeout?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        int GetDeviceTimeout(string sessionId);

        /// <summary>
        /// Connect to the device.
        /// </summary>
        /// <param name="sessionId"></param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/DeviceConnect?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void DeviceConnect(string sessionId);

        /// <summary>
        /// Disconnect from the device.
        /// </summary>
        /// <param name="sessionId"></param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/DeviceDisconnect?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void DeviceDisconnect(string sessionId);


        /// <summary>
        /// Indicate if the device supports a "live", i.e. continous play.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <returns>Returns true if the device supports a "live" video play.</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/SupportsCameraLive?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        bool SupportsCameraLive(string sessionId);

        /// <summary>
        /// Start a "live" video play. Typically, a device would use a -1 as a cameraNumber, but this is up
        /// to the device to implement (meaning it may be ignored).
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about.</param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/CameraStartLive?sessionId={sessionId}&deviceId={deviceId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json, BodyStyle=System.ServiceModel.Web.WebMessageBodyStyle.Wrapped)]
        void CameraStartLive(string sessionId, long? eventRecordId, long deviceId, params string[] args);

        /// <summary>
        /// Stop a "live" video play on a previously started camera device.
        /// </summary>
        /// <param name="sessionId"></param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/CameraStop?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void CameraStop(string sessionId);

        /// <summary>
        /// Check if the device supports switching between cameras. Some devices (such as PTZ's) have one camera, hub
        /// devices (such as DVR's) may have many. To instruct which camera to play, use SetCameraNumber, described below.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about.</param>
        /// <returns></returns>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/SupportsCameraSwitching?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        bool SupportsCameraSwitching(string sessionId);

        /// <summary>
        /// Instructs the device to play a certain camera. It takes a camera number. Devices other than
        /// PTZ's or DVR's or other CCTV type devices may implement this type of functionality in
        /// different ways. A chat server may implement this by specifying a chat room to join.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query for.</param>
        /// <param name="cameraNumber">The camera number. Devices may use 0 to indicate the full screen, allowing the user
        /// to select a u.</param>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/SetCameraNumber?sessionId={sessionId}&cameraNumber={cameraNumber}&deviceId={deviceId}", BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped, RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        void SetCameraNumber(string sessionId, int cameraNumber, long? eventRecordId, long deviceId, params string[] args);

        /// <summary>
        /// Instructs the device to play a certain camera. It takes a camera number. Devices other than
        /// PTZ's or DVR's or other CCTV type devices may implement this type of functionality in
        /// different ways. A chat server may implement this by specifying a chat room to join.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query for.</param>
        /// <param name="cameraNumber">The camera number. Devices may use 0 to indicate the full screen, allowing the user
        /// to select a u.</param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/SetCameraNumberExtraValue?sessionId={sessionId}&cameraNumber={cameraNumber}&extraValue={extraValue}&deviceId={deviceId}", BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped, RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void SetCameraNumberExtraValue(string sessionId, int cameraNumber, string extraValue, long? eventRecordId, long deviceId, params string[] args);

        /// <summary>
        /// Gets the current camera selection on the device. The range the device support is indicated in parameter
        /// minCameraNumber and maxCameraNumber.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query for.</param>
        /// <returns>Returns the camera number of the camera or -1 to indicate that no (specific) camera is selected currently.</returns>
        [System.ServiceModel.Web.WebGet(UriTemplate = "/GetCameraNumber?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        int GetCameraNumber(string sessionId);

        /// <summary>
        /// This addresses the request by workerId, where GetCameraNumber uses a sessionId. The same
        /// camera number can therefore be read from a worker handle without a session id. It is a
        /// GET (WebGet), so it carries no body, and workerId is the only input. The int result is
        /// sent as a bare JSON number.
        /// </summary>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebGet(UriTemplate = "/GetCameraNumberForWorker?workerId={workerId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        int GetCameraNumberForWorker(string workerId);

        /// <summary>
        /// Select a variable amount of camera's. This can be useful for DVR, since it is now possible to view more than one
        /// camera simultaneous. 
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query for.</param>
        /// <param name="cameraNumbers">A set of camera numbers. A device that doesn't support multiple cameras may simply choose
        /// the first element of the array and use that for SetCameraNumber.</param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/SetCameraMultiple?sessionId={sessionId}&deviceId={deviceId}", BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped, RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void SetCameraMultiple(string sessionId, int[] cameraNumbers, long? eventRecordId, long deviceId, params string[] args);

        /// <summary>
        /// Only sessionId and deviceId are bound from the query string. The other four parameters
        /// (cameraNumbers, extraValues, eventRecordId, args) come from the request body. WCF allows
        /// more than one body parameter only with the Wrapped body style, so removing BodyStyle
        /// here makes the host fail on open. In the wrapped JSON body each value sits under its
        /// parameter name, for example
        /// {"cameraNumbers":[1,2],"extraValues":["a","b"],"eventRecordId":null,"args":[]}. Renaming
        /// a parameter therefore changes the JSON member clients must send. The contract pairs the
        /// two arrays by nothing but position. eventRecordId is nullable, so it may be sent as
        /// null. The params keyword on args only affects C# callers of the interface; over the wire
        /// it is an ordinary JSON array.
        /// </summary>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/SetCameraMultipleExtraValue?sessionId={sessionId}&deviceId={deviceId}", BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped, RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void SetCameraMultipleExtraValue(string sessionId, int[] cameraNumbers, string[] extraValues, long? eventRecordId, long deviceId, params string[] args);

        /// <summary>
        /// Get  currently currently selected cameras.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query for.</param>
        /// <returns>Returns an array containing the camera numbers being displayed currently. Returns null
        /// if no cameras are currently being displayed.</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebGet(UriTemplate = "/GetCameraMultiple?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        int[] GetCameraMultiple(string sessionId);

        /// <summary>
        /// Check to see if the device supports camera splits.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query for.</param>
        /// <returns>Returns true if the device supports camera splits, false if not.</returns>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/SupportsCameraSplits?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        bool SupportsCameraSplits(string sessionId);

        /// <summary>
        /// Set the video quality to one of the available qualities.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query for.</param>
        /// <param name="quality">the quality setting</param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/SetCameraQuality?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void SetCameraQuality(string sessionId, Quality quality);

        /// <summary>
        /// Get the current video quality.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query for.</param>
        /// <returns>The quality.</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebGet(UriTemplate = "/GetCameraQuality?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        Quality GetCameraQuality(string sessionId);

        /// <summary>
        /// Check to see if the device supports camera quality changes.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query for.</param>
        /// <returns>Returns true if the device supports quality changes, false if not.</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebGet(UriTemplate = "/SupportsCameraQualityChange?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        bool SupportsCameraQualityChange(string sessionId);

        /// <summary>
        /// Stores the camera image to a file on file system.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query for.</param>
        /// <param name="fileName">the filename of the image with its complete path. Jpeg format is the only one 
        /// supported currently</param>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/CameraSaveImage?sessionId={sessionId}&fileName={fileName}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        void CameraSaveImage(string sessionId, string fileName);

        /// <summary>
        /// Check to see if the device supports camera image save
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query for.</param>
        /// <returns>true if the device supports the API to store a camera image to file system</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebGet(UriTemplate = "/SupportsCameraSaveImage?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        bool SupportsCameraSaveImage(string sessionId);

        /// <summary>
        /// Sets a referance image from image database of a device for change detection
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query for.</param>
        /// <param name="deviceId">The device id for which the image is to be changed detected</param>
        /// <param name="settingNumber">The set number on image db</param>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/CameraSaveRefShot?sessionId={sessionId}&deviceId={deviceId}&settingNumber={settingNumber}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        void CameraSaveRefShot(string sessionId, int deviceId, int settingNumber);

        /// <summary>
        /// Creates new referance image from current device image. The referance image is made default based on isDefault flag
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query for.</param>
        /// <param name="deviceId">The device id for which the image is to be changed detected</param>
        /// <param name="isDefault">The flag to check if the new shot is to be made default</param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/CameraSaveNewRefShot?sessionId={sessionId}&deviceId={deviceId}&isDefault={isDefault}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void CameraSaveNewRefShot(string sessionId, int deviceId, bool isDefault);

        /// <summary>
        /// Check to see if the device supports playing recorded "back in time" video
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query for.</param>
        /// <returns>true if the device supports the playing recorded clips</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/SupportsBackInTime?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        bool SupportsBackInTime(string sessionId);

        /// <summary>
        /// Starts playing a recorded clip. This is a new API and not all devices may support this. Verify this using
        /// SupportsBackInTime()
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query for.</param>
        /// <param name="start">The start time. This is a Universal time that may not be valid in other regions.</param>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/CameraBackInTimeStart?sessionId={sessionId}&start={start}&deviceId={deviceId}", BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped, RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        void CameraBackInTimeStart(string sessionId, DateTime start, long? eventRecordId, long deviceId, params string[] args);

        /// <summary>
        /// Indicate if the Output type (Relay/IO) if supported
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <returns>Returns true if the device supports Output/Input functionality.</returns>
        [System.ServiceModel.Web.WebGet(UriTemplate = "/SupportsOutputType?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        bool SupportsOutputType(string sessionId);

        /// <summary>
        /// Indicate if the device supports multiple relays
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <returns>Returns true if the device supports multiple relays.</returns>
        [System.ServiceModel.Web.WebGet(UriTemplate = "/SupportsMultipleRelays?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        bool SupportsMultipleRelays(string sessionId);

        /// <summary>
        /// Indicate if the device supports relay on / off functionality
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <returns>Returns true if the device supports output on /off.</returns>

        [System.ServiceModel.Web.WebGet(UriTemplate = "/SupportsRelayOnOff?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        bool SupportsRelayOnOff(string sessionId);

        /// <summary>
        /// Indicate if the device supports relay pulsa functionality
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <returns>Returns true if the device supports output pulse.</returns>
        [System.ServiceModel.Web.WebGet(UriTemplate = "/SupportsRelayPulse?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        bool SupportsRelayPulse(string sessionId);

        /// <summary>
        /// Indicate if the device supports getting Output State information
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <returns>Returns true if the device supports getting output states.</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebGet(UriTemplate = "/SupportsOutputStateReporting?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        bool SupportsOutputStateReporting(string sessionId);

        /// <summary>
        /// Sets the Id/number of the output relay.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <param name="outputNumber">The output number</param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/SetOutputNumber?sessionId={sessionId}&outputNumber={outputNumber}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void SetOutputNumber(string sessionId, int outputNumber);

        /// <summary>
        /// Sets the output Id
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <param name="extraValue">Identifies output id of a device </param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/SetOutputNumberExtraValue?sessionId={sessionId}&outputNumber={outputNumber}&extraValue={extraValue}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void SetOutputNumberExtraValue(string sessionId, int outputNumber, string extraValue);

        /// <summary>
        /// Check if the device supports extra output id for relays. Devices that don't support this instruction
        /// will not have a active extraValue parameter. Relay operations ignores this parameter in that case.
        /// </summary>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        [System.ServiceModel.Web.WebGet(UriTemplate = "/SupportsExtraOutputId?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        bool SupportsExtraOutputId(string sessionId);

        /// <summary>
        /// Sets the Id for extra output mapping of relay
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <param name="outputNumber">The output number</param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/SetExtraOutputNumber?sessionId={sessionId}&outputNumber={outputNumber}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void SetExtraOutputNumber(string sessionId, int outputNumber);

        /// <summary>
        /// Sets the type (Input/Output), of input or output devices with a mulitpurpose controller.
        /// </summary>
        /// <param name="sesionId">The sessionId identify the device to query about</sessionId></param>
        /// <param name="type">Type of Input/Output</sessionId></param> 
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/SetOutputType?sessionId={sesionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        void SetOutputType(string sesionId, OutputType type);
    
        /// <summary>
        /// Gets the current output division Id/number.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <returns>Returns the output number currently in use.</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebGet(UriTemplate = "/GetOutputNumber?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        int GetOutputNumber(string sessionId);

        /// <summary>
        /// Pulsate output for a predefined time.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/OutputPulse?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void OutputPulse(string sessionId);

        /// <summary>
        /// Pulsate output for a predefined time.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <param name="input1">The mulktipurpose input number (GND)</sessionId></param>
        /// <param name="input2">The mulktipurpose input number (5v)</sessionId></param>
        /// <param name="outputType">The type of output the control is to be switched</sessionId></param> 
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/OutputPulseExt?sessionId={sessionId}&input1={input1}&input2={input2}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        void OutputPulseExt(string sessionId, int input1, int input2, OutputType outputType);

        /// <summary>
        /// sessionId, input1, input2 and extraValue are bound from the query string, and
        /// outputType, which is not in the template, is read from the request body. The default
        /// Bare body style allows exactly one body parameter, so adding a second parameter that is
        /// not in the template also needs BodyStyle Wrapped. With the JSON serializer an enum such
        /// as OutputType is written and read as its underlying number, not its name. Reordering or
        /// renumbering OutputType members therefore changes what existing clients' bodies mean.
        /// This is the extraValue variant of OutputPulseExt, whose template has no extraValue
        /// variable.
        /// </summary>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/OutputPulseExtraValue?sessionId={sessionId}&input1={input1}&input2={input2}&extraValue={extraValue}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void OutputPulseExtraValue(string sessionId, int input1, int input2, string extraValue, OutputType outputType);

        /// <summary>
        /// Turn output on.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/OutputOn?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        void OutputOn(string sessionId);

        /// <summary>
        /// Turn output on.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <param name="input1">The mulktipurpose input number (GND)</sessionId></param>
        /// <param name="input2">The mulktipurpose input number (5v)</sessionId></param>
        /// <param name="outputType">The type of output the control is to be switched</sessionId></param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/OutputOnExt?sessionId={sessionId}&input1={input1}&input2={input2}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void OutputOnExt(string sessionId, int input1, int input2, OutputType outputType);

        /// <summary>
        /// The binding rules match OutputPulseExtraValue: sessionId, input1, input2 and extraValue
        /// come from the query string, and the OutputType comes alone in the bare JSON body as its
        /// numeric value. Since input1 and input2 are int, a query value that is not a valid
        /// integer fails conversion before the method is reached. The template must keep the names
        /// input1, input2 and extraValue exactly as the parameters are named.
        /// </summary>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/OutputOnExtraValue?sessionId={sessionId}&input1={input1}&input2={input2}&extraValue={extraValue}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        void OutputOnExtraValue(string sessionId, int input1, int input2, string extraValue, OutputType outputType);

        /// <summary>
        /// Turn output off.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/OutputOff?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        void OutputOff(string sessionId);

        /// <summary>
        /// Turn output off.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <param name="input1">The mulktipurpose input number (GND)</sessionId></param>
        /// <param name="input2">The mulktipurpose input number (5v)</sessionId></param>
        /// <param name="outputType">The type of output the control is to be switched</sessionId></param>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/OutputOffExt?sessionId={sessionId}&input1={input1}&input2={input2}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        void OutputOffExt(string sessionId, int input1, int input2, OutputType outputType);

        /// <summary>
        /// This uses the same shape as OutputOnExtraValue and OutputPulseExtraValue, with four
        /// query-string values and the OutputType as a single bare body value. Keeping the three
        /// ExtraValue operations identical in shape lets a client build all three requests the same
        /// way. Adding a body parameter to only one of them breaks that symmetry and needs the
        /// Wrapped body style.
        /// </summary>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/OutputOffExtraValue?sessionId={sessionId}&input1={input1}&input2={input2}&extraValue={extraValue}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void OutputOffExtraValue(string sessionId, int input1, int input2, string extraValue, OutputType outputType);

        /// <summary>
        /// Returns the current state of reported outputs. 
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <returns></returns>

        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/OutputGetState?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        OutputState OutputGetState(string sessionId);

        /// <summary>
        /// Indicate if the device supports controlling the speed on the PTZ.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <returns>Returns true if the device supports controlling the speed on the PTZ.</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebGet(UriTemplate = "/SupportsPTZSpeed?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        bool SupportsPTZSpeed(string sessionId);

        /// <summary>
        /// Indicate if the device supports moving the camera in multiple directions.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <returns>Returns true if the device supports moving camera in multiple directions, false otherwise.</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebGet(UriTemplate = "/SupportsTelemetryMove?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        bool SupportsTelemetryMove(string sessionId);

        /// <summary>
        /// Indicate if the device supports a zooming functionality.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <returns>Returns true if the device supports zooming, false otherwise.</returns>
        [System.ServiceModel.Web.WebGet(UriTemplate = "/SupportsTelemetryZoom?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        bool SupportsTelemetryZoom(string sessionId);

        /// <summary>
        /// Check if the device supports telemetry on multiple cameras. 
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <returns>Returns true if the device supports multiple cameras for telemetry.</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebGet(UriTemplate = "/SupportsTelemetryMultiple?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        bool SupportsTelemetryMultiple(string sessionId);

        /// <summary>
        /// Set the telemetry number (current camera).
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <param name="telemetryNumber">The camera number to select.</param>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/SetTelemetryNumber?sessionId={sessionId}&telemetryNumber={telemetryNumber}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        void SetTelemetryNumber(string sessionId, int telemetryNumber);

        /// <summary>
        /// Get the current telemetry camera number.
        /// </summary>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebGet(UriTemplate = "/GetTelemetryNumber?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        int GetTelemetryNumber(string sessionId);

        /// <summary>
        /// Set the speed of the PTZ motors. This is different than, for instance, zoom speed. Parameter speed may have a value of 
        /// "Slow", "Medium", or "Fast".
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <param name="speed">The speed of the motor.</param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/SetTelemetrySpeed?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void SetTelemetrySpeed(string sessionId, Speed speed);

        /// <summary>
        /// Get the speed of the PTZ motors. 
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <returns>Returns the speed.</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebGet(UriTemplate = "/GetTelemetrySpeed?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        Speed GetTelemetrySpeed(string sessionId);

        /// <summary>
        /// Move the current PTZ in's a given direction. To stop the movement, call TelemetryMoveStop. The following directions are supported:
        /// Up, Down, Left, Right, UpLeft, UpRight, DownLeft, and DownRight.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <param name="direction">the direction</param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/TelemetryMove?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void TelemetryMove(string sessionId, Direction direction);

        /// <summary>
        /// Stop moving a a PTZ camera.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/TelemetryMoveStop?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void TelemetryMoveStop(string sessionId);

        /// <summary>
        /// Zoom out the camera. To stop the zooming, call TelemetryZoomStop.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/TelemetryZoomWide?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void TelemetryZoomWide(string sessionId);

        /// <summary>
        /// Zoom in the camera. To stop the zooming, call TelemetryZoomStop.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/TelemetryZoomTele?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void TelemetryZoomTele(string sessionId);

        /// <summary>
        /// Stop zooming.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/TelemetryZoomStop?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void TelemetryZoomStop(string sessionId);

        /// <summary>
        /// Indicates if the device supports Go To.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <returns>Returns true if the device supports going to preset.</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebGet(UriTemplate = "/SupportsPresetGoto?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        bool SupportsPresetGoto(string sessionId);

        /// <summary>
        /// Indicates if the device supports Save.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <returns>Returns true if the device supports saving presets.</returns>
        [System.ServiceModel.Web.WebGet(UriTemplate = "/SupportsPresetSave?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        bool SupportsPresetSave(string sessionId);

        /// <summary>
        /// Save the current preset with a given number.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <param name="presetNumber">The camera's preset number.</param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/PresetSave?sessionId={sessionId}&presetNumber={presetNumber}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void PresetSave(string sessionId, int presetNumber);

        /// <summary>
        /// Goes to a specific preset with a given number.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <param name="presetNumber">The preset number.</param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/PresetGoTo?sessionId={sessionId}&presetNumber={presetNumber}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void PresetGoTo(string sessionId, int presetNumber);

        /// <summary>
        /// Indicate if the device supports listening from multiple audio devices.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <returns>Returns true if the device supports listening to multiple audio sources.</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebGet(UriTemplate = "/SupportsAudioMultipleNumbers?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        bool SupportsAudioMultipleNumbers(string sessionId);

        /// <summary>
        /// Check if the device supports audio transmit. Audio transmit is diplex, meaning
        /// the client can use both the audio receive and transmit instructions.
        /// </summary>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        [System.ServiceModel.Web.WebGet(UriTemplate = "/SupportsAudioTransmit?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        bool SupportsAudioTransmit(string sessionId);

        /// <summary>
        /// Check if the device supports audio receive. Audio receive is diplex, meaning
        /// the client can use both the audio receive and transmit instructions.
        /// </summary>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebGet(UriTemplate = "/SupportsAudioReceive?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        bool SupportsAudioReceive(string sessionId);

        /// <summary>
        /// Starts the transmission of outgoing audio (FROM the proxy, TO the device).
        /// </summary>
        /// <param name="sessiondId">The sessionId identify the device to query about</sessionId></param>
        /// <param name="audioNumber">The index into the array of selective audio devices.</param>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/AudioTransmitOn?sessionId={sessiondId}&audioNumber={audioNumber}", BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped, RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        void AudioTransmitOn(string sessiondId, int audioNumber, long? eventRecordId, params string[] args);

        /// <summary>
        /// Starts the transmission of outgoing audio (FROM the proxy, TO the device).
        /// </summary>
        /// <param name="sessiondId">The sessionId identify the device to query about</sessionId></param>
        /// <param name="audioNumber">The index into the array of selective audio devices.</param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/AudioTransmitOnExtraValue?sessionId={sessiondId}&audioNumber={audioNumber}&extraValue={extraValue}", BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped, RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void AudioTransmitOnExtraValue(string sessiondId, int audioNumber, string extraValue, long? eventRecordId, params string[] args);

        /// <summary>
        /// Stops the transmission of outgoing audio (eg. from the computer microphone, to the device's speaker).
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/AudioTransmitOff?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        void AudioTransmitOff(string sessionId);

        /// <summary>
        /// Starts reception of audio data from a device (eg. from a device microphone, to the computer's speakers).
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <param name="audioNumber">The index into the array of selective audio devices.</param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/AudioReceiveOn?sessionId={sessionId}&audioNumber={audioNumber}", BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped, RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void AudioReceiveOn(string sessionId, int audioNumber, long? eventRecordId, params string[] args);

        /// <summary>
        /// Starts reception of audio data from a device (eg. from a device microphone, to the computer's speakers).
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <param name="audioNumber">The index into the array of selective audio devices.</param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/AudioReceiveOnExtraValue?sessionId={sessionId}&audioNumber={audioNumber}&extraValue={extraValue}", BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped, RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void AudioReceiveOnExtraValue(string sessionId, int audioNumber, string extraValue, long? eventRecordId, params string[] args);

        /// <summary>
        /// Stops reception of audio data from a device (eg. from a device microphone, to the computer's speakers).
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/AudioReceiveOff?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        void AudioReceiveOff(string sessionId);

        /// <summary>
        /// Transmits audio to a remote device (if the device supports audio transmit command).
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <param name="audioData">The device-specific audio data.</param>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/TransmitAudio?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        void TransmitAudio(string sessionId, byte[] audioData);

        /// <summary>
        /// Check to see if the device supports Configuration fingerprint to be sent
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <returns>Returns true if the device supports configuration finger print evaluations.</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebGet(UriTemplate = "/SupportsDeviceConfigGet?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        bool SupportsDeviceConfigGet(string sessionId);

        /// <summary>
        /// Gets the current configuration fingerprint.
        /// </summary>
        /// <param name="sessionId">The sessionId identify the device to query about</sessionId></param>
        /// <returns>Returns a fingerprint (checksum) identifying current configuration. If this value changes,
        /// the client should retrieve a n=new config and restart the video-player.</returns>
        [System.ServiceModel.Web.WebGet(UriTemplate = "/DeviceConfigGet?sessionId={sessionId}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        string DeviceConfigGet(string sessionId);

        /// <summary>
        /// This is a GET whose host and port come from the query string. port is an int, so a
        /// non-numeric port fails conversion before the method runs. No session id is involved, so
        /// it can be called before any CreateSession variant. The ConnectionTestResult is returned
        /// as its JSON serialization, so renaming its serialized members changes the response
        /// clients parse.
        /// </summary>
        [System.ServiceModel.Web.WebGet(UriTemplate = "/ConnectionTest?host={host}&port={port}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        ConnectionTestResult ConnectionTest(string host, int port);

        /// <summary>
        /// This is a GET keyed by clientGuid rather than a sessionId. The string[] result is
        /// serialized as a JSON array of strings.
        /// </summary>
        [System.ServiceModel.Web.WebGet(UriTemplate = "/GetImplementedInterfaces?clientGuid={clientGuid}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        string[] GetImplementedInterfaces(string clientGuid);

        /// <summary>
        /// This is a POST (the WebInvoke default) whose two inputs, username and password, are both
        /// bound from the query string, so the body is empty. The string result is returned as a
        /// bare JSON string. Renaming either parameter requires the same change to the template
        /// variable, since WCF binds query variables to parameters by name.
        /// </summary>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/GetDebugInformation?username={username}&password={password}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        string GetDebugInformation(string username, string password);

        /// <summary>
        /// notificationMessage is the only parameter not named in the template. With the default
        /// Bare body style the whole request body is the JSON serialization of NotificationMessage,
        /// with no wrapping object around it. A second body parameter would need BodyStyle Wrapped,
        /// which also changes the expected body to an object keyed by parameter names. The bool
        /// result is likewise returned bare, as the JSON literal true or false. clientGuid travels
        /// in the query string.
        /// </summary>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/SendMessage?clientGuid={clientGuid}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        bool SendMessage(string clientGuid, NotificationMessage notificationMessage);

        /// <summary>
        /// The query variable NotificationMessageTemplateID must keep naming the parameter of the
        /// same name. A template variable with no matching parameter makes WCF reject the contract
        /// when the host opens. The id is a long, so a value that does not convert to a long fails
        /// before the method runs. Both inputs are in the query string, so unlike SendMessage this
        /// POST has an empty body, and the bool result comes back as a bare JSON literal.
        /// </summary>
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "/SendMessageTemplate?clientGuid={clientGuid}&NotificationMessageTemplateID={NotificationMessageTemplateID}", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [System.ServiceModel.OperationContract]
        bool SendMessageTemplate(string clientGuid, long NotificationMessageTemplateID);
    }

}
