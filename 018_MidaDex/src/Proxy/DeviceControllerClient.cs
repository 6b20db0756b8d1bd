/*
 * Keeps one viewer's state inside a device controller: it takes FLV tags from a stream source,
 * forwards them over the client's RTMP video and audio connections, and writes every tag to
 * per-client video and audio files. Nothing is forwarded or written until Play is called. Pause
 * and Continue gate only the forwarding. ResetVideo and ResetAudio make the next suitable tag be
 * preceded by the metadata and codec sequence header. A single lock, syncLock, serialises these
 * flag changes with ProcessFLVTag, so Move and Dispose can change state while tags are still
 * arriving. Heartbeat times decide whether a client counts as expired.
 */
using System;
using System.Linq;
using System.IO;

using MidaDex.MediaServer.Rtmp;

using System.Windows.Forms;

namespace MidaDex.Proxy
{
    public class DeviceControllerClient : IDisposable

    {
        /// <summary>
        /// Guards paused, playing, the reset flags and the initial-send flags against concurrent
        /// calls to ProcessFLVTag and the control methods.
        /// </summary>
        private object syncLock = new object();

        private TimeSpan heartBeatTimeout = TimeSpan.FromSeconds(30);
        
        private string _clientGuid;

        /// <summary>
        /// Set once the first forwarded video frame has gone out with its metadata and sequence
        /// header. It is reported in ToXML and never cleared.
        /// </summary>
        private bool initialFLVVideoTagsSent;

        private bool initialFLVAudioTagsSent;

        /// <summary>
        /// Requests that metadata and the sequence header be sent again before normal video
        /// forwarding resumes. It is cleared only when that resend actually happens.
        /// </summary>
        private bool resetRequiredVideo;

        private bool resetRequiredAudio;

        private bool paused;

        private bool playing;

        public DateTime LastHeartBeat { get; set; }

        private FLVTag _metaDataTag;

		/// <summary>
		/// Gets a value indicating whether the [last heart beat] has expired and the video file is not finished.
		/// We don't want to remove clients that haven't sent a heart beat after 30 seconds if they have a finished video file (still transmitting to client).
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [last heart beat] has expired; otherwise, <c>false</c>.
		/// </value>
		public bool HeartBeatIntervalExpired
		{
			get
			{
				// Uses local time, matching the DateTime.Now values stored by HeartBeat,
				// ResetVideo and the constructor.
				bool expired = (DateTime.Now - LastHeartBeat) > heartBeatTimeout;
				// For example, with the last heartbeat 40 seconds ago, the result is true while
				// the video file has not reached its duration, and false once DurationReached is
				// true.
				bool isReading = this.VideoFile != null && this.VideoFile.DurationReached == false;
				return expired && isReading;
			}
		}

        /// <summary>
        /// Set to true by the MetaDataTag setter, even when the assigned value is null. Nothing in
        /// this class clears it.
        /// </summary>
        public bool MetaDataTagSet;

        public string ClientGuid { get { return _clientGuid; } }

        private FLVTag _videoSequenceHeaderTag;

        public RTMPServerConnection ClientVideoConnection { get; set; }

        public RTMPServerConnection ClientAudioConnection { get; set; }

        public bool VideoSequenceHeaderTagSet;

        private FLVTag _audioSequenceHeaderTag;

        public FileStreamWrapper VideoFile { get; set; }

        public FileStreamWrapper AudioRxFile { get; set; }

        public bool AudioSequenceHeaderTagSet;

        public FLVTag MetaDataTag
        {
            get { return _metaDataTag; }
            set
            {
                _metaDataTag = value;

                MetaDataTagSet = true;
            }
        }

        public FLVTag VideoSequenceHeaderTag
        {
            get { return _videoSequenceHeaderTag; }
            set
            {
                _videoSequenceHeaderTag = value;

                VideoSequenceHeaderTagSet = true;
            }
        }

        public FLVTag AudioSequenceHeaderTag
        {
            get { return _audioSequenceHeaderTag; }
            set
            {
                _audioSequenceHeaderTag = value;

                AudioSequenceHeaderTagSet = true;
            }
        }

        public bool HasRTMPVideoConnection
        {
            get { return (ClientVideoConnection != null); }
        }

        public bool HasRTMPAudioConnection
        {
            get { return (ClientAudioConnection != null); }
        }

