/*
 * Captures JPEG frames from devices that raise no data event and feeds them to VideoTranscoder,
 * driven either by the device's new-image event or by a polling thread. Each capture first asks
 * the FrameRateLimiter whether the stream may take a frame. ICameraSave devices write a temp file
 * that a SavedFileQueue reads back on its own thread and hands over through SaveFileReady.
 * Screenshot devices are encoded in memory and passed on directly. Start runs Stop before wiring
 * up a new device.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using MidaDex.Devices;

namespace DeviceProxyWorker
{
    public class LegacyManualSave
    {
        public delegate void OnImageSaved(EventArgs e);

        #region Singleton
        private static object syncRoot = new object();
        private static volatile LegacyManualSave instance;
        public static LegacyManualSave Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new LegacyManualSave();
                    }
                }

                return instance;
            }
        }
        private LegacyManualSave() { }
        #endregion

        private Thread manualSaveThread;
        private volatile bool running;
        private FrameRateLimiter frameRateLimiter;
        private SavedFileQueue saveFileQueue;
        public event OnImageSaved ImageSaved;
        private IDevice device;
        private ICameraNewImageEvent cameraNewImage;
        private ICameraMultipleNumbers cameraMultipleNumbers;
        private ICameraSave cameraSave;
        private ICameraSaveScreenshot cameraSaveScreenshot;

        public void Start(IDevice device, FrameRateLimiter frameRateLimiter)
        {
            // If the device has a Data event, do NOT initialize the manual save loop.
            if (device is ICameraDataEvent)
                return;

            // Checked only after the data-event test, so a data-event device with a null limiter
            // returns without an error.
            if (frameRateLimiter == null)
                throw new ArgumentNullException("frameRateLimiter");

            // Tears down the previous device's handler, thread and queue so they do not keep
            // running alongside the new ones.
            Stop();

            this.frameRateLimiter = frameRateLimiter;
            this.saveFileQueue = new SavedFileQueue();
            this.saveFileQueue.SaveFileReady += saveFileQueue_SaveFileReady;

            this.device = device;

            cameraNewImage = device as ICameraNewImageEvent;
            cameraSave = device as ICameraSave;
            cameraSaveScreenshot = device as ICameraSaveScreenshot;
            cameraMultipleNumbers = device as ICameraMultipleNumbers;

            // At least one save method is required; when both exist, DoSave prefers ICameraSave.
            if (cameraSave == null && cameraSaveScreenshot == null)
                throw new NotImplementedException("Integration does not support ICameraSave or ICameraSaveScreenshot. Manual save is impossible. [" + Environment.MachineName + "]");

            // A device that signals new images drives DoSave from its event; otherwise the polling
            // thread calls DoSave on a timer.
            if (cameraNewImage != null)
            {
                cameraNewImage.CameraNewImage += cameraNewImage_CameraNewImage;
            }
            else
            {
                running = true;
                manualSaveThread = new Thread(ManualSaveThread);
                manualSaveThread.Name = "Legacy Manual Save Thread";
                manualSaveThread.SetApartmentState(ApartmentState.STA);
                manualSaveThread.IsBackground = true;
                manualSaveThread.Start();
            }
        }

        public void Stop()
        {
            // New-image event handler.
            if (cameraNewImage != null)
            {
                // Unsubscribed before the queue is disposed and cleared, so no later event reaches
                // DoSave once the queue is gone.
                cameraNewImage.CameraNewImage -= cameraNewImage_CameraNewImage;
                cameraNewImage = null;
            }

            // Manual save thread.
            if (manualSaveThread != null)
            {
                running = false;
                // Waits up to 3 seconds; one loop pass can sleep up to 1000 ms when MaxFps is 1.
                manualSaveThread.Join(TimeSpan.FromSeconds(3));
                manualSaveThread = null;
            }

            // Dispose of saved file queue.
            if (saveFileQueue != null)
            {
                this.saveFileQueue.Dispose();
                this.saveFileQueue = null;
            }
        }

        // EVENTS

        private void saveFileQueue_SaveFileReady(object sender, SaveFileReadyEventArgs e)
        {
            try
            {
                // Runs on the queue's dequeue thread; the stream id comes from the queued entry,
                // which DoSave always creates with 0.
                if (e.Data == null || e.Data.Length == 0)
                    return;

                VideoTranscoder.Instance.AddData(device, e.Data, e.StreamId);
            }
            catch (Exception ex)
            {
                WorkerTrace.Log(ex);
            }
        }

        private void cameraNewImage_CameraNewImage(object sender, NewImageEventArgs e)
        {
            try
            {
                DoSave();
            }
            catch (Exception ex)
            {
                WorkerTrace.Log(ex);
            }
        }

        // LOOP

        private void ManualSaveThread()
        {
            // Parse the FPS setting. 0 disables it.
            string settingValue = frmMain.Settings["MaxFps"];
            int maxFps;

            // A missing or unparsable setting gives 4 frames per second; zero or a negative value
            // skips the pause, so DoSave is retried back to back.
            if (!Int32.TryParse(settingValue, out maxFps))
                maxFps = 4; // Default

            while (running)
            {
                try
                {
                    DoSave();
                }
                catch (Exception ex)
                {
                    WorkerTrace.Log(ex); // Probably no image was available. Nothing to save.
                }
                finally
                {
                    // The pause is 1000 / maxFps ms but never under 100 ms: 4 gives 250 ms, while
                    // 20 gives 50, which becomes 100, so polling tops out near 10 attempts per
                    // second.
                    if (maxFps > 0) // 0 disables Max FPS.
                        Thread.Sleep(Math.Max(100, 1000 / maxFps));
                }
            }
        }

        private void DoSave()
        {
            // Stream 1 unless the device reports its own camera number; this id is used only for
            // the limiter check.
            int streamId = 1;

            if (cameraMultipleNumbers != null)
                streamId = cameraMultipleNumbers.CameraNumber;

            if (frameRateLimiter.ReadyForNextFrame(streamId, DeviceDataFormat.Jpeg))
            {
                // Raised as soon as the limiter admits a frame, before anything is written, even
                // if the save then fails.
                if (ImageSaved != null) ImageSaved(new EventArgs());

                // A random file name in the temp folder with a .jpg extension; the dequeue thread
                // deletes the file after reading it.
                string fileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                fileName = Path.ChangeExtension(fileName, ".jpg");

                if (cameraSave != null)
                {
                    cameraSave.CameraSaveImage(fileName);
                    // Locks the queue object itself, the same lock the dequeue thread takes,
                    // because Queue is not thread-safe.
                    lock (saveFileQueue.SaveQueue)
                        saveFileQueue.SaveQueue.Enqueue(new SaveFileInfo(fileName, 0));
                }
                else if (cameraSaveScreenshot != null)
                {
                    // Skips the queue: the window is captured, encoded as JPEG in memory and sent
                    // straight to the transcoder as stream 0, and an empty encoding is dropped.
                    using (Bitmap bitmap = WindowsUI.Screenshot(cameraSaveScreenshot.CameraSaveHandle))
                    {
                        using (MemoryStream ms = new MemoryStream())
                        {
                            bitmap.Save(ms, ImageFormat.Jpeg);
                            if (ms.Length == 0) return;
                            
                            byte[] data = ms.ToArray();
                            VideoTranscoder.Instance.AddData(device, data, 0);
                        }
                    }
                }
                else
                    throw new InvalidOperationException("Device does not have any method of saving");
            }
        }
    }
}
