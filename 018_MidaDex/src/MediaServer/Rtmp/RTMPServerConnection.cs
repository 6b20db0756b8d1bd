/*
 * Serves one RTMP player over an accepted TcpClient. Start wraps the socket in an
 * RTMPNetworkStream and subscribes to its events, and incoming messages are routed by type and
 * then commands by name. Connect records the application name, createStream always answers with
 * stream id 1, and play parses a "type:sessionid" name. Play then sends chunk size, stream begin
 * and status replies, and attaches this connection to the device controller found for that session
 * id. After that the controller pushes frames through WriteFLVMessage, which stamps elapsed-time
 * timestamps. Connect must come before play, because play switches on the application name that
 * connect stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using MidaDex.Proxy;

namespace MidaDex.MediaServer.Rtmp
{
	public class RTMPServerConnection
	{
		/// <summary>
		/// Message stream 0 on chunk stream 2 carries protocol control: chunk size and user control
		/// events.
		/// </summary>
		private const Int32 PROTOCOL_CONTROL_MESSAGE_STREAM_ID = 0;
		private const Int32 PROTOCOL_CONTROL_CHUNK_STREAM_ID = 2;
		/// <summary>
		/// The only message stream id handed out by createStream. All play replies and media frames
		/// are sent on it.
		/// </summary>
		public const Int32 CLIENT_CONNECTION_STREAM_ID = 1;
		/// <summary>
		/// Fixed chunk streams chosen by WriteFLVMessage per message type: data 4, video 5, audio
		/// 6.
		/// </summary>
		public const Int32 DATA_CHUNK_STREAM_ID = 4;
		public const Int32 VIDEO_CHUNK_STREAM_ID = 5;
		public const Int32 AUDIO_CHUNK_STREAM_ID = 6;
		// Per the RTMP spec, the chunk size SHOULD be 128 bytes in production. Increasing the chunk size to 8192 bytes
		// minimizes the amount of control data that needs to be sent but will increase bandwidth requirements.
		private const Int32 CHUNK_SIZE = 8192;
		/// <summary>
		/// Equal to 2^24. Timestamps reaching this value are wrapped back to 0.
		/// </summary>
		private const UInt32 _MAX_UINT_VALUE = 16777216;
		/// <summary>
		/// Zero means no frame has been sent yet, so the next frame is stamped 1.
		/// </summary>
		private UInt32 _currentTimestamp = 0;
		private DateTime _lastFrame = DateTime.Now;
		private RTMPNetworkStream clientStream;
		private TcpClient client;
		/// <summary>
		/// Set by any connect with a non-empty name, even an unrecognized one. It stays null until
		/// then.
		/// </summary>
		private String app;

		#region RTMPServerConnection Construction/Initialization

		public MediaTypes MediaType { get; set; }

		/// <summary>
		/// Passed to RTMPNetworkStream at Start, then replaced by the session id parsed from the
		/// play stream name.
		/// </summary>
		public string ClientGuid { get; set; }
		#endregion

		#region Start / Stop methods

		/// <summary>
		/// Subscribes before calling clientStream.Start so that no early message or loss event is
		/// missed.
		/// </summary>
		public void Start(TcpClient client)
		{
			this.client = client;
			clientStream = new RTMPNetworkStream(client, ClientGuid);

			// Hook up the stream events
			clientStream.NewMessageReceived += rtmpStream_NewMessageReceived;
			clientStream.ClientConnectionLostEvent += rtmpStream_ClientConnectionLostEvent;
			clientStream.InputStreamLost += InputStreamLostEventHandler;

			// Start processing of client RTMP messages
			clientStream.Start();
		}

		/// <summary>
		/// Unsubscribes before stopping the stream so handlers cannot re-enter during teardown.
		/// Nulling both fields makes repeated calls do nothing.
		/// </summary>
		public void Stop()
		{
			if (clientStream != null)
			{
				clientStream.ClientConnectionLostEvent -= rtmpStream_ClientConnectionLostEvent;
				clientStream.NewMessageReceived -= rtmpStream_NewMessageReceived;
				clientStream.InputStreamLost -= InputStreamLostEventHandler;

				clientStream.Stop();
				clientStream = null;
			}

			if (client != null)
			{
				client.Close();
				client = null;
			}
		}

        private void rtmpStream_ClientConnectionLostEvent(object sender, EventArgs e)
        {
            Stop();
        }

        /// <summary>
        /// Sends the same end-of-stream and play-complete messages as a real input loss, but does
        /// not close the socket.
        /// </summary>
        public void TriggerConnectionLost()
        {
            // Simulate an RTMP client connection lost event
            InputStreamLostEventHandler(this, new EventArgs());
        }

        public void TriggerInputLostEvent()
        {
            // Stop the stream. Wait for SAM to tell us that there are no more active workers. 
            // This is necessary because streaming can come through other paths such as the RTSP
            // server and the HTTP server. The proper way to terminate all outbound streaming
            // channels is to let SAM control it.
            clientStream.TriggerInputLostEvent();
        }

		/// <summary>
		/// Tells the player the stream ended: a STREAM_EOF user control event on the protocol
		/// channel, then a play-complete status on the data chunk stream. Failures, such as writing
		/// to an already closed socket, are swallowed.
		/// </summary>
		private void InputStreamLostEventHandler(object sender, EventArgs e)
		{
			// Send the RTMP stream EOF control message
            try 
            {
                if (clientStream != null)
                {
                    RtmpMessageUserControl eofClientMessageUserEvent = new RtmpMessageUserControl(RTMPMessageUserControlEventType.STREAM_EOF, CLIENT_CONNECTION_STREAM_ID);
                    clientStream.DispatchMessage(PROTOCOL_CONTROL_CHUNK_STREAM_ID, PROTOCOL_CONTROL_MESSAGE_STREAM_ID, 0, eofClientMessageUserEvent);

                    // Send the RTMP play complete command
                    RTMPMessageCommand playCompleteCommand = RTMPMessageCommand.CreateNetStreamPlayCompleteCommand(CLIENT_CONNECTION_STREAM_ID);
                    clientStream.DispatchMessage(DATA_CHUNK_STREAM_ID, CLIENT_CONNECTION_STREAM_ID, 0, playCompleteCommand);
                }
			}
            catch(Exception) 
            {
            }
		}

		#endregion

		#region RTMP message processing

		/// <summary>
		/// Each type test is independent, and a message of none of these types is ignored.
		/// </summary>
		private void rtmpStream_NewMessageReceived(object sender, MessageEventArgs e)
		{
			RTMPMessage message = e.Message;

			RTMPHeader header = e.Header;

			// Delegate the message
			RTMPMessageCommand commandMessage = message as RTMPMessageCommand;
			if (commandMessage != null)
			{
				ProcessCommandMessage(header, commandMessage);
			}

			// Window Acknowledgement Size
			RTMPMessageWindowAckSize setWindowAckSizeMessage = message as RTMPMessageWindowAckSize;
			if (setWindowAckSizeMessage != null)
			{
				ProcessWindowAckSizeMessage(header, setWindowAckSizeMessage);
			}

			// Peer Bandwidth
			RTMPMessagePeerBandwidth peerBandwidthMessage = message as RTMPMessagePeerBandwidth;
			if (peerBandwidthMessage != null)
			{
				ProcessPeerBandwidthMessage(header, peerBandwidthMessage);
			}

			// ACK (Media bytes received by client?)
			RTMPMessageAck ackMessage = message as RTMPMessageAck;
			if (ackMessage != null)
			{
				ProcessAckMessage(header, ackMessage);
			}

			// User control messages
			RtmpMessageUserControl userControlMessage = message as RtmpMessageUserControl;
			if (userControlMessage != null)
			{
				ProcessUserControlMessage(header, userControlMessage);
			}

			// Set chunk size
			RTMPMessageChunkSize chuckSizeMessage = message as RTMPMessageChunkSize;
			if (chuckSizeMessage != null)
			{
				OnChunkSizeMessage(header, chuckSizeMessage);
			}
		}

		private void ProcessCommandMessage(RTMPHeader header, RTMPMessageCommand message)
		{
			// Names are upper-cased and trimmed, so "play" and " Play " both reach PLAY. PAUSE and
			// PAUSERAW share a handler, as do CLOSESTREAM and DELETESTREAM. Unknown names get no
			// reply.
			switch (message.CommandName.ToUpperInvariant().Trim())
			{
				case "CONNECT":
					OnConnectMessage(header, message);
					break;
				case "CREATESTREAM":
					OnCreateStreamMessage(header, message);
					break;
				case "PLAY":
					OnPlayMessage(header, message);
					break;
                case "PAUSE":
                    OnPauseMessage(header, message);
                    break;
				case "PAUSERAW":
					OnPauseMessage(header, message);
					break;
				case "SEEK":
					OnSeekMessage(header, message);
					break;
				case "FCSUBSCRIBE":
					OnSubscribeMessage(header, message);
					break;
				case "GETSTREAMLENGTH":
					OnGetStreamLength(header, message);
					break;
				case "CLOSESTREAM":
					OnCloseStream(header, message);
					break;
                case "DELETESTREAM":
                    OnCloseStream(header, message);
                    break;
			}
		}

		/// <summary>
		/// Expects the first object argument to be an AMF0 object with an "app" entry. A missing
		/// key or non-object argument throws, and nothing here catches it.
		/// </summary>
		private void OnConnectMessage(RTMPHeader header, RTMPMessageCommand connectCommand)
		{
			RTMPMessageCommand replyCommand = null;

			Dictionary<String, AMF0Value> args = (connectCommand.ObjectArgs[0] as AMF0Object).Value;

			String application = (args["app"] as AMF0String).Value;

			if (String.IsNullOrEmpty(application))
			{
				replyCommand = RTMPMessageCommand.CreateConnectFailureCommand(connectCommand.TransactionId, "No application specified");
			}
			else
			{
				app = application;
				// The match ignores case, so "file" and "FILE" are both accepted. Any other
				// non-empty name gets a failure reply.
				switch (application.ToUpperInvariant())
				{
					case "IMMIXDEVICECONTROLLER":
						replyCommand = RTMPMessageCommand.CreateConnectSuccessCommand(connectCommand.TransactionId, "Created an Immix Device Controller RTMP application");
						break;
					case "FILE":
						replyCommand = RTMPMessageCommand.CreateConnectSuccessCommand(connectCommand.TransactionId, "Created a file based RTMP application");
						break;
					default:
						replyCommand = RTMPMessageCommand.CreateConnectFailureCommand(connectCommand.TransactionId, "Invalid application");
						break;
				}
			}

			// Send the reply
			clientStream.DispatchMessage(header.ChunkStreamId, PROTOCOL_CONTROL_MESSAGE_STREAM_ID, 0, replyCommand);

		}

		private void OnCreateStreamMessage(RTMPHeader header, RTMPMessageCommand streamBeginCommand)
		{
			// Create the stream begin response message
			RTMPMessageCommand createStreamSuccessCommand = RTMPMessageCommand.CreateStreamSuccessCommand(streamBeginCommand.TransactionId, (double)CLIENT_CONNECTION_STREAM_ID);
			clientStream.DispatchMessage(header.ChunkStreamId, PROTOCOL_CONTROL_MESSAGE_STREAM_ID, 0, createStreamSuccessCommand);
		}

		private void OnPlayMessage(RTMPHeader header, RTMPMessageCommand playCommand)
		{
            try
            {
                // The second object argument holds the stream name.
                String streamName = (playCommand.ObjectArgs[1] as AMF0String).Value;
                // Parse the stream name
                switch (this.app.ToUpperInvariant())
                {
                    case "IMMIXDEVICECONTROLLER":
                        // The lazy type group stops at the first colon. For example
                        // "video:abc:def" gives type "video" and session id "abc:def". A name
                        // without a colon fails the match and gets no reply at all.
                        Match m = Regex.Match(streamName, @"(?<type>.*?):(?<sessionid>.*)", RegexOptions.IgnoreCase);
                        if (m.Success)
                        {
                            this.ClientGuid = m.Groups["sessionid"].Value;
                            clientStream.ClientGuid = this.ClientGuid;
                            String mediaType = m.Groups["type"].Value;
                            // Types other than video or audio leave MediaType unchanged.
                            if (mediaType.Equals("video", StringComparison.OrdinalIgnoreCase))
                            {
                                this.MediaType = MediaTypes.Video;
                            }
                            else if (mediaType.Equals("audio", StringComparison.OrdinalIgnoreCase))
                            {
                                this.MediaType = MediaTypes.Audio;
                            }

                            // Send the set chunk size message command - the chunk size must be larger than 128 bytes, otherwise
                            // the player will terminate the connection
                            RTMPMessageChunkSize setChunkSizeMessage = new RTMPMessageChunkSize(CHUNK_SIZE);
                            // The chunk size is announced to the player first, then applied to the
                            // local writer, so only later messages use 8192-byte chunks.
                            clientStream.DispatchMessage(PROTOCOL_CONTROL_CHUNK_STREAM_ID, PROTOCOL_CONTROL_MESSAGE_STREAM_ID, 0, setChunkSizeMessage);
                            clientStream.SetChunkSize(CHUNK_SIZE);

                            // Send the stream begin event 
                            RtmpMessageUserControl streamBeginMessageUserEvent = new RtmpMessageUserControl(RTMPMessageUserControlEventType.STREAM_BEGIN, CLIENT_CONNECTION_STREAM_ID);
                            clientStream.DispatchMessage(PROTOCOL_CONTROL_CHUNK_STREAM_ID, PROTOCOL_CONTROL_MESSAGE_STREAM_ID, 0, streamBeginMessageUserEvent);

                            // Send the command responses
                            RTMPMessageCommand playReset = RTMPMessageCommand.CreateNetStreamPlayResetCommand(header.MessageStreamId, streamName);
                            clientStream.DispatchMessage(DATA_CHUNK_STREAM_ID, CLIENT_CONNECTION_STREAM_ID, 0, playReset);

                            RTMPMessageCommand playSuccessCommand = RTMPMessageCommand.CreateNetStreamPlaySuccessCommand(header.MessageStreamId, streamName);
                            clientStream.DispatchMessage(DATA_CHUNK_STREAM_ID, CLIENT_CONNECTION_STREAM_ID, 0, playSuccessCommand);

                            // Send the "|RtmpSampleAccess"
                            RTMPMessageNotify rtmpSampleAccessCommand = new RTMPMessageNotify(new AMF0Value[] { new AMF0String("|RtmpSampleAccess"), new AMF0Boolean(true), new AMF0Boolean(true) });
                            clientStream.DispatchMessage(DATA_CHUNK_STREAM_ID, CLIENT_CONNECTION_STREAM_ID, 0, rtmpSampleAccessCommand);

                            try
                            {
                                // The write lock spans lookup and attach, so the pool cannot
                                // change between finding the controller and attaching to it.
                                DeviceControllers.Instance.DeviceControllerLock.EnterWriteLock(); // move stream requests to the DeviceController 

                                // Get a controller from the pool
                                DeviceController controller = DeviceControllers.Instance.GetControllerFromClientId(ClientGuid);
                                if (controller == null)
                                {
                                    // The lock is released before the not-found reply, so the
                                    // socket write happens outside it.
                                    DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();

                                    // We didn't find a controller, send the stream not found message.
                                    RTMPMessageCommand streamNotFoundCommand = RTMPMessageCommand.CreateStreamNotFoundCommand(header.MessageStreamId, "RTMP stream source does not exist");
                                    clientStream.DispatchMessage(header.ChunkStreamId, header.MessageStreamId, 0, streamNotFoundCommand);
                                }
                                else
                                {
                                    controller.AttachRTMPServerConnection(this);
                                    DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                                }
                            }
                            finally
                            {
                                // Ensures that the lock is released. 
                                if (DeviceControllers.Instance.DeviceControllerLock.IsWriteLockHeld)
                                {
                                    // Reached when lookup or attach throws. IsWriteLockHeld is
                                    // checked for the current thread, so a lock already exited
                                    // above is not exited twice.
                                    DeviceControllers.Instance.DeviceControllerLock.ExitWriteLock();
                                }
                            }
                        }
                        break;
                }
            }
            catch
            {
                // Covers any failure in play, including a play before connect (null app) or
                // malformed arguments. The player gets a stream-not-found status.
                RTMPMessageCommand streamNotFoundCommand = RTMPMessageCommand.CreateStreamNotFoundCommand(header.MessageStreamId, "Error configuring RTMP server connection/stream source");
                clientStream.DispatchMessage(header.ChunkStreamId, header.MessageStreamId, 0, streamNotFoundCommand);
            }
		}

        private void OnPauseMessage(RTMPHeader header, RTMPMessageCommand pauseCommand)
        {
        }

        private void OnSubscribeMessage(RTMPHeader header, RTMPMessageCommand subscribeCommand)
		{
		}

		private void OnGetStreamLength(RTMPHeader header, RTMPMessageCommand streamLengthCommand)
		{
		}

        private void OnCloseStream(RTMPHeader header, RTMPMessageCommand closeCommand)
        {
        }

		private void OnSeekMessage(RTMPHeader header, RTMPMessageCommand closeCommand)
		{
		}

		private void ProcessUserControlMessage(RTMPHeader header, RtmpMessageUserControl message)
		{
		}

		private void ProcessWindowAckSizeMessage(RTMPHeader header, RTMPMessageWindowAckSize message)
		{
		}

		private void ProcessPeerBandwidthMessage(RTMPHeader header, RTMPMessagePeerBandwidth message)
		{
		}

		private void ProcessAckMessage(RTMPHeader header, RTMPMessageAck message)
		{
		}

		private void OnChunkSizeMessage(RTMPHeader header, RTMPMessageChunkSize chunkSizeMessage)
		{
		}

		#endregion

		public void WriteFLVMessage(RTMPMessage message)
		{
			// A null message throws before the timestamp advances.
			if (message == null)
			{
				throw new ArgumentNullException("message", "RTMP message cannot be null");
			}

			Int32 chunkStreamId = -1;

            // The first frame, and the first frame after a wrap, is stamped 1 whatever time has
            // passed.
            if (_currentTimestamp <= 0)
            {
                _currentTimestamp += 1;
            }
            else
            {
                // Adds wall-clock milliseconds since the previous frame, rounded. For example, at
                // 1 with the last frame 40 ms ago the stamp becomes 41. Math.Max keeps a backwards
                // clock step from giving a negative value, which Convert.ToUInt32 would reject.
                _currentTimestamp += Convert.ToUInt32(Math.Max(0.0, (DateTime.Now - _lastFrame).TotalMilliseconds));
            }

            _lastFrame = DateTime.Now;

            // For example, at 16777200 a gap of 30 ms gives 16777230, which is sent as 0, and the
            // next frame returns to 1.
            if (_currentTimestamp >= _MAX_UINT_VALUE)
            {
                DeviceProxy.Log("[WriteFLVMessage] - Timestamp has reached the maximum value (UInt24) Re-setting to 0.");
                _currentTimestamp = 0;
            }

			switch (message.Type)
			{
				case RTMPMessageType.MESSAGE_VIDEO:
					chunkStreamId = VIDEO_CHUNK_STREAM_ID;
					break;
				case RTMPMessageType.MESSAGE_AUDIO:
					chunkStreamId = AUDIO_CHUNK_STREAM_ID;
					break;
				case RTMPMessageType.MESSAGE_AMF0_DATA:
					chunkStreamId = DATA_CHUNK_STREAM_ID;
					break;
			}

			// Send the media frame
            if (clientStream != null)
            {
                clientStream.DispatchMessage(chunkStreamId, CLIENT_CONNECTION_STREAM_ID, _currentTimestamp, message);
            }
		}
	}
}
