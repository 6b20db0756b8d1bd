/*
 * Turns a raw FLV byte stream into FLV tag events. Bytes written into this object land in the
 * inherited CircularStream buffer. Play starts one background thread that reads them back, parses
 * headers and tags, and raises FLVTagReceived for every tag. Codec sequence headers and
 * script-data tags are also passed to HeaderTagsReceived and cached in SequenceHeaderTag and
 * FLVMetaDataTag, and the FLV file header is cached in FLVHeader. Stop closes the buffer, waits
 * for the thread and clears those caches.
 */
using System;
using System.Linq;
using System.Threading;
using MidaDex.Proxy;

namespace MidaDex.MediaServer.Rtmp
{
    /// <summary>
    /// This class represents a http live rtmp server source file. It is responsible
    /// for providing headers and meta data if client request it.
    /// </summary>
    public class RTMPImmixDeviceProxyStreamSource : System.IO.CircularStream, IRTMPSource
    {
        /// <summary>
        /// Guards creation and teardown of _flvThread, so concurrent Play and Stop calls never
        /// leave more than one reader thread.
        /// </summary>
        private readonly object _SYNCLOCK = new object();
        private Thread _flvThread;
        /// <summary>
        /// Loop flag for FlvReadThread; Stop clears it so the loop ends after the current tag.
        /// </summary>
        private bool _running;

        public event EventHandler<FLVTagEventArgs> FLVTagReceived;
        public event EventHandler<EventArgs> InputStreamLost;

        public delegate void OnHeaderTagsReceived(FLVTag tag);
        public event OnHeaderTagsReceived HeaderTagsReceived;
        public string Source { get; set; }

        public RTMPImmixDeviceProxyStreamSource(string source)
        {
            _running = false;
            Source = source;
        }

        /// <summary>
        /// Starts the reader only when none exists, so repeated calls do nothing. Once Stop has
        /// cleared _flvThread, a new call starts a fresh thread.
        /// </summary>
        public void Play()
        {
            lock (_SYNCLOCK)
            {
                if (_flvThread == null)
                {
                    _running = true;
                    _flvThread = new Thread(FlvReadThread, DeviceProxy.MAX_THREAD_HEAP_SIZE);
                    _flvThread.Name = "RTMP Immix Device Proxy Stream Source ReadThread";
                    _flvThread.IsBackground = true;
                    _flvThread.Start();
                }
            }
        }

        public void Pause()
        {
            throw new NotImplementedException();
        }

        public void Seek(long seekTo)
        {
            throw new NotImplementedException();
        }
        
        public void Stop()
        {
            // Dispose marks the buffer closed and wakes any Read waiting on it, which then returns
            // 0. This comes before the Join so that a reader parked on an empty buffer is
            // released.
            this.Dispose(true);
            _running = false;
            lock (_SYNCLOCK)
            {
                if (_flvThread != null)
                {
                    // Waits at most five seconds; the reference is dropped even if the thread has
                    // not ended by then.
                    _flvThread.Join(TimeSpan.FromSeconds(5));
                    _flvThread = null;
                }
            }
            // Clears the cached header and tags so a later Play does not hand out data from the
            // previous stream.
            this.FLVHeader = null;
            this.FLVMetaDataTag = null;
            this.SequenceHeaderTag = null;
        }

        public void SpecialTag(FLVTag tag)
        {
            // Forwards a header-type tag to HeaderTagsReceived, and does nothing when there are no
            // subscribers.
            if (this.HeaderTagsReceived != null)
            {
                this.HeaderTagsReceived(tag);
            }
        }


        private void FlvReadThread()
        {
            try
            {
                while (_running)
                {
                    // Each pass reads one byte and uses it as the tag type. 8, 9 and 18 are the
                    // FLV audio, video and script-data tag types, and 70 is ASCII 'F', the first
                    // byte of the FLV file signature. Any other byte is skipped and the next one
                    // is tried.
                    int tagType = RTMPStreamReader.ReadByte(this);
                    switch (tagType)
                    {
                        case 8:
                        case 9:
                        case 18:
                            // FromStream is given the type byte that was already consumed and
                            // reads the rest of the tag from this stream.
                            FLVTag tag = FLVTag.FromStream((FLVTagType)tagType, this);
                            switch (tag.Type)
                            {
                                case FLVTagType.VIDEO:
                                    FLVTagVideoData videoTag = tag.TagContent as FLVTagVideoData;
                                    // Among video tags only AVC sequence headers are cached;
                                    // ordinary frames just pass on to FLVTagReceived.
                                    if (videoTag != null && videoTag.Packet.PacketType == AVCPacketType.AVCSequenceHeader)
                                    {
                                        this.SpecialTag(tag);
                                        this.SequenceHeaderTag = tag;
                                    }
                                    break;
                                case FLVTagType.AUDIO:
                                    FLVTagAudioData audioTag = tag.TagContent as FLVTagAudioData;
                                    if (audioTag != null && audioTag.AACPacketType == AACPacketType.AACSequenceHeader)
                                    {
                                        this.SpecialTag(tag);
                                        // Audio and video sequence headers share one slot, so
                                        // whichever arrived last is the one kept.
                                        this.SequenceHeaderTag = tag;
                                    }
                                    break;
                                case FLVTagType.SCRIPTDATAOBJECT:
                                    this.SpecialTag(tag);
                                    this.FLVMetaDataTag = tag;
                                    break;
                            }
                            // Every parsed tag, header or not, is raised here after the caching
                            // above.
                            if (this.FLVTagReceived != null) this.FLVTagReceived(this, new FLVTagEventArgs(tag));
                            break;
                        case 70:
                            FLVHeader header = FLVHeader.FromStream(this);
                            this.FLVHeader = header;
                            break;
                    }
                }
            }
            catch
            {
                // Any exception, including a parse error, ends the thread and is reported as a
                // lost input stream.
                if (this.InputStreamLost != null) this.InputStreamLost(this, new EventArgs());
            }
        }

        public FLVHeader FLVHeader { get; set; }
        public FLVTag FLVMetaDataTag { get; set; }
        public FLVTag SequenceHeaderTag { get; set; }        

        public bool SupportsSeek
        {
            get { return false; }
        }

        public bool SupportsPause
        {
            get { return false; }
        }

        public bool SupportsLength
        {
            get { return false; }
        }

        public bool Paused
        {
            get { throw new NotImplementedException(); }
        }

        public long Length
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Splits on ':' and swaps the first two parts around a backslash, so "a:b" gives "b\a".
        /// Further parts are dropped, and null input or input without ':' returns null through the
        /// catch.
        /// </summary>
        public static string GetMediaStreamNameFromSessionId(string input)
        {
            try
            {
                string[] strings = input.Split(new char[] { ':' });

                string strSensorServerName_MBS9000_3405 = strings[1] + "\\" + strings[0];
                return strSensorServerName_MBS9000_3405;
            }
            catch
            {
                return null;
            }
        }
    }
}
