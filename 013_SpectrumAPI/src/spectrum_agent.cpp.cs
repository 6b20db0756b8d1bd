/*
 * Connects to a Spectrum server on a background thread and builds stream path strings for its
 * cameras. The constructor prepares the thread but does not start it; proceedSpectrumInfo starts
 * it. Then run issues four request objects in sequence against the shared Info, skipping the third
 * for admin users. It stops at the first failure and leaves a message in ErrorString. IsConnected
 * becomes true only after every request succeeds. closeSpectrumInfo, also called from the
 * finalizer, interrupts the thread and waits for it if it is still running.
 */
#define TRACE
#pragma warning disable 108
#pragma warning disable 114
using System;
using System.Diagnostics;
using System.Net;
using System.Threading;
using System.Runtime;
using Spectrum.API;
namespace Spectrum.API {
public class SpectrumAgent {
	const string FAILED_NET = "Network connection failed.";
	public ServerInfo Info;
	Thread spectrumTask;
	bool isConnected;
	string errorString;

	public bool IsConnected {
		get {
			return isConnected;
		}
	}
	public string ErrorString {
		get {
			return errorString;
		}
	}

	public SpectrumAgent () {
		isConnected = false;
		errorString = "";
		Info = new ServerInfo();
		// A thread can be started only once, so calling proceedSpectrumInfo a second time on the
		// same agent throws.
		spectrumTask = new Thread(new ThreadStart(run));
	}

	~SpectrumAgent () {
		closeSpectrumInfo();
	}

	public void proceedSpectrumInfo () {
		spectrumTask.Start();
	}

	public void closeSpectrumInfo () {
		if (spectrumTask.IsAlive) {
			// Interrupt takes effect only when the thread blocks, such as in the short sleeps
			// between requests; run then catches ThreadInterruptedException and returns, which
			// lets Join finish.
			spectrumTask.Interrupt();
			spectrumTask.Join();
		}
	}

	bool isPanzilla (string model) {
		string upperModel = model.ToUpper();
		if (upperModel == "ISD-DWC-PZV2M72T" || upperModel == "DWC-PZV2M72T")
			return true;
		else
			return false;
	}

	bool isCaaS (string model) {
		string upperModel = model.ToUpper();
		if (upperModel == "DWCA-VF25W28" || upperModel == "DWCA-VF25WIR4" || upperModel == "DWCA-VF25WIR8" || upperModel == "DWCA-C12" || upperModel == "DWCA-C128" || upperModel == "DWCS-VF35W28")
			return true;
		else
			return false;
	}

	/// <summary>
	/// Proxied cameras get a proxy/rtsp/ParentUUID/ prefix, followed by the physical id and a
	/// stream selector. Resolution 0 picks the main stream and any other value the small one. For
	/// example, a proxied DWCA-C12 with ParentUUID P and PhysicalID X, resolution 1 and time 5
	/// gives proxy/rtsp/P/X?stream=1&amp;pos=5000000.
	/// </summary>
	public string Parameter (int channel, int resolution, int time) {
		string parameter = "";
		// Out-of-range channels, including every channel while the list is empty, yield an empty
		// string.
		if (channel < 0 || !(channel < Info.CameraList.Count)) {
			Trace.WriteLine("Invalid channel number: " + channel);
			return parameter;
		}
		CameraInfo camera = Info.CameraList[channel];
		if (camera.IsProxy) {
			parameter = parameter + "proxy/rtsp/" + camera.ParentUUID + "/";
		}
		parameter += camera.PhysicalID;
		string model = camera.Model;
		if (resolution == 0) {
			if (isPanzilla(model)) {
				parameter += "?resolution=480x360";
			} else if (isCaaS(model)) {
				parameter += "?stream=0";
			} else {
				parameter += "?resolution=1080p";
			}
		} else {
			if (isCaaS(model)) {
				parameter += "?stream=1";
			} else {
				parameter += "?resolution=320x240";
			}
		}
		if (time > 0) {
			// Six zeros are appended to the decimal text, scaling time by one million; zero or
			// negative time adds no position.
			parameter = parameter + "&pos=" + time.ToString() + "000000";
		}
		return parameter;
	}

	void run () {
		try {
			ModuleInfo moduleInfo = new ModuleInfo(Info);
			if (!moduleInfo.request()) {
				errorString = FAILED_NET;
				return;
			}
			Thread.Sleep(10);
			GetUsers getUsers = new GetUsers(Info);
			if (!getUsers.request()) {
				errorString = FAILED_NET;
				return;
			}
			Thread.Sleep(10);
			// An empty user name after the second request ends the attempt with its own message,
			// before any camera request is made.
			if (Info.SpectrumUserName == "") {
				errorString = "Unknown user name.";
				return;
			}
			GetLayouts getLayouts;
			if (!Info.IsAdmin) {
				getLayouts = new GetLayouts(Info);
				if (!getLayouts.request()) {
					errorString = FAILED_NET;
					return;
				}
				Thread.Sleep(10);
			}
			GetCamerasEx getCameras = new GetCamerasEx(Info);
			if (!getCameras.request()) {
				errorString = FAILED_NET;
				return;
			}
			isConnected = true;
		} catch (WebException ex) {
			// A 401 status arrives as a WebException whose message contains this text and is
			// reported as bad credentials; other web errors pass their message through unchanged.
			if (ex.Message.Contains("(401) Unauthorized.")) {
				errorString = "Invalid account information.";
			} else {
				errorString = ex.Message;
			}
		} catch (ThreadInterruptedException ex) {
			Trace.WriteLine("Interrupt Spectrum Agent: " + ex.ToString());
		}
	}
}
}
