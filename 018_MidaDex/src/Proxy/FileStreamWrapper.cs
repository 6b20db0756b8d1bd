using System;
using System.IO;
using MidaDex.MediaServer.Rtmp;

namespace MidaDex.Proxy
{
    /// <summary>
    /// Records a client's FLV tags to the save path the client gave: Start opens the file and writes
    /// the FLV header, WriteTag appends each tag (headed by the stream's metadata and sequence header)
    /// with its time made relative to the first one, Stop closes the file. Without a save path
    /// nothing is recorded.
    /// </summary>
    public class FileStreamWrapper : IDisposable
    {
        private static readonly TimeSpan STUCK_TIMEOUT = TimeSpan.FromSeconds(60);
        private readonly object syncLock = new object();
        private FileStream file;
        private bool headersWritten;
        private uint firstTimeStamp;
        private uint lastTimeStamp;
        private uint resyncOffset;
        private bool resync;
        private DateTime started;
        private DateTime lastWrite;
        private TimeSpan? duration;

        public FileStreamWrapper()
        {
            ModifiedSavePath = "";
        }

        /// <summary>
        /// The file being written; empty when nothing is recorded.
        /// </summary>
        public string ModifiedSavePath { get; private set; }

        public bool HasDuration
        {
            get { return duration != null; }
        }

        public bool DurationReached
        {
            get { return file != null && duration != null && DateTime.Now - started >= duration.Value; }
        }

        public bool HasSentData { get; private set; }

        /// <summary>
        /// Recording, and no tag came for a minute.
        /// </summary>
        public bool IsStuck
        {
            get { return file != null && DateTime.Now - lastWrite > STUCK_TIMEOUT; }
        }

        public void Start(string savePath, TimeSpan? recordingDuration = null)
        {
            lock (syncLock)
            {
                Close();
                if (string.IsNullOrEmpty(savePath))
                    return;

                string path = string.IsNullOrEmpty(Path.GetExtension(savePath)) ? savePath + ".flv" : savePath;
                string directory = Path.GetDirectoryName(Path.GetFullPath(path));
                Directory.CreateDirectory(directory);
                file = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read);
                byte[] header = new byte[] { (byte)'F', (byte)'L', (byte)'V', 1, 5, 0, 0, 0, 9, 0, 0, 0, 0 };
                file.Write(header, 0, header.Length);
                ModifiedSavePath = path;
                duration = recordingDuration;
                headersWritten = false;
                HasSentData = false;
                started = lastWrite = DateTime.Now;
            }
        }

        /// <summary>
        /// The next tags continue the file's time line from its last tag, as after a camera switch.
        /// </summary>
        public void ResyncTimeStamps()
        {
            resync = true;
        }

        public void WriteTag(RTMPImmixDeviceProxyStreamSource streamSource, FLVTag tag)
        {
            lock (syncLock)
            {
                if (file == null || tag == null)
                    return;

                if (!headersWritten)
                {
                    firstTimeStamp = tag.TimeStamp;
                    resyncOffset = 0;
                    resync = false;
                    headersWritten = true;
                    if (streamSource != null)
                    {
                        WriteAt(streamSource.FLVMetaDataTag, 0);
                        if (streamSource.SequenceHeaderTag != null && streamSource.SequenceHeaderTag != tag)
                            WriteAt(streamSource.SequenceHeaderTag, 0);
                    }
                }
                else if (resync)
                {
                    resyncOffset = lastTimeStamp + 1;
                    firstTimeStamp = tag.TimeStamp;
                    resync = false;
                }

                WriteAt(tag, tag.TimeStamp - firstTimeStamp + resyncOffset);
                HasSentData = true;
                lastWrite = DateTime.Now;
            }
        }

        private void WriteAt(FLVTag tag, uint timeStamp)
        {
            if (tag == null)
                return;
            byte[] data = tag.ToArray();
            FLVTag.AdjustTimeStamp(ref data, timeStamp);
            file.Write(data, 0, data.Length);
            lastTimeStamp = timeStamp;
        }

        /// <summary>
        /// Closes the file; nextSavePath is the path the caller records to next, if any.
        /// </summary>
        public void Stop(string nextSavePath)
        {
            lock (syncLock)
            {
                Close();
            }
        }

        private void Close()
        {
            if (file != null)
            {
                file.Flush();
                file.Dispose();
                file = null;
            }
            ModifiedSavePath = "";
            duration = null;
        }

        public void Dispose()
        {
            Stop(null);
        }
    }
}
