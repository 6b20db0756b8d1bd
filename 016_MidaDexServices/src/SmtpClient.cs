/*
 * Speaks SMTP over a TcpClient, optionally wrapped in an SslStream, to deliver one message per
 * Send(Email) call. The caller goes through Connect, Hello (which may upgrade with STARTTLS),
 * Authenticate, Send and Disconnect in that order. Every command passes through Send(string),
 * which refuses to write unless connected. Every reply comes from Receive and is checked by
 * TestReply against the expected SmtpResponse; a mismatch throws SmtpReplyException with the sent
 * and received text. The constructor starts from built-in defaults and then applies any app
 * settings, and the DataSent and DataReceived events expose the raw traffic.
 */
using System;
using System.ComponentModel;
using System.Net.Sockets;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;

namespace MidaDex.Services
{

[TypeConverter(typeof(ExpandableObjectConverter))]
public class SmtpClient : IDisposable
{
	private bool _disposed;
	/// <summary>
	/// Both Connect and the SSL upgrade replace _ns, so all later reads and writes go through
	/// whichever stream was set last.
	/// </summary>
	private TcpClient _cli;
	private Stream _ns;
	private const string CrLf = "\r\n";

    public bool UseSSL { get; set; }
    /// <summary>
    /// Filled from the AUTH line of the most recent EHLO reply, and null until EHLO has succeeded;
    /// Authenticate() uses it to pick mechanisms.
    /// </summary>
    private List<string> AuthenticationProtocols { get; set; }

	private const int DefaultPort = 25;
	private int _port;
	private string _server;
	private string _localDomain;
	private string _username;
	private string _password;
	private int _sendTimeout;
	private int _receiveTimeout;

    /// <summary>
    /// First tries TLS 1.2 with the client certificates from Certificates and without revocation
    /// checking; any failure retries with the framework's default handshake settings. Only after a
    /// handshake returns does _ns switch to the encrypted stream.
    /// </summary>
    private void EstablishSSLStream()
    {
        SslStream sslStream = new SslStream(_cli.GetStream(), false, null, null);
        try
        {
            sslStream.AuthenticateAsClient(_server, Certificates, System.Security.Authentication.SslProtocols.Tls12, false);
        }
        catch
        {
            sslStream.AuthenticateAsClient(_server);
        }

        _ns = sslStream;
    }    

	[System.Diagnostics.DebuggerStepThrough()]public SmtpClient()
	{
		_server = "";
		_port = DefaultPort;
		_localDomain = "MidaDexSmtpClient";
		_username = "";
		_password = "";
		_sendTimeout = DefaultTimeout;
		_receiveTimeout = DefaultTimeout;

		// Settings that are missing or empty keep the defaults set above, and a
		// ConfigurationErrorsException leaves all defaults in place.
		try
		{
			string value = System.Configuration.ConfigurationManager.AppSettings["SmtpClientServer"];
			if (value != null && value.Length > 0)
				Server = value;
			value = System.Configuration.ConfigurationManager.AppSettings["SmtpClientPort"];
			if (value != null && value.Length > 0)
				Port = int.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
			value = System.Configuration.ConfigurationManager.AppSettings["SmtpClientLocalDomain"];
			if (value != null && value.Length > 0)
				LocalDomain = value;
			value = System.Configuration.ConfigurationManager.AppSettings["SmtpClientUsername"];
			if (value != null && value.Length > 0)
				UserName = value;
			value = System.Configuration.ConfigurationManager.AppSettings["SmtpClientPassword"];
			if (value != null && value.Length > 0)
				Password = value;
		}
		catch (System.Configuration.ConfigurationErrorsException)
		{
		}
	}

	[System.Diagnostics.DebuggerStepThrough()]public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Only an explicit Dispose closes the TcpClient; repeat calls do nothing once _disposed is
	/// set.
	/// </summary>
	private void Dispose(bool disposing)
	{
		if (!_disposed)
		{
			if (disposing)
			{
				if (_cli != null)
					_cli.Close();
			}
			_cli = null;
			_disposed = true;
		}
	}

