#region File Header

using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;

using MidaDex.Proxy.Behavior;
using MidaDex.Proxy.Cryptography;
using MidaDex.Proxy.Database;
using MidaDex.Proxy.Device_Control;
using MidaDex.Proxy.RemoteProxy;
using MidaDex.Proxy.RalroRoCommander;

using MidaDex.Devices;
using MidaDex.Media;

#endregion

namespace MidaDex.Proxy
{
    /// <summary>
    /// Per-call instancing gives every request a fresh CommandHandler with no instance state. State
    /// shared between requests lives only in static singletons such as DeviceControllers.Instance,
    /// and because ConcurrencyMode.Multiple lets requests run at once, the camera operations guard
    /// that registry with its write lock. AddressFilterMode.Any accepts messages whatever their To
    /// address.
    /// </summary>
    [WcfErrorBehaviorAttribute,
     WcfFlashFaultBehaviorAttribute, ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false, AddressFilterMode = AddressFilterMode.Any)]
    public class CommandHandler : ICommandHandler, IPolicyRetriever
    {
        private const string CRYPTO_KEY = "<crypto-key>";

        #region Login

        /// <summary>
        /// Resolves the caller's credentials from authInfo for one server. The pass-through key,
        /// compared case-insensitively, or a serverId of -1 skips verification and yields empty
        /// strings. Otherwise authInfo is decrypted, split into lines and checked with
        /// DataFactory.CheckUserDetails before the user name and password are handed back through
        /// the out parameters. Any failure goes to HandleException, which throws, so callers never
        /// receive half-filled credentials.
        /// </summary>
        private void CheckLogin (long serverId, string authInfo, out string user, out string password)
        {
            try
            {
                DeviceProxy.Log("Attempting to authenticate user");

                // Either condition ends the check here with empty credentials. SetupUserInfo
                // treats empty credentials as nothing to inject, so the session keeps whatever
                // User and Password it was built with.
                if (authInfo.Equals("<pass-through-key>", StringComparison.OrdinalIgnoreCase) ||
                    serverId == -1) //If a pass-through key is sent, accept it and do not check, this key will mainly be used by Mobile clients
                {
                    DeviceProxy.Log("Not performing user authentication check");

                    user = "";
                    password = "";
                    return;
                }

                // Reached only when authInfo is not the pass-through key and a real server id was
                // given; an empty string fails here with ArgumentNullException instead of reaching
                // the decryption step.
                if(string.IsNullOrEmpty(authInfo))
                    throw new ArgumentNullException("AuthInfo", "Not authentication information specified");

                // The decrypted text is expected to hold its fields on separate CRLF-delimited
                // lines; a decryption failure propagates to the catch below like any other error.
                string credentials = Crypto.Decrypt(authInfo, "<decryption-key>");

                // RemoveEmptyEntries drops blank lines before the count is checked. For example
                // "user1\r\npw\r\nx" gives three entries and passes, while "user1\r\n\r\npw" gives
                // only two and is rejected as invalid. Only the first two entries are read here.
                string[] authData = credentials.Split (new[]{ "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                if (authData.Length < 3)
                    throw new UnauthorizedAccessException("Invalid user authentication information.");

                string username = authData [0];
                string plainPassword = authData [1];

                if (string.IsNullOrEmpty(username))
                    throw new ArgumentNullException ("Username", "No username provided.");

                if (string.IsNullOrEmpty(plainPassword))
                    throw new ArgumentNullException ("Password", "No password provided.");
                
                // Validation against the stored users is scoped to serverId. The out parameters
                // are assigned only after this call returns without throwing, so a rejected login
                // never leaks the decrypted values to the caller.
                DataFactory.CheckUserDetails(username, plainPassword, serverId);
                user = username;
                password = plainPassword;
                DeviceProxy.Log("User fully authenticated.");
            }
            catch (Exception ex)
            {                
                // HandleException wraps ex in a new Exception carrying this message and always
                // throws it, so the error leaves CheckLogin wrapped with the "Failed user
                // authentication" text and the original as InnerException.
                HandleException (String.Format ("Failed user authentication ({0})", ex.Message), ex);
                throw ex;
            }
        }

        /// <summary>
        /// Reads the ProxyClientVersion SOAP header, in the empty namespace, from the current WCF
        /// operation context and returns its string value, or null when the header is absent. Other
        /// failures, such as there being no current operation context, go through HandleException
        /// and therefore throw.
        /// </summary>
        private string GetProxyClientVersion()
        {
            try
            {
                var incomingHeaders = OperationContext.Current.IncomingMessageHeaders;
                var index = incomingHeaders.FindHeader("ProxyClientVersion", "");
                // FindHeader returns -1 when no header with that name and namespace exists. That
                // case is not treated as an error; it simply means the client sent no version.
                if (index == -1)
                    return null;
                return incomingHeaders.GetHeader<String>(index);
            }
            catch (Exception ex)
            {
                HandleException("Failed to get proxy client version", ex);
                return null;
            }

        }

        /// <summary>
        /// True only when the client sent a ProxyClientVersion header whose value begins with
        /// "API", ignoring case. "api-tester" and "API" pass, while a missing header (null), an
        /// empty value or "Web-API" do not. DeviceDisconnect and CameraStop use this as an extra
        /// gate before they act on the device.
        /// </summary>
        private bool ClientIsAPITester()
        {
            try
            {
                string clientVersion = GetProxyClientVersion ();
                return !string.IsNullOrEmpty (clientVersion) && clientVersion.StartsWith ("API", StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception ex)
            {
                HandleException ("Failed API tester check", ex);
                return false;
            }
        }
        #endregion
        #region Session

        /// <summary>
        /// Opens a unicast session to a server stored in the database, identified by serverId. The
        /// server id is also passed to SpawnSession, so CheckLogin validates authInfo against that
        /// server. The method returns the string produced by
        /// DeviceControllers.CreateDeviceController.
        /// </summary>
        public string CreateSession(long serverId, RalroRoCommander.SessionSettings settings, string authInfo)
        {
            try
            {
                var sessionParams = new SessionParams (serverId);
                sessionParams.ClientSettings = settings;
                sessionParams.AuthInfo = authInfo;
                sessionParams.WorkerType = WorkerType.Unicast;
                // Set true for every session built from a serverId or a serverTypeId;
                // CreateSessionEx2, which names an integration DLL directly, is the one creator
                // that sets it false.
                sessionParams.RequiresDatabaseAccess = true;

                return SpawnSession(sessionParams, serverId);
            }
            catch (Exception ex)
            {
                HandleException(String.Format("Failed to create session({0}])", ex.Message), ex);
                return null;
            }
        }

        /// <summary>
        /// Opens a unicast session from explicit connection details (server type id, host, port,
        /// user, password, extra value) instead of a stored server record. No serverId is passed to
        /// SpawnSession, so it defaults to -1. CheckLogin then skips credential checking and
        /// returns empty credentials, and SetupUserInfo leaves userName and password exactly as
        /// given.
        /// </summary>
        public string CreateSessionEx(int serverTypeId, string host, int port, string userName, string password, string extraValue, string authInfo, RalroRoCommander.SessionSettings settings)
        {
            try
            {
                var sessionParams = new SessionParams (serverTypeId, host, port, userName, password, extraValue);
                sessionParams.ClientSettings = settings;
                sessionParams.AuthInfo = authInfo;
                sessionParams.WorkerType = WorkerType.Unicast;
                sessionParams.RequiresDatabaseAccess = true;

                return SpawnSession (sessionParams);
            }
            catch (Exception ex)
            {
                // The failure message names the target host and port. HandleException throws it,
                // so the caller receives the connection failure as an exception.
                HandleException(String.Format("Failed to connect to {0}:{1}", host, port), ex);
                return null;
            }
        }

        /// <summary>
        /// Works like CreateSessionEx, but the device integration is named directly by DLL file and
        /// type name, and a URL template is stored on the session parameters. serverId again
        /// defaults to -1 in SpawnSession, with the same effect on credential checking.
        /// </summary>
        public string CreateSessionEx2(string dllFileName, string dllTypeName, string host, int port, string userName, string password, string extraValue, string authInfo, RalroRoCommander.SessionSettings settings, string urlTemplate)
        {
            try
            {
                var sessionParams = new SessionParams (dllFileName, dllTypeName, host, port, userName, password, extraValue);
                sessionParams.ClientSettings = settings;
                sessionParams.AuthInfo = authInfo;
                sessionParams.WorkerType = WorkerType.Unicast;
                // The only creator in this class that marks the session as not needing database
                // access.
                sessionParams.RequiresDatabaseAccess = false;
                sessionParams.URLTemplate = urlTemplate;

                return SpawnSession (sessionParams);
            }
            catch (Exception ex)
            {
                HandleException(String.Format("Failed to connect to {0}:{1} using {2}", host, port, dllTypeName), ex);
                return null;
            }
        }

        /// <summary>
        /// Creates a multicast session for the video-wall use from a device id. The device's server
        /// type and server id are looked up first. The session settings are built here rather than
        /// supplied by the caller, and authInfo is checked against the resolved server through
        /// SpawnSession.
        /// </summary>
        public string CreateMulticastVideoSession (long deviceId, string authInfo)
        {
            try
            {
                DeviceProxy.Log(String.Format("[CreateMulticastVideoSession] Creating multicast video session for device: {0}", deviceId));

                long serverId = -1;
                int serverTypeId = -1;
                // A -1 in either output is treated as "not found" by the check below, and the
                // session is then refused with InvalidOperationException.
                DataFactory.GetInfoFromDeviceId (deviceId, out serverTypeId, out serverId);

                if(serverId == -1 || serverTypeId == -1)
                    throw new InvalidOperationException("Could not lookup the server ID to create a multicast session");

                var sessionParams = new SessionParams (serverId);
                // The caller has no say in the session settings; ClientUsage is fixed to VideoWall
                // for this kind of session.
                sessionParams.ClientSettings = new MidaDex.Proxy.RalroRoCommander.SessionSettings () { ClientUsage = ClientUsageType.VideoWall };
                sessionParams.AuthInfo = authInfo;
                sessionParams.WorkerType = WorkerType.Multicast;
                sessionParams.RequiresDatabaseAccess = true;

                return SpawnSession (sessionParams, serverId);
            }
            catch (Exception ex)
            {
                HandleException ("Failed to create multicast video session", ex);
                return null;
            }
        }

        /// <summary>
        /// Same flow as CreateMulticastVideoSession, differing only in ClientUsage, which is
        /// EndUser instead of VideoWall; the worker type is still Multicast and the device lookup
        /// and -1 check are identical.
        /// </summary>
        public string CreateMobileVideoSession(long deviceId, string authInfo)
        {
            try
            {
                DeviceProxy.Log(String.Format("[CreateMobileVideoSession] Creating mobile video session for device: {0}", deviceId));

                long serverId = -1;
                int serverTypeId = -1;
                DataFactory.GetInfoFromDeviceId (deviceId, out serverTypeId, out serverId);

                if (serverId == -1 || serverTypeId == -1)
                    throw new InvalidOperationException ("Could not lookup the server ID to create a mobile session");

                var sessionParams = new SessionParams (serverId);
                sessionParams.ClientSettings = new MidaDex.Proxy.RalroRoCommander.SessionSettings () { ClientUsage = ClientUsageType.EndUser };
                sessionParams.AuthInfo = authInfo;
                sessionParams.WorkerType = WorkerType.Multicast;
                sessionParams.RequiresDatabaseAccess = true;

                return SpawnSession (sessionParams, serverId);
            }
            catch (Exception ex)
            {
                HandleException ("Failed to create mobile multicast video session", ex);
                return null;
            }
        }

        /// <summary>
        /// Thin wrapper over StartMultiCastVideoSession for mobile clients. An exception from it is
        /// passed to HandleException with a mobile-specific message, which throws again, so the
        /// caller sees the inner failure wrapped twice.
        /// </summary>
        public void StartMobileVideoSession (string clientId, long deviceId)
        {
            try
            {
                StartMultiCastVideoSession (clientId, deviceId);
            }
            catch (Exception ex)
            {
                HandleException ("Failed to start mobile video session", ex);
                return;
            }
        }

        /// <summary>
        /// Points a multicast client at the camera configured for deviceId, sharing an existing
        /// controller where possible. Under the registry's write lock it picks one of three paths.
        /// It can move the client to a controller already streaming the same camera, extra value,
        /// resolution and quality. It can reconfigure the client's own controller when the client
        /// has complete control of it. Or it builds a new controller through
        /// LoadSharingCreateNewController. Each path releases the lock after the in-memory changes
        /// and before the device calls.
        /// </summary>
        public void StartMultiCastVideoSession(string clientGuid, long deviceId)
        {
            Log("[StartMultiCastVideoSession] Starting multicast video session for client", clientGuid);
            try
            {
                int cameraNumber = -1;
                string extraValue;
                // Camera number, extra value, resolution and quality all come from the device's
                // stored configuration; nothing about the stream is taken from the caller.
                DataFactory.GetCameraNumberAndExtraValueFromDeviceId (deviceId, out cameraNumber, out extraValue);

                Size streamingResolution = DataFactory.GetDeviceResolution(deviceId);

                MetaCamera device = DataFactory.GetCameraSettingsFromDeviceId(deviceId);
                // The stored quality is cast to the Quality enum once here and reused for the
                // change flags and for the settings applied on every path.
                Quality streamingQuality = (Quality)device.Quality;


                DeviceController requestedController = null;
                DeviceController fromController = null;

                // Held from here until one of the branch finally blocks below releases it, or
                // until the outer finally does if the method leaves earlier. The controller
                // lookup, the moves and the registry additions all happen while it is held, so no
                // other request can change the registry in between.
                DeviceControllers.Instance.DeviceControllerLock.EnterWriteLock ();

                //Find the controller that this clientid is connected to
                fromController = DeviceControllers.Instance.GetControllerFromClientId (clientGuid);
                // A GUID with no controller skips all the work; the outer finally still releases
                // the lock in that case.
                if (fromController != null)
                {
                    // The client object is taken from the original controller before any move. It
                    // is used at the end of each path for ResetVideo and for the final Play.
                    DeviceControllerClient client = fromController.GetClient (clientGuid);

                    //Load balancing, that will allow a user to start a video session that is already being broadcasted
                    //This new connection will not have to start its own worker, instead just point to the existing controller
                    requestedController = DeviceControllers.Instance.GetControllerWithSessionParamsMultiCast (fromController.SessionParams, cameraNumber, extraValue, streamingResolution, (Quality)device.Quality);

                    if (requestedController != null)
                    {
                        Log(String.Format("[StartMultiCastVideoSession] Found an existing device controller with the required settings, GUID: {0}", requestedController.WorkerGuid), clientGuid);

                        // Both flags are computed before the assignments below overwrite the
                        // shared controller's camera and quality fields, so they are based on its
                        // earlier settings.
                        bool performSetCameraAction = Actions.NeedToPerformCameraSetAction(requestedController, cameraNumber);
                        bool performSetCameraQualityAction = Actions.NeedToPerformCameraQualityAction(requestedController, streamingQuality);

                        try
                        {
                            // The client is moved onto the shared controller while the lock is
                            // still held.
                            DeviceControllerClient.Move (clientGuid, fromController, requestedController);

                            // Clearing CameraNumbers and ExtraValues puts the controller in
                            // single-camera mode. Elsewhere in this class a non-null CameraNumbers
                            // is what selects the split (multiple) path.
                            requestedController.CameraNumbers = null;
                            requestedController.ExtraValues = null;
                            requestedController.CameraInput1 = cameraNumber;
                            requestedController.ExtraValue = extraValue;
                            requestedController.StreamingResolution = streamingResolution;
                            requestedController.CameraQuality = streamingQuality;
                            // The CameraSettingsSet* calls pair with the WorkerState flags
                            // (CameraSettingsSetSingle, CameraSettingsSetQuality) that
                            // CameraStartLive and CameraBackInTimeStart test before they allow a
                            // stream.
                            requestedController.CameraSettingsSetSingle ();
                            requestedController.CameraSettingsSetQuality ();
                        }
                        finally
                        {
                            // Released here so the device calls below run without the lock. The
                            // outer finally skips a second release because IsWriteLockHeld is then
                            // false for this thread.
                            DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                        }

                        try
                        {
                            // SetCameraMultiple runs before SetCameraNumber, the same order
                            // SetCameraNumberExtraValue uses. Both are skipped when the flag
                            // computed earlier is false.
                            if(performSetCameraAction)
                            {
                                requestedController.SetCameraMultiple(clientGuid);
                                requestedController.SetCameraNumber(clientGuid);
                            }
                        }
                        catch
                        {
                            // If the device call fails, the single-camera flag is cleared so later
                            // state checks no longer treat the camera as set. The exception then
                            // continues to the outer catch.
                            requestedController.CameraSettingsClearSingle();
                            throw;
                        }

                        try
                        {
                            if(performSetCameraQualityAction)
                            {
                                requestedController.SetCameraQuality(clientGuid);
                            }
                        }
                        catch
                        {
                            // Same rollback for quality: the quality flag is cleared and the
                            // exception continues to the outer catch.
                            requestedController.CameraSettingsClearQuality();
                            throw;
                        }

                        // The device is connected and then started live for this client, both
                        // outside the lock.
                        requestedController.DeviceConnect(clientGuid);
                        requestedController.CameraStartLive(clientGuid);

                        // A router forwards to another proxy and gets its RTMP connection
                        // re-attached for this client. A local controller instead has the client's
                        // video reset.
                        if (typeof(DeviceControllerRouter) == requestedController.GetType())
                        {
                            ((DeviceControllerRouter)requestedController).ReAttachRTMPServerConnection(clientGuid);
                        }
                        else
                        {
                            client.ResetVideo();
                        }
                    }
                    else
                    {
                        // No shared controller matched. When HasCompleteControl is true for this
                        // client, its current controller is reconfigured in place rather than
                        // replaced.
                        if(fromController.HasCompleteControl(clientGuid))
                        {
                            Log(String.Format("[StartMultiCastVideoSession] Have complete control over the existing device controller, GUID: {0}", fromController.WorkerGuid), clientGuid);

                            // As in the shared branch, the flags are taken before the camera and
                            // quality fields change.
                            bool performSetCameraAction = Actions.NeedToPerformCameraSetAction(fromController, cameraNumber);
                            bool performSetCameraQualityAction = Actions.NeedToPerformCameraQualityAction(fromController, streamingQuality);
                            try
                            {
                                fromController.CameraNumbers = null;
                                fromController.ExtraValues = null;
                                fromController.CameraInput1 = cameraNumber;
                                fromController.ExtraValue = extraValue;
                                fromController.StreamingResolution = streamingResolution;
                                fromController.CameraQuality = streamingQuality;
                                fromController.CameraSettingsSetSingle();
                                fromController.CameraSettingsSetQuality();
                            }
                            finally
                            {
                                // The lock is released before the device calls, as in the shared
                                // branch.
                                DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                            }

                            try
                            {
                                if(performSetCameraAction)
                                {
                                    fromController.SetCameraMultiple(clientGuid);
                                    fromController.SetCameraNumber(clientGuid);
                                }
                            }
                            catch
                            {
                                // Failed camera selection on the client's own controller clears
                                // its single-camera flag before the exception continues.
                                fromController.CameraSettingsClearSingle();
                                throw;
                            }

                            try
                            {
                                if(performSetCameraQualityAction)
                                {
                                    fromController.SetCameraQuality(clientGuid);
                                }
                            }
                            catch
                            {
                                fromController.CameraSettingsClearQuality();
                                throw;
                            }

                            // The client's own controller is connected and started live after
                            // reconfiguration.
                            fromController.DeviceConnect (clientGuid);
                            fromController.CameraStartLive(clientGuid);

                            if (typeof(DeviceControllerRouter) == fromController.GetType())
                            {
                                ((DeviceControllerRouter)fromController).ReAttachRTMPServerConnection(clientGuid);
                            }
                            else
                            {
                                client.ResetVideo();
                            }
                        }
                        else
                        {
                            // Neither reuse is possible. A new controller is built for this
                            // camera, possibly as a router to another proxy when load balancing is
                            // on, and the client is moved onto it.
                            DeviceController targetController = null;

                            try
                            {
                                // An exception inside LoadSharingCreateNewController comes back
                                // through HandleException as a throw, so when execution continues
                                // targetController holds a controller.
                                targetController = LoadSharingCreateNewController(fromController.SessionParams, cameraNumber, extraValue, streamingResolution);

                                Log(String.Format("[StartMultiCastVideoSession] Creating a new device controller, GUID: {0}", targetController.WorkerGuid), clientGuid);

                                targetController.CameraInput1 = cameraNumber;
                                targetController.ExtraValue = extraValue;
                                targetController.StreamingResolution = streamingResolution;
                                targetController.CameraQuality = streamingQuality;
                                targetController.CameraSettingsSetSingle();
                                targetController.CameraSettingsSetQuality();

                                // The settings are applied first, then the client is moved, then
                                // the controller is added to the registry, all under the lock.
                                DeviceControllerClient.Move (clientGuid, fromController, targetController);

                                // Adding the controller to DeviceControllers makes it visible to
                                // later GetControllerWithSessionParams searches.
                                DeviceControllers.Instance.Add(targetController);
                            }
                            finally
                            {
                                DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                            }

                            try
                            {
                                // A fresh controller always receives both SetCameraNumber and
                                // SetCameraQuality, without the change checks used on the reuse
                                // paths.
                                targetController.SetCameraNumber(clientGuid);
                            }
                            catch
                            {
                                targetController.CameraSettingsClearSingle();
                                throw;
                            }

                            try
                            {
                                targetController.SetCameraQuality(clientGuid);
                            }
                            catch
                            {
                                targetController.CameraSettingsClearQuality();
                                throw;
                            }

                            // The new controller connects to the device and then starts live for
                            // this client.
                            targetController.DeviceConnect (clientGuid);
                            targetController.CameraStartLive(clientGuid);

                            if (typeof(DeviceControllerRouter) == targetController.GetType())
                            {
                                ((DeviceControllerRouter)targetController).ReAttachRTMPServerConnection(clientGuid);
                            }
                            else
                            {
                                client.ResetVideo();
                            }
                        }
                    }

                    // Play runs for all three paths once the client is attached to its final
                    // controller.
                    client.Play();
                }
            }
            catch (Exception ex)
            {
                // The full exception text is logged against the client before HandleException
                // wraps and rethrows it.
                Log(ex.ToString(), clientGuid);
                HandleException ("Failed to start multicast video session", ex);
                throw;
            }
            finally
            {
                // Releases the lock only when this thread still holds it. That happens when the
                // method left before any branch released it, for example when the GUID had no
                // controller or something under the lock threw.
                if (DeviceControllers.Instance.DeviceControllerLock.IsWriteLockHeld)
                    DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Creates a Recorder worker tied to an alarm response action and an event record. Both ids
        /// must be non-negative. Unlike the other creators it returns nothing, and the value from
        /// SpawnSession is discarded.
        /// </summary>
        public void CreateRecorderSession(long responseActionId, long eventRecordId, string authInfo)
        {
            try
            {
                // Negative ids are rejected with ArgumentException before any database lookup; 0
                // is accepted.
                if (responseActionId < 0)
                    throw new ArgumentException (String.Format ("Invalid responseActionId: {0}", responseActionId));

                if (eventRecordId < 0)
                    throw new ArgumentException (String.Format ("Invalid eventRecordId: {0}", eventRecordId));

                long serverId = -1;

                DataFactory.ResponseActionInfo responseActionInfo = DataFactory.GetResponseAction(responseActionId);
                // Notification response actions use a separate lookup to find their server id;
                // every other action type uses GetServerIdFromResponseActionId.
                if (responseActionInfo.ResponseActionTypeId == (long)ResponseActionTypeEnum.SendNotification)
                {
                    serverId = DataFactory.GetServerIdFromNotificationResponseActionId (responseActionId);
                }
                else
                {
                    serverId = DataFactory.GetServerIdFromResponseActionId (responseActionId);
                }
                
                var sessionParams = new SessionParams (serverId);
                sessionParams.WorkerType = WorkerType.Recorder;
                // ClientUsage is fixed to AlarmProcessing, and authInfo is still checked against
                // the resolved serverId through SpawnSession.
                sessionParams.ClientSettings = new RalroRoCommander.SessionSettings () { ClientUsage = ClientUsageType.AlarmProcessing };
                sessionParams.RequiresDatabaseAccess = true;
                sessionParams.AuthInfo = authInfo;

                // The response action and event record ids are forwarded to
                // CreateDeviceController; the other creators leave them at -1.
                SpawnSession (sessionParams, serverId, responseActionId, eventRecordId);
            }
            catch (Exception ex)
            {
                HandleException ("Failed to create recorder session", ex);
                return;
            }
        }
        //Responseaction is only set for recorder works
        private string SpawnSession(SessionParams sessionParams, long serverId = -1, long responseActionId = -1, long eventRecordId = -1)
        {
            // Common end of every session creator. It logs the parameters, lets SetupUserInfo
            // check authInfo and possibly inject the authenticated user into sessionParams, then
            // asks DeviceControllers to create and register the controller and returns the string
            // it produces. serverId, responseActionId and eventRecordId default to -1 when a
            // creator has none. Errors are logged, wrapped by HandleException and thrown.
            try
            {
                Log("Spawning session with session parameters: " + sessionParams, "");

                // Runs before CreateDeviceController, so injected credentials are already in
                // sessionParams when the controller is built.
                SetupUserInfo (ref sessionParams, serverId);

                return DeviceControllers.Instance.CreateDeviceController(sessionParams, responseActionId, eventRecordId);
            }
            catch (Exception ex)
            {
                DeviceProxy.Log(ex);
                HandleException("Failed to spawn session", ex);
                throw;
            }
        }

        /// <summary>
        /// Runs CheckLogin when authInfo is present. It then replaces the literal placeholders
        /// "[USER]" and "[PASSWORD]", compared case-insensitively, in the session's User and
        /// Password with the authenticated credentials. For example, User "[user]" and Password
        /// "[PASSWORD]" with a login of "user1"/"pw" become "user1" and "pw"; any other stored
        /// values stay unchanged. When authInfo is empty no login check happens and nothing is
        /// replaced.
        /// </summary>
        private void SetupUserInfo(ref SessionParams sessionParams, long serverId = -1)
        {
            try
            {
                string authUsername = "";
                string authPassword = "";

                // An empty AuthInfo skips CheckLogin entirely, leaving both credentials empty and
                // the session unchanged.
                if(!String.IsNullOrEmpty(sessionParams.AuthInfo)) CheckLogin(serverId, sessionParams.AuthInfo, out authUsername, out authPassword);

                //Check if user and password are set to [USER] and [PASSWORD] then let proxy inject username passthrough info
                if(!String.IsNullOrEmpty(authUsername) && !String.IsNullOrEmpty(authPassword)) 
                    if (sessionParams.User.Equals("[USER]", StringComparison.OrdinalIgnoreCase) && sessionParams.Password.Equals("[PASSWORD]", StringComparison.OrdinalIgnoreCase))
                    {
                        // Both placeholders must match. A session with only one of them, or with
                        // empty authenticated credentials, keeps its stored user and password.
                        Log("Setting passthrough authentication mode", "");
                        sessionParams.User = authUsername;
                        sessionParams.Password = authPassword;
                    }
            }
            catch (Exception ex)
            {
                // A login failure is rethrown here by HandleException, so SpawnSession stops
                // before any controller is created.
                HandleException("Failed to set user info", ex);
                return;
            }
        }

        /// <summary>
        /// Stops this client's participation in its controller. Errors are only logged and never
        /// rethrown, and an unknown GUID is ignored, so repeated calls for the same GUID do not
        /// fail.
        /// </summary>
        public void DestroySession(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                if (controller != null)
                {
                    controller.Stop(clientGuid);
                    Log("[DESTROY_SESSION] - Client was destroyed", clientGuid);
                }
            }
            catch (Exception ex)
            {
                Log("[DESTROY_SESSION] - " + ex.Message, clientGuid);
            }
        }

        /// <summary>
        /// Releases the worker behind a controller found by worker GUID rather than by client GUID.
        /// All errors are logged and swallowed, including a GUID with no controller, where
        /// controller is null and the call throws.
        /// </summary>
        public void DestroyWorker(string workerId)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromWorkerGuid(workerId);
                controller.ReleaseWorker ();
            }
            catch (Exception ex)
            {
                DeviceProxy.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Called often by client to ensure session is still open
        /// </summary>
        public void HeartBeat(string clientId)
        {
            // Forwards the heartbeat to the client's controller; an unknown GUID is ignored
            // without error.
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientId);
                if (controller != null)
                    controller.ClientHeartBeat(clientId);
            }
            catch (Exception ex)
            {
                // Only an ArgumentException is reported, and HandleException throws it back to the
                // caller; any other heartbeat failure is swallowed.
                if (ex is ArgumentException)
                    HandleException("Failed heartbeat health check", ex);
                return;
            }
        }

        /// <summary>
        /// Reports whether the client currently has an RTMP video connection. It returns false for
        /// an unknown controller or client and for any exception.
        /// </summary>
        public bool IsVideoStreamConnected(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                if (controller != null)
                {
                    DeviceControllerClient client = controller.GetClient (clientGuid);
                    if (client != null)
                    {
                        return client.HasRTMPVideoConnection;
                    }
                }
            }
            catch
            {
                //Do not throw exception, we do not want to log this as many clients poll this command
            }
            return false;
        }


        #endregion
        #region Device Connection & Timeouts

        /// <summary>
        /// Pattern shared by every Supports* method below: find the client's controller and ask
        /// whether its integration implements the named interface. An unknown GUID leaves
        /// controller null, and the resulting exception goes through HandleException, so it reaches
        /// the caller as an exception instead of false.
        /// </summary>
        public bool SupportsDeviceConnectDisconnect(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IDeviceConnectDisconnect);
            }
            catch (Exception ex)
            {
                HandleException("Failed supported check [Connect/Disconnect]", ex);
                return false;
            }
        }

        /// <summary>
        /// Sets the device connection timeout through the client's controller. The value is passed
        /// on unchecked, and the failure message includes it.
        /// </summary>
        public void SetDeviceTimeout(string clientGuid, int timeout)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                controller.SetDeviceConnectionTimeout(clientGuid, timeout);
            }
            catch (Exception ex)
            {
                HandleException (String.Format("Failed to set device timeout to {0}", timeout), ex);
            }
        }

        /// <summary>
        /// Returns the controller's device connection timeout for this client; an unknown GUID ends
        /// in an exception from HandleException.
        /// </summary>
        public int GetDeviceTimeout(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.GetDeviceConnectionTimeout(clientGuid);
            }
            catch(Exception ex)
            {
                HandleException ("Failed to get device timeout", ex);
                return -1;
            }
        }

        /// <summary>
        /// Connects only when the controller exists and its integration implements
        /// IDeviceConnectDisconnect; otherwise it returns without doing anything. The capability
        /// check looks the controller up a second time.
        /// </summary>
        public void DeviceConnect(string clientGuid)
        {
            try
            {
                DeviceController controller = null;
                controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                if (controller != null)
                    if(SupportsDeviceConnectDisconnect(clientGuid))
                        controller.DeviceConnect(clientGuid);
            }
            catch(Exception ex)
            {
                HandleException("Failed to connect", ex);
            }
        }

        /// <summary>
        /// Disconnect is stricter than connect. It needs interface support, complete control of the
        /// controller by this client, and a client whose ProxyClientVersion header starts with
        /// "API". If any check fails, the call does nothing and reports no error.
        /// </summary>
        public void DeviceDisconnect(string clientGuid)
        {
            try
            {
                DeviceController controller = null;
                controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                if (controller != null)
                    if(SupportsDeviceConnectDisconnect(clientGuid))
                        if(controller.HasCompleteControl(clientGuid))
                            if(ClientIsAPITester())
                                controller.DeviceDisconnect(clientGuid);
            }
            catch(Exception ex)
            {
                HandleException("Failed to disconnect", ex);
            }
        }

        #endregion
        #region Camera

        /// <summary>
        /// True when the integration implements ICamera, the interface CameraStartLive requires.
        /// </summary>
        public bool SupportsCameraLive(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICamera);
            }
            catch (Exception ex)
            {
                HandleException("Failed supported check [Live Camera]", ex);
                return false;
            }
        }

        /// <summary>
        /// Starts live video for the client after checking that the camera and quality settings the
        /// integration needs have been applied. Under the write lock it keeps the current
        /// controller when possible, moves the client to a pooled controller with the same
        /// parameters, resolution and quality, reuses its own controller when it has complete
        /// control, or builds a new local base controller that copies the old camera selection.
        /// Recording is stopped before the switch and restarted only after a successful start.
        /// </summary>
        public void CameraStartLive(string clientGuid, long? eventRecordId, long deviceId, params string[] args)
        {
            try
            {
                Log("[CameraStartLive] Setting camera start live: " + clientGuid, "");

                // The recording path and the resolution are both derived from the event record,
                // the device and the extra args.
                string savePath = DataFactory.GetSavePath(eventRecordId, deviceId, args);
                Size streamingResolution = DataFactory.GetDeviceResolution (deviceId, args);

                DeviceController fromController = null;
                DeviceController targetController = null;

                try
                {
                    DeviceControllers.Instance.DeviceControllerLock.EnterWriteLock();
                    fromController = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);

                    if (!fromController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICamera))
                        throw new NotImplementedException("Device integration does not support camera functionality.");

                    // NoSplit maps to ICameraMultipleNumbers (single camera switching) and Split
                    // to ICameraMultiple (multi-camera splits); the has*Set flags read the
                    // controller's WorkerState.
                    bool implementsNoSplit = fromController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultipleNumbers);
                    bool implementsSplit = fromController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultiple);
                    bool implementsQualitySet = fromController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraQuality);
                    bool hasSingleSet = WorkerStateHelper.CheckState(fromController.WorkerState, WorkerState.CameraSettingsSetSingle);
                    bool hasMultipleSet = WorkerStateHelper.CheckState(fromController.WorkerState, WorkerState.CameraSettingsSetMultiple);
                    bool hasQualitySet = WorkerStateHelper.CheckState(fromController.WorkerState, WorkerState.CameraSettingsSetQuality);

                    // cameraSet becomes true if an implemented selection interface has its
                    // matching settings flag, or if the integration implements neither. For
                    // example, ICameraMultipleNumbers alone with CameraSettingsSetSingle clear
                    // leaves it false and the call is rejected below, while an integration with
                    // neither interface always passes.
                    bool cameraSet = false;
                    bool qualitySet = false;

                    if(implementsNoSplit)
                    {
                        if(hasSingleSet) { cameraSet = true; }
                    }

                    if(implementsSplit)
                    {
                        if(hasMultipleSet) { cameraSet = true; }
                    }

                    if(!implementsNoSplit && !implementsSplit)
                    {
                        cameraSet = true;
                    }

                    // Quality follows the same rule: its flag is required only when ICameraQuality
                    // is implemented.
                    if(implementsQualitySet)
                    {
                        if(hasQualitySet) { qualitySet = true; }
                    }
                    else
                    {
                        qualitySet = true;
                    }

                    // WorkerStateException tells the caller which setup step is missing. It is
                    // thrown with the lock held, and the finally below releases it.
                    if(!cameraSet) { throw new WorkerStateException ("SetCameraNumber or SetCameraMultiple have not been set.", fromController.WorkerGuid, clientGuid); }
                    if(!qualitySet) { throw new WorkerStateException("SetCameraQuality has not been set.", fromController.WorkerGuid, clientGuid);}

                    if (fromController != null)
                    {
                        DeviceControllerClient DCClient = fromController.GetClient(clientGuid);
                        // Recording stops before any switch. It is restarted only after a
                        // successful start, so a failed start leaves it stopped.
                        DCClient.VideoFile.Stop (savePath);

                        // The current controller is kept when it is in playback and fully
                        // controlled by this client, or when its resolution already equals the
                        // requested one. A controller already streaming at the requested size
                        // takes this branch even if other clients share it.
                        if (
                            (WorkerStateHelper.CheckState(fromController.WorkerState, WorkerState.CameraPlayback) && fromController.HasCompleteControl(clientGuid))
                            || fromController.StreamingResolution == streamingResolution)
                        {
                            try
                            {
                                fromController.StreamingResolution = streamingResolution;
                            }
                            finally
                            {
                                DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                            }

                            // CameraStartLive's boolean result decides whether recording resumes
                            // at savePath.
                            if (fromController.CameraStartLive(clientGuid))
                            {
                                DCClient.VideoFile.Start (savePath);
                            }
                        }
                        else
                        {
                            //get from pool or if no available then create
                            targetController = DeviceControllers.Instance.GetControllerWithSessionParams(fromController.SessionParams, streamingResolution, fromController.CameraQuality, false);

                            // A pooled controller matching the session parameters, the requested
                            // resolution and the current quality was found; the client is moved
                            // onto it.
                            if (targetController != null)
                            {
                                try
                                {
                                    DeviceControllerClient.Move(clientGuid, fromController, targetController);
                                    targetController.StreamingResolution = streamingResolution;
                                }
                                finally
                                {
                                    DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                                }

                                if (targetController.CameraStartLive(clientGuid))
                                {
                                    DCClient.VideoFile.Start (savePath);
                                }
                            }
                            else if(fromController.HasCompleteControl(clientGuid))
                            {
                                // No pooled match, but the client has complete control, so the
                                // resolution is changed on its own controller.
                                try
                                {
                                    fromController.StreamingResolution = streamingResolution;
                                }
                                finally
                                {
                                    DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                                }

                                fromController.CameraStartLive(clientGuid);

                                // Here recording resumes based on the controller's CameraLive
                                // state, not on the return value of CameraStartLive.
                                if (WorkerStateHelper.CheckState (fromController.WorkerState, WorkerState.CameraLive))
                                {
                                    DCClient.VideoFile.Start (savePath);
                                }
                            }
                            else
                            {
                                // A non-null CameraNumbers means the old controller was in split
                                // mode, so the new one copies the split list; otherwise it copies
                                // the single camera input.
                                bool useMultiple = fromController.CameraNumbers != null;
                                try
                                {
                                    // Constructed directly as a local base controller, without
                                    // LoadSharingCreateNewController, so this path never routes to
                                    // another proxy.
                                    targetController = new DeviceController(fromController.SessionParams, DeviceControllerType.BASE_CONTROLLER);

                                    // When split mode was in use but ICameraMultiple is not
                                    // implemented, the single-camera branch is tried instead. If
                                    // neither interface applies, no camera flag is set on the new
                                    // controller.
                                    if (implementsSplit && useMultiple)
                                    {
                                        targetController.CameraNumbers = fromController.CameraNumbers;
                                        targetController.CameraNumbers.DistinctAndSort ();
                                        targetController.CameraSettingsSetMultiple();
                                    }
                                    else if(implementsNoSplit)
                                    {
                                        targetController.CameraInput1 = fromController.CameraInput1;
                                        targetController.CameraSettingsSetSingle();
                                    }

                                    targetController.StreamingResolution = streamingResolution;
                                    targetController.CameraQuality = fromController.CameraQuality;
                                    targetController.CameraSettingsSetQuality();
                                    
                                    // The move and the registration happen under the lock; the
                                    // device calls follow after the release.
                                    DeviceControllerClient.Move(clientGuid, fromController, targetController);

                                    DeviceControllers.Instance.Add(targetController);
                                }
                                finally
                                {
                                    DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                                }

                                // Each device call below is rolled back by clearing the matching
                                // settings flag if it throws.
                                if(useMultiple)
                                {
                                    try
                                    {
                                        if(implementsSplit)
                                        {
                                            targetController.SetCameraMultiple(clientGuid);
                                        }
                                    }
                                    catch
                                    {
                                        targetController.CameraSettingsClearMultiple();
                                        throw;
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        if(implementsNoSplit)
                                        {
                                            targetController.SetCameraNumber(clientGuid);
                                        }
                                    }
                                    catch
                                    {
                                        targetController.CameraSettingsClearSingle();
                                        throw;
                                    }
                                }

                                try
                                {
                                    if(implementsQualitySet)
                                    {
                                        targetController.SetCameraQuality(clientGuid);
                                    }
                                }
                                catch
                                {
                                    targetController.CameraSettingsClearQuality();
                                    throw;
                                }

                                // The new controller is connected before the live start, and
                                // recording resumes only if that start returns true.
                                targetController.DeviceConnect (clientGuid);

                                if (targetController.CameraStartLive(clientGuid))
                                {
                                    DCClient.VideoFile.Start (savePath);
                                }
                            }
                        }
                        // Play runs for every branch once the client sits on its final controller.
                        DCClient.Play();
                    }
                }
                finally
                {
                    // Covers exits that happened before a branch released the lock, such as the
                    // capability and WorkerStateException checks.
                    if (DeviceControllers.Instance.DeviceControllerLock.IsWriteLockHeld)
                        DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                }
            }
            catch (Exception ex)
            {
                HandleException ("Failed to start live", ex);
                return;
            }
        }

        /// <summary>
        /// Stops live video only when the client has complete control of its controller and
        /// identifies itself as an API tester. Otherwise the call returns without doing anything.
        /// </summary>
        public void CameraStop(string clientGuid)
        {
            try
            {
                DeviceController controller = null;
                controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                if(controller.HasCompleteControl(clientGuid))
                    if(ClientIsAPITester())
                        controller.CameraStop(clientGuid);
            }
            catch(Exception ex)
            {
                HandleException ("Failed to stop live", ex);
            }
        }

        /// <summary>
        /// Single-camera variant without an extra value; it forwards to SetCameraNumberExtraValue
        /// with an empty extra value.
        /// </summary>
        public void SetCameraNumber(
            string clientGuid, 
            int cameraNumber, 
            long? eventRecordId, 
            long deviceId, 
            params string[] args)
        {
            try
            {
                this.SetCameraNumberExtraValue(
                    clientGuid, 
                    cameraNumber, 
                    "", 
                    eventRecordId, 
                    deviceId, 
                    args);
            }
            catch (Exception ex)
            {
                HandleException (String.Format("Failed to set camera number to {0}", cameraNumber), ex);
                return;
            }
        }

        /// <summary>
        /// Switches a client to one camera plus an extra value. Under the write lock it chooses a
        /// final controller: in fully controlled playback, a matching pooled controller or else its
        /// own; otherwise a matching pooled controller, its own when it has complete control, or a
        /// newly created one (the "steal" case). It applies the camera settings only if they
        /// differ, restarts the client's video and recording, and starts live or playback where
        /// appropriate.
        /// </summary>
        public void SetCameraNumberExtraValue(
            string clientGuid, 
            int cameraNumber, 
            string extraValue, 
            long? eventRecordId, 
            long deviceId, 
            params string[] args)
        {
            try
            {
                // A null extra value is turned into an empty string before it is compared with and
                // stored on the controller.
                if (extraValue == null)
                    extraValue = "";

                Log("[SetCameraNumber] Setting camera number for client GUID: " + clientGuid, "");

                Size streamingResolution = DataFactory.GetDeviceResolution (deviceId, args);

                DeviceController fromController = null;
                DeviceController targetController = null;
                DeviceController finalWinningController = null;

                string savePath = DataFactory.GetSavePath(eventRecordId, deviceId, args);

                try
                {
                    DeviceControllers.Instance.DeviceControllerLock.EnterWriteLock();

                    fromController = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                    // Switching needs ICameraMultipleNumbers. A missing controller passes this
                    // check, leaves finalWinningController null and leads to nothing being done
                    // below.
                    if (fromController != null && !fromController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultipleNumbers))
                        throw new NotImplementedException("Device integration does not support camera switching.");

                    // steal marks the case where a new controller was created for this client;
                    // only then is the device connected and live started whatever the controller's
                    // state.
                    bool steal = false;

                    if (fromController != null)
                    {
                        //Seek to whole stream if we are playing backintime
                        if (WorkerStateHelper.CheckState(fromController.WorkerState, WorkerState.CameraPlayback) && fromController.HasCompleteControl(clientGuid))
                        {
                            DeviceProxy.Log("[CommandHandler][SetCameraNumber] - Matching playback - full control controller");

                            // In playback the client moves to a pooled controller matching the new
                            // camera if there is one; otherwise its own controller is
                            // reconfigured.
                            targetController = DeviceControllers.Instance.GetControllerWithSessionParams(fromController.SessionParams, cameraNumber, extraValue, streamingResolution, false);
                            if (targetController != null)
                            {
                                DeviceControllerClient.Move (clientGuid, fromController, targetController);
                                finalWinningController = targetController;
                            }
                            else
                            {
                                finalWinningController = fromController;
                            }
                        }
                        else
                        {
                            //Locate other available controller
                            targetController = DeviceControllers.Instance.GetControllerWithSessionParams (fromController.SessionParams, cameraNumber, extraValue, streamingResolution, false);
                            if (targetController != null)
                            {
                                Log("[SetCameraNumber] - Matching controller", "");
                                DeviceControllerClient.Move (clientGuid, fromController, targetController);
                                finalWinningController = targetController;
                            }
                            //Locate own controller - if it has infinite control
                            else if (fromController.HasCompleteControl(clientGuid))
                            {
                                Log("[SetCameraNumber] - Full control controller", "");
                                finalWinningController = fromController;
                            }
                            //No choice but to create new - users control is important
                            else
                            {
                                Log("[SetCameraNumber] - New Controller", "");
                                steal = true;
                                // The new controller is added to the registry before the client is
                                // moved onto it, both under the lock.
                                finalWinningController = LoadSharingCreateNewController(fromController.SessionParams, cameraNumber, extraValue, streamingResolution);
                                DeviceControllers.Instance.Add(finalWinningController);
                                DeviceControllerClient.Move (clientGuid, fromController, finalWinningController);
                            }
                        }
                    }

                    if (finalWinningController != null)
                    {
                        // The client is read from the final controller, after any move.
                        DeviceControllerClient cameraSwitchClient = finalWinningController.GetClient (clientGuid);
                        try
                        {
                            // Recording stops with a null path before the switch; it restarts with
                            // savePath only when the client is restarted below.
                            cameraSwitchClient.VideoFile.Stop (null);

                            // Device work is needed only when switching is supported and the
                            // camera, the extra value or the single-camera flag differs. For
                            // example, a controller on camera 3 with extra value "" and the flag
                            // set, asked for camera 3 and "", gives false: no device call is made
                            // and only the lock release in the else runs.
                            bool performSetCameraAction = finalWinningController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultipleNumbers) &&
                                (
                                    cameraNumber != finalWinningController.CameraInput1
                                    || extraValue != finalWinningController.ExtraValue
                                    || !WorkerStateHelper.CheckState(finalWinningController.WorkerState, WorkerState.CameraSettingsSetSingle)
                                );

                            // Defaults to true, so the client is restarted even when no device
                            // call was needed.
                            bool restartClient = true;
                            if (performSetCameraAction)
                            {
                                try
                                {
                                    finalWinningController.CameraNumbers = null;
                                    finalWinningController.ExtraValues = null;
                                    finalWinningController.CameraInput1 = cameraNumber;
                                    finalWinningController.ExtraValue = extraValue;
                                    finalWinningController.StreamingResolution = streamingResolution;
                                    finalWinningController.CameraSettingsSetSingle();
                                }
                                finally
                                {
                                    DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                                }

                                // Integrations with splits get SetCameraMultiple first, then
                                // SetCameraNumber, whose result decides whether the client
                                // restarts.
                                if (finalWinningController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultiple))
                                {
                                    finalWinningController.SetCameraMultiple(clientGuid);
                                }
                                restartClient = finalWinningController.SetCameraNumber(clientGuid);
                            }
                            else
                            {
                                // The no-change path still releases the lock before the restart
                                // steps.
                                DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                            }

                            // Restart sequence: re-attach the RTMP connection for routers, reset
                            // the video, resync the recording timestamps, restart recording at
                            // savePath and play.
                            if (restartClient && cameraSwitchClient != null)
                            {
                                if (finalWinningController is DeviceControllerRouter)
                                {
                                    ((DeviceControllerRouter)finalWinningController).ReAttachRTMPServerConnection(clientGuid);
                                }
                                Log("[SetCameraNumber] - Re-setting the client", "");

                                cameraSwitchClient.ResetVideo();
                                cameraSwitchClient.VideoFile.ResyncTimeStamps();
                                cameraSwitchClient.VideoFile.Start(savePath);
                                cameraSwitchClient.Play();
                            }
                        }
                        catch
                        {
                            // On any failure during the switch, the client's recording and stream
                            // are stopped, the client is removed from the final controller and the
                            // single-camera flag is cleared, then the exception is rethrown.
                            cameraSwitchClient.VideoFile.Stop(null);
                            cameraSwitchClient.Stop();

                            DeviceControllerClient removedClient = null;
                            finalWinningController.RemoveClient(clientGuid, out removedClient);

                            finalWinningController.CameraSettingsClearSingle();
                            throw;
                        }

                        // A newly created controller is connected and started live when it
                        // supports ICamera or ICameraBackInTime, whatever its prior state.
                        if (steal)
                        {
                            finalWinningController.DeviceConnect (clientGuid);
                            if (finalWinningController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICamera) || finalWinningController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraBackInTime))
                            {
                                finalWinningController.CameraStartLive(clientGuid);
                            }
                            if (finalWinningController is DeviceControllerRouter)
                            {
                                ((DeviceControllerRouter)finalWinningController).ReAttachRTMPServerConnection(clientGuid);
                            }
                        }
                        else if (finalWinningController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICamera) && WorkerStateHelper.CheckState (finalWinningController.WorkerState, WorkerState.CameraLive) || 
                            finalWinningController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraBackInTime) && WorkerStateHelper.CheckState (finalWinningController.WorkerState, WorkerState.CameraPlayback))
                        {
                            // An existing controller resumes only what it was already doing: live
                            // when it has ICamera and is in CameraLive, or playback when it has
                            // ICameraBackInTime and is in CameraPlayback. Both cases call
                            // CameraStartLive.
                            finalWinningController.CameraStartLive(clientGuid);
                        }
                    }
                }
                finally
                {
                    if (DeviceControllers.Instance.DeviceControllerLock.IsWriteLockHeld)
                        DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                }
            }
            catch (Exception ex)
            {
                HandleException (String.Format("Failed to set camera number to {0}", cameraNumber), ex);
                return;
            }
        }
            
        /// <summary>
        /// Returns the single camera input of the client's controller. The split list is returned
        /// separately by GetCameraMultiple.
        /// </summary>
        public int GetCameraNumber (string clientGuid)
        {
            try
            {
                DeviceController fromController = DeviceControllers.Instance.GetControllerFromClientId (clientGuid);
                return fromController.CameraInput1;
            }
            catch (Exception ex)
            {
                HandleException ("Failed to get camera number", ex);
                return -1;
            }
        }

        /// <summary>
        /// Same as GetCameraNumber, but the controller is looked up by worker GUID.
        /// </summary>
        public int GetCameraNumberForWorker(string workerId)
        {
            try
            {
                DeviceController fromController = DeviceControllers.Instance.GetControllerFromWorkerGuid(workerId);
                return fromController.CameraInput1;
            }
            catch (Exception ex)
            {
                HandleException("Failed to get camera number for worker", ex);
                return -1;
            }
        }

        /// <summary>
        /// True when ICameraMultipleNumbers is implemented, the interface SetCameraNumberExtraValue
        /// requires.
        /// </summary>
        public bool SupportsCameraSwitching(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultipleNumbers);
            }
            catch (Exception ex)
            {
                HandleException("Failed supported check [Camera Switching]", ex);
                return false;
            }
        }

        /// <summary>
        /// Fetches the inter-proxy route record for a client from the shared proxy data source;
        /// errors go through HandleException and throw.
        /// </summary>
        private ClientRouteRecord GetRoute(string clientGuid)
        {
            try
            {
                ClientRouteRecord route = InterProxyServiceHost.Instance.ProxyDataSource.GetClientRoute (clientGuid);
                return route;
            }
            catch(Exception ex)
            {
                HandleException ("Failed to get client route", ex);
                return null;
            }
        }

        /// <summary>
        /// Split variant without extra values; it forwards with extraValues set to null.
        /// </summary>
        public void SetCameraMultiple(string clientGuid, int[] cameraNumbers, long? eventRecordId, long deviceId, params string[] args)
        {
            try
            {
                this.SetCameraMultipleExtraValue(clientGuid, cameraNumbers, null, eventRecordId, deviceId, args);
            }
            catch (Exception ex)
            {
                // String.Join builds the message from the numbers, so {1, 4} gives "1,4".
                string cameraNumbersStr = String.Join (",", cameraNumbers);
                HandleException (String.Format ("Failed to set camera multiple ({0})", cameraNumbersStr), ex);
                return;
            }
        }

        /// <summary>
        /// Switches a client to a set of split cameras, and a null array returns at once. The flow
        /// mirrors SetCameraNumberExtraValue: in fully controlled playback it uses a matching
        /// pooled controller or reconfigures its own; otherwise it uses a matching pooled
        /// controller, its own when it has complete control, or a new load-shared controller.
        /// Failures after the client is attached stop its recording, remove it from the controller
        /// and clear the multiple-camera flag.
        /// </summary>
        public void SetCameraMultipleExtraValue(string clientGuid, int[] cameraNumbers, string[] extraValues, long? eventRecordId, long deviceId, params string[] args)
        {
            try
            {
                if (cameraNumbers == null)
                {
                    return;
                }

                Log("[SetCameraNumbers] Setting camera numbers (splits) Count: " + cameraNumbers.Length, clientGuid);

                // DistinctAndSort is applied to the array before it is used for matching or stored
                // on any controller.
                cameraNumbers.DistinctAndSort ();

                Size streamingResolution = DataFactory.GetDeviceResolution (deviceId, args);

                string savePath = DataFactory.GetSavePath(eventRecordId, deviceId, args);

                DeviceController fromController = null;
                DeviceController targetController = null;

                try
                {
                    DeviceControllers.Instance.DeviceControllerLock.EnterWriteLock();

                    fromController = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);

                    // Splits require ICameraMultiple; an unknown GUID fails here with an exception
                    // passed to HandleException.
                    if (!fromController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultiple))
                        throw new NotImplementedException("Device integration does not support camera splits.");

                    if (fromController != null)
                    {
                        DeviceControllerClient cameraSwitchClient = fromController.GetClient (clientGuid);
                        // Recording stops before any switch, and each successful branch restarts
                        // it with savePath.
                        cameraSwitchClient.VideoFile.Stop (null);

                        //Seek to whole stream if we are playing backintime
                        if (WorkerStateHelper.CheckState(fromController.WorkerState, WorkerState.CameraPlayback) && fromController.HasCompleteControl(clientGuid))
                        {
                            // In fully controlled playback, a pooled controller matching the split
                            // list, the extra values and the resolution is preferred.
                            targetController = DeviceControllers.Instance.GetControllerWithSessionParams(fromController.SessionParams, cameraNumbers, extraValues, streamingResolution, false);
                            if (targetController != null)
                            {
                                try
                                {
                                    DeviceControllerClient.Move (clientGuid, fromController, targetController);
                                }
                                finally
                                {
                                    DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                                }

                                //Clear (playback) buffer - seek to position to new video
                                cameraSwitchClient.ResetVideo();
                                cameraSwitchClient.VideoFile.ResyncTimeStamps();
                                cameraSwitchClient.VideoFile.Start(savePath);
                            }
                            else
                            {
                                try
                                {
                                    // With no match, the client's own controller takes the new
                                    // split list and is flagged as set.
                                    fromController.CameraNumbers = cameraNumbers;
                                    fromController.ExtraValues = extraValues;
                                    fromController.StreamingResolution = streamingResolution;
                                    fromController.CameraSettingsSetMultiple();
                                }
                                finally
                                {
                                    DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                                }

                                try
                                {
                                    // The playback buffer is reset and recording restarted only
                                    // when SetCameraMultiple returns true.
                                    if (fromController.SetCameraMultiple(clientGuid))
                                    {
                                        //Clear (playback) buffer - seek to position to new video
                                        cameraSwitchClient.ResetVideo();
                                        cameraSwitchClient.VideoFile.ResyncTimeStamps();
                                        cameraSwitchClient.VideoFile.Start(savePath);
                                    }
                                }
                                catch
                                {
                                    cameraSwitchClient.VideoFile.Stop(null);
                                    cameraSwitchClient.Stop();

                                    DeviceControllerClient removedClient = null;
                                    fromController.RemoveClient(clientGuid, out removedClient);

                                    fromController.CameraSettingsClearMultiple();
                                    throw;
                                }
                            }
                        }
                        else
                        {
                            //Locate other available controller
                            targetController = DeviceControllers.Instance.GetControllerWithSessionParams (fromController.SessionParams, cameraNumbers, extraValues, streamingResolution, false);
                            if (targetController != null)
                            {
                                Log("[SetCameraNumbers] Found an existing device controller with the required settings, GUID: " + targetController.WorkerGuid, "");

                                // Device work is needed when splits are supported and the numbers,
                                // the extra values or the multiple-camera flag differ.
                                // NotNullAndEqual compares against the shared controller's current
                                // lists before they are overwritten below.
                                bool performSetCameraAction = targetController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultiple) &&
                                    (
                                        !cameraNumbers.NotNullAndEqual(targetController.CameraNumbers)
                                        || !extraValues.NotNullAndEqual(targetController.ExtraValues)
                                        || !WorkerStateHelper.CheckState(targetController.WorkerState, WorkerState.CameraSettingsSetMultiple)
                                    );

                                try
                                {
                                    DeviceControllerClient.Move (clientGuid, fromController, targetController);

                                    targetController.CameraNumbers = cameraNumbers;
                                    targetController.ExtraValues = extraValues;
                                    targetController.StreamingResolution = streamingResolution;
                                    targetController.CameraSettingsSetMultiple();
                                }
                                finally
                                {
                                    DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                                }

                                try
                                {
                                    bool restartClient = true;
                                    if(performSetCameraAction)
                                    {
                                        // restartClient stays true when no device call was needed.
                                        restartClient = targetController.SetCameraMultiple(clientGuid);
                                    }

                                    if (restartClient)
                                    {
                                        //Clear (playback) buffer - seek to position to new video
                                        cameraSwitchClient.ResetVideo();
                                        cameraSwitchClient.VideoFile.ResyncTimeStamps();
                                        cameraSwitchClient.VideoFile.Start(savePath);
                                    }
                                }
                                catch
                                {
                                    cameraSwitchClient.VideoFile.Stop(null);
                                    cameraSwitchClient.Stop();

                                    DeviceControllerClient removedClient = null;
                                    targetController.RemoveClient(clientGuid, out removedClient);

                                    targetController.CameraSettingsClearMultiple();
                                    throw;
                                }

                                if (targetController is DeviceControllerRouter)
                                {
                                    ((DeviceControllerRouter)targetController).ReAttachRTMPServerConnection(clientGuid);
                                }
                            }
                            //Locate own controller - if it has infinite control
                            else if (fromController.HasCompleteControl(clientGuid))
                            {
                                Log("[SetCameraNumbers] Existing device controller has complete control, GUID: " + fromController.WorkerGuid, "");

                                // For the client's own controller only the numbers and the flag
                                // are compared; extra values are not part of this test.
                                bool performSetCameraAction = fromController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultiple) &&
                                    (
                                        !cameraNumbers.NotNullAndEqual(fromController.CameraNumbers)
                                        || !WorkerStateHelper.CheckState(fromController.WorkerState, WorkerState.CameraSettingsSetMultiple)
                                    );

                                try
                                {
                                    fromController.CameraNumbers = cameraNumbers;
                                    fromController.ExtraValues = extraValues;
                                    fromController.StreamingResolution = streamingResolution;
                                    fromController.CameraSettingsSetMultiple();
                                }
                                finally
                                {
                                    DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                                }

                                try
                                {
                                    bool restartClient = true;
                                    if (performSetCameraAction)
                                    {
                                        restartClient = fromController.SetCameraMultiple(clientGuid);
                                    }

                                    if (restartClient)
                                    {
                                        //Clear (playback) buffer - seek to position to new video
                                        cameraSwitchClient.ResetVideo();
                                        cameraSwitchClient.VideoFile.ResyncTimeStamps();
                                        cameraSwitchClient.VideoFile.Start(savePath);
                                    }
                                }
                                catch
                                {
                                    cameraSwitchClient.VideoFile.Stop(null);
                                    cameraSwitchClient.Stop();

                                    DeviceControllerClient removedClient = null;
                                    fromController.RemoveClient(clientGuid, out removedClient);

                                    fromController.CameraSettingsClearMultiple();
                                    throw;
                                }
                            }
                            //No choice but to create new - users control is important
                            else
                            {
                                try
                                {
                                    // The new controller comes from LoadSharingCreateNewController
                                    // for the split list, so it may be a router to another proxy.
                                    targetController = LoadSharingCreateNewController(fromController.SessionParams, cameraNumbers, extraValues, streamingResolution);

                                    DeviceProxy.Log("[SetCameraNumbers] Creating a new device controller with GUID: " + targetController.WorkerGuid);

                                    targetController.CameraNumbers = cameraNumbers;
                                    targetController.ExtraValues = extraValues;
                                    targetController.StreamingResolution = streamingResolution;
                                    targetController.CameraSettingsSetMultiple();

                                    DeviceControllerClient.Move (clientGuid, fromController, targetController);

                                    DeviceControllers.Instance.Add(targetController);
                                }
                                finally
                                {
                                    DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                                }

                                try
                                {
                                    bool restartClient = true;
                                    // On the new controller SetCameraMultiple runs whenever
                                    // ICameraMultiple is implemented, without a change test.
                                    if (targetController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultiple))
                                    {
                                        restartClient = targetController.SetCameraMultiple(clientGuid);
                                    }

                                    if (restartClient)
                                    {
                                        //Clear (playback) buffer - seek to position to new video
                                        cameraSwitchClient.ResetVideo();
                                        cameraSwitchClient.VideoFile.ResyncTimeStamps();
                                        cameraSwitchClient.VideoFile.Start(savePath);
                                    }
                                }
                                catch
                                {
                                    // Rollback on the new controller: recording stops, the client
                                    // is removed from it and its multiple-camera flag is cleared
                                    // before the rethrow.
                                    cameraSwitchClient.VideoFile.Stop(null);

                                    DeviceControllerClient removedClient = null;
                                    targetController.RemoveClient(clientGuid, out removedClient);

                                    targetController.CameraSettingsClearMultiple();
                                    throw;
                                }

                                // The new controller is connected when it supports that, and
                                // started live when the old controller's integration implements
                                // ICamera.
                                if (targetController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IDeviceConnectDisconnect))
                                {
                                    targetController.DeviceConnect (clientGuid);
                                }
                                if (fromController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICamera))
                                {
                                    targetController.CameraStartLive(clientGuid);
                                }
                                if (targetController is DeviceControllerRouter)
                                {
                                    ((DeviceControllerRouter)targetController).ReAttachRTMPServerConnection(clientGuid);
                                }
                            }
                        }
                        // Play runs on every branch that did not throw.
                        cameraSwitchClient.Play();
                    }
                }
                finally
                {
                    if (DeviceControllers.Instance.DeviceControllerLock.IsWriteLockHeld)
                        DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                }
            }
            catch (Exception ex)
            {
                string cameraNumbersStr = String.Join (",", cameraNumbers);
                HandleException (String.Format ("Failed to set camera number to {0}", cameraNumbersStr), ex);
                return;
            }
        }

        /// <summary>
        /// Returns the controller's split list; the single-camera paths in this class set it to
        /// null, so a client in single-camera mode gets null.
        /// </summary>
        public int[] GetCameraMultiple(string clientGuid)
        {
            try
            {
                DeviceController fromController = DeviceControllers.Instance.GetControllerFromClientId (clientGuid);
                return fromController.CameraNumbers;
            }
            catch (Exception ex)
            {
                HandleException ("Failed to get camera multiple", ex);
                return null;
            }
        }

        /// <summary>
        /// True when ICameraMultiple is implemented, the interface SetCameraMultipleExtraValue
        /// requires.
        /// </summary>
        public bool SupportsCameraSplits(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultiple);
            }
            catch (Exception ex)
            {
                HandleException ("Failed supported check [Camera Splits]", ex);
                return false;
            }
        }

        #region Camera Quality

        /// <summary>
        /// Decides whether the client's current controller can take a quality change without a new
        /// controller. A disposing controller never qualifies, and one the client fully controls
        /// always does. Otherwise it qualifies only if its quality already equals the requested
        /// one. For example, a shared controller at Medium asked for High returns false, so
        /// SetCameraQuality creates a new controller.
        /// </summary>
        private bool IsUsableForCameraQualitySet(DeviceController controller, string clientGuid, Quality quality)
        {
            try
            {
                if(controller.IsDisposing)
                    return false;
                
                if(controller.HasCompleteControl (clientGuid))
                    return true;

                if(controller.CameraQuality != quality)
                    return false; //Quality does not match so cannt be used

                return true;
            }
            catch(Exception ex)
            {
                HandleException(string.Format("Failed worker reuse test [Camera Quality:{0}]",quality.ToString()), ex);
                return false;
            }
        }

        /// <summary>
        /// Changes the stream quality for a client whose integration implements ICameraQuality. In
        /// fully controlled playback it moves to a pooled controller with the same camera selection
        /// at the new quality, or sets the quality on its own controller. Otherwise it looks for a
        /// pooled controller with the same selection at the new quality, then falls back to its own
        /// controller when IsUsableForCameraQualitySet allows, then to a new load-shared controller
        /// copying the old selection. Device calls clear the quality flag when they fail.
        /// </summary>
        public void SetCameraQuality (string clientGuid, Quality quality)
        {
            try
            {
                Log("[SetCameraQuality] Setting camera quality for client GUID: " + clientGuid, "");

                DeviceController fromController = null;
                DeviceController targetController = null;

                try
                {
                    DeviceControllers.Instance.DeviceControllerLock.EnterWriteLock();

                    fromController = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);

                    if (!fromController.ImplementsIntegrationFunctionality (clientGuid, IntegrationInterfaces.ICameraQuality))
                        throw new NotImplementedException ("Device integration does not support camera quality change."); 

                    bool implementsNoSplit = fromController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultipleNumbers);
                    bool implementsSplit = fromController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultiple);
                    bool hasSingleSet = WorkerStateHelper.CheckState(fromController.WorkerState, WorkerState.CameraSettingsSetSingle);
                    bool hasMultipleSet = WorkerStateHelper.CheckState(fromController.WorkerState, WorkerState.CameraSettingsSetMultiple);

                    bool cameraSet = false;

                    if(implementsNoSplit)
                    {
                        if(hasSingleSet) { cameraSet = true; }
                    }

                    if(implementsSplit)
                    {
                        if(hasMultipleSet) { cameraSet = true; }
                    }

                    if(!implementsNoSplit && !implementsSplit)
                    {
                        cameraSet = true;
                    }

                    if (fromController != null)
                    {
                        DeviceControllerClient DCClient = fromController.GetClient (clientGuid);

                        if (WorkerStateHelper.CheckState(fromController.WorkerState, WorkerState.CameraPlayback) && fromController.HasCompleteControl(clientGuid))
                        {
                            // The current camera selection is kept: the single camera when
                            // CameraNumbers is null, otherwise the split list and extra values.
                            if (fromController.CameraNumbers == null)
                            {
                                targetController = DeviceControllers.Instance.GetControllerWithSessionParams (fromController.SessionParams, fromController.CameraInput1, fromController.ExtraValue, fromController.StreamingResolution, quality, false);
                            }
                            else
                            {
                                targetController = DeviceControllers.Instance.GetControllerWithSessionParams(fromController.SessionParams, fromController.CameraNumbers, fromController.ExtraValues, fromController.StreamingResolution, quality, false);
                            }

                            if (targetController != null)
                            {
                                try
                                {
                                    DeviceControllerClient.Move (clientGuid, fromController, targetController);
                                }
                                finally
                                {
                                    DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                                }
                                    
                                // After the move the client's video is reset and its recording
                                // timestamps are resynced to the new stream.
                                DCClient.ResetVideo();

                                //Clear (playback) buffer - seek to position to new video
                                DCClient.VideoFile.ResyncTimeStamps();
                            }
                            else
                            {
                                try
                                {
                                    fromController.CameraQuality = quality;
                                    fromController.CameraSettingsSetQuality();
                                }
                                finally
                                {
                                    DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                                }

                                try
                                {
                                    // The video is reset only when SetCameraQuality reports true.
                                    if (fromController.SetCameraQuality(clientGuid))
                                    {
                                        DCClient.ResetVideo();
                                    }
                                }
                                catch
                                {
                                    fromController.CameraSettingsClearQuality();
                                    throw;
                                }
                            }
                        }
                        else
                        {
                            // The current resolution is kept; only the quality changes on this
                            // path.
                            Size streamingResolution = fromController.StreamingResolution;
                            
                            //get from pool or if no available then create
                            if(fromController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultiple) && fromController.CameraNumbers != null)
                            {
                                // Split mode (ICameraMultiple with a non-null list) searches by
                                // split list, single switching searches by camera input, and any
                                // other integration searches by resolution and quality alone.
                                int[] cameraNumbers = fromController.CameraNumbers;
                                string[] extraValues = fromController.ExtraValues;
                                cameraNumbers.DistinctAndSort ();
                                targetController = DeviceControllers.Instance.GetControllerWithSessionParams (fromController.SessionParams, cameraNumbers, extraValues, streamingResolution, quality, false);
                            }
                            else if(fromController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultipleNumbers))
                            {
                                int cameraNumber = fromController.CameraInput1;
                                string extraValue = fromController.ExtraValue;
                                targetController = DeviceControllers.Instance.GetControllerWithSessionParams (fromController.SessionParams, cameraNumber, extraValue, streamingResolution, quality, false);
                            }
                            else
                            {
                                targetController = DeviceControllers.Instance.GetControllerWithSessionParams (fromController.SessionParams, streamingResolution, quality, false);
                            }

                            // A search result equal to the client's own controller is not treated
                            // as a move target; that case falls through to the own-controller
                            // checks below.
                            if (targetController != null && targetController != fromController)
                            {
                                Log("[SetCameraQuality] Found an existing device controller with the required settings, GUID: " + targetController.WorkerGuid, "");

                                // The shared controller needs a quality call only if its quality
                                // differs or its quality flag is not yet set; this is computed
                                // before the overwrite below.
                                bool performSetCameraQualityAction = targetController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraQuality) &&
                                    (
                                        quality != targetController.CameraQuality
                                        || !WorkerStateHelper.CheckState(targetController.WorkerState, WorkerState.CameraSettingsSetQuality)
                                    );

                                try
                                {
                                    DeviceControllerClient.Move (clientGuid, fromController, targetController);

                                    targetController.CameraQuality = quality;
                                    targetController.CameraSettingsSetQuality();
                                }
                                finally
                                {
                                    DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                                }

                                try
                                {
                                    // restartClient takes the result of the last device call that
                                    // runs, in the order DeviceConnect, SetCameraQuality,
                                    // CameraStartLive. With all three interfaces and a live start
                                    // returning false, the timestamps are not resynced even if the
                                    // earlier calls returned true.
                                    bool restartClient = true;
                                    if (targetController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IDeviceConnectDisconnect))
                                    {
                                        restartClient = targetController.DeviceConnect (clientGuid);
                                    }
                                    if (performSetCameraQualityAction && targetController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraQuality))
                                    {
                                        restartClient = targetController.SetCameraQuality (clientGuid);
                                    }
                                    if (targetController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICamera))
                                    {
                                        restartClient = targetController.CameraStartLive (clientGuid);
                                    }

                                    if (restartClient)
                                    {
                                        DCClient.VideoFile.ResyncTimeStamps();
                                    }

                                    //attach old controller images to new controller
                                    if (targetController is DeviceControllerRouter)
                                    {
                                        ((DeviceControllerRouter)targetController).ReAttachRTMPServerConnection(clientGuid);
                                    }
                                }
                                catch
                                {
                                    targetController.CameraSettingsClearQuality();
                                    throw;
                                }
                            }
                            else if (IsUsableForCameraQualitySet(fromController, clientGuid, quality))
                            {
                                Log("[SetCameraQuality] Existing device controller has complete control, GUID: " + fromController.WorkerGuid, "");                                

                                // Same change test as for the shared controller, applied to the
                                // client's own controller.
                                bool performSetCameraQualityAction = fromController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraQuality) &&
                                    (
                                        quality != fromController.CameraQuality
                                        || !WorkerStateHelper.CheckState(fromController.WorkerState, WorkerState.CameraSettingsSetQuality)
                                    );

                                try
                                {
                                    fromController.CameraQuality = quality;
                                    fromController.CameraSettingsSetQuality();
                                }
                                finally
                                {
                                    DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                                }

                                try
                                {
                                    if(performSetCameraQualityAction && fromController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraQuality))
                                    {
                                        fromController.SetCameraQuality (clientGuid);
                                    }

                                    //attach old controller images to new controller
                                    if (fromController is DeviceControllerRouter)
                                    {
                                        ((DeviceControllerRouter)fromController).ReAttachRTMPServerConnection(clientGuid);
                                    }
                                }
                                catch
                                {
                                    fromController.CameraSettingsClearQuality();
                                    throw;
                                }
                            }
                            else
                            {
                                targetController = null;
                                // Split mode is decided by CameraNumbers, as elsewhere; the new
                                // controller copies either the list or the single input and extra
                                // value.
                                bool useMultiple = fromController.CameraNumbers != null;
                                try
                                {
                                    //get all properties from self, and make quality change
                                    if (useMultiple)
                                    {
                                        // This overload passes the requested quality to the
                                        // proxy-server choice when load balancing is on.
                                        targetController = LoadSharingCreateNewController (fromController.SessionParams, fromController.CameraNumbers, fromController.ExtraValues, fromController.StreamingResolution, quality);

                                        Log("[SetCameraQuality] Creating a new device controller with GUID: " + targetController.WorkerGuid, "");
                                        targetController.CameraNumbers = fromController.CameraNumbers;
                                        targetController.CameraNumbers.DistinctAndSort ();
                                        targetController.ExtraValues = fromController.ExtraValues;
                                        targetController.CameraSettingsSetMultiple();
                                    }
                                    else
                                    {
                                        targetController = LoadSharingCreateNewController (fromController.SessionParams, fromController.CameraInput1, fromController.ExtraValue, fromController.StreamingResolution, quality);

                                        Log("[SetCameraQuality] Creating a new device controller with GUID: " + targetController.WorkerGuid, "");                                        
                                        targetController.CameraInput1 = fromController.CameraInput1;
                                        targetController.ExtraValue = fromController.ExtraValue;
                                        targetController.CameraSettingsSetSingle();
                                    }
                                    // Resolution is copied unchanged; only quality takes the
                                    // requested value.
                                    targetController.StreamingResolution = fromController.StreamingResolution;
                                    targetController.CameraQuality = quality;
                                    targetController.CameraSettingsSetQuality();

                                    DeviceControllerClient.Move (clientGuid, fromController, targetController);

                                    DeviceControllers.Instance.Add(targetController);
                                }
                                finally
                                {
                                    DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                                }

                                // Camera selection is pushed to the device before quality, each
                                // with its own rollback.
                                if(useMultiple)
                                {
                                    try
                                    {
                                        if(targetController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultiple))
                                        {
                                            targetController.SetCameraMultiple(clientGuid);
                                        }
                                    }
                                    catch
                                    {
                                        targetController.CameraSettingsClearMultiple();
                                        throw;
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        if(targetController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultipleNumbers))
                                        {
                                            targetController.SetCameraNumber(clientGuid);
                                        }
                                    }
                                    catch
                                    {
                                        targetController.CameraSettingsClearSingle();
                                        throw;
                                    }
                                }

                                // Here restartClient depends only on SetCameraQuality's result.
                                try
                                {
                                    bool restartClient = true;
                                    if(targetController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraQuality))
                                    {
                                        restartClient = targetController.SetCameraQuality(clientGuid);
                                    }

                                    if (restartClient)
                                    {
                                        DCClient.VideoFile.ResyncTimeStamps();
                                    }
                                }
                                catch
                                {
                                    targetController.CameraSettingsClearQuality();
                                    throw;
                                }

                                // Connect and live start follow; the live start depends on the old
                                // controller's ICamera support.
                                if (targetController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IDeviceConnectDisconnect))
                                {
                                    targetController.DeviceConnect (clientGuid);
                                }

                                if (fromController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICamera))
                                {
                                    targetController.CameraStartLive(clientGuid);
                                }

                                //attach old controller images to new controller
                                if (targetController is DeviceControllerRouter)
                                {
                                    ((DeviceControllerRouter)targetController).ReAttachRTMPServerConnection(clientGuid);
                                }
                            }
                        }

                        // Play runs once the client is on its final controller.
                        DCClient.Play();
                    }
                }
                finally
                {
                    if (DeviceControllers.Instance.DeviceControllerLock.IsWriteLockHeld)
                        DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                }
            }
            catch (Exception ex)
            {
                HandleException (String.Format ("Failed to set camera quality to {0}", quality.ToString()), ex);
                return;
            }
        }

        /// <summary>
        /// Returns the CameraQuality held by the client's controller.
        /// </summary>
        public Quality GetCameraQuality(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.CameraQuality;
            }
            catch (Exception ex)
            {
                HandleException("Failed to get Camera Quality", ex);
                return Quality.Medium;
            }
        }

        /// <summary>
        /// True when ICameraQuality is implemented, the interface SetCameraQuality requires.
        /// </summary>
        public bool SupportsCameraQualityChange(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraQuality);
            }
            catch (Exception ex)
            {
                HandleException("Failed supported check [Camera Quality]", ex);
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Saves a snapshot of the client's current camera to fileName, creating the target
        /// directory first. FileMode.Create overwrites an existing file, and FileShare.Read lets
        /// other readers open it while it is written.
        /// </summary>
        public void CameraSaveImage(string clientGuid, string fileName)
        {
            try
            {
                string outputDirectory = Path.GetDirectoryName(fileName);
                if (!Directory.Exists(outputDirectory))
                {
                    Directory.CreateDirectory(outputDirectory);
                }

                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                // The snapshot bytes are written exactly as the controller returns them.
                byte[] imageData = controller.CurrentCameraGetSnapshot(clientGuid);
                using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    fs.Write(imageData, 0, imageData.Length);
                }
            }
            catch (Exception ex)
            {
                HandleException (String.Format ("Failed to save image at {0}", fileName), ex);
                return;
            }
        }

        /// <summary>
        /// Snapshots rely on ICamera, so this reports the same capability as SupportsCameraLive.
        /// </summary>
        public bool SupportsCameraSaveImage(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICamera);
            }
            catch (Exception ex)
            {
                HandleException("Failed supported check [Camera Save Image]", ex);
                return false;
            }
        }

        /// <summary>
        /// Stores a snapshot as the reference shot for a device and setting number. A null or empty
        /// snapshot is refused with InvalidOperationException before anything is saved.
        /// </summary>
        public void CameraSaveRefShot(string clientGuid, int deviceId, int settingNumber)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId (clientGuid);
                byte[] imageData = controller.CurrentCameraGetSnapshot (clientGuid);

                if (imageData == null || imageData.Length == 0)
                {
                    throw new InvalidOperationException ("Error saving reference shot.");
                }

                DataFactory.SaveReferenceShot (deviceId, settingNumber, imageData);
            }
            catch (Exception ex)
            {
                HandleException ("Failed to save reference shot", ex);
            }
        }

        /// <summary>
        /// Stores a snapshot as a new reference shot for the device, optionally marked as the
        /// default. Errors are logged as errors before HandleException rethrows them.
        /// </summary>
        public void CameraSaveNewRefShot(string clientGuid, int deviceId, bool isDefault)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                byte[] imageData = controller.CurrentCameraGetSnapshot(clientGuid);

                if (imageData == null || imageData.Length == 0)
                {
                    throw new InvalidOperationException("Error saving reference shot.");
                }

                DataFactory.SaveNewReferenceShot (deviceId, imageData, isDefault);
            }
            catch (Exception ex)
            {
                DeviceProxy.LogError (ex);
                HandleException ("Failed to save new reference shot", ex);
            }
        }

        #region Back in TIme

        /// <summary>
        /// True when ICameraBackInTime is implemented, the interface CameraBackInTimeStart
        /// requires.
        /// </summary>
        public bool SupportsBackInTime(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraBackInTime);
            }
            catch (Exception ex)
            {
                HandleException ("Failed supported check [Back in time]", ex);
                return false;
            }
        }

        /// <summary>
        /// Starts playback from a past time for a client. After it checks ICameraBackInTime and the
        /// camera and quality flags under the write lock, a controller the client fully controls is
        /// switched into playback. Otherwise a new playback controller is created through
        /// LoadSharingPlaybackCreateNewController, given the old camera input and quality, and the
        /// client is moved to it.
        /// </summary>
        public void CameraBackInTimeStart(string clientGuid, DateTime start, long? eventRecordId, long deviceId, params string[] args)
        {
            try
            {
                DeviceProxy.Log("[CameraBackInTimeStart] Camera BackInTime for client GUID: " + clientGuid);

                string savePath = "";
                // A null eventRecordId compares false here, as a lifted comparison, so only a
                // record id of 0 or more gets a save path; otherwise savePath stays empty.
                if (eventRecordId > -1)
                {
                    savePath = DataFactory.GetSavePath(eventRecordId, deviceId, args);
                }

                Size streamingResolution = DataFactory.GetDeviceResolution (deviceId, args);

                DeviceController fromController = null;
                try
                {
                    DeviceControllers.Instance.DeviceControllerLock.EnterWriteLock();

                    bool implementsNoSplit;
                    bool implementsSplit;
                    bool implementsQualitySet;

                    // This inner try releases the lock itself when a check fails, before the
                    // exception leaves, and the outer finally then finds it no longer held.
                    try
                    {
                        fromController = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);

                        if (!fromController.ImplementsIntegrationFunctionality (clientGuid, IntegrationInterfaces.ICameraBackInTime))
                            throw new NotImplementedException ("Device integration does not support camera functionality.");
                        
                        implementsNoSplit = fromController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultipleNumbers);
                        implementsSplit = fromController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraMultiple);
                        implementsQualitySet = fromController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ICameraQuality);
                        bool hasSingleSet = WorkerStateHelper.CheckState(fromController.WorkerState, WorkerState.CameraSettingsSetSingle);
                        bool hasMultipleSet = WorkerStateHelper.CheckState(fromController.WorkerState, WorkerState.CameraSettingsSetMultiple);
                        bool hasQualitySet = WorkerStateHelper.CheckState(fromController.WorkerState, WorkerState.CameraSettingsSetQuality);

                        bool cameraSet = false;
                        bool qualitySet = false;

                        // Unlike CameraStartLive this is an else-if chain. When
                        // ICameraMultipleNumbers is implemented only the single-camera flag
                        // counts, even if splits are also implemented and their flag is set.
                        if(implementsNoSplit)
                        {
                            if(hasSingleSet) { cameraSet = true; }
                        }
                        else if(implementsSplit)
                        {
                            if(hasMultipleSet) { cameraSet = true; }
                        }
                        else { cameraSet = true; }

                        if(implementsQualitySet)
                        {
                            if(hasQualitySet) { qualitySet = true; }
                        }
                        else { qualitySet = true; }

                        if(!cameraSet) { throw new WorkerStateException ("SetCameraNumber or SetCameraMultiple have not been set.", fromController.WorkerGuid, clientGuid); }
                        if(!qualitySet) { throw new WorkerStateException("SetCameraQuality has not been set.", fromController.WorkerGuid, clientGuid);}
                    }
                    catch
                    {
                        DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                        throw;
                    }
                    if (fromController != null)
                    {
                        DeviceControllerClient DCClient = fromController.GetClient(clientGuid);
                        DCClient.VideoFile.Stop(savePath);

                        if (fromController.HasCompleteControl (clientGuid)) //If controller has an infinite client attached, just set same controller to playback mode
                        {
                            try
                            {
                                fromController.StreamingResolution = streamingResolution;

                                DeviceProxy.Log("[CameraBackInTimeStart][CONTAINING_CLIENT] Setting playback time as: " + start.ToString());
                                // All playback fields are set under the lock: resolution, start
                                // time, both settings flags and the playback state.
                                fromController.CameraPlaybackStartTime = start;
                                fromController.CameraSettingsSetSingle();
                                fromController.CameraSettingsSetQuality();
                                fromController.SetPlaybackState ();
                            }
                            finally
                            {
                                DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                            }

                            // Playback starts after the lock is released, and recording then
                            // resumes at savePath, which is empty when there was no event record.
                            fromController.CameraStartPlayback (clientGuid);
                            DCClient.VideoFile.Start(savePath);

                            if (fromController is DeviceControllerRouter)
                            {
                                ((DeviceControllerRouter)fromController).ReAttachRTMPServerConnection(clientGuid);
                            }
                        }
                        else
                        {
                            //No choice but to create new - users control is important
                            DeviceController playbackController = null;

                            try
                            {
                                // The playback overload asks the proxy data source with a false
                                // flag and builds a router carrying the start time when the chosen
                                // proxy is remote.
                                playbackController = LoadSharingPlaybackCreateNewController(fromController.SessionParams, start);

                                // Only integrations with single-camera switching get the old
                                // camera input; split lists are not copied to the playback
                                // controller.
                                if (implementsNoSplit)
                                {
                                    playbackController.CameraNumbers = null;
                                    playbackController.ExtraValues = null;
                                    playbackController.CameraInput1 = fromController.CameraInput1;
                                    playbackController.CameraSettingsSetSingle();
                                }

                                playbackController.StreamingResolution = streamingResolution;
                                playbackController.CameraQuality = fromController.CameraQuality;
                                playbackController.CameraSettingsSetQuality();

                                DeviceControllerClient.Move (clientGuid, fromController, playbackController);
                                DeviceControllers.Instance.Add(playbackController);
                            }
                            finally
                            {
                                DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                            }

                            try
                            {
                                // SetCameraMultiple runs before SetCameraNumber when both
                                // interfaces exist, and either failure clears the single-camera
                                // flag.
                                if (implementsNoSplit)
                                {
                                    if(implementsSplit)
                                    {
                                        //Required - set the number of split screens
                                        playbackController.SetCameraMultiple(clientGuid);
                                    }
                                    playbackController.SetCameraNumber(clientGuid);
                                }
                            }
                            catch
                            {
                                playbackController.CameraSettingsClearSingle();
                                throw;
                            }

                            try
                            {
                                if(implementsQualitySet)
                                {
                                    playbackController.SetCameraQuality (clientGuid);
                                }
                            }
                            catch
                            {
                                playbackController.CameraSettingsClearQuality();
                                throw;
                            }

                            if (playbackController.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IDeviceConnectDisconnect))
                            {
                                playbackController.DeviceConnect (clientGuid);
                            }

                            DeviceProxy.Log("[CameraBackInTimeStart][NEW_CONTROLLER] Setting playback time as: " + start.ToString());
                            // The start time is set here because a local controller from
                            // LoadSharingPlaybackCreateNewController is built without it; only the
                            // router path sets it there.
                            playbackController.CameraPlaybackStartTime = start;
                            playbackController.CameraStartPlayback (clientGuid);
                            DCClient.VideoFile.Start (savePath);

                            if (playbackController is DeviceControllerRouter)
                            {
                                ((DeviceControllerRouter)playbackController).ReAttachRTMPServerConnection(clientGuid);
                            }

                            // Play is called for the client on this new-controller path.
                            DCClient.Play();
                        }
                    }
                }
                finally
                {
                    if (DeviceControllers.Instance.DeviceControllerLock.IsWriteLockHeld)
                        DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                }
            }
            catch (Exception ex)
            {
                HandleException (String.Format ("Failed to start playback from {0}", start.ToString()), ex);
                return;
            }
        }

        #endregion
        #endregion
        #region Output

        /// <summary>
        /// Output (relay) capability checks follow the same lookup-and-ask pattern as the camera
        /// checks; this one reports IOutputType, which gates SetOutputType in the combined pulse
        /// and on/off calls.
        /// </summary>
        public bool SupportsOutputType (string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IOutputType);
            }
            catch (Exception ex)
            {
                HandleException ("Failed supported check [Output Type]", ex);
                return false;
            }
        }

        /// <summary>
        /// IOutputMultipleNumbers gates selecting a relay by number in the combined pulse and
        /// on/off calls.
        /// </summary>
        public bool SupportsMultipleRelays(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IOutputMultipleNumbers);
            }
            catch (Exception ex)
            {
                HandleException ("Failed supported check [Multiple Relays]", ex);
                return false;
            }
        }

        /// <summary>
        /// Reports IOutputOnOff support for the client's integration.
        /// </summary>
        public bool SupportsRelayOnOff(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IOutputOnOff);
            }
            catch (Exception ex)
            {
                HandleException ("Failed supported check [Relay On/Off]", ex);
                return false;
            }
        }

        /// <summary>
        /// Reports IOutputPulse support for the client's integration.
        /// </summary>
        public bool SupportsRelayPulse(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IOutputPulse);
            }
            catch (Exception ex)
            {
                HandleException ("Failed supported check [Relay Pulse]", ex);
                return false;
            }
        }

        /// <summary>
        /// Reports IOutputState support, which OutputGetState relies on.
        /// </summary>
        public bool SupportsOutputStateReporting(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IOutputState);
            }
            catch (Exception ex)
            {
                HandleException ("Failed supported check [Relay State]", ex);
                return false;
            }
        }

        /// <summary>
        /// IOutputExtraID gates passing input2 as the extra output id in the combined pulse and
        /// on/off calls.
        /// </summary>
        public bool SupportsExtraOutputId(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IOutputExtraID);
            }
            catch (Exception ex)
            {
                HandleException ("Failed supported check [Extra Relay ID]", ex);
                return false;
            }
        }

        /// <summary>
        /// Selects the output number with an empty extra value.
        /// </summary>
        public void SetOutputNumber(string clientGuid, int outputNumber)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                controller.SetOutputNumber(clientGuid, outputNumber, "");
            }
            catch (Exception ex)
            {
                HandleException (String.Format ("Failed to set output number to {0}", outputNumber), ex);
                return;
            }
        }

        /// <summary>
        /// Selects the output number together with the given extra value.
        /// </summary>
        public void SetOutputNumberExtraValue(string clientGuid, int outputNumber, string extraValue)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                controller.SetOutputNumber(clientGuid, outputNumber, extraValue);
            }
            catch (Exception ex)
            {
                HandleException (String.Format ("Failed to set output number to {0}", outputNumber), ex);
                return;
            }
        }

        /// <summary>
        /// Sets the secondary output id on the client's controller.
        /// </summary>
        public void SetExtraOutputNumber(string clientGuid, int outputExtraId)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                controller.SetOutputExtraId(clientGuid, outputExtraId);
            }
            catch (Exception ex)
            {
                HandleException (String.Format ("Failed to set extra output number to {0}", outputExtraId), ex);
                return;
            }
        }

        /// <summary>
        /// Returns the output number the controller reports for this client.
        /// </summary>
        public int GetOutputNumber(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.GetOutputNumber(clientGuid);
            }
            catch (Exception ex)
            {
                HandleException ("Failed to get output number", ex);
                return -1;
            }
        }

        /// <summary>
        /// Sets the output type on the client's controller; the failure message includes the type
        /// name.
        /// </summary>
        public void SetOutputType(string clientGuid, OutputType type)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                controller.SetOutputType(clientGuid, type);
            }
            catch (Exception ex)
            {
                HandleException (String.Format ("Failed to set output type to {0}", type.ToString()), ex);
                return;
            }
        }

        /// <summary>
        /// Pulses an output without selecting one first, so it acts on whatever selection the
        /// controller already holds.
        /// </summary>
        public void OutputPulse (string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                controller.OutputPulse(clientGuid);
            }
            catch (Exception ex)
            {
                HandleException ("Failed output pulse", ex);
                return;
            }
        }

        /// <summary>
        /// Selects and pulses an output in one call. Each selector is applied only if the
        /// integration implements its interface, so unsupported parts of the request are ignored
        /// rather than rejected, and then OutputPulse runs. The failure message adds input2 unless
        /// it is -1, so input1 5 with input2 2 gives "Failed to pulse relay #5 (input2:2)".
        /// </summary>
        public void OutputPulseExtraValue (string clientGuid, int input1, int input2, string extraValue, OutputType outputType)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                bool implementsoutputType = controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IOutputType);
                bool implementsMultNumbers = controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IOutputMultipleNumbers);
                bool implementsExtraId = controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IOutputExtraID);

                if(implementsoutputType) { controller.SetOutputType(clientGuid, outputType); }
                if(implementsMultNumbers) { controller.SetOutputNumber(clientGuid, input1, extraValue); }
                if(implementsExtraId) { controller.SetOutputExtraId(clientGuid, input2); }

                controller.OutputPulse(clientGuid);
            }
            catch (Exception ex)
            {
                string messageEx = String.Format ("Failed to pulse relay #{0}", input1.ToString ());
                messageEx = input2 == -1 ? messageEx : String.Format ("{0} (input2:{1})", messageEx, input2.ToString ());
                HandleException (messageEx, ex);
                return;
            }
        }

        /// <summary>
        /// Pulse without an extra value. Errors from OutputPulseExtraValue already come wrapped by
        /// HandleException and are wrapped a second time here.
        /// </summary>
        public void OutputPulseExt (string clientGuid, int input1, int input2, OutputType outputType)
        {
            try
            {
                OutputPulseExtraValue(clientGuid, input1, input2, "", outputType);
            }
            catch (Exception ex)
            {
                string messageEx = String.Format ("Failed to pulse relay #{0}", input1.ToString ());
                messageEx = input2 == -1 ? messageEx : String.Format ("{0} (input2:{1})", messageEx, input2.ToString ());
                HandleException (messageEx, ex);
                return;
            }
        }

        /// <summary>
        /// Shared by the On/Off variants: it applies the same optional selectors as
        /// OutputPulseExtraValue, then switches the output on when the flag is true and off when it
        /// is false.
        /// </summary>
        private void OutputExt(string clientGuid, int input1, int input2, string extraValue, OutputType outputType, bool on)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                bool implementsoutputType = controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IOutputType);
                bool implementsMultNumbers = controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IOutputMultipleNumbers);
                bool implementsExtraId = controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IOutputExtraID);

                if(implementsoutputType) { controller.SetOutputType(clientGuid, outputType); }
                if(implementsMultNumbers) { controller.SetOutputNumber(clientGuid, input1, extraValue); }
                if(implementsExtraId) { controller.SetOutputExtraId(clientGuid, input2); }
                
                if (on)
                {
                    controller.OutputOn(clientGuid);
                }
                else
                {
                    controller.OutputOff(clientGuid);
                }
            }
            catch (Exception ex)
            {
                HandleException("OutputExt Failed", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Switches the selected output on using the given extra value; the message adds input2
        /// unless it is -1.
        /// </summary>
        public void OutputOnExtraValue (string clientGuid, int input1, int input2, string extraValue, OutputType outputType)
        {
            try
            {
                OutputExt(clientGuid, input1, input2, extraValue, outputType, true);
            }
            catch (Exception ex)
            {
                string messageEx = String.Format ("Failed to activate relay #{0}", input1.ToString ());
                messageEx = input2 == -1 ? messageEx : String.Format ("{0} (input2:{1})", messageEx, input2.ToString ());             
                HandleException (messageEx, ex);
                return;
            }
        }

        /// <summary>
        /// Switches the selected output on with an empty extra value.
        /// </summary>
        public void OutputOnExt (string clientGuid, int input1, int input2, OutputType outputType)
        {
            try
            {
                OutputExt(clientGuid, input1, input2, "", outputType, true);
            }
            catch (Exception ex)
            {
                string messageEx = String.Format ("Failed to activate relay #{0}", input1.ToString ());
                messageEx = input2 == -1 ? messageEx : String.Format ("{0} (input2:{1})", messageEx, input2.ToString ());
                HandleException (messageEx, ex);
                return;
            }
        }

        /// <summary>
        /// Switches the selected output off using the given extra value.
        /// </summary>
        public void OutputOffExtraValue (string clientGuid, int input1, int input2, string extraValue, OutputType outputType)
        {
            try
            {
                OutputExt(clientGuid, input1, input2, extraValue, outputType, false);
            }
            catch (Exception ex)
            {
                string messageEx = String.Format ("Failed to deactivate relay #{0}", input1.ToString ());
                messageEx = input2 == -1 ? messageEx : String.Format ("{0} (input2:{1})", messageEx, input2.ToString ());
                HandleException (messageEx, ex);
                return;
            }
        }

        /// <summary>
        /// Switches the selected output off with an empty extra value.
        /// </summary>
        public void OutputOffExt (string clientGuid, int input1, int input2, OutputType outputType)
        {
            try
            {
                OutputExt(clientGuid, input1, input2, "", outputType, false);
            }
            catch(Exception ex)
            {
                string messageEx = String.Format ("Failed to deactivate relay #{0}", input1.ToString ());
                messageEx = input2 == -1 ? messageEx : String.Format ("{0} (input2:{1})", messageEx, input2.ToString ());
                HandleException (messageEx, ex);
                return;
            }
        }

        /// <summary>
        /// Switches the output on without selecting one first, acting on the controller's current
        /// selection.
        /// </summary>
        public void OutputOn (string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                controller.OutputOn(clientGuid); //Older API
            }
            catch (Exception ex)
            {
                HandleException ("Failed to activate relay", ex);
                return;
            }
        }

        /// <summary>
        /// Switches the output off without selecting one first, acting on the controller's current
        /// selection.
        /// </summary>
        public void OutputOff (string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                controller.OutputOff(clientGuid); //Older API
            }
            catch (Exception ex)
            {
                HandleException ("Failed deactivate relay", ex);
                return;
            }
        }

        /// <summary>
        /// Returns the output state the controller reports for this client.
        /// </summary>
        public OutputState OutputGetState (string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.GetOutputState(clientGuid);
            }
            catch (Exception ex)
            {
                HandleException ("Failed to get relay state", ex);
                return OutputState.Unknown;
            }
        }

        #endregion
        #region PTZ

        /// <summary>
        /// Reports ITelemetrySpeed support for the client's integration.
        /// </summary>
        public bool SupportsPTZSpeed(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ITelemetrySpeed);
            }
            catch (Exception ex)
            {
                HandleException ("Failed supported check [PTZ Speed]", ex);
                return false;
            }
        }

        /// <summary>
        /// Reports ITelemetryMove support for the client's integration.
        /// </summary>
        public bool SupportsTelemetryMove(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ITelemetryMove);
            }
            catch (Exception ex)
            {
                HandleException ("Failed supported check [PTZ Move]", ex);
                return false;
            }
        }

        /// <summary>
        /// Reports ITelemetryZoom support for the client's integration.
        /// </summary>
        public bool SupportsTelemetryZoom(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ITelemetryZoom);
            }
            catch (Exception ex)
            {
                HandleException ("Failed supported check [PTZ Zoom]", ex);
                return false;
            }
        }

        /// <summary>
        /// Still answers from ITelemetryMultipleNumbers; the matching setter below does nothing and
        /// the getter always returns -1.
        /// </summary>
        [Obsolete("PTZ can only be performed on the current camera. TelemetryNumber has been replaced with the camera number.")]
        public bool SupportsTelemetryMultiple(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ITelemetryMultipleNumbers);
            }
            catch (Exception ex)
            {
                HandleException ("Failed supported check [PTZ Multiple]", ex);
                return false;
            }
        }

        [Obsolete("PTZ can only be performed on the current camera. TelemetryNumber has been replaced with the camera number.")]
        public void SetTelemetryNumber(string clientGuid, int telemetryNumber)
        {
            return;
        }

        [Obsolete("PTZ can only be performed on the current camera. TelemetryNumber has been replaced with the camera number.")]
        public int GetTelemetryNumber(string clientGuid)
        {
            return -1;
        }

        /// <summary>
        /// Passes the speed to the client's controller; the failure message includes the speed
        /// name.
        /// </summary>
        public void SetTelemetrySpeed (string clientGuid, Speed speed)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                controller.SetTelemetrySpeed(clientGuid, speed);
            }
            catch (Exception ex)
            {
                HandleException (String.Format ("Failed to set speed to {0} [PTZ]", speed.ToString ()), ex);
                return;
            }
        }

        /// <summary>
        /// Returns the telemetry speed the controller reports for this client.
        /// </summary>
        public Speed GetTelemetrySpeed (string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.GetTelemetrySpeed(clientGuid);
            }
            catch (Exception ex)
            {
                HandleException ("Failed to get speed [PTZ]", ex);
                return Speed.Slow;
            }
        }

        /// <summary>
        /// Each telemetry call forwards to the controller method of the same name for this client,
        /// and its failure message names the action and, for moves, the direction.
        /// </summary>
        public void TelemetryMove (string clientGuid, Direction direction)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                controller.TelemetryMove(clientGuid, direction);
            }
            catch (Exception ex)
            {
                HandleException (String.Format ("Failed to move {0} [PTZ]", direction.ToString ()), ex);
                return;
            }
        }

        public void TelemetryMoveStop(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                controller.TelemetryMoveStop(clientGuid);
            }
            catch (Exception ex)
            {
                HandleException ("Failed to stop [PTZ]", ex);
                return;
            }
        }

        public void TelemetryZoomWide(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                controller.TelemetryZoomWide(clientGuid);
            }
            catch (Exception ex)
            {
                HandleException ("Failed to zoom out [PTZ]", ex);
                return;
            }
        }

        public void TelemetryZoomTele(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                controller.TelemetryZoomTele(clientGuid);
            }
            catch (Exception ex)
            {
                HandleException ("Failed to zoom in [PTZ]", ex);
                return;
            }
        }

        public void TelemetryZoomStop(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                controller.TelemetryZoomStop(clientGuid);
            }
            catch (Exception ex)
            {
                HandleException ("Failed to stop zoom [PTZ]", ex);
                return;
            }
        }

        /// <summary>
        /// Reports ITelemetryPresetGoTo support for the client's integration.
        /// </summary>
        public bool SupportsPresetGoto(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ITelemetryPresetGoTo);
            }
            catch (Exception ex)
            {
                HandleException ("Failed supported check [Preset GoTo]", ex);
                return false;
            }
        }

        /// <summary>
        /// Reports ITelemetryPresetSave support for the client's integration.
        /// </summary>
        public bool SupportsPresetSave(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.ITelemetryPresetSave);
            }
            catch (Exception ex)
            {
                HandleException ("Failed supported check [Preset Save]", ex);
                return false;
            }
        }

        /// <summary>
        /// Saves the current camera position under presetNumber through the client's controller.
        /// </summary>
        public void PresetSave(string clientGuid, int presetNumber)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                controller.PresetSave(clientGuid, presetNumber);
            }
            catch (Exception ex)
            {
                HandleException (String.Format ("Failed to save preset {0} [PTZ]", presetNumber.ToString ()), ex);
                return;
            }
        }

        /// <summary>
        /// Moves to the stored preset presetNumber through the client's controller.
        /// </summary>
        public void PresetGoTo(string clientGuid, int presetNumber)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                controller.PresetGoTo(clientGuid, presetNumber);
            }
            catch (Exception ex)
            {
                HandleException (String.Format ("Failed to go to preset {0}", presetNumber), ex);
                return;
            }
        }

        #endregion

        #region Audio

        /// <summary>
        /// Reports IAudioMultipleNumbers support for the client's integration.
        /// </summary>
        public bool SupportsAudioMultipleNumbers(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IAudioMultipleNumbers);
            }
            catch (Exception ex)
            {
                HandleException ("Failed supported check [Audio Multiple Numbers]", ex);
                return false;
            }
        }

        /// <summary>
        /// Reports IAudioTransmit support for the client's integration.
        /// </summary>
        public bool SupportsAudioTransmit(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IAudioTransmit);
            }
            catch (Exception ex)
            {
                HandleException ("Failed supported check [Audio Transmit]", ex);
                return false;
            }
        }

        /// <summary>
        /// Reports IAudioReceive support for the client's integration.
        /// </summary>
        public bool SupportsAudioReceive(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                return controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IAudioReceive);
            }
            catch (Exception ex)
            {
                HandleException ("Failed supported check [Audio Receive]", ex);
                return false;
            }
        }

        /// <summary>
        /// Starts sending audio from the client to the device. Only one transmit per device is
        /// allowed, and any earlier transmit by this client is stopped first. Integrations that
        /// transmit without IAudioTransmitData go through the server's sound hardware, which must
        /// exist and can be held by only one controller, tracked by ManualAudioLockAcquired. The
        /// save path's date and time placeholders are filled before the controller starts
        /// transmitting.
        /// </summary>
        public void AudioTransmitOn (string clientGuid, int audioNumber, long? eventRecordId, params string[] args)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId (clientGuid);

                // Any controller with the same session parameters and an active audio transmit
                // blocks this request with WorkerStateException.
                DeviceController activeController = DeviceControllers.Instance.ControllerFindWithSessionParamsAndAudioTXActive (controller.SessionParams);
                if (activeController != null)
                {
                    Log (String.Format ("[AudioTransmitOn] An audio transmit operation is already executing, GUID {0}, Worker Status {1}", activeController.WorkerGuid, activeController.WorkerState), clientGuid);
                    throw new WorkerStateException ("Audio transmit is already in progress to this device", controller.WorkerGuid, clientGuid);
                }

                bool implementsTransmit = controller.ImplementsIntegrationFunctionality (clientGuid, IntegrationInterfaces.IAudioTransmit);
                bool implementsTransmitData = controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IAudioTransmitData);
                string savePath = DataFactory.GetSavePath (eventRecordId, null, args);

                // Any previous transmit by this client is stopped first, which also clears its
                // manual audio lock flag.
                AudioTransmitOff (clientGuid);

                // The manual proxied path needs at least one wave input and one wave output device
                // on the server; with either count at zero the request is refused.
                if (implementsTransmit && !implementsTransmitData)
                {
                    if (WaveAudio.WaveInDevices == 0 || WaveAudio.WaveOutDevices == 0)
                    {
                        Log ("[AudioTransmitOn] The server does not have the required sound hardware for Manual Proxied Audio.", clientGuid);
                        throw new InvalidOperationException ("The server does not have the required sound hardware for Manual Proxied Audio.");
                    }

                    DeviceController busyController = DeviceControllers.Instance.FindManualAudioLockController ();
                    if (busyController != null)
                    {
                        Log (String.Format ("[AudioTransmitOn] Manual audio (legacy) is currently in use by the Device Proxy. In use by worker {0}.", busyController.WorkerGuid), clientGuid);
                        throw new InvalidOperationException ("Manual audio (legacy) is currently in use.");
                    }

                    // The flag marks this controller as holding the manual audio path, which
                    // FindManualAudioLockController checks on later requests and AudioTransmitOff
                    // clears.
                    controller.ManualAudioLockAcquired = true;

                    //Setup audio mixer for transmit
                    try
                    {
                        AudioMixer.SetupPlaybackMixerForProxyTransmit ();
                        AudioMixer.SetupRecordingMixerForProxyTransmit ();
                    }
                    catch (Exception ex)
                    {
                        Log ("[AudioTransmitOn] Audio Mixer error : " + ex.ToString (), clientGuid);
                        throw;
                    }
                }

                //Replace filepath with current date and time
                try
                {
                    // The placeholders {DATE} and {TIME} in the path are filled with local time as
                    // yyyyMMdd and HHmmssff, so 14:05:09.37 becomes "14050937". A failure here,
                    // including a null savePath, is swallowed and the transmit goes ahead with the
                    // path as it stands.
                    string date = DateTime.Now.ToString ("yyyyMMdd");
                    string time = DateTime.Now.ToString ("HHmmssff");

                    savePath = savePath.Replace ("{DATE}", date);
                    savePath = savePath.Replace ("{TIME}", time);

                    if (!string.IsNullOrEmpty (savePath) && !Directory.Exists (Path.GetDirectoryName (savePath)))
                    {
                        Directory.CreateDirectory (Path.GetDirectoryName (savePath));
                    }
                }
                catch
                {
                    //Wasn't able to create the path in the date time directory so don't save
                }

                try
                {
                    // The lock flag is reset if the controller fails to start transmitting.
                    controller.AudioTransmitOn(clientGuid, audioNumber, savePath, "");
                }
                catch
                {
                    controller.ManualAudioLockAcquired = false;
                    throw;
                }
            }
            catch (Exception ex)
            {
                HandleException (String.Format ("Failed to transmit on audio {0}", audioNumber.ToString ()), ex);
                return;
            }

        }

        /// <summary>
        /// Same as AudioTransmitOn, except that extraValue is passed to the controller instead of
        /// an empty string.
        /// </summary>
        public void AudioTransmitOnExtraValue(string clientGuid, int audioNumber, string extraValue, long? eventRecordId, params string[] args)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);

                DeviceController activeController = DeviceControllers.Instance.ControllerFindWithSessionParamsAndAudioTXActive(controller.SessionParams);
                if (activeController != null)
                {
                    Log(String.Format("[AudioTransmitOn] An audio transmit operation is already executing, GUID {0}, Worker Status {1}", activeController.WorkerGuid, activeController.WorkerState), clientGuid);
                    throw new WorkerStateException("Audio transmit is already in progress to this device", controller.WorkerGuid, clientGuid);
                }

                bool implementsTransmit = controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IAudioTransmit);
                bool implementsTransmitData = controller.ImplementsIntegrationFunctionality(clientGuid, IntegrationInterfaces.IAudioTransmitData);
                string savePath = DataFactory.GetSavePath(eventRecordId, null, args);

                AudioTransmitOff(clientGuid);

                if (implementsTransmit && !implementsTransmitData)
                {
                    if (WaveAudio.WaveInDevices == 0 || WaveAudio.WaveOutDevices == 0)
                    {
                        Log("[AudioTransmitOn] The server does not have the required sound hardware for Manual Proxied Audio.", clientGuid);
                        throw new InvalidOperationException("The server does not have the required sound hardware for Manual Proxied Audio.");
                    }

                    DeviceController busyController = DeviceControllers.Instance.FindManualAudioLockController();
                    if (busyController != null)
                    {
                        Log(String.Format("[AudioTransmitOn] Manual audio (legacy) is currently in use by the Device Proxy. In use by worker {0}.", busyController.WorkerGuid), clientGuid);
                        throw new InvalidOperationException("Manual audio (legacy) is currently in use.");
                    }

                    controller.ManualAudioLockAcquired = true;

                    //Setup audio mixer for transmit
                    try
                    {
                        AudioMixer.SetupPlaybackMixerForProxyTransmit();
                        AudioMixer.SetupRecordingMixerForProxyTransmit();
                    }
                    catch (Exception ex)
                    {
                        Log("[AudioTransmitOn] Audio Mixer error : " + ex.ToString(), clientGuid);
                        throw;
                    }
                }

                //Replace filepath with current date and time
                try
                {
                    string date = DateTime.Now.ToString("yyyyMMdd");
                    string time = DateTime.Now.ToString("HHmmssff");

                    savePath = savePath.Replace("{DATE}", date);
                    savePath = savePath.Replace("{TIME}", time);

                    if (!string.IsNullOrEmpty(savePath) && !Directory.Exists(Path.GetDirectoryName(savePath)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(savePath));
                    }
                }
                catch
                {
                    //Wasn't able to create the path in the date time directory so don't save
                }

                try
                {
                    controller.AudioTransmitOn(clientGuid, audioNumber, savePath, extraValue);
                }
                catch
                {
                    controller.ManualAudioLockAcquired = false;
                    throw;
                }
            }
            catch (Exception ex)
            {
                HandleException(String.Format("Failed to transmit on audio {0}", audioNumber), ex);
                return;
            }
        }

        /// <summary>
        /// The manual audio lock flag is cleared before the controller stops transmitting, so it is
        /// released even if that call throws.
        /// </summary>
        public void AudioTransmitOff(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                controller.ManualAudioLockAcquired = false;
                controller.AudioTransmitOff (clientGuid);
            }
            catch (Exception ex)
            {
                HandleException ("Failed to stop audio transmission", ex);
                return;
            }
        }

        /// <summary>
        /// Restarts audio receive. Any current receive is stopped, the controller starts receiving
        /// audioNumber, and the client's audio is reset, played and recorded to savePath.
        /// </summary>
        public void AudioReceiveOn (string clientGuid, int audioNumber, long? eventRecordId, params string[] args)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                DeviceControllerClient client = controller.GetClient(clientGuid);
                string savePath = DataFactory.GetSavePath(eventRecordId, null, args);

                AudioReceiveOff(clientGuid);

                controller.AudioReceiveOn(clientGuid, audioNumber, savePath, "");

                client.ResetAudio ();
                client.Play ();
                client.AudioRxFile.Start (savePath);
            }
            catch (Exception ex)
            {
                HandleException (String.Format ("Failed to receive on audio {0}", audioNumber.ToString ()), ex); 
                return;
            }
        }

        /// <summary>
        /// Same as AudioReceiveOn, with extraValue passed to the controller.
        /// </summary>
        public void AudioReceiveOnExtraValue(string clientGuid, int audioNumber, string extraValue, long? eventRecordId, params string[] args)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                DeviceControllerClient client = controller.GetClient(clientGuid);
                string savePath = DataFactory.GetSavePath(eventRecordId, null, args);

                AudioReceiveOff(clientGuid);

                controller.AudioReceiveOn(clientGuid, audioNumber, savePath, extraValue);

                client.ResetAudio();
                client.Play();
                client.AudioRxFile.Start(savePath);
            }
            catch (Exception ex)
            {
                HandleException(String.Format("Failed to receive on audio {0}", audioNumber.ToString()), ex);
                return;
            }
        }

        /// <summary>
        /// The finally resets the client's audio and stops the receive recording even if the
        /// controller call throws.
        /// </summary>
        public void AudioReceiveOff(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                DeviceControllerClient client = controller.GetClient(clientGuid);
                try
                {
                    controller.AudioReceiveOff (clientGuid);
                }
                finally
                {
                    client.ResetAudio();
                    client.AudioRxFile.Stop (null);
                }
            }
            catch (Exception ex)
            {
                HandleException ("Failed to stop audio receive", ex);
                return;
            }
        }

        /// <summary>
        /// Pushes a chunk of audio from the client to the device; a null or empty GUID is ignored
        /// without error.
        /// </summary>
        public void TransmitAudio(string clientGuid, byte[] audioData)
        {
            try
            {
                if(!string.IsNullOrEmpty(clientGuid)) 
                {
                    DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId (clientGuid);
                    controller.TransmitAudioToDevice (clientGuid, audioData);
                }
            }
            catch (Exception ex)
            {
                HandleException("Failed to transmit audio", ex);
                return;
            }
        }

        #endregion

        #region Device Configuration

        /// <summary>
        /// Reports IDeviceConfigurationGet support for the client's integration.
        /// </summary>
        public bool SupportsDeviceConfigGet (string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId (clientGuid);
                return controller.ImplementsIntegrationFunctionality (clientGuid, IntegrationInterfaces.IDeviceConfigurationGet);
            }
            catch (Exception ex)
            {
                HandleException ("Failed supported check [GetConfig]", ex);
                return false;
            }
        }

        /// <summary>
        /// Returns the device configuration text produced by the client's controller.
        /// </summary>
        public string DeviceConfigGet (string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId (clientGuid);
                return controller.DeviceConfigurationGet(clientGuid);
            }
            catch (Exception ex)
            {
                HandleException ("Failed GetConfig", ex);
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Serves a cross-domain policy document with content type application/xml. The document
        /// allows access and any HTTP request headers from any domain. It is encoded as UTF-8 into
        /// a new MemoryStream that becomes the response body.
        /// </summary>
        public Stream GetFlashPolicy()
        {
            try
            {
                string policy =
    @"<?xml version=""1.0""?>
    <!DOCTYPE cross-domain-policy SYSTEM ""http://www.macromedia.com/xml/dtds/cross-domain-policy.dtd"">
    <cross-domain-policy>
        <allow-access-from domain=""*"" />
        <allow-http-request-headers-from domain=""*"" headers=""*"" />
    </cross-domain-policy>";

                WebOperationContext.Current.OutgoingResponse.ContentType = "application/xml";

                return new MemoryStream(Encoding.UTF8.GetBytes(policy));
            }
            catch (Exception ex)
            {
                HandleException("Failed to get flash policy", ex);
                return null;
            }
        }

        /// <summary>
        /// Probes reachability in two steps. A TCP connection to host:port, made synchronously by
        /// the TcpClient constructor, gives FullConnection. If that fails, a successful ICMP ping
        /// to the host gives PingTestOnly. Any other outcome, including an exception from the ping,
        /// gives NoConnection, and errors never reach the caller.
        /// </summary>
        public ConnectionTestResult ConnectionTest(string host, int port)
        {
            try
            {
                TcpClient client = new TcpClient (host, port);
                client.Close ();

                return ConnectionTestResult.FullConnection;
            }
            catch
            {
                try
                {
                    System.Net.NetworkInformation.Ping pingClient = new System.Net.NetworkInformation.Ping ();

                    var reply = pingClient.Send (host);

                    if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                    {
                        return ConnectionTestResult.PingTestOnly;
                    }
                    return ConnectionTestResult.NoConnection;
                }
                catch
                {
                    return ConnectionTestResult.NoConnection;
                }
            }
        }


        #region Load Sharing
        /// <summary>
        /// Lists the device interfaces the client's integration implements. Type lists are filtered
        /// to types in the MidaDex.Devices namespace and returned as full names, and otherwise a
        /// string list is returned as it is. If neither list has entries, the loader issue text is
        /// raised, and the inner catch replaces any failure with a message naming the integration's
        /// DllTypeName.
        /// </summary>
        public string[] GetImplementedInterfaces(string clientGuid)
        {
            try
            {
                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(clientGuid);
                try
                {
                    if ( (controller.SessionParams.InterfaceImplementationList != null) && (controller.SessionParams.InterfaceImplementationList.Count > 0))
                    {
                        return (from i in controller.SessionParams.InterfaceImplementationList where (i.Namespace == "MidaDex.Devices")
                            select i.FullName.ToString()).ToArray ();
                    }
                    else if((controller.SessionParams.StringInterfaceImplementationList != null) && (controller.SessionParams.StringInterfaceImplementationList.Count > 0))
                    {
                        return (from i in controller.SessionParams.StringInterfaceImplementationList select i.ToString ()).ToArray();
                    }

                    throw new Exception (controller.SessionParams.DLLLoaderIssue);
                }
                catch (Exception)
                {
                    throw new Exception("Failed to load integration DLL for: "+ controller.SessionParams.DllTypeName );
                }
            }
            catch (Exception ex)
            {
                HandleException("Failed to load integration", ex);
                return null;
            }
        }

        /// <summary>
        /// Creates a controller with no camera settings, choosing its host when proxy load
        /// balancing is on. The proxy data source picks a server: this proxy gets a local base
        /// controller, and another gets a DeviceControllerRouter pointed at its host and port. When
        /// the remote channel cannot be set up or the selection throws, it falls back to a local
        /// controller if CanRunLocally allows the DLL type. A throw without that permission is
        /// rethrown and wrapped by HandleException.
        /// </summary>
        private DeviceController LoadSharingCreateNewController(SessionParams sessionParams)
        {
            try
            {
                DeviceController returnDC = null;

                if(DeviceProxy.ProxyLoadBalancingEnabled)
                {
                    try
                    {
                        var destination = InterProxyServiceHost.Instance.ProxyDataSource.GetProxyServer(sessionParams);

                        if (destination.ID == InterProxyServiceHost.Instance.ServerID)
                        {
                            returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);
                        }
                        else
                        {
                            returnDC = new DeviceControllerRouter(sessionParams);
                            // When SetRemoteProxyCommunicationChannel returns false and local
                            // running is not allowed, the router is returned as built.
                            if (!((DeviceControllerRouter)returnDC).SetRemoteProxyCommunicationChannel (new RemoteProxyClient(destination.Host, destination.Port),"", SessionParameterType.NONE))
                            {
                                if(InterProxyServiceHost.Instance.CanRunLocally(sessionParams.DllTypeName))
                                {
                                    returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);
                                }
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        if(InterProxyServiceHost.Instance.CanRunLocally(sessionParams.DllTypeName))
                        {
                            returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
                else
                {
                    returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);                    
                }
                return returnDC;
            }
            catch(Exception ex)
            {
                HandleException("Failed to create new load sharing controller", ex);
                return null;
            }
        }

        /// <summary>
        /// Single-camera variant. The server choice also considers the camera number, the extra
        /// value and a size id for the resolution. A router gets those values before its channel is
        /// opened with CAMERA_NUMBER, while a local controller gets none of them and callers set
        /// them afterwards.
        /// </summary>
        private DeviceController LoadSharingCreateNewController(SessionParams sessionParams, int cameraNumber, string extraValue, Size streamingResolution)
        {
            try
            {
                DeviceController returnDC = null;

                if(DeviceProxy.ProxyLoadBalancingEnabled)
                {
                    try
                    {
                        // GetSizeID turns the resolution into the size id used for the server
                        // lookup.
                        var destination = InterProxyServiceHost.Instance.ProxyDataSource.GetProxyServer (sessionParams, cameraNumber, extraValue, InterProxyServiceHost.Instance.GetSizeID (streamingResolution));

                        if (destination.ID == InterProxyServiceHost.Instance.ServerID)
                        {
                            returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);
                        }
                        else
                        {
                            returnDC = new DeviceControllerRouter(sessionParams);
                            returnDC.CameraInput1 = cameraNumber;
                            returnDC.ExtraValue = extraValue;
                            returnDC.StreamingResolution = streamingResolution;
                            if (!((DeviceControllerRouter)returnDC).SetRemoteProxyCommunicationChannel (new RemoteProxyClient(destination.Host, destination.Port),"", SessionParameterType.CAMERA_NUMBER))
                            {
                                if(InterProxyServiceHost.Instance.CanRunLocally(sessionParams.DllTypeName))
                                {
                                    returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);
                                }
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        if(InterProxyServiceHost.Instance.CanRunLocally(sessionParams.DllTypeName))
                        {
                            returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
                else
                {
                    returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);                    
                }
                return returnDC;
            }
            catch(Exception ex)
            {
                HandleException(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Single camera plus quality: quality is included in the server choice and set on the
        /// router, and the channel type is QUALITY.
        /// </summary>
        private DeviceController LoadSharingCreateNewController(SessionParams sessionParams, int cameraNumber, string extraValue, Size streamingResolution, Quality quality)
        {
            try
            {
                DeviceController returnDC = null;

                if (DeviceProxy.ProxyLoadBalancingEnabled)
                {
                    try
                    {
                        var destination = InterProxyServiceHost.Instance.ProxyDataSource.GetProxyServer (sessionParams, cameraNumber, extraValue, InterProxyServiceHost.Instance.GetSizeID (streamingResolution), (int)quality);

                        if (destination.ID == InterProxyServiceHost.Instance.ServerID)
                        {
                            returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);
                        }
                        else
                        {
                            returnDC = new DeviceControllerRouter(sessionParams);
                            returnDC.CameraInput1 = cameraNumber;
                            returnDC.StreamingResolution = streamingResolution;
                            returnDC.CameraQuality = quality;
                            returnDC.ExtraValue = extraValue;
                            if (!((DeviceControllerRouter)returnDC).SetRemoteProxyCommunicationChannel (new RemoteProxyClient(destination.Host, destination.Port),"", SessionParameterType.QUALITY))
                            {
                                if(InterProxyServiceHost.Instance.CanRunLocally(sessionParams.DllTypeName))
                                {
                                    returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);
                                }
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        if(InterProxyServiceHost.Instance.CanRunLocally(sessionParams.DllTypeName))
                        {
                            returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
                else
                {
                    returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);                    
                }
                return returnDC;
            }
            catch(Exception ex)
            {
                HandleException("Failed to create new load sharing controller", ex);
                return null;
            }
        }

        /// <summary>
        /// Split list plus quality: the router receives the split list, extra values, resolution
        /// and quality, with channel type QUALITY.
        /// </summary>
        private DeviceController LoadSharingCreateNewController(SessionParams sessionParams, int[] cameraNumbers, string[] extraValues, Size streamingResolution, Quality quality)
        {
            try
            {
                DeviceController returnDC = null;

                if (DeviceProxy.ProxyLoadBalancingEnabled)
                {
                    try
                    {
                        var destination = InterProxyServiceHost.Instance.ProxyDataSource.GetProxyServer (sessionParams, cameraNumbers, extraValues, InterProxyServiceHost.Instance.GetSizeID(streamingResolution), (int)quality);

                        if (destination.ID == InterProxyServiceHost.Instance.ServerID)
                        {
                            returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);
                        }
                        else
                        {
                            returnDC = new DeviceControllerRouter(sessionParams);
                            returnDC.CameraNumbers = cameraNumbers;
                            returnDC.StreamingResolution = streamingResolution;
                            returnDC.CameraQuality = quality;
                            returnDC.ExtraValues = extraValues;
                            if (!((DeviceControllerRouter)returnDC).SetRemoteProxyCommunicationChannel (new RemoteProxyClient(destination.Host, destination.Port),"", SessionParameterType.QUALITY))
                            {
                                if(InterProxyServiceHost.Instance.CanRunLocally(sessionParams.DllTypeName))
                                {
                                    returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);
                                }
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        if(InterProxyServiceHost.Instance.CanRunLocally(sessionParams.DllTypeName))
                        {
                            returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
                else
                {
                    returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);                    
                }
                return returnDC;
            }
            catch(Exception ex)
            {
                HandleException("Failed to create new load sharing controller", ex);
                return null;
            }
        }

        /// <summary>
        /// Split list without quality: the router receives the list, extra values and resolution,
        /// with channel type CAMERA_NUMBERS.
        /// </summary>
        private DeviceController LoadSharingCreateNewController(SessionParams sessionParams, int[] cameraNumbers, string[] extraValues, Size streamingResolution)
        {
            try
            {
                DeviceController returnDC = null;

                if (DeviceProxy.ProxyLoadBalancingEnabled)
                {
                    try
                    {
                        var destination = InterProxyServiceHost.Instance.ProxyDataSource.GetProxyServer (sessionParams, cameraNumbers, extraValues, InterProxyServiceHost.Instance.GetSizeID(streamingResolution));
                    
                        if (destination.ID == InterProxyServiceHost.Instance.ServerID)
                        {
                            returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);
                        }
                        else
                        {
                            returnDC = new DeviceControllerRouter(sessionParams);
                            returnDC.CameraNumbers = cameraNumbers;
                            returnDC.StreamingResolution = streamingResolution;
                            returnDC.ExtraValues = extraValues;
                            if (!((DeviceControllerRouter)returnDC).SetRemoteProxyCommunicationChannel (new RemoteProxyClient(destination.Host, destination.Port),"", SessionParameterType.CAMERA_NUMBERS))
                            {
                                if(InterProxyServiceHost.Instance.CanRunLocally(sessionParams.DllTypeName))
                                {
                                    returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);
                                }
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        if(InterProxyServiceHost.Instance.CanRunLocally(sessionParams.DllTypeName))
                        {
                            returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
                else
                {
                    returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);                    
                }
                return returnDC;
            }
            catch(Exception ex)
            {
                HandleException("Failed to create new load sharing controller", ex);
                return null;
            }
        }

        /// <summary>
        /// Playback variant. The server choice is made with a false flag, and a router receives the
        /// playback start time with channel type PLAYBACK. A local controller gets no start time
        /// here, and CameraBackInTimeStart sets it afterwards.
        /// </summary>
        private DeviceController LoadSharingPlaybackCreateNewController(SessionParams sessionParams, DateTime cameraPlaybackStartTime)
        {
            try
            {
                DeviceController returnDC = null;

                if (DeviceProxy.ProxyLoadBalancingEnabled)
                {
                    try
                    {
                        var destination = InterProxyServiceHost.Instance.ProxyDataSource.GetProxyServer (sessionParams, false);

                        if (destination.ID == InterProxyServiceHost.Instance.ServerID)
                        {
                            returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);
                        }
                        else
                        {
                            returnDC = new DeviceControllerRouter(sessionParams);
                            returnDC.CameraPlaybackStartTime = cameraPlaybackStartTime;
                            if (!((DeviceControllerRouter)returnDC).SetRemoteProxyCommunicationChannel (new RemoteProxyClient(destination.Host, destination.Port), "", SessionParameterType.PLAYBACK))
                            {
                                if(InterProxyServiceHost.Instance.CanRunLocally(sessionParams.DllTypeName))
                                {
                                    returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);
                                }
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        if(InterProxyServiceHost.Instance.CanRunLocally(sessionParams.DllTypeName))
                        {
                            returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
                else
                {
                    returnDC = new DeviceController(sessionParams, DeviceControllerType.BASE_CONTROLLER);                    
                }
                return returnDC;
            }
            catch(Exception ex)
            {
                HandleException ("Failed to create new playback load sharing controller", ex);
                HandleException(ex.Message, ex);
                return null;
            }
        }
        #endregion


        /// <summary>
        /// Delegates to DebugInformation with the supplied credentials; this class does no login
        /// check of its own for this call.
        /// </summary>
        public string GetDebugInformation(string username, string password)
        {
            return DebugInformation.GetDebugInformation (username, password);
        }

        #region Helper Functions

        /// <summary>
        /// Writes a line to the proxy log with a "[COMMAND_HANDLER]" prefix and, when clientGuid is
        /// not empty, a client tag, so Log("start", "g1") writes
        /// "[COMMAND_HANDLER]-[CLIENT][g1]-start". Only an object whose runtime type is exactly
        /// System.Exception goes to LogError. Subclasses such as ArgumentException, and ordinary
        /// strings, go to Log.
        /// </summary>
        private void Log(object obj, string clientGuid = "")
        {
            if (obj.GetType().IsEquivalentTo(typeof (System.Exception)))
            {
                if(clientGuid != "")
                {
                    DeviceProxy.LogError (String.Format ("[COMMAND_HANDLER]-[CLIENT][{0}]-{1}", clientGuid, obj));
                }
                else
                {
                    DeviceProxy.LogError (String.Format ("[COMMAND_HANDLER]-{0}", obj));
                }
            }
            else
            {
                if(clientGuid != "")
                {
                    DeviceProxy.Log(String.Format ("[COMMAND_HANDLER]-[CLIENT][{0}]-{1}", clientGuid, obj));
                }
                else
                {
                    DeviceProxy.Log(String.Format ("[COMMAND_HANDLER]-{0}", obj));
                }
            }
        }

        /// <summary>
        /// Always throws. With a non-empty errorString it throws a new Exception carrying
        /// errorString with ex as InnerException; otherwise it rethrows ex itself. The catch only
        /// rethrows what the try threw. As a result, every catch block in this class that calls it
        /// ends by throwing.
        /// </summary>
        private void HandleException(string errorString, System.Exception ex)
        {
            try
            {
                if (!String.IsNullOrEmpty (errorString))
                {
                    throw new Exception (errorString, ex);
                }
                throw ex;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion


        /// <summary>
        /// Traces the message content, subject, parameters and each recipient's name, external id,
        /// email and telephone with Trace.WriteLine, then asks the client's controller to send it.
        /// Null or empty parameter and recipient arrays are skipped in the trace. Failures are
        /// logged as errors, wrapped by HandleException and thrown.
        /// </summary>
        public bool SendMessage(string clientGuid, NotificationMessage notificationMessage)
        {
            try
            {
                Trace.WriteLine ("Message: " + notificationMessage.Message.Content);
                Trace.WriteLine ("Subject: " + notificationMessage.Message.Subject);

                if (notificationMessage.Message.Parameters != null && notificationMessage.Message.Parameters.Length > 0)
                {
                    foreach (string param in notificationMessage.Message.Parameters)
                    {
                        Trace.WriteLine ("Parameter: " + param);
                    }
                }

                if (notificationMessage.Recipients != null && notificationMessage.Recipients.Length > 0)
                {
                    foreach (Recipient recipient in notificationMessage.Recipients)
                    {
                        Trace.WriteLine ("Name: " + recipient.Fullname + ", ExternalID: " + recipient.ExternalID + ", Email: " + recipient.Email + ", Telephone: " + recipient.Telephone);
                    }
                }

                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId (clientGuid);
                return controller.SendMessage (clientGuid, notificationMessage);
            }
            catch (Exception ex)
            {
                DeviceProxy.LogError("Failed to send the message to the notification system. " + ex.Message);
                HandleException ("Failed to send the message to the notification system", ex);
                throw;
            }
        }

        /// <summary>
        /// Loads a notification template with its message and recipients and sends it through
        /// SendMessage. When the template yields no message or no recipients, it logs that and
        /// returns false without sending.
        /// </summary>
        public bool SendMessageTemplate(string clientGuid, long NotificationMessageTemplateID)
        {
            try
            {
                bool success = false;
                try
                {
                    var message = DataFactory.GetNotificationTemplateUsersAndMessage (NotificationMessageTemplateID);

                    if (message.Message != null && message.Recipients != null)
                    {
                        success = SendMessage (clientGuid, message);
                    }
                    else
                    {
                        DeviceProxy.Log("No message or users to notify were found.");
                        success = false;
                    }
                }
                catch
                {
                    // A failure while loading or sending is logged, then rethrown to the outer
                    // catch, where HandleException wraps it with the template message.
                    DeviceProxy.LogError("Unable to send message template to users.");
                    throw;
                }
                return success;
            }
            catch (Exception ex)
            {
                HandleException("Failed to send message template", ex);
                return false;
            }
        }
    }
}
