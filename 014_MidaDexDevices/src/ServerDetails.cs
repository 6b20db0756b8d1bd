using System;

namespace MidaDex.Devices
{
	/// <summary>
	/// Stores details of how to connect to a server.
	/// </summary>
	[Serializable]
	[System.ComponentModel.Category("Server")]
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	[System.Diagnostics.DebuggerStepThrough]
	public class ServerDetails
	{
		string _host;
		int _port;
		string _userName;
		string _password;
		object _extraValue;
		object _connection;

		/// <summary>
		/// Defaults are empty strings rather than null, so the Length checks in ToUrl do not fail.
		/// </summary>
		public ServerDetails()
			: this("", 0, "", "")
		{
		}
		public ServerDetails(string host)
			: this(host, 0, "", "")
		{
		}
		public ServerDetails(string host, int port)
			: this(host, port, "", "")
		{
		}
		public ServerDetails(string host, string userName, string password)
			: this(host, 0, userName, password)
		{
		}
		public ServerDetails(string host, int port, string userName, string password)
			: this(host, port, userName, password, null)
		{
		}
		public ServerDetails(string host, int port, string userName, string password, object extraValue)
		{
			Host = host;
			Port = port;
			UserName = userName;
			Password = password;
			ExtraValue = extraValue;
		}

		public bool HasExtraValue
		{
			get
			{
				if (_extraValue == null) return false;
				string strExtraValue = _extraValue as string;
				// An empty string counts as no extra value, while any other non-null object counts
				// as present.
				if (strExtraValue != null) return !string.IsNullOrEmpty(strExtraValue);
				return true;
			}
		}

		/// <summary>
		/// Get the IP address or hostname, which should be in UniversalHostname format.
		/// </summary>
		[System.ComponentModel.Category("Server")]
		public string Host
		{
			get { return _host; }
			set { _host = value; }
		}
		/// <summary>
		/// Get the TCP port, zero to use the default port.
		/// </summary>
		[System.ComponentModel.Category("Server")]
		[System.ComponentModel.DefaultValue(0)]
		public int Port
		{
			get { return _port; }
			set { _port = value; }
		}
		/// <summary>
		/// Get or set the user name in the given domain, a blank string for no authentication.
		/// </summary>
		[System.ComponentModel.Category("Server")]
		public string UserName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		/// <summary>
		/// Get or set the password at the given domain, a blank string for no authentication.
		/// </summary>
		[System.ComponentModel.Category("Server")]
		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}
		/// <summary>
		/// User-defined value, ignored when other objects created. If you want your extra value to be converted to a string
		/// when the object's ToString() method is called (for reporting diagnostics), make sure that your extra value class
		/// overrides the ToString() method.
		/// </summary>
		[System.ComponentModel.Category("Server")]
		public object ExtraValue
		{
			get { return _extraValue; }
			set { _extraValue = value; }
		}
		/// <summary>
		/// The value returned from NetworkCamera's Connect() method, normally a Stream for inter-thread communication.
		/// </summary>
		[System.ComponentModel.Category("Server")]
		public object Connection
		{
			get { return _connection; }
			set { _connection = value; }
		}

		public override string ToString()
		{
			// The password is masked and never printed; ExtraValue is concatenated, so it uses its
			// own ToString().
			return "{Host=" + Host + ", Port=" + Port + ", UserName=" + UserName + ", Password=" + (string.IsNullOrEmpty(Password) ? "" : "*****") + ", ExtraValue=" + this.ExtraValue + "}";
		}

		/// <summary>
		/// Convert a server's IP address and port (or other details) into a URL that can be used to access server in a Web browser.
		/// </summary>
		public Uri ToUrl()
		{
			return ToUrl(false);
		}
		/// <summary>
		/// Convert a server's IP address and port (or other details) into a URL that can be used to access server in a Web browser.
		/// </summary>
		public Uri ToUrl(bool includeBasicAuthentication)
		{
			if (Host.Length > 0)
			{
				// The http scheme is always used; the port stays at the scheme's default, 80,
				// unless a port is set.
				UriBuilder builder = new UriBuilder("http", Host);
				if (Port != 0)
					builder.Port = Port;
				// Credentials are embedded only when requested and when a user name is present; an
				// empty password is still set.
				if (includeBasicAuthentication && UserName.Length > 0)
				{
					builder.UserName = UserName;
					builder.Password = Password;
				}
				return builder.Uri;
			}
			else
			{
				// A null Host throws NullReferenceException above rather than reaching this
				// exception.
				throw new InvalidOperationException("No hostname/IP address has been set.");
			}
		}
	}
}
