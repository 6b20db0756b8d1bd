/*
 * Plain data holder for one camera, with a private field and a read-write property for each value
 * and an empty constructor. Instances sit in ServerInfo.CameraList. SpectrumAgent.Parameter reads
 * IsProxy, ParentUUID, PhysicalID and Model from them to build stream paths.
 */
#pragma warning disable 108
#pragma warning disable 114
using Spectrum.API;
namespace Spectrum.API {
public class CameraInfo {
	string spectrumUUID;
	string parentUUID;
	string url;
	string physicalID;
	string name;
	string model;
	string vendor;
	string cameraUUID;
	bool audioEnabled;
	bool isProxy;
	bool hasPtz;

	public string SpectrumUUID {
		get {
			return spectrumUUID;
		}
		set {
			spectrumUUID = value;
		}
	}
	public string ParentUUID {
		get {
			return parentUUID;
		}
		set {
			parentUUID = value;
		}
	}
	public string URL {
		get {
			return url;
		}
		set {
			url = value;
		}
	}
	public string PhysicalID {
		get {
			return physicalID;
		}
		set {
			physicalID = value;
		}
	}
	public string Name {
		get {
			return name;
		}
		set {
			name = value;
		}
	}
	/// <summary>
	/// Upper-cased before being matched against fixed model names, so the case stored here does not
	/// affect stream selection.
	/// </summary>
	public string Model {
		get {
			return model;
		}
		set {
			model = value;
		}
	}
	public string Vendor {
		get {
			return vendor;
		}
		set {
			vendor = value;
		}
	}
	public string CameraUUID {
		get {
			return cameraUUID;
		}
		set {
			cameraUUID = value;
		}
	}
	public bool AudioEnabled {
		get {
			return audioEnabled;
		}
		set {
			audioEnabled = value;
		}
	}
	public bool IsProxy {
		get {
			return isProxy;
		}
		set {
			isProxy = value;
		}
	}
	public bool hasPTZ {
		get {
			return hasPtz;
		}
		set {
			hasPtz = value;
		}
	}

	public CameraInfo () {
	}

}
}
