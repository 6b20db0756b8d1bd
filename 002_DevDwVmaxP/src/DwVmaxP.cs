/*
 * Drives a video recorder through the native AdaptorAgency library by P/Invoke, covering live
 * view, playback from a given time, relay outputs, PTZ moves and presets, and received audio.
 * DeviceConnect creates a native adaptor and files the instance in the shared handler map under a
 * fresh GUID string. It then registers three callbacks and polls until the connect reply arrives.
 * Each native callback carries that string, looks up its instance in the map, copies any frame
 * memory into a managed array and passes it on. The live and playback flags and the channel mask
 * decide which video frames reach the base class, and bAudioListen does the same for audio.
 * InitializeResources must run before any connect.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using MidaDex.Devices;

namespace DevDwVmaxP
{
	/// <summary>
	/// Each instance holds at most one native adaptor handle at a time; DeviceConnect always
	/// disconnects first, so calling it again replaces both the adaptor and the map key.
	/// </summary>
	public class DwVmaxP : DwVmaxBase
	{
		/// <summary>
		/// Shared by all instances and keyed by the GUID string passed to setReplyDelegate. It is
		/// created on first InitializeResources, so DeviceConnect must not run before that. Native
		/// threads read it while other drivers connect and disconnect.
		/// </summary>
		public static ConcurrentDictionary<string, DwVmaxP> m_hHandler;

		/// <summary>
		/// Key of this instance in m_hHandler; a new GUID string is made on every DeviceConnect and
		/// removed again by DeviceDisconnect.
		/// </summary>
		string  m_sUuid = "";
		/// <summary>
		/// Product type passed to createAdaptor; DeviceConnect keeps it at 0 or 1.
		/// </summary>
		int		m_nProductType;

		/// <summary>
		/// Native adaptor handle; IntPtr.Zero means none exists, which DeviceDisconnect checks
		/// before calling into the library.
		/// </summary>
		IntPtr	m_pAdaptorAgency = IntPtr.Zero;

		/// <summary>
		/// Written by response on the library's callback thread for the connect command and read by
		/// the polling loop in DeviceConnect.
		/// </summary>
		AppErrorCode	m_errorCode;
		string			m_sError;

		/// <summary>
		/// Bit n set means zero-based channel n is streaming, so cameras 1 and 3 give 1 | 4 = 5.
		/// Zero drops every video frame.
		/// </summary>
		int		m_nChannelMask;
		/// <summary>
		/// Zero-based channel last requested by AudioReceiveOn, reused by AudioReceiveOff to cancel
		/// the same request.
		/// </summary>
		int		m_nAudioChannel;

		#region Dll
		[DllImport("AdaptorAgency.dll", EntryPoint = "version", CallingConvention = CallingConvention.Cdecl)]
		extern static IntPtr version();

		[DllImport("AdaptorAgency.dll", EntryPoint = "createAdaptor", CallingConvention = CallingConvention.Cdecl)]
		extern static public IntPtr createAdaptor(int productType);

		[DllImport("AdaptorAgency.dll", EntryPoint = "destroyAdaptor", CallingConvention = CallingConvention.Cdecl)]
		extern static public void destroyAdaptor(IntPtr agency);

		[DllImport("AdaptorAgency.dll", EntryPoint = "connectAdaptor", CallingConvention = CallingConvention.Cdecl)]
		[return:MarshalAs(UnmanagedType.I1)]
		extern static public bool connectAdaptor(IntPtr agency, string address, int port, string userId, string password);

		[DllImport("AdaptorAgency.dll", EntryPoint = "disconnectAdaptor", CallingConvention = CallingConvention.Cdecl)]
		extern static public void disconnectAdaptor(IntPtr agency);

		[DllImport("AdaptorAgency.dll", EntryPoint = "totalChannel", CallingConvention = CallingConvention.Cdecl)]
		extern static public int totalChannel(IntPtr agency);

		[DllImport("AdaptorAgency.dll", EntryPoint = "startLive", CallingConvention = CallingConvention.Cdecl)]
		extern static public void startLive(IntPtr agency, int channelMask, int resolution);

		[DllImport("AdaptorAgency.dll", EntryPoint = "stopLive", CallingConvention = CallingConvention.Cdecl)]
		extern static public void stopLive(IntPtr agency);

		[DllImport("AdaptorAgency.dll", EntryPoint = "startPlayback", CallingConvention = CallingConvention.Cdecl)]
		extern static public void startPlayback(IntPtr agency, int channelMask, int resolution, int time);

		[DllImport("AdaptorAgency.dll", EntryPoint = "stopPlayback", CallingConvention = CallingConvention.Cdecl)]
		extern static public void stopPlayback(IntPtr agency);

		[DllImport("AdaptorAgency.dll", EntryPoint = "totalRelay", CallingConvention = CallingConvention.Cdecl)]
		extern static public int totalRelay(IntPtr agency);

		[DllImport("AdaptorAgency.dll", EntryPoint = "setRelay", CallingConvention = CallingConvention.Cdecl)]
		extern static public int setRelay(IntPtr agency, int number, bool enabled);

		[DllImport("AdaptorAgency.dll", EntryPoint = "PTZControl", CallingConvention = CallingConvention.Cdecl)]
		extern static public void PTZControl(IntPtr agency, int channel, int speed, int control);

		[DllImport("AdaptorAgency.dll", EntryPoint = "PTZStop", CallingConvention = CallingConvention.Cdecl)]
		extern static public void PTZStop(IntPtr agency, int channel, int speed);

		[DllImport("AdaptorAgency.dll", EntryPoint = "PTZPreset", CallingConvention = CallingConvention.Cdecl)]
		extern static public void PTZPreset(IntPtr agency, int channel, int speed, int preset);

		[DllImport("AdaptorAgency.dll", EntryPoint = "audioSampleRate", CallingConvention = CallingConvention.Cdecl)]
		extern static public int audioSampleRate(IntPtr agency);

		[DllImport("AdaptorAgency.dll", EntryPoint = "audioSampleSize", CallingConvention = CallingConvention.Cdecl)]
		extern static public int audioSampleSize(IntPtr agency);

		[DllImport("AdaptorAgency.dll", EntryPoint = "requestAudio", CallingConvention = CallingConvention.Cdecl)]
		extern static public void requestAudio(IntPtr agency, int channel, bool enabled);

		/// <summary>
		/// The command and error integers are cast by response to AppCommand and AppErrorCode; the
		/// string is the one given to setReplyDelegate.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void ReplyCallback(string handleIndex, int cmd, int error, string errorMessage);
		[DllImport("AdaptorAgency.dll", EntryPoint = "setReplyDelegate", CallingConvention = CallingConvention.Cdecl)]
		extern static public void setReplyDelegate(IntPtr agency, [MarshalAs(UnmanagedType.FunctionPtr)] ReplyCallback fn, string handleIndex);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void ReplyVideoFrame(string handleIndex, int channel, int size, int width, int height, IntPtr videoFrame);
		[DllImport("AdaptorAgency.dll", EntryPoint = "setReplyVideoDelegate", CallingConvention = CallingConvention.Cdecl)]
		extern static public void setReplyVideoDelegate(IntPtr agency, [MarshalAs(UnmanagedType.FunctionPtr)] ReplyVideoFrame fn);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void ReplyAudioFrame(string handleIndex, int channel, int size, IntPtr audioFrame);
		[DllImport("AdaptorAgency.dll", EntryPoint = "setReplyAudioDelegate", CallingConvention = CallingConvention.Cdecl)]
		extern static public void setReplyAudioDelegate(IntPtr agency, [MarshalAs(UnmanagedType.FunctionPtr)] ReplyAudioFrame fn);

		#endregion

		#region Callback
		static ReplyCallback		s_replyCallback;
		/// <summary>
		/// A field initializer cannot use this, so the lambda finds its instance in m_hHandler by
		/// the handle string; replies whose string is no longer in the map are dropped. Keeping the
		/// delegate in a field keeps it referenced for as long as the instance lives.
		/// </summary>
		ReplyCallback				m_replyCallback = (handleIndex, cmd, error, errorMessage) =>
		{
			if (m_hHandler.TryGetValue(handleIndex, out DwVmaxP m_this))
				m_this.response(cmd, error, errorMessage);
		};

		static ReplyVideoFrame		s_replyVideoFrame;
		ReplyVideoFrame				m_replyVideoFrame = (handleIndex, channel, size, width, height, videoFrame) =>
		{
			if (m_hHandler.TryGetValue(handleIndex, out DwVmaxP m_this))
			{
				// Marshal.Copy moves size bytes from native memory into a managed array, so the
				// data handed on does not depend on the native buffer after the callback returns.
				byte[] fData = new byte[size];

				Marshal.Copy(videoFrame, fData, 0, size);

				m_this.responseVideoFrame(
					channel,
					width,
					height,
					fData);
			}
		};

		static ReplyAudioFrame		s_replyAudioFrame;
		ReplyAudioFrame				m_replyAudioFrame = (handleIndex, channel, size, audioFrame) =>
		{
			if (m_hHandler.TryGetValue(handleIndex, out DwVmaxP m_this))
			{
				// Audio is copied the same way as video before it leaves the callback.
				byte[] fData = new byte[size];

				Marshal.Copy(audioFrame, fData, 0, size);

				m_this.responseAudioFrame(
					channel,
					fData);
			}
		};
		#endregion

		public DwVmaxP()
		{
		}

		public override void InitializeResources()
		{
			// version() returns a pointer to an ANSI C string, read here only for the trace line.
			IntPtr nVersion = version();
			string sVersion = Marshal.PtrToStringAnsi(nVersion);

			Trace.WriteLine($"VMAX Library for MidaDex. Version {sVersion}");

			// The map is static, so only the first instance to initialize creates it; later calls
			// keep the entries of drivers already connected.
			if (m_hHandler == null)
			{
				m_hHandler = new ConcurrentDictionary<string, DwVmaxP>();

				Trace.WriteLine("Create SDK Manager.");
			}

			// A fresh instance thus starts disconnected, with no stream and audio channel 0.
			m_bIsLive = false;
			m_bIsPlayback = false;
			m_bIsConnected = false;
			m_nAudioChannel = 0;
		}

		public override void DestroyResources()
		{
			// Releases an adaptor still held when resources are destroyed.
			if (m_pAdaptorAgency != IntPtr.Zero)
				destroyAdaptor(m_pAdaptorAgency);
		}

		public override int APIDefaultPort => 80;

		public override void DeviceConnect()
		{
			// Any earlier session is torn down first, so repeat calls leave no old adaptor or
			// stale map entry behind.
			DeviceDisconnect();

			string sAddress = Server.Host;
			int nPort = Server.Port;
			string sUserId = Server.UserName;
			string sPassword = Server.Password;

			// ExtraValue selects the product type. "1" gives 1; "abc" makes int.Parse throw, which
			// is only traced, so the type stays 0; "5" is out of range and is reset to 0.
			m_nProductType = 0;
			if (Server.HasExtraValue)
			{
				try
				{
					m_nProductType = int.Parse($"{Server.ExtraValue}");
				}
				catch (Exception ex)
				{
					Trace.WriteLine($"Must be a integer: {ex.Message}");
				}

				if (m_nProductType < 0 || m_nProductType > 1)
					m_nProductType = 0;
			}

			// The instance is in the map before the callbacks are registered and the connect
			// starts, so even the first reply finds it.
			m_pAdaptorAgency = createAdaptor(m_nProductType);
			m_sUuid = $"{Guid.NewGuid()}";
			m_hHandler[m_sUuid] = this;

			setReplyDelegate(m_pAdaptorAgency, m_replyCallback, m_sUuid);
			setReplyVideoDelegate(m_pAdaptorAgency, m_replyVideoFrame);
			setReplyAudioDelegate(m_pAdaptorAgency, m_replyAudioFrame);

			// Nok (-1) marks "no reply yet". The poll below waits until response() replaces it or
			// the timeout runs out. It is set before the request, so an early reply is not lost.
			m_errorCode = AppErrorCode.eAppError_Nok;
			m_sError = "";

			bool bConnected = connectAdaptor(m_pAdaptorAgency, sAddress, nPort, sUserId, sPassword);
			if (!bConnected)
				throw new ConnectionException("Network connection failed.");

			// Polls every 20 ms until DeviceConnectTimeout milliseconds pass; with 5000 that is
			// about 250 checks before "Timeout." is thrown.
			DateTime dtOldDateTime = DateTime.Now.AddMilliseconds(DeviceConnectTimeout);
			while (DateTime.Now < dtOldDateTime)
			{
				System.Threading.Thread.Sleep(20);

				// eAppError_No means the connect reply reported success; only then are the
				// connected flag and the audio output set up.
				if (m_errorCode == AppErrorCode.eAppError_No)
				{
					m_bIsConnected = true;

					audioRx = null;
					if (WaveAudio.WaveOutDevices > 0)
					{
						// Audio output is built only when a wave-out device exists, otherwise
						// audioRx stays null. Library values of zero or below fall back to 16000
						// Hz and 16 bits.
						int nSampleRate = audioSampleRate(m_pAdaptorAgency);
						short nSampleSize = (short)audioSampleSize(m_pAdaptorAgency);
						if (nSampleRate <= 0)
							nSampleRate = 16000;

						if (nSampleSize <= 0)
							nSampleSize = 16;

						audioRx = new WaveAudio(-1, new WaveFormat(1, 1, nSampleRate, nSampleSize), false);
					}

					return;
				}

				// Any other code, such as eAppError_FailedToLogin, ends the wait at once with the
				// message the library sent.
				if (m_errorCode != AppErrorCode.eAppError_Nok)
					throw new ConnectionException(m_sError);
			}

			throw new ConnectionException("Timeout.");
		}

		public override void DeviceDisconnect()
		{
			// Clearing the flags first makes responseVideoFrame and responseAudioFrame drop frames
			// that still arrive during teardown.
			m_bIsConnected = false;
			m_bIsLive = false;
			m_bIsPlayback = false;

			// The wave-out device opened by DeviceConnect is closed with its session.
			audioRx?.Dispose();
			audioRx = null;

			if (m_pAdaptorAgency == IntPtr.Zero)
				return;

			disconnectAdaptor(m_pAdaptorAgency);
			// The pause gives the library time to finish disconnecting before the adaptor is
			// destroyed and its handle cleared.
			System.Threading.Thread.Sleep(233);

			destroyAdaptor(m_pAdaptorAgency);
			m_pAdaptorAgency = IntPtr.Zero;
			// With the key removed, callbacks still arriving for this session find no instance and
			// are ignored.
			m_hHandler.TryRemove(m_sUuid, out _);
		}

		public override void CameraStartLive()
		{
			// An unconnected session is connected here and a proxied one is reconnected on every
			// start, so callers need not call DeviceConnect first.
			if (!m_bIsConnected || IsProxied)
				DeviceConnect();

			// A running live or playback stream on the same adaptor is stopped and given 255 ms
			// before the new stream starts.
			if (m_bIsLive || m_bIsPlayback)
			{
				CameraStop();
				Thread.Sleep(255);
			}

			m_nTotalChannel = totalChannel(m_pAdaptorAgency);
			if (m_nTotalChannel <= 0)
				throw new CameraException("Not found camera.");

			// cameraNumbers takes precedence; with none given the single cameraNumber is used.
			// Numbers are one-based.
			int[] nCameraNumbers = cameraNumbers == null || cameraNumbers.Length == 0 ? new int[] { cameraNumber } : cameraNumbers;
			nCameraNumbers.Distinct();
			Array.Sort(nCameraNumbers);
			// After sorting, the first entry is the smallest, so a zero there or a smallest number
			// above the channel count rejects the whole request.
			if (nCameraNumbers[0] == 0 || nCameraNumbers[0] > m_nTotalChannel)
				throw new CameraException("Invalid camera channel.");

			m_nChannelMask = 0;
			for (int i = 0; i < nCameraNumbers.Length; i++)
			{
				int nChannel = nCameraNumbers[i] - 1;

				// In sorted order every later number is also too large, so the loop stops at the
				// first one past the last channel.
				if (nChannel >= m_nTotalChannel)
					break;

				m_nChannelMask |= 1 << nChannel;
			}

			int nResolution = GetResolution();

			m_bIsLive = true;
			startLive(m_pAdaptorAgency, m_nChannelMask, nResolution);
		}

		public override void CameraStop()
		{
			m_nChannelMask = 0;

			// The mask is cleared even when not connected, so no video frame passes the filter
			// after a stop.
			if (!m_bIsConnected)
				return;

			if (m_bIsLive)
			{
				m_bIsLive = false;
				stopLive(m_pAdaptorAgency);
			}

			if (m_bIsPlayback)
			{
				m_bIsPlayback = false;
				stopPlayback(m_pAdaptorAgency);
			}
		}

		public override void CameraStartPlayback(DateTime start)
		{
			if (!m_bIsConnected || IsProxied)
				DeviceConnect();

			if (m_bIsLive || m_bIsPlayback)
			{
				CameraStop();
				Thread.Sleep(255);
			}

			m_nTotalChannel = totalChannel(m_pAdaptorAgency);
			if (m_nTotalChannel <= 0)
				throw new CameraException("Not found camera.");

			int[] nCameraNumbers = cameraNumbers == null || cameraNumbers.Length == 0 ? new int[] { cameraNumber } : cameraNumbers;
			nCameraNumbers.Distinct();
			Array.Sort(nCameraNumbers);
			// Playback checks the largest number against the channel count; with 4 channels,
			// cameras {2, 5} are rejected.
			if (nCameraNumbers[nCameraNumbers.Length - 1] > m_nTotalChannel)
				throw new CameraException("Invalid camera channel.");

			// Cameras 1 and 2 become channels 0 and 1 and a mask of 1 | 2 = 3.
			m_nChannelMask = 0;
			for (int i = 0; i < nCameraNumbers.Length; i++)
			{
				int nChannel = nCameraNumbers[i] - 1;
				m_nChannelMask |= 1 << nChannel;
			}

			int nResolution = GetResolution();

			// The start goes to the library as whole seconds since 1970-01-01 with no time-zone
			// conversion; 2000-01-01 00:00 gives 946684800.
			DateTime time1970 = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			TimeSpan span = start - time1970;
			int nUnixSeconds = (int)(span.TotalSeconds);

			m_bIsPlayback = true;
			startPlayback(m_pAdaptorAgency, m_nChannelMask, nResolution, nUnixSeconds);
		}

		/// <summary>
		/// Highest, High and Medium give 1; Low, Lowest and any other value give 0.
		/// </summary>
		private int GetResolution()
		{
			int nResolution = 0;
			switch (cameraQuality)
			{
				case Quality.Highest:
				case Quality.High:
				case Quality.Medium:
					nResolution = 1;
					break;
				case Quality.Low:
				case Quality.Lowest:
					nResolution = 0;
					break;
			}

			return nResolution;
		}

		public override void OutputOff()
		{
			setOutput(false);
		}

		public override void OutputOn()
		{
			setOutput(true);
		}

		/// <summary>
		/// Shared by OutputOn and OutputOff; it connects if needed, then checks the one-based
		/// OutputNumber against the relay count from the library.
		/// </summary>
		void setOutput(bool enabled)
		{
			if (!m_bIsConnected)
				DeviceConnect();

			if (OutputNumber == 0 || OutputNumber > totalRelay(m_pAdaptorAgency))
				throw new RelayException("Relay does not exist.");
			// The library numbers relays from zero, so output 1 is relay 0.
			setRelay(m_pAdaptorAgency, OutputNumber - 1, enabled);
		}

		public override void TelemetryMove(Direction direction)
		{
			if (!m_bIsConnected)
				throw new PTZException("Try to connect.");

			// A cameraNumber of 0 or above the channel count makes the PTZ call return quietly
			// instead of throwing.
			int nChannel = cameraNumber - 1;
			if (nChannel < 0 || nChannel >= totalChannel(m_pAdaptorAgency))
				return;

			// Speed is the TelemetrySpeed value plus one, so an enum value of 0 becomes speed 1.
			int nSpeed = (int)TelemetrySpeed + 1;
			PTZControl(m_pAdaptorAgency, nChannel, nSpeed, (int)direction);
		}

		public override void TelemetryMoveStop()
		{
			if (!m_bIsConnected)
				throw new PTZException("Try to connect.");

			int nChannel = cameraNumber - 1;
			if (nChannel < 0 || nChannel >= totalChannel(m_pAdaptorAgency))
				return;

			int nSpeed = (int)TelemetrySpeed + 1;
			PTZStop(m_pAdaptorAgency, nChannel, nSpeed);
		}

		public override void TelemetryZoomStop()
		{
			// Zoom is stopped with the same PTZStop call as pan and tilt.
			TelemetryMoveStop();
		}

		public override void TelemetryZoomTele()
		{
			if (!m_bIsConnected)
				throw new PTZException("Try to connect.");

			int nChannel = cameraNumber - 1;
			if (nChannel < 0 || nChannel >= totalChannel(m_pAdaptorAgency))
				return;

			int nSpeed = (int)TelemetrySpeed + 1;
			// Zoom reuses PTZControl, passing the PTZ_ZOOM code in place of a direction.
			PTZControl(m_pAdaptorAgency, nChannel, nSpeed, (int)PTZ_ZOOM.eZoomIn);
		}

		public override void TelemetryZoomWide()
		{
			if (!m_bIsConnected)
				throw new PTZException("Try to connect.");

			int nChannel = cameraNumber - 1;
			if (nChannel < 0 || nChannel >= totalChannel(m_pAdaptorAgency))
				return;

			int nSpeed = (int)TelemetrySpeed + 1;
			PTZControl(m_pAdaptorAgency, nChannel, nSpeed, (int)PTZ_ZOOM.eZoomOut);
		}

		public override void TelemetryPresetGoTo(int presetNumber)
		{
			if (!m_bIsConnected)
				throw new PTZException("Try to connect.");

			int nChannel = cameraNumber - 1;
			if (nChannel < 0 || nChannel >= totalChannel(m_pAdaptorAgency))
				return;

			int nSpeed = (int)TelemetrySpeed + 1;
			PTZPreset(m_pAdaptorAgency, nChannel, nSpeed, presetNumber);
		}

		/// <summary>
		/// On any failure audio is switched off again, errors from that cleanup are only traced,
		/// and the original exception goes to the caller.
		/// </summary>
		public override void AudioReceiveOn()
		{
			try
			{
				if (!m_bIsConnected)
					DeviceConnect();

				// The local wave-out starts only for a direct session with an output device; a
				// proxied session still requests audio from the library.
				if (!IsProxied && audioRx != null)
				{
					audioRx.Start(NumListenAudioBuffers, AudioListenBufferSize);
				}

				// AudioNumber is one-based and checked against the channel count the library
				// reports.
				int nChannel = AudioNumber - 1;
				if (nChannel < 0 || nChannel >= totalChannel(m_pAdaptorAgency))
					throw new AudioException("Invalid audio channel.");

				m_nAudioChannel = nChannel;
				requestAudio(m_pAdaptorAgency, m_nAudioChannel, true);

				Trace.WriteLine($"Start audio. CH:{m_nAudioChannel + 1}");

				// Set last, so responseAudioFrame passes frames only after the request went
				// through.
				bAudioListen = true;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);

				try
				{
					AudioReceiveOff();
				}
				catch (Exception _ex)
				{
					Trace.WriteLine(_ex.Message);
				}

				throw ex;
			}
		}

		public override void AudioReceiveOff()
		{
			// Cleared first so incoming audio is dropped at once, even when not connected; errors
			// below are only traced, which lets error paths call this safely.
			bAudioListen = false;

			try
			{
				if (!m_bIsConnected)
					return;

				requestAudio(m_pAdaptorAgency, m_nAudioChannel, false);

				Trace.WriteLine($"Stop audio. CH:{m_nAudioChannel + 1}");

				Trace.WriteLine("Finished audio.");
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Runs on the library's callback thread; only connect and relay replies are acted on, and
		/// other commands, eAppCmd_Disconnect included, are ignored.
		/// </summary>
		private void response(int cmd, int error, string errorMessage)
		{
			AppCommand eCommand = (AppCommand)cmd;

			switch (eCommand)
			{
				case AppCommand.eAppCmd_Connect:
					// This write ends the DeviceConnect wait: 0 succeeds, and any value other than
					// -1 fails it.
					m_errorCode = (AppErrorCode)error;
					m_sError = errorMessage;
					break;
				
				case AppCommand.eAppCmd_Relay:
					string sRelay = error == 0 ? "OK" : "NOK";
					Trace.WriteLine($"Relay result: {sRelay}");

					break;
			}
		}

		/// <summary>
		/// A frame passes only while a stream runs and its channel bit is set: with mask 5, channel
		/// 2 passes (5 &amp; 4 = 4) and channel 1 is dropped (5 &amp; 2 = 0). A base-class
		/// exception stops the whole stream.
		/// </summary>
		protected override void responseVideoFrame(int channel, int width, int height, byte[] videoFrame)
		{
			if (!m_bIsLive && !m_bIsPlayback)
				return;

			if (m_nChannelMask == 0)
				return;

			if ((m_nChannelMask & (1 << channel)) == 0)
				return;

			try
			{
				base.responseVideoFrame(channel, width, height, videoFrame);
			}
			catch (Exception)
			{
				CameraStop();
			}
		}

		/// <summary>
		/// Audio frames pass only while connected and listening; any base-class failure switches
		/// listening off.
		/// </summary>
		protected override void responseAudioFrame(int channel, byte[] audioFrame)
		{
			if (!m_bIsConnected || !bAudioListen)
				return;

			try
			{
				base.responseAudioFrame(channel, audioFrame);
			}
			catch (Exception)
			{
				AudioReceiveOff();
			}
		}
	}

	/// <summary>
	/// Command codes cast from the reply callback's cmd; response handles Connect and Relay.
	/// </summary>
	enum AppCommand
	{
		eAppCmd_Connect = 16,
		eAppCmd_Disconnect = 17,
		eAppCmd_Relay = 51,
	}

	/// <summary>
	/// -1 is the local "no reply yet" value set before connecting and 0 is success; other values
	/// fail the connect.
	/// </summary>
	enum AppErrorCode
	{
		eAppError_Nok = -1,
		eAppError_No = 0,
		eAppError_FailedToConnect = 16,
		eAppError_Disconnect = 17,
		eAppError_FailedToLogin = 18,
	};

	public delegate void BufferReadyEvent(byte[] data);

	/// <summary>
	/// Passed as the control argument of PTZControl for zooming.
	/// </summary>
	enum PTZ_ZOOM
	{
		eZoomIn = 20,
		eZoomOut = 21
	};
}
