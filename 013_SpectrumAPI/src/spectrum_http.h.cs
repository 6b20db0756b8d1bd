/*
 * Wraps one WebRequest with network credentials and returns the response body as text. The
 * constructors chain: the first creates the request, the next sets GET or POST, and the last
 * writes a form-encoded body at once. If creating the request fails, the error is logged and
 * Status is set to NOK. The later constructors then do nothing, and GetResponse returns an empty
 * string without contacting the server.
 */
#define TRACE
#pragma warning disable 108
#pragma warning disable 114
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
namespace Spectrum.API {
internal class SpectrumHttp {
	WebRequest request;
	Stream dataStream;
	string status;

	public string Status {
		get {
			return status;
		}
		set {
			status = value;
		}
	}

	public SpectrumHttp (string url, string userId, string passwd) {
		try {
			request = WebRequest.Create(url);
			request.Credentials = new NetworkCredential(userId, passwd);
		} catch (Exception ex) {
			Trace.WriteLine("Error: " + ex);
			status = "NOK";
		}
	}

	public SpectrumHttp (string url, string userId, string passwd, string method) : this(url, userId, passwd) {
		if (request == null)
			return;
		if (method.Equals("GET") || method.Equals("POST")) {
			request.Method = method;
		} else {
			// Method names are matched case-sensitively, so "get" also throws here.
			throw new Exception("Invalid Method Type");
		}
	}

	public SpectrumHttp (string url, string userId, string passwd, string method, string data) : this(url, userId, passwd, method) {
		if (request == null)
			return;
		string postData = data;
		byte[] bytes = Encoding.UTF8.GetBytes(postData);
		request.ContentType = "application/x-www-form-urlencoded";
		// Uses the UTF-8 byte count rather than the character count, so a body with non-ASCII text
		// is longer than the string.
		request.ContentLength = bytes.Length;
		dataStream = request.GetRequestStream();
		dataStream.Write(bytes, 0, bytes.Length);
		dataStream.Close();
	}

	/// <summary>
	/// On success Status is replaced by the server's status description; an error status makes
	/// request.GetResponse throw WebException, which propagates to the caller.
	/// </summary>
	public string GetResponse () {
		if (status == "NOK")
			return "";
		WebResponse response = request.GetResponse();
		Status = ((HttpWebResponse)response).StatusDescription;
		dataStream = response.GetResponseStream();
		StreamReader reader = new StreamReader(dataStream);
		string responseText = reader.ReadToEnd();
		reader.Close();
		dataStream.Close();
		response.Close();
		return responseText;
	}
}
}