	[System.Diagnostics.DebuggerStepThrough()]public override string ToString()
	{
		// The password is masked whenever it is non-empty, so this text can be logged.
		return "{Server=" + _server + ", Port=" + _port.ToString(System.Globalization.CultureInfo.CurrentCulture) + ", Username=" + _username + ", Password=" + (string.IsNullOrEmpty(_password) ? "" : "********") + ", LocalDomain=" + _localDomain + "}";
	}


	[Browsable(false)]public bool Connected
	{
		[System.Diagnostics.DebuggerStepThrough()]get
		{
			// Send checks this before every write, so any command issued before Connect, or after
			// Disconnect, throws InvalidOperationException.
			return _ns != null && _cli != null && _cli.Connected;
		}
	}

    public bool IsSSL {
        get {
            return _ns is SslStream;
        }
    }

	[Browsable(false)]public bool HasUserName
	{
		[System.Diagnostics.DebuggerStepThrough()]get
		{
			return _username != null && _username.Length > 0;
		}
	}


    [Category("Server"), Description("SMTP server to connect to.")]public string Server
	{
		[System.Diagnostics.DebuggerStepThrough()]get
		{
			return _server;
		}
		[System.Diagnostics.DebuggerStepThrough()]set
		{
			_server = value;
		}
	}

    [Category("Server"), Description("Port to connect to on server.")]public int Port
	{
		[System.Diagnostics.DebuggerStepThrough()]get
		{
			return _port;
		}
		[System.Diagnostics.DebuggerStepThrough()]set
		{
			_port = value;
		}
	}

    [Category("Cmd: HELO"), Description("Parameter for the EHLO or HELO command. Does not have to exist but is required by most SMTP servers.")]public string LocalDomain
	{
		[System.Diagnostics.DebuggerStepThrough()]get
		{
			return _localDomain;
		}
		[System.Diagnostics.DebuggerStepThrough()]set
		{
			_localDomain = value;
		}
	}

    [Category("Cmd: AUTH"), Description("Username to use for authentication.")]public string UserName
	{
		[System.Diagnostics.DebuggerStepThrough()]get
		{
			return _username;
		}
		[System.Diagnostics.DebuggerStepThrough()]set
		{
			_username = value;
		}
	}

    [Category("Cmd: AUTH"), Description("Password to use for authentication.")]public string Password
	{
		[System.Diagnostics.DebuggerStepThrough()]get
		{
			return _password;
		}
		[System.Diagnostics.DebuggerStepThrough()]set
		{
			_password = value;
		}
	}

    [Category("Settings"), Description("Send timeout.")]public int SendTimeout
	{
		[System.Diagnostics.DebuggerStepThrough()]get
		{
			return _sendTimeout;
		}
		[System.Diagnostics.DebuggerStepThrough()]set
		{
			_sendTimeout = value;
		}
	}

    [Category("Settings"), Description("Receive timeout.")]public int ReceiveTimeout
	{
		[System.Diagnostics.DebuggerStepThrough()]get
		{
			return _receiveTimeout;
		}
		[System.Diagnostics.DebuggerStepThrough()]set
		{
			_receiveTimeout = value;
		}
	}


	private const int DefaultTimeout = 10000;

	public event EventHandler<DataEventArgs> DataSent;
	public event EventHandler<DataEventArgs> DataReceived;

	/// <summary>
	/// A port of zero or less falls back to 25. The server's greeting must be Service_ready, or
	/// SmtpReplyException is thrown, leaving the client connected.
	/// </summary>
	public string Connect()
	{
		if (_server == null || _server.Length == 0)
			throw new InvalidOperationException("Server cannot be blank.");
		if (!(_port > 0))
			_port = DefaultPort;

		_cli = new TcpClient();
		_cli.Connect(_server, _port);
		_cli.ReceiveTimeout = _receiveTimeout;
		_cli.SendTimeout = _sendTimeout;

        if (UseSSL)
        {
            EstablishSSLStream();
        }
        else
        {
		    _ns = _cli.GetStream();
        }
		// The greeting is read over the final stream, so with UseSSL the handshake happens before
		// any SMTP text is exchanged.
		string result = ReceiveAndTestReply("", SmtpResponse.Service_ready);
		return result;
	}

