/*
 * Hosts a WPF control that drives one device session through a proxy service client. It creates
 * the session, enables feature tabs from the interfaces the device reports, keeps the session
 * alive with a background heartbeat, and forwards camera, output, PTZ, audio, configuration and
 * notification actions from child controls. Every proxy call opens a fresh client from
 * ProxyConnection.CreateClient, closes it on success and aborts it on failure. The connected, live
 * and playback flags carry device and stream state across handlers and are cleared when the
 * session is destroyed. Captured microphone buffers are copied and sent to the proxy from the UI
 * dispatcher.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using MidaDex.Devices;
using DeviceAPITestHarness.RalroRo;

namespace DeviceAPITestHarness
{
	/// <summary>
	/// Interaction logic for ctrlProxied.xaml
	/// </summary>
	public partial class ctrlProxied : UserControl
	{
		/// <summary>
		/// Windows Forms player hosted inside flashPlayerHost; it is attached to the RTMP stream
		/// when a session is created and detached when the session is destroyed.
		/// </summary>
		private ctrlFlashVideoPlayer player;
		/// <summary>
		/// Background thread that queues a proxy heartbeat roughly every ten seconds; null while no
		/// session is active.
		/// </summary>
		private Thread heartBeatThread;
		/// <summary>
		/// Stop signal for the heartbeat loop. It is set true before the thread starts and false on
		/// destroy or dispose, and the loop checks it between short sleeps.
		/// </summary>
		private bool heartBeating;
		/// <summary>
		/// True once the device connect step has been done or skipped for this session, so later
		/// handlers do not repeat it. If DeviceConnect throws, it stays false and the next action
		/// tries again. Only session destroy clears it.
		/// </summary>
		private bool connected = false;
		/// <summary>
		/// True after CameraStartLive succeeds; cleared by camera stop and session destroy. It
		/// gates quality changes and playback setup.
		/// </summary>
		private bool live = false;
		/// <summary>
		/// True after CameraBackInTimeStart succeeds; cleared in the same places as live.
		/// </summary>
		private bool playback = false;
        /// <summary>
        /// Gate for the notification capture callback. Buffers are sent to the proxy only while
        /// this is true, so the radio can be open without transmitting.
        /// </summary>
        private bool _notificationTx = false;
        /// <summary>
        /// Set from the implemented interface list at session creation. When it is true, camera
        /// ExtraValue changes use the multiple-camera call, which is checked before the
        /// single-number variant.
        /// </summary>
        private bool _camExtraValue = false;
        /// <summary>
        /// Fallback for camera ExtraValue changes, used only when the multiple-camera ExtraValue
        /// interface is absent.
        /// </summary>
        private bool _camNumbExtraValue = false;
        /// <summary>
        /// Microphone capture for talk-back; its BufferFull event forwards audio through
        /// TransmitAudio. It stays null if construction failed.
        /// </summary>
        private WaveAudio audioCapture;
        /// <summary>
        /// Separate microphone capture for the notification radio, so radio audio goes to
        /// TransmitNotifyAudio instead of the talk-back path.
        /// </summary>
        private WaveAudio notificationAudioCapture;

        public ctrlProxied()
		{
			InitializeComponent();

			// The player fills its Windows Forms host; session creation connects it to a stream
			// later.
			player = new ctrlFlashVideoPlayer();
			player.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flashPlayerHost.Child = player;

			// A failure here is only logged, so the control still loads, but the capture fields
			// left unassigned stay null.
			try
			{
				// create the wave capture object but don't record immediately
				audioCapture = new WaveAudio(-1, new WaveFormat((short)WaveCodec.Pcm, 1, 8000, 16), true);
				audioCapture.BufferFull += new EventHandler<WaveBufferEventArgs>(audioCapture_BufferFull);

                // create the wave capture object for notifications
                notificationAudioCapture = new WaveAudio(-1, new WaveFormat((short)WaveCodec.Pcm, 1, 8000, 16), true);
                notificationAudioCapture.BufferFull += new EventHandler<WaveBufferEventArgs>(notificationAudioCapture_BufferFull);
			}
			catch (Exception exc)
			{
				Logger.Log(exc.Message);
			}
		}

        /// <summary>
        /// Builds a unique-looking path for media saved by the proxy and creates the folder on
        /// first use. Audio and video both get the .flv extension.
        /// </summary>
        private string MakeNewFileSavePath(bool video)
        {
            string mediaType = video ? "Video" : "Audio";

            string dir = System.IO.Path.Combine(Directory.GetCurrentDirectory(), "SavedMedia");
            // For example, with video false this yields CurrentDirectory\SavedMedia\Audio -
            // followed by the timestamp in yyyy-MM-dd HH-mm-ss-fff form and .flv. Dashes replace
            // colons so the name is valid on Windows.
            string filename = System.IO.Path.Combine(dir, mediaType + " - " + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss-fff")) + ".flv";

            if (!Directory.Exists(System.IO.Path.GetDirectoryName(filename)))
            {
                // CreateDirectory also creates any missing parent folders, so only the existence
                // check is needed first.
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filename));
            }
            return filename;
        }

        #region Control Events

        /// <summary>
        /// Opens a proxy session from the bound IntegrationContext, then prepares the UI and
        /// background work for it. Any exception aborts the client and propagates to the caller. In
        /// that case no heartbeat thread is started and the tabs keep their previous state.
        /// </summary>
        private void ctrlProxiedSessionControl_OnSessionCreate(object sender, EventArgs e)
        {
			IntegrationContext context = this.DataContext as IntegrationContext;
			if (context != null)
            {
				// This client serves every setup call below. It is closed only after the heartbeat
				// thread has been started.
				var client = ProxyConnection.CreateClient();
                try
                {
					var settings = new SessionSettings()
					{
						ClientUsage = ClientUsageType.VideoWall
					};

					// The returned ClientId is stored on the shared context; every other handler
					// and the heartbeat identify the session by it.
					context.ClientId = client.CreateSessionEx2(context.Dll, context.DllType, context.Host, context.Port,
						context.UserName, context.Password, context.ExtraValue, ProxyConnection.Auth, settings, "");

                    // The password is printed as asterisks, and the Extra part appears only when
                    // ExtraValue is non-empty.
                    Logger.Log(string.Format("Created a Proxy session with details: Dll={0}, Type={1}, Host={2}, Port={3}, User={4}, Pass={5}, {6} ClientId={7}",
						context.Dll, context.DllType, context.Host, context.Port, context.UserName, "****", (!string.IsNullOrEmpty(context.ExtraValue)?"Extra="+context.ExtraValue:""), context.ClientId));
				
					string url = "rtmp://localhost/ImmixDeviceController";
					// The player subscribes to the proxy's local RTMP endpoint, using the new
					// ClientId to select this session's stream.
					player.ConnectFlashRTMP(url, context.ClientId);

					// Each tab is enabled only when the device implements the matching interface
					// name. The child controls receive the same list to show or hide their
					// individual actions.
					var interfaces = client.GetImplementedInterfaces(context.ClientId).ToList();
					this.tabConnection.IsEnabled = interfaces.Contains("MidaDex.Devices.IDeviceConnectTimeout");
					this.tabCamera.IsEnabled = interfaces.Contains("MidaDex.Devices.ICamera");
					this.tabOutput.IsEnabled = interfaces.Contains("MidaDex.Devices.IOutputOnOff");
					this.tabPtz.IsEnabled = interfaces.Contains("MidaDex.Devices.ITelemetry");
					this.tabAudio.IsEnabled = interfaces.Contains("MidaDex.Devices.IAudio");
					this.tabConfiguration.IsEnabled = interfaces.Contains("MidaDex.Devices.IDeviceConfigurationGet");
                    this.tabNotification.IsEnabled = interfaces.Contains("MidaDex.Devices.INotify");

                    this.ctrlProxiedNotification.UpdateUI(interfaces);
					this.ctrlProxiedConnection.UpdateUI(interfaces);
					this.ctrlProxiedCamera.UpdateUI(interfaces);
					this.ctrlProxiedOutput.UpdateUI(interfaces);
					this.ctrlProxiedTelemetry.UpdateUI(interfaces);
					this.ctrlProxiedAudio.UpdateUI(interfaces);
                    // These two flags choose between the ExtraValue camera calls in the live,
                    // playback and input-change handlers.
                    this._camExtraValue = interfaces.Contains("MidaDex.Devices.ICameraMultipleExtraValue");
                    this._camNumbExtraValue = interfaces.Contains("MidaDex.Devices.ICameraMultipleNumbersExtraValue");

					// Devices that support PTZ speed start at Medium, so movement does not depend
					// on the device's own default.
					if (client.SupportsPTZSpeed(context.ClientId))
					{
                        client.SetTelemetrySpeed(context.ClientId, RalroRo.Speed.Medium);
					}

                    // The flag must be true before Start; otherwise the loop would see false and
                    // exit at once.
                    heartBeating = true;
                    heartBeatThread = new Thread(HeartBeatThread);
                    heartBeatThread.Name = "HeartBeatThread";
                    heartBeatThread.IsBackground = true;
                    heartBeatThread.Start();
					client.Close();
				}
				catch
				{
					// Abort rather than Close, because a faulted channel cannot be closed
					// gracefully.
					client.Abort();
					throw;
				}
            }
        }

        /// <summary>
        /// The tabs, child controls, session flags, heartbeat and player are reset in finally, so
        /// they are reset even when DestroySession fails. The exception still propagates afterwards.
        /// </summary>
        private void ctrlProxiedSessionControl_OnSessionDestroy(object sender, EventArgs e)
        {
			IntegrationContext context = this.DataContext as IntegrationContext;
			if (context != null)
			{
				var client = ProxyConnection.CreateClient();
				try
				{
					// Ends the session on the proxy. The shared UI and state reset in finally runs
					// whether this succeeds or not.
					client.DestroySession(context.ClientId);
					Logger.Log("Destroyed session with ClientId: " + context.ClientId);
					client.Close();
				}
                catch
                {
                    client.Abort();
                    throw;
                }
                finally
                {
					this.tabConnection.IsEnabled = false;
					this.tabCamera.IsEnabled = false;
					this.tabOutput.IsEnabled = false;
					this.tabPtz.IsEnabled = false;
					this.tabAudio.IsEnabled = false;
					this.tabConfiguration.IsEnabled = false;
                    this.tabNotification.IsEnabled = false;

					this.ctrlProxiedConnection.ResetUI();
					this.ctrlProxiedCamera.ResetUI();
					this.ctrlProxiedOutput.ResetUI();
					this.ctrlProxiedTelemetry.ResetUI();
					this.ctrlProxiedAudio.ResetUI();
                    this.ctrlProxiedNotification.ResetUI();

					// Clearing heartBeating lets the loop leave within about 100 ms, since it
					// checks the flag between each 100 ms sleep.
					heartBeating = false;
					connected = live = playback = false;
					if (heartBeatThread != null)
					{
						// The heartbeat thread queues its work with BeginInvoke and never waits on
						// the UI thread, so this join from the UI thread cannot block on it. The
						// wait is capped at three seconds.
						heartBeatThread.Join(TimeSpan.FromSeconds(3));
						heartBeatThread = null;
					}

					player.DisconnectFlashRTMP();
                }
			}
        }

		#endregion

		/// <summary>
		/// Loop body: queue one heartbeat on the UI dispatcher, then wait about ten seconds (100 ×
		/// 100 ms) while polling heartBeating. The proxy call runs on the UI thread, not on this
		/// thread. Failures are logged and the loop carries on.
		/// </summary>
		private void HeartBeatThread()
		{
			while (heartBeating)
			{
				this.Dispatcher.BeginInvoke(new Action(() =>
				{
					var context = this.DataContext as IntegrationContext;
					// A heartbeat is skipped while the context is unbound or has no ClientId, for
					// example after dispose has cleared it.
					if (context != null && context.HasClientId)
					{
						var client = ProxyConnection.CreateClient();
						try
						{
							client.HeartBeat(context.ClientId);
							client.Close();
                        }
						catch
						{
                            Logger.Log("Proxy Heartbeat Failed");
							client.Abort();
						}
					}
			    }));

				// The sleep is split into 100 steps so that a stop request ends the wait within
				// one step instead of after the full ten seconds.
				for (int i = 0; i < 100; i++)
				{
					if (heartBeating)
						Thread.Sleep(100);
					else
						break;
				}
			}
		}

        /// <summary>
        /// Tears the integration down: it destroys the session, which also resets the UI and stops
        /// the heartbeat, then clears the ClientId and releases the talk-back capture.
        /// </summary>
        public void DisposeIntegration()
        {
            ctrlProxiedSessionControl_OnSessionDestroy(this, new EventArgs());

            IntegrationContext context = this.DataContext as IntegrationContext;
            if (context != null)
            {
                // After the session destroy above this normally finds the thread already null; it
                // repeats the stop only in case a thread is still referenced.
                heartBeating = false;
                if (heartBeatThread != null)
                {
                    heartBeatThread.Join(TimeSpan.FromSeconds(3));
                    heartBeatThread = null;
                }

                // Clearing ClientId makes the HasClientId checks in the heartbeat and camera
                // handlers skip further proxy calls.
                if (context.HasClientId)
                    context.ClientId = "";
            }

            // Stop comes before Dispose so capture has ended before the object is released.
            if (audioCapture != null) 
            {
                audioCapture.Stop();
                audioCapture.Dispose();
                audioCapture = null;
            }
        }

        /// <summary>
        /// Starts live video. More than one camera number selects a split view; a single number
        /// selects one camera and may also apply an ExtraValue. Quality is applied next, then the
        /// device is connected once per session, and finally the live stream starts. Errors are
        /// logged, the client is aborted and the exception is rethrown.
        /// </summary>
        private void ctrlProxiedCamera_OnCameraStartLive(object sender, CameraInputsEventArgs e)
        {
            // For example, CameraNumbers [1, 3] gives split mode and calls SetCameraMultiple. With
            // [2] the code switches to camera 2. An empty list makes First() below throw.
            var splitMode = e.CameraNumbers.Count > 1;

			// Each start builds a new save path, so every stream is recorded to its own file. The
			// resolution is sent as WidthxHeight, for example Resolution=640x480.
			var saveFile = "SaveFile=" + MakeNewFileSavePath(true);
			var resOption = "Resolution=" + e.StreamRes.Width + "x" + e.StreamRes.Height;
			var streamOptions = new[] { saveFile, resOption };

			IntegrationContext context = this.DataContext as IntegrationContext;
			if (context != null && context.HasClientId)
			{
				var client = ProxyConnection.CreateClient();
				try
				{
					if (splitMode)
					{
						// If the device lacks split support, the request is dropped silently and
						// live still starts with the device's current view.
						if(client.SupportsCameraSplits(context.ClientId))
						{
							client.SetCameraMultiple(context.ClientId, e.CameraNumbers.ToArray(), null, -1, streamOptions);
							Logger.Log("Camera splits set to " + string.Join(",", e.CameraNumbers));
						}
					}
					else
					{
						if (client.SupportsCameraSwitching(context.ClientId))
						{
							client.SetCameraNumber(context.ClientId, e.CameraNumbers.First(), null, -1, streamOptions);
							Logger.Log("Camera number changed to " + e.CameraNumbers.First());
						}

                        try
                        {
                            // Only the first ExtraValue decides whether anything is sent. The
                            // empty catch swallows any failure in this block, including an empty
                            // ExtraValue list, so it never stops the stream from starting.
                            if (!string.IsNullOrEmpty(e.CameraExtraValue.First()))
                            {
                                if (_camExtraValue)
                                {
                                    client.SetCameraMultipleExtraValue(context.ClientId, e.CameraNumbers.ToArray(), e.CameraExtraValue.ToArray(), null, -1, streamOptions);
                                    Logger.Log("Camera ExtraValue changed to " + e.CameraExtraValue.First());
                                }
                                else if (_camNumbExtraValue)
                                {
                                    client.SetCameraNumberExtraValue(context.ClientId, e.CameraNumbers.First(), e.CameraExtraValue.First(), null, -1, streamOptions);
                                    Logger.Log("Camera ExtraValue changed to " + e.CameraExtraValue.First());
                                }
                            }
                        }
                        catch
                        {
                            // legacy agent compatibility
                        }
                    }

                    // Quality is set before CameraStartLive, so the stream begins at the requested
                    // quality.
                    if (client.SupportsCameraQualityChange(context.ClientId))
                    {
                        client.SetCameraQuality(context.ClientId, e.CameraQuality);
                        Logger.Log("Camera quality changed to " + e.CameraQuality);
                    }

					// connected is set to true even when the device does not support connect and
					// disconnect, so the connect step is not tried again until the session is
					// destroyed.
					if (!connected)
					{
                        if (client.SupportsDeviceConnectDisconnect(context.ClientId))
                        {
                            client.DeviceConnect(context.ClientId);
                            Logger.Log("Device connected");
                        }

						connected = true;
					}

					// This runs even when switching or splitting was unsupported and skipped; live
					// is set only after this call returns.
					client.CameraStartLive(context.ClientId, null, -1, streamOptions);
					Logger.Log("Live camera started");
					live = true;

					client.Close();
				}
                catch (Exception exc)
				{
					// The full exception is logged, and unlike the playback handler it is rethrown
					// to the caller.
					Logger.Log(exc);
					client.Abort();
					throw;
				}
			}
        }

        /// <summary>
        /// Starts back-in-time playback from e.StartTime. Camera selection, ExtraValue, quality and
        /// connection are set up only when no stream is active. Otherwise playback starts on
        /// whatever camera is already streaming. Every failure, including the split-mode guard, is
        /// logged and swallowed rather than rethrown.
        /// </summary>
        private void ctrlProxiedCamera_OnCameraStartPlayback(object sender, CameraPlaybackInputsEventArgs e)
        {
            var saveFile = "SaveFile=" + MakeNewFileSavePath(true);
			var resOption = "Resolution=" + e.StreamRes.Width + "x" + e.StreamRes.Height;
			var streamOptions = new[] { saveFile, resOption };

			IntegrationContext context = this.DataContext as IntegrationContext;
			if (context != null && context.HasClientId)
			{
				var client = ProxyConnection.CreateClient();
				try
				{
					// A split stream already running blocks playback. The thrown exception goes to
					// the catch below, which logs it and aborts the client.
					var splits = client.GetCameraMultiple(context.ClientId);
					if (splits != null && splits.Length > 1)
					{
                        if (live || playback)
                            throw new InvalidOperationException("Operation unsupported in split streaming. You must change to a non-split mode before starting the playback stream.");
					}
				
					// Setup is skipped while live or playback is active, so starting playback
					// mid-stream keeps the current camera and quality.
					if (!live && !playback)
					{
						if (client.SupportsCameraSwitching(context.ClientId))
						{
							client.SetCameraNumber(context.ClientId, e.CameraNumbers.First(), null, -1, streamOptions);
							Logger.Log("Camera number changed to " + e.CameraNumbers.First());
						}

                        try
                        {
                            if (!string.IsNullOrEmpty(e.CameraExtraValue.First()))
                            {
                                if (_camExtraValue)
                                {
                                    client.SetCameraMultipleExtraValue(context.ClientId, e.CameraNumbers.ToArray(), e.CameraExtraValue.ToArray(), null, -1, streamOptions);
                                    Logger.Log("Camera ExtraValue changed to " + e.CameraExtraValue.First());
                                }
                                else if (_camNumbExtraValue)
                                {
                                    client.SetCameraNumberExtraValue(context.ClientId, e.CameraNumbers.First(), e.CameraExtraValue.First(), null, -1, streamOptions);
                                    Logger.Log("Camera ExtraValue changed to " + e.CameraExtraValue.First());
                                }
                            }
                        }
                        catch
                        {
                            // Older deviceAPI compatability
                        }

						if (client.SupportsCameraQualityChange(context.ClientId))
						{
							client.SetCameraQuality(context.ClientId, e.CameraQuality);
							Logger.Log("Camera quality changed to " + e.CameraQuality);
						}

						if (!connected)
						{
                            if (client.SupportsDeviceConnectDisconnect(context.ClientId))
                            {
                                client.DeviceConnect(context.ClientId);
                                Logger.Log("Device connected");
                            }

							connected = true;
						}
					}

					// Playback also sets the playback flag, which lets OnCameraStop and quality
					// changes act on it.
					client.CameraBackInTimeStart(context.ClientId, e.StartTime, null, -1, streamOptions);
					Logger.Log("Live camera started");
					playback = true;

					client.Close();
				}
                catch (Exception exc)
				{
					Logger.Log(exc);
					client.Abort();
				}
			}
        }

        /// <summary>
        /// Stops any active stream. It returns early when neither live nor playback is set, so
        /// nothing is sent for a stream that never started.
        /// </summary>
        private void ctrlProxiedCamera_OnCameraStop(object sender, EventArgs e)
        {
			if (!live && !playback)
				return;

			IntegrationContext context = this.DataContext as IntegrationContext;
			if (context != null)
			{
				var client = ProxyConnection.CreateClient();
				try
				{
					client.CameraStop(context.ClientId);
					Logger.Log("Camera stopped");
					client.Close();
				}
				catch (Exception exc)
				{
					Logger.Log(exc.Message);
					client.Abort();
				}
				finally
				{
					// Both flags are cleared in finally, so a failed CameraStop still leaves the
					// control in the stopped state.
					live = false;
					playback = false;
				}
			}
        }

        /// <summary>
        /// Changes the camera selection for the current stream, using the same split-or-single rule
        /// as live start. It neither connects the device nor starts streaming. Each inner catch
        /// logs the message and rethrows, and the outer catch then aborts and logs the full
        /// exception, so failures are logged twice and not propagated.
        /// </summary>
        private void ctrlProxiedCamera_OnCameraInputChange(object sender, CameraInputsEventArgs e)
        {
            var splitMode = e.CameraNumbers.Count > 1;

			var saveFile = "SaveFile=" + MakeNewFileSavePath(true);
			var resOption = "Resolution=" + e.StreamRes.Width + "x" + e.StreamRes.Height;
			var streamOptions = new[] { saveFile, resOption };

			IntegrationContext context = this.DataContext as IntegrationContext;
			if (context != null && context.HasClientId)
			{
				var client = ProxyConnection.CreateClient();
				try
				{
					if (splitMode)
					{
						try
						{
							if (client.SupportsCameraSplits(context.ClientId))
							{
								client.SetCameraMultiple(context.ClientId, e.CameraNumbers.ToArray(), null, -1, streamOptions);
								Logger.Log("Camera splits set to " + string.Join(",", e.CameraNumbers));
							}
						}
						catch (Exception exc)
						{
							Logger.Log(exc.Message);
							throw;
						}
					}
					else
					{
						try
						{
							if (client.SupportsCameraSwitching(context.ClientId))
							{
								client.SetCameraNumber(context.ClientId, e.CameraNumbers.First(), null, -1, streamOptions);
								Logger.Log("Camera number changed to " + e.CameraNumbers.First());
							}
						}
						catch (Exception exc)
						{
							Logger.Log(exc.Message);
							throw;
						}

                        try
                        {
                            // As in live start, ExtraValue failures and an empty ExtraValue list
                            // are discarded without logging.
                            if (!string.IsNullOrEmpty(e.CameraExtraValue.First()))
                            {
                                if (_camExtraValue)
                                {
                                    client.SetCameraMultipleExtraValue(context.ClientId, e.CameraNumbers.ToArray(), e.CameraExtraValue.ToArray(), null, -1, streamOptions);
                                    Logger.Log("Camera ExtraValue changed to " + e.CameraExtraValue.First());
                                }
                                else if (_camNumbExtraValue)
                                {
                                    client.SetCameraNumberExtraValue(context.ClientId, e.CameraNumbers.First(), e.CameraExtraValue.First(), null, -1, streamOptions);
                                    Logger.Log("Camera ExtraValue changed to " + e.CameraExtraValue.First());
                                }
                            }
                        }
                        catch
                        {
                        }
					}

					try
					{
						// Quality is applied after the camera change so it covers the newly
						// selected input.
						if (client.SupportsCameraQualityChange(context.ClientId))
						{
							client.SetCameraQuality(context.ClientId, e.CameraQuality);
							Logger.Log("Camera quality changed to " + e.CameraQuality);
						}
					}
					catch (Exception exc)
					{
						Logger.Log(exc.Message);
						throw;
					}

					client.Close();
				}
				catch (Exception exc)
				{
					client.Abort();
					Logger.Log(exc);
				}
			}
        }

        /// <summary>
        /// Changes quality only while a stream is active; when idle the new value is ignored here
        /// and is applied on the next start from the event arguments.
        /// </summary>
        private void ctrlProxiedCamera_OnCameraQualityChange(object sender, CameraQualityEventArgs e)
        {
            if (!live && !playback)
				return;

			IntegrationContext context = this.DataContext as IntegrationContext;
			if (context != null)
			{
				var client = ProxyConnection.CreateClient();
				try
				{
					client.SetCameraQuality(context.ClientId, e.Quality);
					Logger.Log("Camera quality changed to " + e.Quality);
					client.Close();
				}
				catch (Exception exc)
				{
					Logger.Log(exc.Message);
					client.Abort();
				}
			}
        }

        private void ctrlProxiedOutput_OnOutputOn(object sender, OutputNumberEventArgs e)
        {
            DoRelay(true, e.OutputNumber1, e.OutputNumber2, e.OutputType, e.OutputExtraValue);
        }

        private void ctrlProxiedOutput_OnOutputOff(object sender, OutputNumberEventArgs e)
        {
			DoRelay(false, e.OutputNumber1, e.OutputNumber2, e.OutputType, e.OutputExtraValue);
        }

        private void ctrlProxiedOutput_OnOutputPulse(object sender, OutputNumberEventArgs e)
        {
			DoRelay(null, e.OutputNumber1, e.OutputNumber2, e.OutputType, e.OutputExtraValue);
        }

		/// <summary>
		/// Shared worker for output on, off and pulse: null pulses, true turns on and false turns
		/// off. Unlike the camera path, DeviceConnect is sent without checking
		/// SupportsDeviceConnectDisconnect. Failures are logged and the client is aborted.
		/// </summary>
		private void DoRelay(bool? on, int outputNumber1, int outputNumber2, RalroRo.OutputType outputType, string outputExtraValue)
		{
			IntegrationContext context = this.DataContext as IntegrationContext;
			if (context != null)
			{
				var client = ProxyConnection.CreateClient();
				try
				{
					// This connect sets the shared connected flag, so a later camera start skips
					// its own connect step.
					if (!connected)
					{
						client.DeviceConnect(context.ClientId);
						Logger.Log("Device connected");
						connected = true;
					}

					// A null on means pulse, so the tri-state bool selects one of three proxy
					// calls.
					if (!on.HasValue)
					{
						client.OutputPulseExtraValue(context.ClientId, outputNumber1, outputNumber2, outputExtraValue, outputType);
						Logger.Log("Output pulsed");
					}
					else if (on.Value)
					{
						client.OutputOnExtraValue(context.ClientId, outputNumber1, outputNumber2, outputExtraValue, outputType);
						Logger.Log("Output on");
					}
					else if (!on.Value)
					{
						client.OutputOffExtraValue(context.ClientId, outputNumber1, outputNumber2, outputExtraValue, outputType);
						Logger.Log("Output off");
					}

					client.Close();
				}
				catch (Exception exc)
				{
					Logger.Log(exc);
					client.Abort();
				}
			}
		}

        /// <summary>
        /// Sends one PTZ move in e.Direction; errors are logged and not rethrown.
        /// </summary>
        private void ctrlProxiedTelemetry_OnPTZMove(object sender, PTZMoveEventArgs e)
        {
			IntegrationContext context = this.DataContext as IntegrationContext;
			if (context != null)
			{
				var client = ProxyConnection.CreateClient();
				try
				{
					client.TelemetryMove(context.ClientId, e.Direction);
					Logger.Log("PTZ move: " + e.Direction);
					client.Close();
				}
				catch (Exception exc)
				{
					Logger.Log(exc);
					client.Abort();
				}
			}
        }

        private void ctrlProxiedTelemetry_OnPTZPresetGoto(object sender, PTZPresetEventArgs e)
        {
			IntegrationContext context = this.DataContext as IntegrationContext;
			if (context != null)
			{
				var client = ProxyConnection.CreateClient();
				try
				{
					client.PresetGoTo(context.ClientId, e.PresetNumber);
					Logger.Log("PTZ preset goto: " + e.PresetNumber);
					client.Close();
				}
				catch (Exception exc)
				{
					Logger.Log(exc);
					client.Abort();
				}
			}
        }

        /// <summary>
        /// Overrides the Medium speed that session creation sets on PTZ-capable devices.
        /// </summary>
        private void ctrlProxiedTelemetry_OnPTZSpeedChange(object sender, PTZSpeedEventArgs e)
        {
			IntegrationContext context = this.DataContext as IntegrationContext;
			if (context != null)
			{
				var client = ProxyConnection.CreateClient();
				try
				{
					client.SetTelemetrySpeed(context.ClientId, e.Speed);
					Logger.Log("PTZ speed set to: " + e.Speed);
					client.Close();
				}
				catch (Exception exc)
				{
					Logger.Log(exc);
					client.Abort();
				}
			}
        }

        private void ctrlProxiedTelemetry_OnPTZZoom(object sender, PTZZoomEventArgs e)
        {
			IntegrationContext context = this.DataContext as IntegrationContext;
			if (context != null)
			{
				var client = ProxyConnection.CreateClient();
				try
				{
					// ZoomIn true zooms toward tele and false toward wide. Null, meaning the
					// button was released, stops the zoom.
					if (e.ZoomIn != null && e.ZoomIn.Value == true)
					{
						client.TelemetryZoomTele(context.ClientId);
						Logger.Log("Camera zoom in");
					}
					else if (e.ZoomIn != null && e.ZoomIn.Value == false)
					{
						client.TelemetryZoomWide(context.ClientId);
						Logger.Log("Camera zoom out");
					}
					else
					{
						client.TelemetryZoomStop(context.ClientId);
						Logger.Log("Camera zoom stopped");
					}

					client.Close();
				}
				catch (Exception exc)
				{
					Logger.Log(exc);
					client.Abort();
				}
			}
        }
        
        /// <summary>
        /// Turning listen on connects the device if needed and asks the proxy to receive audio on
        /// e.AudioNumber, saving it to a new file. Turning it off sends AudioReceiveOff only when
        /// the session has connected, because otherwise nothing could have been started.
        /// </summary>
        private void ctrlProxiedAudio_OnAudioListen(object sender, OnAudioActionEventArgs e)
        {
			IntegrationContext context = this.DataContext as IntegrationContext;
			if (context != null)
			{
				var client = ProxyConnection.CreateClient();
				try
				{
					if (e.TurnOn)
					{
						if (!connected)
						{
							client.DeviceConnect(context.ClientId);
							Logger.Log("Device connected");
							connected = true;
						}

                        // Record the received audio to a file for later playback
						var saveFile = "SaveFile=" + MakeNewFileSavePath(false);

						client.AudioReceiveOnExtraValue(context.ClientId, e.AudioNumber, e.AudioExtraValue, null, new[] { saveFile });
						Logger.Log("Audio listen started on channel: " + e.AudioNumber);
					}
					else if (connected)
					{
						// The stop call sends only the ClientId, so it does not depend on
						// e.AudioNumber; the number is just logged.
						client.AudioReceiveOff(context.ClientId);
						Logger.Log("Audio listen stopped on channel: " + e.AudioNumber);
					}

					client.Close();
				}
				catch (Exception exc)
				{
					Logger.Log(exc);
					client.Abort();
				}
			}
        }

        /// <summary>
        /// Talk-back: the proxy transmit channel opens first, and only then does local microphone
        /// capture begin. Its buffers then flow through audioCapture_BufferFull. Stopping reverses
        /// the order, halting capture before closing the channel so no buffers are sent after it
        /// closes.
        /// </summary>
        private void ctrlProxiedAudio_OnAudioTalk(object sender, OnAudioActionEventArgs e)
        {
			IntegrationContext context = this.DataContext as IntegrationContext;
			if (context != null)
			{
				var client = ProxyConnection.CreateClient();
				try
				{
					if (e.TurnOn)
					{
						if (!connected)
						{
							client.DeviceConnect(context.ClientId);
							Logger.Log("Device connected");
							connected = true;
						}

						// A null ExtraValue is sent as an empty string.
						string extraValue = e.AudioExtraValue == null ? string.Empty : e.AudioExtraValue;

                        var saveFile = "SaveFile=" + MakeNewFileSavePath(false);

						client.AudioTransmitOnExtraValue(context.ClientId, e.AudioNumber, extraValue, null, new[] { saveFile });
						// Capture starts only after AudioTransmitOnExtraValue returns; if that
						// call throws, the microphone is never opened.
						audioCapture.Start(20, 2048);
						Logger.Log("Audio talk started on channel: " + e.AudioNumber);
					}
					else if (connected)
					{
						audioCapture.Stop();
						client.AudioTransmitOff(context.ClientId);
						Logger.Log("Audio talk stopped on channel: " + e.AudioNumber);
					}

					client.Close();
				}
				catch (Exception exc)
				{
					Logger.Log(exc);
					client.Abort();
				}
			}
        }

        /// <summary>
        /// Forwards each captured talk-back buffer. The bytes are copied out of e.Data immediately
        /// so the queued work has its own array, and the proxy call runs later on the UI thread
        /// with a client of its own. Send failures drop that buffer and log the message.
        /// </summary>
        void audioCapture_BufferFull(object sender, WaveBufferEventArgs e)
        {
            var data = new byte[e.Length];
            Marshal.Copy(e.Data, data, 0, e.Length);

            // Dispatching keeps DataContext access and proxy calls on the UI thread. Buffers are
            // queued in arrival order.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                IntegrationContext context = this.DataContext as IntegrationContext;
                if (context != null)
                {
                    var client = ProxyConnection.CreateClient();
                    try
                    {
                        client.TransmitAudio(context.ClientId, data);
                        client.Close();
                    }
                    catch (Exception exc)
                    {
                        Logger.Log(exc.Message);
                        client.Abort();
                    }
                }
            }));

        }

        /// <summary>
        /// Fetches the device configuration XML, connecting first if needed. The list box is filled
        /// only for non-empty XML, while the raw text, possibly empty, is always logged.
        /// </summary>
        private void ctrlProxiedConfiguration_OnGetConfig(object sender, EventArgs e)
        {
			IntegrationContext context = this.DataContext as IntegrationContext;
			if (context != null)
			{
				var client = ProxyConnection.CreateClient();
				try
				{
					if (!connected)
					{
						client.DeviceConnect(context.ClientId);
						Logger.Log("Device connected");
						connected = true;
					}

					string xml = client.DeviceConfigGet(context.ClientId);
                    if (!string.IsNullOrEmpty(xml))
                    {
                        this.ctrlProxiedConfiguration.ctrlPopulateListBox(xml);
                    }


					Logger.Log("Device Configuration Raw XML:" + Environment.NewLine + xml);

					client.Close();
				}
				catch (Exception exc)
				{
					Logger.Log(exc);
					client.Abort();
				}
			}
        }
        
		
        /// <summary>
        /// Maps device-library recipients to the proxy's Recipient type, copying Email, ExternalID,
        /// Fullname and Telephone. An empty list gives an empty array, and order is kept.
        /// </summary>
        private DeviceAPITestHarness.RalroRo.Recipient[] deviceToProxyRecipients(List<MidaDex.Devices.Recipient> users)
        {
            List<DeviceAPITestHarness.RalroRo.Recipient> rec = new List<DeviceAPITestHarness.RalroRo.Recipient>();
            foreach (var item in users)
            {
                rec.Add(new DeviceAPITestHarness.RalroRo.Recipient
                    {
                        Email = item.Email,
                        ExternalID = item.ExternalID,
                        Fullname = item.Fullname,
                        Telephone = item.Telephone
                    });

            }

            return rec.ToArray();
        }

        /// <summary>
        /// Builds a proxy NotificationMessage from the event's nested message and recipients and
        /// sends it. No device connect is attempted. Errors are logged and the client is aborted.
        /// </summary>
        private void ctrlProxiedNotification_OnNotificationMessage(object sender, OnNoticationActionEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;
            if (context != null)
            {
                var client = ProxyConnection.CreateClient();
                try
                {
                    // The ToList copy lets the mapper take a List regardless of the collection
                    // type of e.Users.
                    var proxyRecipients = deviceToProxyRecipients(e.Users.ToList());

                    var proxyNotificationMessage = new DeviceAPITestHarness.RalroRo.NotificationMessage
                    {
                        Message = new DeviceAPITestHarness.RalroRo.Message
                        {
                            Content = e.Message.Message.Content,
                            Parameters = e.Message.Message.Parameters,
                            Subject = e.Message.Message.Subject
                        },
                        Recipients = proxyRecipients.ToArray()

                    };

                    client.SendMessage(context.ClientId, proxyNotificationMessage);
                    client.Close();
                }
                catch (Exception exc)
                {
                    Logger.Log(exc);
                    client.Abort();
                }
            }
        }

        /// <summary>
        /// Opens or closes the notification radio. Opening connects if needed, starts the proxy
        /// radio for the recipients, then starts notification capture. Buffers are only sent once
        /// Transmit sets _notificationTx.
        /// </summary>
        private void ctrlProxiedNotification_OnNotificationRadio(object sender, OnNoticationActionEventArgs e)
        {
            // Resetting the transmit gate on both paths means a newly opened radio stays silent
            // until Transmit is pressed again.
            _notificationTx = false;
            IntegrationContext context = this.DataContext as IntegrationContext;
            if (context != null)
            {
                var client = ProxyConnection.CreateClient();
                try
                {
                    if (client != null)
                    {
                        if (e.RadioOn)
                        {
                            if (!connected)
                            {
                                client.DeviceConnect(context.ClientId);
                                Logger.Log("Device connected");
                                connected = true;
                            }

                            var proxyRecipients = deviceToProxyRecipients(e.Users.ToList());
                            client.StartNotifyRadio(context.ClientId, proxyRecipients);
                            Logger.Log("Began listening for remote audio");

                            // Capture starts after StartNotifyRadio succeeds, so if the proxy
                            // refuses, the microphone is not opened.
                            notificationAudioCapture.Start(10, 2048);
                            Logger.Log("Began capturing microphone audio");
                            Logger.Log("Notification Radio Started");
                        }
                        else if (connected)
                        {

                            // Stop errors are logged here and not rethrown, so client.Close below
                            // still runs and the radio counts as closed on this side.
                            try
                            {
                                _notificationTx = false;

                                client.StopNotifyRadio(context.ClientId);

                                notificationAudioCapture.Stop();
                                Logger.Log("Stopped capturing microphone audio");
                                Logger.Log("Notification Radio Stopped");
                            }
                            catch (Exception ex)
                            {
                                Logger.Log("Error Stopping Radio: " + ex.Message);
                            }
                        }
                    }
                    client.Close();
                }
                catch (Exception exc)
                {
                    Logger.Log(exc);
                    client.Abort();
                }
            }
        }

        /// <summary>
        /// Only toggles _notificationTx to start or stop forwarding radio buffers; no proxy method
        /// is called on this client. Clearing the gate also requires connected, matching the radio
        /// stop path.
        /// </summary>
        private void ctrlProxiedNotification_OnNotificationTransmit(object sender, OnNoticationActionEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;
            if (context != null)
            {
                var client = ProxyConnection.CreateClient();
                try
                {
                    if (client != null)
                    {
                        if (e.RadioOn)
                        {
                            _notificationTx = true;
                            Logger.Log("Begin transmitting microphone audio");
                        }
                        else if (connected)
                        {
                            _notificationTx = false;
                            Logger.Log("Stop transmitting microphone audio");
                        }
                    }
                    client.Close();
                }
                catch (Exception exc)
                {
                    Logger.Log(exc);
                    client.Abort();
                }
            }
        }

        /// <summary>
        /// Notification counterpart of the talk-back handler: it copies the buffer, returns if the
        /// transmit gate is off, and otherwise queues a TransmitNotifyAudio send on the UI thread
        /// with its own client.
        /// </summary>
        void notificationAudioCapture_BufferFull(object sender, WaveBufferEventArgs e)
        {
            var data = new byte[e.Length];
            Marshal.Copy(e.Data, data, 0, e.Length);

            // Queued sends happen only while _notificationTx is true (Transmit held down). The
            // copy above is made either way.
            if (!_notificationTx)
                return;

            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                IntegrationContext context = this.DataContext as IntegrationContext;
                if (context != null)
                {
                    var client = ProxyConnection.CreateClient();
                    try
                    {
                        client.TransmitNotifyAudio(context.ClientId, data);
                        client.Close();
                    }
                    catch (Exception exc)
                    {
                        Logger.Log(exc.Message);
                        client.Abort();
                    }
                }
            }));
        }
    }
}
