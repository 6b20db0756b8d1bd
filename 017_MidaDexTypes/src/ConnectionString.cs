using System;
using System.Net;

namespace MidaDex.Types
{
	/// <summary>
	/// Allows easier handling of the SQL connection string.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public class ConnectionString
	{
		private string _server;
		private string _database;
		private string _userId;
		private string _password;
		private string _failoverPartner;
		private string _options;


		/// <summary>
		/// Constructs a new connection string with empty variables.
		/// </summary>
		public ConnectionString()
		{
			Clear();
		}

		/// <summary>
		/// Constructs a new connection string with the given string variable.
		/// </summary>
		/// <param name="connectionString">A valid connection string to paser.</param>
		public ConnectionString(string connectionString)
		{
			FromString(connectionString);
		}

		/// <summary>
		/// Get or set Data Source.
		/// </summary>
		public string Server
		{
			[System.Diagnostics.DebuggerStepThrough]
			get 
			{ 
				return _server;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				_server = value;
			}
		}

		/// <summary>
		/// Get or set Database or Initial Catalog.
		/// </summary>
		public string Database
		{
			[System.Diagnostics.DebuggerStepThrough]
			get 
			{ 
				return _database;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				_database = value;
			}
		}

		/// <summary>
		/// Get or set User ID. 
		/// </summary>
		/// <remarks>Not used if Integrated Security is set to true.</remarks>
		public string UserId
		{
			[System.Diagnostics.DebuggerStepThrough]
			get 
			{ 
				return _userId;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				_userId = value;
			}
		}

		/// <summary>
		/// Get or set Password.
		/// </summary>
		/// <remarks>Not used if Integrated Security is set to true.</remarks>
		public string Password
		{
			[System.Diagnostics.DebuggerStepThrough]
			get 
			{ 
				return _password;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				_password = value;
			}
		}

		/// <summary>
		/// Get or set Failover Partner.
		/// </summary>
		public string FailoverPartner
		{
			[System.Diagnostics.DebuggerStepThrough]
			get 
			{ 
				return _failoverPartner;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				_failoverPartner = value;
			}
		}

		/// <summary>
		/// Get or set any other options.
		/// </summary>
		public string Options
		{
			[System.Diagnostics.DebuggerStepThrough]
			get 
			{ 
				return _options;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				_options = value;
			}
		}

		/// <summary>
		/// Format 'Data Source' string for proper case.
		/// </summary>
		/// <param name="dataSource">Data source to format.</param>
		/// <returns>Formatted data source.</returns>
		public static string GetServerName(string dataSource)
		{
			// Drops any protocol prefix before ':', then cuts at the instance '\' or, if there is
			// none, at the port ','. Example: "tcp:db01\SQL2,1433" gives "db01" and "db01,1433"
			// gives "db01".
			int pos = dataSource.IndexOf(':');
			if(pos != -1) dataSource = dataSource.Substring(pos + 1);
			pos = dataSource.IndexOf('\\');
			if(pos == -1) pos = dataSource.IndexOf(',');
			if(pos != -1) return dataSource.Substring(0, pos);
			return dataSource;
		}

		/// <summary>
		/// Determine if the Data Source is a local instance.
		/// </summary>
		/// <param name="dataSource">Data source to examine.</param>
		/// <returns>True if the SQL instance is this machine.</returns>
		public static bool GetServerIsLocal(string dataSource)
		{
			// The checks short-circuit, so the DNS lookup of "localhost" runs only when every
			// cheaper comparison has failed, and it runs on every such call.
			string serverName = GetServerName(dataSource).ToLower();
			return serverName.Equals(".", StringComparison.InvariantCultureIgnoreCase) || 
				serverName.Equals("(local)", StringComparison.InvariantCultureIgnoreCase) || 
				serverName.Equals("127.0.0.1", StringComparison.InvariantCultureIgnoreCase) || 
				serverName.Equals("localhost", StringComparison.InvariantCultureIgnoreCase) || 
				serverName.Equals(Environment.MachineName.ToLower(), StringComparison.InvariantCultureIgnoreCase) ||
				serverName.Equals(Dns.GetHostEntry("localhost").HostName.ToLower(), StringComparison.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// Resets all connection string settings.
		/// </summary>
		public void Clear()
		{
			// Fields start as empty strings rather than null, because ToString reads their Length
			// without a null check.
			_server = "";
			_database = "";
			_userId = "";
			_password = "";
			_options = "";
			_failoverPartner = "";
		}


		// Inline function to parse connection string.
		private static void Extract(string input, int start, out string name, out string value)
		{
			// Splits at the first '=' only, so a value may itself contain '='. Example:
			// "Password=a=b" gives name "Password" and value "a=b". A segment without '=' gives an
			// empty name and value.
			int pos = input.IndexOf('=', start);
			if(pos > -1)
			{
				name = input.Substring(0, pos);
				value = input.Substring(pos + 1);
			}
			else
			{
				name = "";
				value = "";
			}
		}

		/// <summary>
		/// Creates a new connection string based on the provided connection string argument.
		/// </summary>
		/// <param name="connectionString">Connection string to use to populate this object.</param>
		public void FromString(string connectionString)
		{
			// Clear first so nothing from an earlier string survives, since _options is appended
			// to rather than assigned.
			Clear();
			string [] options = connectionString.Split(';');
			foreach(string option in options)
			{
				string name;
				string value;
				Extract(option, 0, out name, out value);
				// Names are compared in upper case. SERVER must match exactly after trimming; the
				// other keys match by substring. Values are kept untrimmed.
				name = name.ToUpperInvariant();
				if (name.Trim() == "SERVER" || name.Contains("DATA SOURCE"))
				{
					_server = value;
				}
				else if (name.Contains("DATABASE") || name.Contains("INITIAL CATALOG"))
				{
					_database = value;
				}
				else if (name.Contains("UID") || name.Contains("USER ID"))
				{
					_userId = value;
				}
				else if (name.Contains("PWD") || name.Contains("PASSWORD"))
				{
					_password = value;
				}
				else if (name.Contains("FAILOVER PARTNER"))
				{
					_failoverPartner = value;
				}
				else
				{
					// Unrecognised segments are kept verbatim, each with a leading ';', so
					// ToString can append them after its last ';'. An empty segment, such as after
					// a trailing ';', also lands here.
					_options += ";" + option;
				}
			}
		}

		/// <summary>
		/// Convert connection string back into a usable string format.
		/// </summary>
		/// <returns>A composed connection string.</returns>
		public override string ToString()
		{
			// Output order is fixed: data source, optional failover partner, database,
			// credentials, then the kept options.
			string cs = 
				"data source=" + _server + ";";
			if(_failoverPartner.Length > 0)
			{
				cs += "failover partner=" + _failoverPartner + ";";
			}
			cs += "database=" + _database + ";";
			// A password is written only alongside a non-empty user id; without one the string
			// asks for integrated security instead.
			if(_userId.Length > 0)
			{
				cs += "user id=" + _userId + ";password=" + _password + ";";
			}
			else
			{
				cs += "integrated security=yes;";
			}
			if(_options.Length > 0) cs += _options;
			return cs;
		}
	}
}