    public string Connect(string server)
	{
		Server = server;
		return Connect();
	}

	public string Connect(string server, int port)
	{
		Server = server;
		Port = port;
		return Connect();
	}

	/// <summary>
	/// Sends QUIT and returns the reply without checking its code, then closes the stream and
	/// client; when not connected it returns an empty string and sends nothing.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough()]public string Disconnect()
	{
		string result = "";
		if (_ns != null)
		{
			Send(SmtpVerb.QUIT);
			result = Receive();
			_ns.Close();
			_ns = null;
			_cli.Close();
			_cli = null;
		}
		return result;
	}

    /// <summary>
    /// Any unexpected EHLO reply falls back to HELO. In that case AuthenticationProtocols keeps its
    /// previous value, so Authenticate() falls back to PLAIN and then LOGIN.
    /// </summary>
    public string Hello(bool AttemptTLS = false)
	{
		if (_localDomain == null || _localDomain.Length == 0)
			throw new InvalidOperationException("LocalDomain cannot be blank.");

	    string response;
        try
        {
            Send(SmtpVerb.EHLO, _localDomain);    
            response = ReceiveAndTestReply(SmtpVerb.EHLO, SmtpResponse.OK);
            
            UpdateSupportedCommands(response);

        }
        catch (SmtpReplyException)
        {
            //EHLO not recogonised.  Proceed to HELO
            Send(SmtpVerb.HELO, _localDomain);    
            response = ReceiveAndTestReply(SmtpVerb.HELO, SmtpResponse.OK);
        }


        if (AttemptTLS)
        {
            StartTLS();
        }
        return response;
	}

    /// <summary>
    /// Each reply line such as "250-AUTH PLAIN LOGIN\r\n" fails the single-word branch at the space
    /// and matches the second branch, giving CommandWithArgs "AUTH" and Args "PLAIN LOGIN". That
    /// line is split into "PLAIN" and "LOGIN". The list is rebuilt on every call.
    /// </summary>
    private void UpdateSupportedCommands(string EHLOResponse)
    {
        AuthenticationProtocols = new List<string>();
        MatchCollection matches = Regex.Matches(EHLOResponse, @"^\d+[- ]((?<Command>[^\r ]*)|(?<CommandWithArgs>[^\r ]*) (?<Args>[^\r]*))\r\n",
                                                              RegexOptions.Multiline);
        if (matches.Count > 0)
        {
            foreach (Match match in matches)
            {
                if (match.Groups["CommandWithArgs"].Success)
                {
                    if (match.Groups["CommandWithArgs"].Value.Equals("AUTH",StringComparison.InvariantCultureIgnoreCase ))
                    {
                        AuthenticationProtocols.AddRange(match.Groups["Args"].Value.Split(new char[]{' '}));
                    }
                }
            }
        }
    }

    /// <summary>
    /// After the upgrade the client sends EHLO again and refreshes the mechanism list, because
    /// servers may advertise different AUTH options over TLS. The STARTTLS reply is returned, not
    /// the EHLO reply.
    /// </summary>
    public string StartTLS()
    {
        Send(SmtpVerb.STARTTLS);
        string response = ReceiveAndTestReply(SmtpVerb.STARTTLS, SmtpResponse.Service_ready);

        EstablishSSLStream();

        Send(SmtpVerb.EHLO,_localDomain);
        string EHLOResponse = ReceiveAndTestReply(SmtpVerb.EHLO, SmtpResponse.OK);
        UpdateSupportedCommands(EHLOResponse);

        return response;
    }

