/*
 * Parses the text of a DVR alarm e-mail into the fields of SMTPEventDecoderBase. Each decoder
 * finds a "LABEL : value<" pair with a regular expression, where "<" ends the value. The event
 * text is matched case-insensitively against known phrases and mapped to an EventTypes number.
 * Parse failures throw, and SMTPEventDecoderBase.FromString turns them into fallback values.
 */
using System;
using System.Text.RegularExpressions;
using System.Globalization;

namespace DevDwVmaxF
{
	class DwVmaxFEventDecoder : SMTPEventDecoderBase
	{
		/// <summary>
		/// Values after SystemStart count up from 1, so these numbers are what DecodeEventType
		/// returns and what ServerTypeEventNum holds.
		/// </summary>
		enum EventTypes
		{
			UnknownEvent = -1,
 			SystemStart = 1,
 			SystemShutdown,
 			UserLogin,
 			UserLogout,
 			StartSystemSetup,
 			EndSystemSetup,
 			SensorAlarm,
 			EndSensorAlarm,
 			MotionDetected,
 			MotionUndetected,
 			VideoLoss,
 			VideoRecovered,
 			SMART_Warning,
 			RecordingFail,
 			HDD_Useage95,
		};

		public override DateTime DecodeDateTime(string smtpContent)
		{
			// DVR System Warning: System Operation
			// -----------------------------------
			// NAME : DVR7 ID
			// ADDR : 192.168.0.216
			// MAC : 000000000000
			// 
			// EVENT : System Start<
			// 
			// TIME : 10/08/2008 15:02:04<

			Match match = Regex.Match(smtpContent, @"TIME : (?<datetime>.*?)\<");

			// A mail without a TIME field gets the local current time. A TIME value that does not
			// fit month/day/year hours:minutes:seconds makes ParseExact throw instead.
			if (!match.Success)
			{
				return DateTime.Now;
			}

			// The lazy ".*?" stops at the first "<", so only the text up to that marker is parsed.
			string str = match.Groups["datetime"].Value;

			//10/10/2008 13:31:39
			DateTime dateTimeOnServer = DateTime.ParseExact(str, "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);

			return dateTimeOnServer;
		}

		public override int DecodeEventType(string smtpContent)
		{
			// DVR System Warning: System Operation
			// -----------------------------------
			// NAME : DVR7 ID
			// ADDR : 192.168.0.216
			// MAC : 000000000000
			// 
			// EVENT : System Start<
			// 
			// TIME : 10/08/2008 15:02:04<

			Match match = Regex.Match(smtpContent, @"EVENT : (?<type>.*?)\<");

			if (!match.Success)
			{
				return (int)EventTypes.UnknownEvent;
			}

			string str = match.Groups["type"].Value;
			
			
			// Each phrase is tested in turn and the first that occurs anywhere in the value wins.
			// A new phrase containing an earlier one must be tested before it.
			if (str.ToUpper().Contains("SYSTEM START"))
			{
				return (int)EventTypes.SystemStart;
			}
			if (str.ToUpper().Contains("SYSTEM SHUTDOWN"))
			{
				return (int)EventTypes.SystemShutdown;
			}
				
			if (str.ToUpper().Contains("USER LOGIN"))
			{
				return (int)EventTypes.UserLogin;
			}
			if (str.ToUpper().Contains("USER LOGOUT"))
			{
				return (int)EventTypes.UserLogout;
			}
			if (str.ToUpper().Contains("START SYSTEM SETUP"))
			{
				return (int)EventTypes.StartSystemSetup;
			}
			if (str.ToUpper().Contains("END SYSTEM SETUP"))
			{
				return (int)EventTypes.EndSystemSetup;
			}
			// "SENSOR ALARM END" also contains "SENSOR ALARM", so it is excluded here to let the
			// next test report EndSensorAlarm.
			if (str.ToUpper().Contains("SENSOR ALARM") && !str.ToUpper().Contains("SENSOR ALARM END"))
			{
				return (int)EventTypes.SensorAlarm;
			}
			if (str.ToUpper().Contains("SENSOR ALARM END"))
			{
				return (int)EventTypes.EndSensorAlarm;
			}
			if (str.ToUpper().Contains("MOTION DETECTED"))
			{
				return (int)EventTypes.MotionDetected;
			}
			if (str.ToUpper().Contains("MOTION UNDETECTED"))
			{
				return (int)EventTypes.MotionUndetected;
			}
			if (str.ToUpper().Contains("VIDEO LOSS"))
			{
				return (int)EventTypes.VideoLoss;
			}
			if (str.ToUpper().Contains("VIDEO RECOVERED"))
			{
				return (int)EventTypes.VideoRecovered;
			}
			if (str.ToUpper().Contains("HDD S.M.A.R.T WARNING"))
			{
				return (int)EventTypes.SMART_Warning;
			}
			if (str.ToUpper().Contains("HDD RECORDING FAILED"))
			{
				return (int)EventTypes.RecordingFail;
			}
			if (str.ToUpper().Contains("HDD USAGE REACHED 95%"))
			{
				return (int)EventTypes.HDD_Useage95;
			}

			return (int)EventTypes.UnknownEvent;
		}

		public override int DecodeInput1(string smtpContent)
		{
			// Finds a channel written as ": CH n<". A missing match returns -1.
			Match match = Regex.Match(smtpContent, @": CH (?<channel>\d*?)\<");

			if (!match.Success)
			{
				return (int)EventTypes.UnknownEvent;
			}

			string str = match.Groups["channel"].Value;
			// Converts the channel to one-based, so "CH 0<" gives 1. An empty digit run makes
			// Int32.Parse throw, which FromString turns into -1.
			return (Int32.Parse(str)) + 1;
		}
	}
}