        public DeviceControllerClient(string clientGuid)
        {
            _clientGuid = clientGuid;

            // Starts the heartbeat clock at construction, so a new client is not treated as
            // expired before its first heartbeat.
            this.LastHeartBeat = DateTime.Now;

            paused = false;

            playing = false;

			// Both file wrappers exist from the start, which is why ProcessFLVTag and ToXML use
			// them without null checks.
			VideoFile = new FileStreamWrapper();

			AudioRxFile = new FileStreamWrapper();
        }

        public void HeartBeat()
        {
            this.LastHeartBeat = DateTime.Now;
        }

        public void TriggerInputLostEvent()
        {
            if (this.ClientVideoConnection != null)
            {
                ClientVideoConnection.TriggerInputLostEvent();
            }
        }

        /// <summary>
        /// Refreshes the heartbeat as well as requesting the reset, so a client being reset or
        /// moved is not counted as expired in the meantime.
        /// </summary>
        public void ResetVideo()
        {
            lock (syncLock)
            {
                this.LastHeartBeat = DateTime.Now;

                resetRequiredVideo = true;
            }
        }

        public void ResetAudio()
        {
            lock (syncLock)
            {
                this.LastHeartBeat = DateTime.Now;

                resetRequiredAudio = true;
            }
        }

        public void Pause()
        {
            lock (syncLock)
            {
                paused = true;
            }
        }

        public void Continue()
        {
            lock (syncLock)
            {
                paused = false;
            }
        }

        public void Play()
        {
            lock (syncLock)
            {
                playing = true;
            }
        }

        public void Stop()
        {
            lock (syncLock)
            {
                playing = false;
            }
        }

        /// <summary>
        /// Sends the three messages in a fixed order: metadata, then the video sequence header,
        /// then the frame. Without the header first, the frame would have no decoder configuration
        /// in front of it.
        /// </summary>
        private void WriteSpecialVideoStuff(RTMPMessageVideo videoMessage, RTMPImmixDeviceProxyStreamSource streamSource)
        {
            RTMPMessageData metaData = new RTMPMessageData(MetaDataTag);

            RTMPMessageVideo videoSequenceHeader = new RTMPMessageVideo(VideoSequenceHeaderTag);

            ClientVideoConnection.WriteFLVMessage(metaData);

            ClientVideoConnection.WriteFLVMessage(videoSequenceHeader);

            ClientVideoConnection.WriteFLVMessage(videoMessage);
        }

        public void ProcessFLVTag(RTMPImmixDeviceProxyStreamSource streamSource, FLVTag tag)
        {
            lock (syncLock)
            {
                // Until Play is called, tags are neither forwarded nor recorded to the files.
                if (playing == false)
                    return;

                try
                {
                    switch (tag.Type)
                    {
                        case FLVTagType.VIDEO:

                            RTMPMessageVideo wrappedVideoMesg = new RTMPMessageVideo(tag);

                            FLVTagVideoData videoContent = tag.TagContent as FLVTagVideoData;

                            // Only H.264 NALU packets are forwarded. Sequence-header packets and
                            // other codecs are not sent on directly; the stored
                            // VideoSequenceHeaderTag is sent in front of a frame instead.
                            if (ClientVideoConnection != null &&
                                paused == false &&
                                videoContent != null &&
                                videoContent.CodecId == CodecId.H264AVC &&
                                videoContent.Packet.PacketType == AVCPacketType.AVCNALU)
                            {
                                // The very first forwarded frame is sent whatever its frame type,
                                // and it also satisfies any pending reset.
                                if (initialFLVVideoTagsSent == false)
                                {
                                    WriteSpecialVideoStuff(wrappedVideoMesg, streamSource);

                                    initialFLVVideoTagsSent = true;

                                    resetRequiredVideo = false;
                                }
                                else if (resetRequiredVideo == true)
                                {
                                    // After a reset, inter frames are dropped until a keyframe
                                    // arrives, so the client restarts decoding from a complete
                                    // picture.
                                    if (videoContent.FrameType == FrameType.KeyFrame)
                                    {
                                        WriteSpecialVideoStuff(wrappedVideoMesg, streamSource);

                                        resetRequiredVideo = false;
                                    }
                                }
                                else
                                {
                                    // Just send the normal stuff
 
                                    ClientVideoConnection.WriteFLVMessage(wrappedVideoMesg);
                                }
                            }

							// Recording happens for every video tag while playing, even when the
							// tag was not forwarded because the client is paused, has no
							// connection or the packet was filtered out.
							VideoFile.WriteTag(streamSource, tag);

                            break;

                        case FLVTagType.AUDIO:

                            RTMPMessageAudio wrappedAudioMesg = new RTMPMessageAudio(tag);

                            FLVTagAudioData audioContent = tag.TagContent as FLVTagAudioData;

                            if (ClientAudioConnection != null &&
                                paused == false && 
                                audioContent != null &&
                                audioContent.AACPacketType == AACPacketType.AACRaw)
                            {
                                // Unlike video, audio does not wait for a particular frame. The
                                // first raw AAC packet after start or reset carries the metadata
                                // and AAC sequence header in front of it.
                                if (initialFLVAudioTagsSent == false || resetRequiredAudio == true)
                                {
                                    RTMPMessageData metaData = new RTMPMessageData(MetaDataTag);

                                    RTMPMessageAudio audioSequenceHeader = new RTMPMessageAudio(AudioSequenceHeaderTag);

                                    ClientAudioConnection.WriteFLVMessage(metaData);

                                    ClientAudioConnection.WriteFLVMessage(audioSequenceHeader);

                                    ClientAudioConnection.WriteFLVMessage(wrappedAudioMesg);

                                    initialFLVAudioTagsSent = true;

                                    resetRequiredAudio = false;
                                }
                                else
                                {
                                    ClientAudioConnection.WriteFLVMessage(wrappedAudioMesg);
                                }
                            }

							AudioRxFile.WriteTag(streamSource, tag);

							break;
                    }
                }
                catch (IOException ex)
                {
                    Log(ex.Message, _clientGuid);
                }
                catch (Exception ex)
                {
                    Log(ex.Message, _clientGuid);
                }
            }
        }

