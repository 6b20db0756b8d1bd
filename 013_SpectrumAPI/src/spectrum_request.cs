using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.Script.Serialization;
namespace Spectrum.API {
/// <summary>
/// One step of SpectrumAgent.run: a GET on the server in Info, whose JSON "reply" member the
/// step reads into Info. A status other than OK gives null; a 401 throws WebException.
/// </summary>
public abstract class SpectrumRequest {
	protected ServerInfo Info;

	protected SpectrumRequest (ServerInfo aInfo) {
		Info = aInfo;
	}

	public abstract bool request ();

	protected object reply (string path) {
		string url = (Info.SslAllowed ? "https://" : "http://") + Info.Host + ":" + Info.Port.ToString() + path;
		SpectrumHttp http = new SpectrumHttp(url, Info.UserName, Info.Password, "GET");
		string result = http.GetResponse();
		if (http.Status == null || http.Status.ToUpper() != "OK")
			return null;
		Dictionary<string, object> answer = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(result);
		return answer.ContainsKey("reply") ? answer["reply"] : null;
	}

	protected static IEnumerable<Dictionary<string, object>> items (object list) {
		foreach (object item in (list as ArrayList) ?? new ArrayList()) {
			if (item is Dictionary<string, object>)
				yield return (Dictionary<string, object>)item;
		}
	}

	protected static string text (Dictionary<string, object> item, string key) {
		return item.ContainsKey(key) && item[key] != null ? item[key].ToString() : "";
	}

	protected static bool flag (Dictionary<string, object> item, string key) {
		return item.ContainsKey(key) && item[key] is bool && (bool)item[key];
	}
}

/// <summary>
/// Reads the server's id, version and whether it allows SSL, which later requests follow.
/// </summary>
public class ModuleInfo : SpectrumRequest {
	public ModuleInfo (ServerInfo aInfo) : base(aInfo) {
	}

	public override bool request () {
		Dictionary<string, object> module = reply("/api/moduleInformation") as Dictionary<string, object>;
		if (module == null)
			return false;
		Info.SpectrumUUID = text(module, "id");
		Info.SpectrumVersion = text(module, "version");
		Info.SslAllowed = flag(module, "sslAllowed");
		return true;
	}
}

/// <summary>
/// Finds the signed-in account among the server's users. An account that is not listed leaves
/// SpectrumUserName empty.
/// </summary>
public class GetUsers : SpectrumRequest {
	public GetUsers (ServerInfo aInfo) : base(aInfo) {
	}

	public override bool request () {
		object users = reply("/api/getUsers");
		if (users == null)
			return false;
		Info.SpectrumUserName = "";
		foreach (Dictionary<string, object> user in items(users)) {
			if (string.Equals(text(user, "name"), Info.UserName, StringComparison.OrdinalIgnoreCase)) {
				Info.SpectrumUserName = text(user, "name");
				Info.UserUUID = text(user, "id");
				Info.IsAdmin = flag(user, "isAdmin");
				Info.IsEnabled = flag(user, "isEnabled");
			}
		}
		return true;
	}
}

/// <summary>
/// Collects the resources on the layouts the user owns; a non-admin account sees only those
/// cameras.
/// </summary>
public class GetLayouts : SpectrumRequest {
	public GetLayouts (ServerInfo aInfo) : base(aInfo) {
	}

	public override bool request () {
		object layouts = reply("/api/getLayouts");
		if (layouts == null)
			return false;
		foreach (Dictionary<string, object> layout in items(layouts)) {
			if (text(layout, "parentId") != Info.UserUUID)
				continue;
			foreach (Dictionary<string, object> item in items(layout.ContainsKey("items") ? layout["items"] : null))
				Info.addResource(text(item, "resourceId"));
		}
		return true;
	}
}

/// <summary>
/// Fills CameraList in the server's order. A camera of another server in the system is reached
/// through this server's proxy.
/// </summary>
public class GetCamerasEx : SpectrumRequest {
	public GetCamerasEx (ServerInfo aInfo) : base(aInfo) {
	}

	public override bool request () {
		object cameras = reply("/api/getCamerasEx");
		if (cameras == null)
			return false;
		foreach (Dictionary<string, object> camera in items(cameras)) {
			string id = text(camera, "id");
			if (!Info.IsAdmin && !Info.ResourceIds.Contains(id))
				continue;
			CameraInfo info = new CameraInfo();
			info.SpectrumUUID = Info.SpectrumUUID;
			info.ParentUUID = text(camera, "parentId");
			info.IsProxy = info.ParentUUID != Info.SpectrumUUID;
			info.CameraUUID = id;
			info.PhysicalID = text(camera, "physicalId");
			info.URL = text(camera, "url");
			info.Name = text(camera, "name");
			info.Model = text(camera, "model");
			info.Vendor = text(camera, "vendor");
			info.AudioEnabled = flag(camera, "audioEnabled");
			info.hasPTZ = flag(camera, "hasPtz");
			Info.addCamera(info);
		}
		return true;
	}
}
}
