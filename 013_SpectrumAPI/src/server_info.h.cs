/*
 * Holds the connection settings, account details and discovered data for one Spectrum server, and
 * is passed by reference to every request object the agent creates. Resource ids go into a set.
 * Cameras go into a list whose index is the channel number that SpectrumAgent.Parameter takes. The
 * interface map links generated GUID strings to those channels. It starts null and is created by
 * the first addInterface call. Every lookup treats null as empty, returning -1, an empty string or
 * false, and removeInterface sets it back to null.
 */
#pragma warning disable 108
#pragma warning disable 114
using System;
using System.Collections.Generic;
using Spectrum.API;
namespace Spectrum.API {
public class ServerInfo {
	/// <summary>
	/// A set, so adding the same id twice keeps a single copy.
	/// </summary>
	public HashSet<string> ResourceIds;
	public List<CameraInfo> CameraList;
	/// <summary>
	/// Null until the first interface is added; keys are fresh GUID strings, values are channel
	/// indexes, and several keys may point to the same channel.
	/// </summary>
	public Dictionary<string, int> CameraInterfaceMap;
	string host;
	int port;
	string userName;
	string password;
	string spectrumUUID;
	bool sslAllowed;
	string spectrumVersion;
	string userUUID;
	bool isAdmin;
	bool isEnabled;
	string spectrumUserName;

	public string Host {
		get {
			return host;
		}
		set {
			host = value;
		}
	}
	public int Port {
		get {
			return port;
		}
		set {
			port = value;
		}
	}
	public string UserName {
		get {
			return userName;
		}
		set {
			userName = value;
		}
	}
	public string Password {
		get {
			return password;
		}
		set {
			password = value;
		}
	}
	public string SpectrumUUID {
		get {
			return spectrumUUID;
		}
		set {
			spectrumUUID = value;
		}
	}
	public bool SslAllowed {
		get {
			return sslAllowed;
		}
		set {
			sslAllowed = value;
		}
	}
	public string SpectrumVersion {
		get {
			return spectrumVersion;
		}
		set {
			spectrumVersion = value;
		}
	}
	public string UserUUID {
		get {
			return userUUID;
		}
		set {
			userUUID = value;
		}
	}
	public bool IsAdmin {
		get {
			return isAdmin;
		}
		set {
			isAdmin = value;
		}
	}
	public bool IsEnabled {
		get {
			return isEnabled;
		}
		set {
			isEnabled = value;
		}
	}
	public string SpectrumUserName {
		get {
			return spectrumUserName;
		}
		set {
			spectrumUserName = value;
		}
	}

	public ServerInfo () {
		ResourceIds = new HashSet<string>();
		CameraList = new List<CameraInfo>();
		CameraInterfaceMap = null;
	}

	public void addResource (string aResourceId) {
		ResourceIds.Add(aResourceId);
	}

	public void addCamera (CameraInfo aCameraInfo) {
		CameraList.Add(aCameraInfo);
	}

	/// <summary>
	/// Each call makes a new GUID key even if the channel already has one, so calling it twice for
	/// channel 2 leaves two ids mapped to 2.
	/// </summary>
	public string addInterface (int aChannel) {
		if (CameraInterfaceMap == null)
			CameraInterfaceMap = new Dictionary<string, int>();
		string interfaceId = Guid.NewGuid().ToString();
		CameraInterfaceMap.Add(interfaceId, aChannel);
		return interfaceId;
	}

	public int channelWithInterfaceId (string aInterfaceId) {
		if (CameraInterfaceMap == null)
			return -1;
		else if (CameraInterfaceMap.ContainsKey(aInterfaceId))
			return CameraInterfaceMap[aInterfaceId];
		else
			return -1;
	}

	/// <summary>
	/// Reverse lookup by linear scan; when several ids share the channel, which one is returned
	/// depends on dictionary enumeration order.
	/// </summary>
	public string interfaceIdWithChannel (int aChannel) {
		if (CameraInterfaceMap == null)
			return "";
		foreach (KeyValuePair<string, int> entry in CameraInterfaceMap) {
			if (entry.Value == aChannel)
				return entry.Key;
		}
		return "";
	}

	/// <summary>
	/// Drops every interface at once rather than a single one; afterwards existsInteface reports
	/// false and lookups fall back to their not-found values.
	/// </summary>
	public void removeInterface () {
		if (CameraInterfaceMap == null)
			return;
		CameraInterfaceMap.Clear();
		CameraInterfaceMap = null;
	}

	public bool containsId (string aInterfaceId) {
		if (CameraInterfaceMap == null)
			return false;
		return CameraInterfaceMap.ContainsKey(aInterfaceId);
	}

	/// <summary>
	/// True whenever the map has been created, even if it holds no entries.
	/// </summary>
	public bool existsInteface () {
		if (CameraInterfaceMap == null)
			return false;
		else
			return true;
	}
}
}