        /// <summary>
        /// Hands a client from one device controller to another. If both controllers have the same
        /// WorkerGuid, it does nothing.
        /// </summary>
        public static void Move(string clientGuid, DeviceController currentDeviceController, DeviceController newDeviceController)
        {
            if (currentDeviceController.WorkerGuid == newDeviceController.WorkerGuid)
            {
                Log("Current controller matches new controller", clientGuid);

                return;
            }

            Log(string.Format("Moving client with GUID {0} from device controller {1} to device controller {2}", clientGuid, currentDeviceController.WorkerGuid, newDeviceController.WorkerGuid), clientGuid);

            DeviceControllerClient dcClient = null;

            // This assumes the current controller holds the client. RemoveClient supplies the
            // instance through an out parameter.
            currentDeviceController.RemoveClient(clientGuid, out dcClient);

            // Pausing stops forwarding during the handover. The video reset makes the new
            // controller's stream restart at a keyframe with fresh metadata and a fresh sequence
            // header.
            dcClient.Pause();

            dcClient.ResetVideo();

            newDeviceController.AddClient(clientGuid, dcClient);

            if (DeviceProxy.ProxyLoadBalancingEnabled == true)
            {
                // Update the locatin of the client in the load balancing database
                InterProxyServiceHost.Instance.ProxyDataSource.UpdateClient(clientGuid, newDeviceController.WorkerGuid);
            }

            // Forwarding resumes only after the client has been registered with the new
            // controller.
            dcClient.Continue();
        }

        public void Dispose()
        {
            // Stop is called first. Because it takes syncLock, it waits for any tag being
            // processed, and later tags return early.
            this.Stop();

            if (DeviceProxy.ProxyLoadBalancingEnabled == true)
            {
                InterProxyServiceHost.Instance.ProxyDataSource.RemoveClient(_clientGuid);
            }

            _metaDataTag = null;

            _videoSequenceHeaderTag = null;

            _audioSequenceHeaderTag = null;

            if (ClientVideoConnection != null)
            {
                try
                {
                    ClientVideoConnection.Stop();

                    // The reference is cleared only if Stop did not throw. A failing Stop leaves
                    // the connection assigned, and the empty catch hides the failure.
                    ClientVideoConnection = null;
                }
                catch
                {

                }
            }

            if (ClientAudioConnection != null)
            {
                try
                {
                    ClientAudioConnection.Stop();

                    ClientAudioConnection = null;
                }
                catch
                {
                }
            }

			// Disposal failures for the files are ignored, so that both files get a disposal
			// attempt.
			if (VideoFile != null)
			{
				try
				{
					VideoFile.Dispose();
				}
				catch
				{ }
			}
			if (AudioRxFile != null)
			{
				try
				{
					AudioRxFile.Dispose();
				}
				catch
				{ }
			}
		}

