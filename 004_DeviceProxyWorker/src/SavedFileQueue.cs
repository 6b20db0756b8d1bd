/*
 * Turns image files written by a device SDK into JPEG byte arrays on a background thread.
 * Producers enqueue SaveFileInfo entries under a lock on SaveQueue. The dequeue thread takes one
 * entry at a time, polls its file until it decodes, raises SaveFileReady with the bytes and stream
 * id, and then deletes the file. The constructor starts the thread, and Dispose stops it by
 * clearing the running flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;

namespace DeviceProxyWorker
{
    public class SaveFileReadyEventArgs : EventArgs
    {
        public byte[] Data { get; set; }
        public int StreamId { get; set; }
        
        public SaveFileReadyEventArgs(byte[] data, int streamId)
        {
            this.Data = data;
            this.StreamId = streamId;
        }
    }

    public class SavedFileQueue : IDisposable
    {
        /// <summary>
        /// Callers must lock this queue object while using it, because the dequeue thread locks the
        /// same instance.
        /// </summary>
        public Queue<SaveFileInfo> SaveQueue { get; set; }

        private bool running;
        private Thread dequeueThread;

        public event EventHandler<SaveFileReadyEventArgs> SaveFileReady;

        public SavedFileQueue()
        {
            this.running = true;
            this.SaveQueue = new Queue<SaveFileInfo>();

            dequeueThread = new Thread(DequeueThread);
            dequeueThread.Name = "Saved File Dequeue thread";
            dequeueThread.IsBackground = true;
            dequeueThread.Start();
        }

        private void DequeueThread()
        {
            while (this.running)
            {
                SaveFileInfo fileInfo = null;

                try
                {
                    // Keeps the reference in a local so the lock and the dequeue act on one queue
                    // object even if the property is reassigned.
                    Queue<SaveFileInfo> queue = this.SaveQueue;
                    bool empty;

                    lock (queue)
                    {
                        empty = queue.Count == 0;

                        if (!empty)
                            fileInfo = queue.Dequeue();
                    }

                    if (empty)
                    {
                        Thread.Sleep(10);
                        continue;
                    }

                    if (fileInfo == null)
                        continue;

                    if (String.IsNullOrEmpty(fileInfo.FileName))
                        continue;

                    byte[] data = null;

                    WorkerTrace.Log("Waiting for image to be properly saved by the device SDK.");

                    // Up to 100 checks 10 ms apart, about one second plus decode time, while the
                    // SDK finishes writing; NotExists, InProgress and Empty all keep waiting.
                    for (int i = 100; i > 0; i--)
                    {
                        if (CameraSavedFileCheck(fileInfo.FileName, ref data) == SavedFileState.Ready)
                            break;

                        Thread.Sleep(10);
                    }

                    // Fires only when a check filled data; a file that never became readable in
                    // time is dropped without an event.
                    if (data != null && data.Length > 0)
                        if (this.SaveFileReady != null)
                            this.SaveFileReady(this, new SaveFileReadyEventArgs(data, fileInfo.StreamId));
                }
                catch (Exception e)
                {
                    WorkerTrace.Log(e);
                }
                finally
                {
                    // Runs for every dequeued entry, so the file is removed even when decoding
                    // failed or timed out; a failed delete is only logged.
                    try { if (fileInfo != null && !String.IsNullOrEmpty(fileInfo.FileName) && File.Exists(fileInfo.FileName)) File.Delete(fileInfo.FileName); }
                    catch (Exception e) { WorkerTrace.Log(e); }
                }
            }
        }

        enum SavedFileState { NotExists, InProgress, Empty, Ready}
        /// <summary>
        /// Sets data to JPEG bytes only on the paths that return Ready; a file still being written
        /// shows zero length or fails to decode, which gives Empty or InProgress.
        /// </summary>
        private SavedFileState CameraSavedFileCheck(string fileName, ref byte[] data)
        {
            if (File.Exists(fileName))
            {
                FileInfo file = new FileInfo(fileName);

                if (file.Length > 0)
                {
                    try
                    {
                        using (Image img = Image.FromFile(fileName))
                        {
                            // Anything under 50 pixels in either dimension counts as Empty, so
                            // polling continues.
                            if (img.Width < 50 || img.Height < 50)
                            {
                                WorkerTrace.Log(String.Format("Device integration saved an invalid image size ({0}) - ignoring save because it's too small.", img.Size.ToString()));
                                return SavedFileState.Empty; // Images like this are normal and would typically only happen at the start of integrations.
                            }
                            else if ((img.Width % 4) != 0 || (img.Height % 4) != 0)
                            {
                                // Pixels more than likely a multiple of 4.
                                bool widthFixed = (img.Width % 4) == 0;
                                bool heightFixed = (img.Height % 4) == 0;
                                // Each dimension not divisible by 4 grows by one pixel: 639x480
                                // becomes 640x480.
                                int widthAdjustment = img.Width;
                                int heightAdjustment = img.Height;

                                if (!widthFixed)
                                {
                                    WorkerTrace.Log(String.Format("Device integration saved an invalid image size ({0}) - adjusting width by 1 pixel.", img.Size.ToString()));
                                    widthAdjustment++;
                                }

                                if (!heightFixed)
                                {
                                    WorkerTrace.Log(String.Format("Device integration saved an invalid image size ({0}) - adjusting height by 1 pixel.", img.Size.ToString()));
                                    heightAdjustment++;
                                }

                                // The Bitmap constructor that takes a Size scales the image to
                                // that size before it is re-encoded.
                                using (Bitmap bmp = new Bitmap(img, new Size(widthAdjustment, heightAdjustment)))
                                    data = ImageToArray(bmp);
                            }
                            else
                                data = ImageToArray(img);
                        }
                    }
                    catch
                    {
                        // Any failure while opening or decoding, such as a file still locked or
                        // partly written, means the next check tries again.
                        return SavedFileState.InProgress; // Images will be "InProgress" on Forward Looking tech
                    }

                    return SavedFileState.Ready;
                }

                // Zero-length file: polling continues, and the loop's finally block still deletes
                // the file.
                return SavedFileState.Empty; // Ignore empty file but remove this file.
            }

            return SavedFileState.NotExists;

        }

        private byte[] ImageToArray(Image img)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Re-encodes as JPEG whatever format the file was saved in.
                img.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        public void Dispose()
        {
            // The loop checks this flag only at the top of each pass, so an entry already being
            // polled runs to completion first.
            this.running = false;

            if (this.dequeueThread != null)
            {
                // Waits at most 5 seconds; entries still in the queue are not processed.
                this.dequeueThread.Join(TimeSpan.FromSeconds(5));
                this.dequeueThread = null;
            }
        }

    }

    public class SaveFileInfo
    {
        public string FileName { get; set; }
        public int StreamId { get; set; }

        public SaveFileInfo(string fileName, int streamId)
        {
            this.FileName = fileName;
            this.StreamId = streamId;
        }
    }
}