    /// <summary>
    /// Combines the local machine's personal store with an Email.p12 file beside the executing
    /// assembly. Errors from either source are swallowed, so the collection may be empty.
    /// </summary>
    private X509Certificate2Collection Certificates
    {
        get
        {
            X509Certificate2Collection col = new X509Certificate2Collection();

            try
            {
                X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
                store.Open(OpenFlags.ReadOnly);
                foreach (X509Certificate2 cert in store.Certificates)
                {
                    col.Add(cert);
                }
            }
            catch
            {
            }

            try
            {
                string dir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                string pfxpath = Path.Combine(dir, "Email.p12");
                if (File.Exists(pfxpath))
                {
                    col.Add(new X509Certificate2(pfxpath));
                }
            }
            catch
            {
            }

            return col;
        }
    }

	public string Reset()
	{
		Send(SmtpVerb.RSET);
		return ReceiveAndTestReply(SmtpVerb.RSET, SmtpResponse.OK);
	}

    /// <summary>
    /// With no advertised list it tries PLAIN and, on any exception, LOGIN. Otherwise it tries each
    /// advertised name in the server's order, parsed case-insensitively into AuthType, and returns
    /// on the first success. Names that do not parse and failed attempts each add a line to
    /// response. If none succeeds, an Exception carrying all collected lines is thrown.
    /// </summary>
    public string Authenticate()
    {
        string response = "";

        //Try to authenticate using EHLO response.
        if (AuthenticationProtocols == null || AuthenticationProtocols.Count == 0)
        {
            //No authentication.  Try PLAIN, then LOGIN (as was the original )
            try
            {
                response =  Authenticate(AuthType.Plain);
            }
            catch
            {
                response = Authenticate(AuthType.Login);
            }
        }
        else
        {
            //Use supported protocols. Find one we can use
            foreach (string protocol in AuthenticationProtocols)
            {
                try
                {
                    AuthType authType = AuthType.Plain;
                    try
                    {
                        authType = (AuthType)Enum.Parse(typeof(AuthType), protocol, true);
                    }
                    catch
                    {
                        throw new Exception("Protocol \"" + protocol + "\" is not supported in Immix");
                    }

                    return Authenticate(authType);
                }
                catch (Exception ex)
                {
                    response += "[Protocol] : " + ex.Message + Environment.NewLine;
                }
            }

            throw new Exception( response);
        }

        return response;
    }

	public string Authenticate(AuthType authType,string userName,string password)
	{
		UserName = userName;
		Password = password;
		return Authenticate(authType);
	}

	/// <summary>
	/// Null credentials become empty strings. An AuthType other than Plain or Login sends nothing
	/// and returns an empty string.
	/// </summary>
	public string Authenticate(AuthType authType)
	{
		if (_username == null)
			_username = "";
		if (_password == null)
			_password = "";

	    string result = "";
		switch (authType)
		{
			case AuthType.Plain:
                // The username fills both identity fields: user "a" with password "b" becomes
                // "a\0a\0b", which encodes to "YQBhAGI=", all sent in one command.
                string encodedLogin = ToBase64(_username + "\0" + _username + "\0" + _password);
                string command1 = SmtpVerb.AUTH.ToString() + " PLAIN " + encodedLogin;
                Send(command1 + CrLf);
                result = ReceiveAndTestReply(command1, SmtpResponse.Authenticated);            
				break;

			case AuthType.Login:
                // LOGIN takes three round trips (the command, then the base64 user name, then the
                // base64 password), and the replies are joined with CRLF.
                string command2 = SmtpVerb.AUTH.ToString() + " LOGIN";
                Send(command2 + CrLf);
                result = ReceiveAndTestReply(command2, SmtpResponse.Send_auth_info) + CrLf;

                string encodedUserName = ToBase64(_username);
				Send(encodedUserName + TermCmd);
				result += ReceiveAndTestReply(encodedUserName, SmtpResponse.Send_auth_info) + CrLf;

				string encodedPassword = ToBase64(_password);
				Send(encodedPassword + TermCmd);
				result += ReceiveAndTestReply(encodedPassword, SmtpResponse.Authenticated);
				break;
		}

		return result;
	}

