using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

namespace MidaDex.Types
{
	/// <summary>
	/// Server alarm transfer object.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public class IncomingAlarm
	{
		///<summary>
		/// Value of the AlarmX if the alarm object is incorrect.
		///</summary>
		public const int NoValueI = -1;
		private int _serverId;
		private int _input1;
		private int _input2;
		private int _serverTypeEventNum;
		private DateTime _dateTimeOnServer;
		private string _extraText;
		private bool _isRestore;
		private bool _isTrouble;
		private string _source;
		private int _sourceServerID;
		private string _location;
		private string _URL;
		private bool _expectedAlarmFailure;
		/// <summary>
		/// UserId gets its marker here because the constructor does not set it. The bool flags and
		/// AutoParkMinutes keep their defaults, false and 0.
		/// </summary>
		private int _userId = NoValueI;
		private bool _internalAlarm;
		private int _autoPark;

		///<summary>
		/// Constructs a new alarm object with default empty values.
		///</summary>
		public IncomingAlarm()
		{
			// NoValueI (-1) marks "not set" for the Has* properties, so a real value of -1 cannot
			// be told apart from an unset one.
			_serverId = NoValueI;
			_input1 = NoValueI;
			_input2 = NoValueI;
			_serverTypeEventNum = NoValueI;
			// DateTime.MinValue is the "not set" marker that HasDateTimeOnServer tests.
			_dateTimeOnServer = DateTime.MinValue;
			_extraText = "";
			_source = "";
			_sourceServerID = NoValueI;
			_location = "";
			_URL = "";
		}

		///<summary>
		/// Constructs a new alarm object with the provided values.
		///</summary>
		///<param name="serverId">MidaDex server ID number.</param>
		///<param name="input1">Alarm input number 1.</param>
		///<param name="input2">Alarm input number 2.</param>
		///<param name="serverTypeEventNumber">Event number.</param>
		///<param name="dateTimeOnServer">Date and time of the alarm.</param>
		///<param name="extraText">Optional text to send in the alarm.</param>
		public IncomingAlarm(int serverId, int input1, int input2, int serverTypeEventNumber, DateTime dateTimeOnServer, string extraText) : this()
		{
			// this() runs first, so fields not passed here keep their markers. extraText is stored
			// as given, even if it is null.
			_serverId = serverId;
			_input1 = input1;
			_input2 = input2;
			_serverTypeEventNum = serverTypeEventNumber;
			_dateTimeOnServer = dateTimeOnServer;
			_extraText = extraText;
		}

		///<summary>
		/// Constructs a new alarm object with the provided values.
		///</summary>
		///<param name="serverId">MidaDex server ID number.</param>
		///<param name="input1">Alarm input number 1.</param>
		///<param name="serverTypeEventNumber">Event number.</param>
		public IncomingAlarm(int serverId, int input1, int serverTypeEventNumber) : 
			this(serverId, input1, NoValueI, serverTypeEventNumber, DateTime.MinValue, "")
		{
		}

		///<summary>
		/// MidaDex Server ID number.
		///</summary>
		[Description("Server ID")]
		[Category("Alarm")]
		public int ServerId
		{
			get
			{
				return _serverId;
			}
			set
			{
				_serverId = value;
			}
		}

		///<summary>
		/// Alarm trigger input 1.
		///</summary>
		[Category("Alarm")]
		[Description("Alarm trigger input 1.")]
		public int Input1
		{
			get
			{
				return _input1;
			}
			set
			{
				_input1 = value;
			}
		}

		///<summary>
		/// Alarm trigger input 2.
		///</summary>
		[Description("Alarm trigger input 2.")]
		[Category("Extra")]
		public int Input2
		{
			get
			{
				return _input2;
			}
			set
			{
				_input2 = value;
			}
		}

		///<summary>
		/// Server type event number.
		///</summary>
		[Category("Alarm")]
		[Description("The 'server type event number' of the event that occurred.")]
		public int ServerTypeEventNum
		{
			get
			{
				return _serverTypeEventNum;
			}
			set
			{
				_serverTypeEventNum = value;
			}
		}

		///<summary>
		/// Date and time alarm occurred on the server.
		///</summary>
		[Description("The time that the alarm occurred on the server (if known).")]
		[Category("Extra")]
		public DateTime DateTimeOnServer
		{
			get
			{
				return _dateTimeOnServer;
			}
			set
			{
				_dateTimeOnServer = value;
			}
		}

		///<summary>
		/// Extra text.
		///</summary>
		[Description("Additional alarm text.")]
		[Category("Extra")]
		public string ExtraText
		{
			get
			{
				return _extraText;
			}
			set
			{
				_extraText = value;
			}
		}

		///<summary>
		/// Indicates whether or not the event is a restore.
		///</summary>
		[Description("Whether or not the event is a restoral.")]
		[Category("Extra")]
		public bool IsRestore
		{
			get
			{
				return _isRestore;
			}
			set
			{
				_isRestore = value;
			}
		}

		///<summary>
		/// Indicates whether or not the event is a trouble.
		///</summary>
		[Category("Extra")]
		[Description("Whether or not the event is a trouble signal.")]
		public bool IsTrouble
		{
			get
			{
				return _isTrouble;
			}
			set
			{
				_isTrouble = value;
			}
		}

		///<summary>
		/// Indicates the source program that received this alarm.
		///</summary>
		[Description("The source program that received this alarm.")]
		[Category("Extra")]
		public string Source
		{
			get
			{
				return _source;
			}
			set
			{
				_source = value;
			}
		}

		///<summary>
		/// Indicates the source server that routed this alarm.
		///</summary>
		[Category("Extra")]
		[Description("The source server that routed this alarm (as opposed to the server that the alarm is intended for).")]
		public int SourceServerID
		{
			get
			{
				return _sourceServerID;
			}
			set
			{
				_sourceServerID = value;
			}
		}

		/// <summary>
		/// Location of the alarm.
		/// </summary>
		public string Location
		{
			get { return _location; }
			set { _location = value; }
		}

		/// <summary>
		/// URL.
		/// </summary>
		public string URL
		{
			get { return _URL; }
			set { _URL = value; }
		}

		/// <summary>
		/// Indicates whether the alarm is an expected alarm failure.
		/// </summary>
		public bool ExpectedAlarmFailure
		{
			get { return _expectedAlarmFailure; }
			set { _expectedAlarmFailure = value; }
		}

		/// <summary>
		/// User ID of the person to associate the Alarm with.
		/// </summary>
		public int UserId
		{
			get { return _userId; }
			set { _userId = value; }
		}

		/// <summary>
		/// Determines if the alarm is an internal alarm.
		/// </summary>
		public bool InternalAlarm
		{
			get { return _internalAlarm; }
			set { _internalAlarm = value; }
		}

		/// <summary>
		/// Number of minutes that should be used for the park time.
		/// </summary>
		public int AutoParkMinutes
		{
			get { return _autoPark; }
			set { _autoPark = value; }
		}

		///<summary>
		/// DateTimeOnServer was properly set after object was constructed.
		///</summary>
		[Browsable(false)]
		public bool HasDateTimeOnServer
		{
			get
			{
				return DateTimeOnServer != DateTime.MinValue;
			}
		}

		///<summary>
		/// ServerId was properly set after object was constructed.
		///</summary>
		[Browsable(false)]
		public bool HasServerId
		{
			get
			{
				return ServerId != NoValueI;
			}
		}

		///<summary>
		/// Input1 was properly set after object was constructed.
		///</summary>
		[Browsable(false)]
		public bool HasInput1
		{
			get
			{
				return Input1 != NoValueI;
			}
		}

		///<summary>
		/// Input2 was properly set after object was constructed.
		///</summary>
		[Browsable(false)]
		public bool HasInput2
		{
			get
			{
				return Input2 != NoValueI;
			}
		}

		///<summary>
		/// ServerTypeEventNum was properly set after object was constructed.
		///</summary>
		[Browsable(false)]
		public bool HasServerTypeEventNumber
		{
			get
			{
				return ServerTypeEventNum != NoValueI;
			}
		}

		///<summary>
		/// SourceServerID was properly set after object was constructed.
		///</summary>
		[Browsable(false)]
		public bool HasSourceServerID
		{
			get
			{
				return SourceServerID != NoValueI;
			}
		}

		///<summary>
		/// Load properties from string onto this object.
		///</summary>
		///<param name="data">String representation of the alarm.</param>
		public virtual void FromString(string data)
		{
			if(data == null) throw new ArgumentNullException("data", "data cannot be null");
			// Each field takes the first match anywhere in the text, case-insensitively, and is
			// only changed when its pattern is found. Example: "S12.A3.V4.E130" gives ServerId 12,
			// Input1 3, Input2 4 and ServerTypeEventNum 130. The S pattern needs no leading '.',
			// unlike the others.
			Match match = Regex.Match(data, "\\s*S(\\d+)\\s*", RegexOptions.IgnoreCase);
			// TryParse writes straight into the field, so a digit run that overflows int leaves it
			// at 0, not NoValueI.
			if(match.Success && match.Groups.Count == 2) int.TryParse(match.Groups[1].Value, out _serverId);
			match = Regex.Match(data, "\\s*[.]V(\\d+)\\s*", RegexOptions.IgnoreCase);
			// The V tag fills Input2 and the A tag fills Input1.
			if(match.Success && match.Groups.Count == 2) int.TryParse(match.Groups[1].Value, out _input2);
			match = Regex.Match(data, "\\s*[.]A(\\d+)\\s*", RegexOptions.IgnoreCase);
			if(match.Success && match.Groups.Count == 2) int.TryParse(match.Groups[1].Value, out _input1);
			match = Regex.Match(data, "\\s*[.]E(\\d+)\\s*", RegexOptions.IgnoreCase);
			if(match.Success && match.Groups.Count == 2) int.TryParse(match.Groups[1].Value, out _serverTypeEventNum);
		}

		///<summary>
		/// String representation of this alarm.
		///</summary>
		public override string ToString()
		{
			string dt = "";
			// Date and numbers use the current culture, and the output layout differs from what
			// FromString reads, so this string is not meant to be parsed back.
			if(HasDateTimeOnServer) dt = DateTimeOnServer.ToString();
			return
				"{" +
				"ServerId=" + ServerId.ToString(CultureInfo.CurrentCulture) + 
				", Input1=" + Input1.ToString(CultureInfo.CurrentCulture) + 
				", Input2=" + Input2.ToString(CultureInfo.CurrentCulture) + 
				", ServerTypeEventNum=" + ServerTypeEventNum.ToString(CultureInfo.CurrentCulture) +
				", DateTimeOnServer=" + dt + 
				", ExtraText=" + ExtraText +
				", IsRestore=" + IsRestore.ToString() +
				", IsTrouble=" + IsTrouble.ToString() +
				"}";
		}
	}
}