		/// <summary>
		/// Builds a tab-indented Client element by string concatenation. Values such as the file
		/// paths are inserted without escaping.
		/// </summary>
		public string ToXML()
		{
			string xml = "";
			xml += "\t\t\t\t<Client>\r\n";
			xml += "\t\t\t\t\t<ClientGuid>" + ClientGuid + "</ClientGuid>\r\n";
			// Written in the form year/month/day hour:minute:second, in 24-hour time.
			xml += "\t\t\t\t\t<LastHeartBeat>" + LastHeartBeat.ToString("yyyy/MM/dd HH:mm:ss") + "</LastHeartBeat>\r\n";
			xml += "\t\t\t\t\t<HasRTMPAudioConnection>" + HasRTMPAudioConnection.ToString() + "</HasRTMPAudioConnection>\r\n";
			xml += "\t\t\t\t\t<HasRTMPVideoConnection>" + HasRTMPVideoConnection.ToString() + "</HasRTMPVideoConnection>\r\n";
			xml += "\t\t\t\t\t<HeartBeatIntervalExpired>" + HeartBeatIntervalExpired.ToString() + "</HeartBeatIntervalExpired>\r\n";

			// A file section appears only when its wrapper has a save path. Both comparisons test
			// for an empty string.
			if (VideoFile.ModifiedSavePath != string.Empty && VideoFile.ModifiedSavePath != "")
			{
				xml += "\t\t\t\t\t<VideoFile>\r\n";
				xml += "\t\t\t\t\t\t<Location>" + VideoFile.ModifiedSavePath + "</Location>\r\n";
				xml += "\t\t\t\t\t\t<HasDuration>" + VideoFile.HasDuration.ToString() + "</HasDuration>\r\n";
				xml += "\t\t\t\t\t\t<DurationReached>" + VideoFile.DurationReached.ToString() + "</DurationReached>\r\n";

				xml += "\t\t\t\t\t\t<IsStuck>" + VideoFile.IsStuck.ToString() + "</IsStuck>\r\n";
				xml += "\t\t\t\t\t\t<HasSentData>" + VideoFile.HasSentData.ToString() + "</HasSentData>\r\n";

				xml += "\t\t\t\t\t</VideoFile>\r\n";
			}

			if (AudioRxFile.ModifiedSavePath != string.Empty && AudioRxFile.ModifiedSavePath != "")
			{
				xml += "\t\t\t\t\t<AudioFile>\r\n";
				xml += "\t\t\t\t\t\t<Location>" + AudioRxFile.ModifiedSavePath + "</Location>\r\n";
				xml += "\t\t\t\t\t\t<HasDuration>" + AudioRxFile.HasDuration.ToString() + "</HasDuration>\r\n";
				xml += "\t\t\t\t\t\t<DurationReached>" + AudioRxFile.DurationReached.ToString() + "</DurationReached>\r\n";

				xml += "\t\t\t\t\t\t<IsStuck>" + AudioRxFile.IsStuck.ToString() + "</IsStuck>\r\n";
				xml += "\t\t\t\t\t\t<HasSentData>" + AudioRxFile.HasSentData.ToString() + "</HasSentData>\r\n";

				xml += "\t\t\t\t\t</AudioFile>\r\n";
			}

			xml += "\t\t\t\t\t<InitialFLVVideoTagsSent>" + initialFLVVideoTagsSent + "</InitialFLVVideoTagsSent>\r\n";
			xml += "\t\t\t\t\t<InitialFLVAudioTagsSent>" + initialFLVAudioTagsSent + "</InitialFLVAudioTagsSent>\r\n";
			xml += "\t\t\t\t</Client>\r\n";
			return xml;
		}


        /// <summary>
        /// Prefixes each message with the class tag and the client GUID before passing it to
        /// DeviceProxy.Log.
        /// </summary>
        public static void Log(string message, string client)
        {
            DeviceProxy.Log("[DeviceControllerClient]-[CLIENT][" + client + "] - " + message);
        }
    }
}