	/// <summary>
	/// Sends one MAIL FROM, a single RCPT TO with the whole To string, then DATA, and collects
	/// every reply. A reply with an unexpected code throws SmtpReplyException partway through, and
	/// the transaction is left open for Reset.
	/// </summary>
	public string Send(Email email)
	{
		string result = "";
		if (email == null)
			throw new ArgumentNullException("email", "email cannot be null");
		if (email.From == null || email.From.Length == 0)
			throw new ArgumentNullException("email", "Email.From cannot be blank");
		if (email.To == null || email.To.Length == 0)
			throw new ArgumentNullException("email", "Email.To cannot be blank");

		string command = SmtpVerb.MAIL.ToString() + " FROM:<" + email.From + ">";
		Send(command + TermCmd);
		result += ReceiveAndTestReply(command, SmtpResponse.OK) + CrLf;

		command = SmtpVerb.RCPT.ToString() + " TO:<" + email.To + ">";
		Send(command + TermCmd);
		result += ReceiveAndTestReply(command, SmtpResponse.OK) + CrLf;

		Send(SmtpVerb.DATA);
		result += ReceiveAndTestReply(SmtpVerb.DATA, SmtpResponse.Start_mail_input) + CrLf;

		// Each line of data that begins with a period gets one more period in front of it. It is
		// followed by the CRLF.CRLF sequence that ends mail input.
		string data = email.Data;
		if (data != null)
		{
			// Dot-stuffing: "hello\n.end" becomes "hello\n..end", so the server does not read a
			// line-leading period as the end of data.
			if (data.StartsWith(".", StringComparison.Ordinal))
				data = "." + data;
			data = data.Replace("\n.", "\n..");
		}
		Send(data);
		// The leading CRLF ends the last data line, so the body need not end with a newline
		// itself.
		string endMailInputText = "\r\n.\r\n";
		Send(endMailInputText);
		result += ReceiveAndTestReply(endMailInputText, SmtpResponse.OK) + CrLf;

		return result;
	}

	[System.Diagnostics.DebuggerStepThrough()]private static string ToBase64(string plain)
	{
		byte[] bpsw = Encoding.UTF8.GetBytes(plain);
		return Convert.ToBase64String(bpsw);
	}

	private string TermCmd = CrLf;

	/// <summary>
	/// Only the first three characters are read. Enum.Parse turns a numeric string such as "250"
	/// into that value even when no member is named for it, so only a non-numeric prefix or a reply
	/// shorter than three characters throws.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough()]private static SmtpResponse ExtractReply(string received)
	{
		if (received.Length >= 3)
		{
			string replyCode = received.Substring(0, 3);
			try
			{
				return (SmtpResponse)Enum.Parse(typeof(SmtpResponse), replyCode);
			}
			catch (ArgumentException ex)
			{
				throw new ArgumentException("String does not contain a valid reply code.", "received", ex);
			}
		}
		throw new ArgumentException("String does not contain a reply code.", "received");
	}

	[System.Diagnostics.DebuggerStepThrough()]private static void TestReply(string sent, string received, SmtpResponse expected)
	{
		SmtpResponse reply = ExtractReply(received);
		if (reply != expected)
			throw new SmtpReplyException(sent, received, expected);
	}

	private string ReceiveAndTestReply(SmtpVerb sent, SmtpResponse expected)
	{
		return ReceiveAndTestReply(sent.ToString(), expected);
	}

	[System.Diagnostics.DebuggerStepThrough()]private string ReceiveAndTestReply(string sent, SmtpResponse expected)
	{
		string response = Receive();
		TestReply(sent, response, expected);
		return response;
	}

