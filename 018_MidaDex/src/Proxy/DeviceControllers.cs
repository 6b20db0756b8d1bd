/*
 * Keeps one process-wide list of device controllers and answers lookups against it.
 * CreateDeviceController checks the threshold monitor, builds a controller with its first client,
 * registers it before starting it, and unregisters it if starting or the response action throws.
 * The lookups all go through ControllersList, which prunes the list under its lock and hands out a
 * copy, so callers iterate without holding that lock. The session-settings lookups share one
 * filter (same SessionParams, same streaming resolution, playback state equal to the flag) and
 * then narrow it by quality or by camera selection. Dispose empties the list first and closes the
 * removed controllers outside the lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Threading;
using MidaDex.Devices;

namespace MidaDex.Proxy
{
    /// <summary>
    /// The registry of the proxy's device controllers: each session's controller is added here and
    /// looked up by client id, worker id or session settings. Controllers that are disposing are
    /// dropped from the list when they are met. Callers that move clients between controllers hold
    /// DeviceControllerLock, which may be re-entered.
    /// </summary>
    public class DeviceControllers : IDisposable
    {
        /// <summary>
        /// Created lazily by Instance; volatile, so a thread that sees it non-null outside the lock
        /// also sees a fully built object.
        /// </summary>
        private static volatile DeviceControllers instance;
        /// <summary>
        /// Guards only the creation of instance; the controllers list is locked on itself.
        /// </summary>
        private static object syncRoot = new Object();

        /// <summary>
        /// Shared by all threads; every read or change of it in this class happens inside
        /// lock(controllers).
        /// </summary>
        private readonly List<DeviceController> controllers = new List<DeviceController>();

        public ReaderWriterLockSlim DeviceControllerLock { get; private set; }

        private DeviceControllers()
        {
            // SupportsRecursion lets a thread that already holds the lock take it again, so nested
            // calls that each lock it do not throw LockRecursionException.
            DeviceControllerLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        }

        public static DeviceControllers Instance
        {
            get
            {
                // The first check skips the lock once the instance exists; the second check,
                // inside the lock, keeps two threads that both saw null from building two
                // registries.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new DeviceControllers();
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// The live controllers; the disposing ones are dropped.
        /// </summary>
        public IEnumerable<DeviceController> ControllersList
        {
            get
            {
                lock (controllers)
                {
                    // Pruning is a side effect of reading, so a disposing controller stays in the
                    // list until the next read of this property or Dispose.
                    controllers.RemoveAll(c => c.IsDisposing);
                    // A copy is returned, so callers can enumerate it while Add or another read
                    // changes the list.
                    return controllers.ToList();
                }
            }
        }

        public void Add(DeviceController controller)
        {
            // A null controller is ignored without an error.
            if (controller == null)
                return;

            lock (controllers)
            {
                // An already registered controller is not added twice; Contains decides this with
                // the controller's equality.
                if (!controllers.Contains(controller))
                    controllers.Add(controller);
            }
        }

        /// <summary>
        /// Starts a worker for the session and returns the id of its first client. Refused while the
        /// threshold monitor does not allow a new worker for the session's client usage. A recorder
        /// session (responseActionId > -1) then carries out its response action.
        /// </summary>
        public string CreateDeviceController(SessionParams sessionParams, long responseActionId, long eventRecordId)
        {
            // Checked before anything is built, so a refusal leaves no controller or client
            // behind.
            if (!ThresholdMonitor.Instance.PermissionToStartWorker(sessionParams.ClientSettings.ClientUsage))
            {
                throw new ThresholdFailedException("The proxy has reached its resource limits; no new session can be started for " + sessionParams.ClientSettings.ClientUsage);
            }

            DeviceController controller = new DeviceController(sessionParams);
            // The first client exists before the controller is registered, so the id returned at
            // the end belongs to a client the controller already holds.
            string clientGuid = controller.CreateClient();
            // Registered before Start, so lookups such as by worker id can see the controller
            // while it starts.
            Add(controller);
            try
            {
                controller.Start();
                // -1 or less means no response action; 0 and above runs one.
                if (responseActionId > -1)
                    PerformResponseAction(controller, clientGuid, responseActionId, eventRecordId);
            }
            catch
            {
                // Any failure of Start or of the response action unregisters the controller; the
                // bare throw then rethrows the original exception with its stack trace.
                lock (controllers)
                {
                    controllers.Remove(controller);
                }
                throw;
            }
            return clientGuid;
        }

        /// <summary>
        /// A notification action sends its template (SettingsMeta holds the template id) with the
        /// event of the record as audit target; any other action records its device (its object) into
        /// the file store for the duration its Rec settings give, live, or played back from before the
        /// event (the pre-alarm time) when they ask for it.
        /// </summary>
        private static void PerformResponseAction(DeviceController controller, string clientGuid, long responseActionId, long eventRecordId)
        {
            DataFactory.ResponseActionInfo info = DataFactory.GetResponseAction(responseActionId);
            if (info.ResponseActionTypeId == (int)ResponseActionTypeEnum.SendNotification)
            {
                // SettingsMeta must parse as a long here; otherwise long.Parse throws, and
                // CreateDeviceController unregisters the controller and rethrows.
                controller.SendMessageTemplate(clientGuid, long.Parse(info.SettingsMeta), new NameValueCollection(), DataFactory.GetEventIdFromEventRecordId(eventRecordId));
                return;
            }

            // An empty SettingsMeta gives default Rec settings (Quality "Default", numbers zero,
            // no pre-alarm); otherwise the XML is imported as a Rec.
            Rec settings = string.IsNullOrEmpty(info.SettingsMeta) ? new Rec() : (Rec)Metadata.Import(info.SettingsMeta, typeof(Rec));
            int cameraNumber;
            string extraValue;
            // The action's object id names the device; it is split into the camera number and
            // extra value that select the camera on the controller.
            DataFactory.GetCameraNumberAndExtraValueFromDeviceId(info.ObjectId, out cameraNumber, out extraValue);
            controller.CameraInput1 = cameraNumber;
            controller.ExtraValue = extraValue;
            controller.CameraQuality = DeviceController.GetQuality(settings);
            // Called after camera number, extra value and quality are assigned, so these calls see
            // the values of this action.
            controller.CameraSettingsSetSingle();
            controller.CameraSettingsSetQuality();

            string savePath = DataFactory.GetSavePath(eventRecordId, info.ObjectId);
            TimeSpan duration = DeviceController.GetRecordingDuration(settings);
            controller.CameraPlaybackStartTime = DeviceController.GetPlaybackDateTime(settings, eventRecordId);
            // GetPlaybackDateTime picks the branch: a non-null start time selects RecordPreAlarm,
            // and null selects RecordPostAlarm with both the camera and the quality switch flags
            // set.
            if (controller.CameraPlaybackStartTime != null)
                controller.RecordPreAlarm(clientGuid, DeviceController.GetPresetNumber(settings), savePath, duration);
            else
                controller.RecordPostAlarm(clientGuid, DeviceController.GetPresetNumber(settings), savePath, duration, true, true);

            DeviceControllerClient client = controller.GetClient(clientGuid);
            // The client's video file gets the same save path and duration that were handed to the
            // record call.
            client.VideoFile.Start(savePath, duration);
            client.Play();
        }

        public DeviceController GetControllerFromClientId(string clientGuid)
        {
            // The first match in list order wins; null when no live controller holds that client.
            return ControllersList.FirstOrDefault(c => c.ContainsClient(clientGuid));
        }

        public DeviceController GetControllerFromWorkerGuid(string workerGuid)
        {
            // Null when no live controller has that worker id.
            return ControllersList.FirstOrDefault(c => c.WorkerGuid == workerGuid);
        }

        private IEnumerable<DeviceController> WithSessionParams(SessionParams sessionParams, Size streamingResolution, bool playback)
        {
            // Shared filter of the overloads below. CheckState tests the CameraPlayback flag, and
            // comparing it with playback keeps live and playback controllers apart.
            return ControllersList.Where(c => c.SessionParams.Equals(sessionParams) && c.StreamingResolution == streamingResolution &&
                WorkerStateHelper.CheckState(c.WorkerState, WorkerState.CameraPlayback) == playback);
        }

        public DeviceController GetControllerWithSessionParams(SessionParams sessionParams, Size streamingResolution, Quality quality, bool playback)
        {
            // Quality is tested within the filter, so the first controller of the right quality is
            // returned.
            return WithSessionParams(sessionParams, streamingResolution, playback).FirstOrDefault(c => c.CameraQuality == quality);
        }

        public DeviceController GetControllerWithSessionParams(SessionParams sessionParams, int cameraNumber, string extraValue, Size streamingResolution, bool playback)
        {
            // A null extraValue matches a controller whose ExtraValue is the empty string, and not
            // one whose ExtraValue is null.
            return WithSessionParams(sessionParams, streamingResolution, playback).FirstOrDefault(c => c.CameraInput1 == cameraNumber && c.ExtraValue == (extraValue ?? ""));
        }

        public DeviceController GetControllerWithSessionParams(SessionParams sessionParams, int[] cameraNumbers, string[] extraValues, Size streamingResolution, bool playback)
        {
            // Camera and extra-value lists are compared element by element and in order, so {1,2}
            // does not match {2,1}.
            return WithSessionParams(sessionParams, streamingResolution, playback).FirstOrDefault(c => SameValues(c.CameraNumbers, cameraNumbers) && SameValues(c.ExtraValues, extraValues));
        }

        public DeviceController GetControllerWithSessionParams(SessionParams sessionParams, int cameraNumber, string extraValue, Size streamingResolution, Quality quality, bool playback)
        {
            // Quality is checked only on the first controller with matching cameras; if that one
            // has another quality, null is returned even when a later controller would match.
            DeviceController controller = GetControllerWithSessionParams(sessionParams, cameraNumber, extraValue, streamingResolution, playback);
            return controller != null && controller.CameraQuality == quality ? controller : null;
        }

        public DeviceController GetControllerWithSessionParams(SessionParams sessionParams, int[] cameraNumbers, string[] extraValues, Size streamingResolution, Quality quality, bool playback)
        {
            DeviceController controller = GetControllerWithSessionParams(sessionParams, cameraNumbers, extraValues, streamingResolution, playback);
            return controller != null && controller.CameraQuality == quality ? controller : null;
        }

        /// <summary>
        /// A live multicast controller with the same camera settings, which a new client may share.
        /// </summary>
        public DeviceController GetControllerWithSessionParamsMultiCast(SessionParams sessionParams, int cameraNumber, string extraValue, Size streamingResolution, Quality quality)
        {
            // Only live controllers (playback false) of Multicast workers qualify, with camera,
            // extra value (null taken as empty) and quality all equal.
            return WithSessionParams(sessionParams, streamingResolution, false).FirstOrDefault(c => c.SessionParams.WorkerType == WorkerType.Multicast &&
                c.CameraInput1 == cameraNumber && c.ExtraValue == (extraValue ?? "") && c.CameraQuality == quality);
        }

        public DeviceController ControllerFindWithSessionParamsAndAudioTXActive(SessionParams sessionParams)
        {
            // The first controller of the same session whose worker state has the AudioTxOn flag;
            // resolution and camera play no part here.
            return ControllersList.FirstOrDefault(c => c.SessionParams.Equals(sessionParams) && WorkerStateHelper.CheckState(c.WorkerState, WorkerState.AudioTxOn));
        }

        public DeviceController FindManualAudioLockController()
        {
            return ControllersList.FirstOrDefault(c => c.ManualAudioLockAcquired);
        }

        private static bool SameValues<T>(T[] a, T[] b)
        {
            // Two nulls count as equal; a null and a non-null array do not.
            if (a == null || b == null)
                return a == b;
            // Same length and equal elements in the same order, using the default equality of T.
            return a.SequenceEqual(b);
        }

        /// <summary>
        /// Closes every controller, and with it its worker.
        /// </summary>
        public void Dispose()
        {
            List<DeviceController> all;
            // Copied and cleared under the lock, then closed after the lock is released, so a slow
            // CloseController does not block threads that read or add.
            lock (controllers)
            {
                all = controllers.ToList();
                controllers.Clear();
            }
            foreach (DeviceController controller in all)
            {
                try
                {
                    controller.CloseController();
                }
                catch (Exception ex)
                {
                    // A failure is logged and the loop goes on, so one controller that fails to
                    // close does not keep the others open.
                    DeviceProxy.Log(ex);
                }
            }
        }
    }
}