	/// <summary>
	/// Reads, up to 10000 bytes at a time, until the last line of the reply has arrived or the
	/// stream ends.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough()]private string Receive()
	{
		byte[] buffer = new byte[DefaultTimeout];
		StringBuilder received = new StringBuilder();
		int bytesRead;
		do
		{
			bytesRead = _ns.Read(buffer, 0, buffer.Length);
			received.Append(Encoding.ASCII.GetString(buffer, 0, bytesRead));
		} while (bytesRead > 0 && !IsCompleteReply(received.ToString()));
		string text = received.ToString();

		if ((DataReceived != null))
			DataReceived.Invoke(this, new DataEventArgs(text));

		return text;
	}

	/// <summary>
	/// Multi-line replies mark every line except the last with '-' after the code. "250-a\r\n250
	/// b\r\n" ends on "250 b" and is complete, while "250-a\r\n" is not. Text without a trailing
	/// newline is always incomplete, and a last line shorter than four characters counts as
	/// complete.
	/// </summary>
	internal static bool IsCompleteReply(string text)
	{
		if (!text.EndsWith("\n", StringComparison.Ordinal))
			return false;
		string trimmed = text.TrimEnd('\r', '\n');
		string lastLine = trimmed.Substring(trimmed.LastIndexOf('\n') + 1).TrimStart('\r');
		return lastLine.Length < 4 || lastLine[3] != '-';
	}

	[System.Diagnostics.DebuggerStepThrough()]private void Send(SmtpVerb cmd)
	{
		Send(cmd, "");
	}

	[System.Diagnostics.DebuggerStepThrough()]private void Send(SmtpVerb cmd, string param)
	{
		// The verb name is upper-cased with the invariant culture, and a parameter is added after
		// one space only when it is non-empty.
		string text = cmd.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture);
		if (param.Length > 0)
			text += " " + param;
		text += TermCmd;

		Send(text);
	}

	private void Send(string text)
	{
		if ((Connected))
		{
			// ASCII encoding turns any non-ASCII character in the message or credentials into '?'.
			byte[] buffer = Encoding.ASCII.GetBytes(text);
			_ns.Write(buffer, 0, buffer.Length);

			if ((DataSent != null))
				DataSent.Invoke(this, new DataEventArgs(text));
		}
		else
			throw new InvalidOperationException("Not connected, you must connect first.");
	}
}

/// <summary>
/// Reports an SMTP reply whose code differed from the one expected. It keeps the trimmed command
/// and reply text plus the expected code, and its Message shows all three, with the expected code
/// as both number and name.
/// </summary>
[System.Diagnostics.DebuggerStepThrough()]public class SmtpReplyException : Exception
{
	public SmtpReplyException()
		: base()
	{
	}

	public SmtpReplyException(string message)
		: base(message)
	{
	}

	protected SmtpReplyException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		: base(info, context)
	{
	}

	public SmtpReplyException(string message, Exception innerException)
		: base(message, innerException)
	{
	}
	#region " Declare "
	private const string CrLf = "\r\n";
	private string _sent;
	private string _received;
	private SmtpResponse _expected;
	#endregion

	public SmtpReplyException(string sent, string received, SmtpResponse expected)
	{
		_sent = sent.Trim();
		_received = received.Trim();
		_expected = expected;
	}

	public SmtpReplyException(SmtpVerb sent, string received, SmtpResponse expected)
		: this(sent.ToString(), received, expected)
	{
	}

	public string Sent
	{
		get
		{
			return _sent;
		}
	}

	public string Received
	{
		get
		{
			return _received;
		}
	}

	public SmtpResponse Expected
	{
		get
		{
			return _expected;
		}
	}

	public override string Message
	{
		get
		{
			return "Unexpected response." + CrLf + "Sent: " + _sent + CrLf + "Received: " + _received + CrLf + "Expected: " + ((int)_expected).ToString(System.Globalization.CultureInfo.CurrentCulture) + " " + _expected.ToString();
		}
	}
}
} // @@@ End of namespace
