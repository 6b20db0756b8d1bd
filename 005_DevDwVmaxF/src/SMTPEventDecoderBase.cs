/*
 * Base for alarm decoders that read an incoming SMTP message. FromString runs each field decoder
 * in its own try block, so one failing field falls back to its default while the others are still
 * filled. Subclasses must supply date, event type and first input. The remaining decoders default
 * to -1 or "".
 */
using System;
using System.Diagnostics;
using MidaDex.Types;

namespace DevDwVmaxF
{
	public abstract class SMTPEventDecoderBase : IncomingAlarm
	{
		public abstract DateTime DecodeDateTime(string smtpContent);
		public abstract int DecodeEventType(string smtpContent);
        public abstract int DecodeInput1(string smtpContent);		

		/// <summary>
		/// The default means there is no second input.
		/// </summary>
		public virtual int DecodeInput2(string smtpContent)
		{
			return -1;
		}

		public virtual string DecodeExtraInformation(string smtpContent)
		{
			return "";
		}

		public virtual string DecodeLocationInformation(string smtpContent)
		{
			return "";
		}

		public virtual string DecodeUrl(string smtpContent)
		{
			return "";
		}

		/// <summary>
		/// Each failure is traced, then replaced: the current time for the date, -1 for numbers,
		/// and "" for text.
		/// </summary>
		public override void FromString(string data)
		{
			try
			{
				// A decoder that returns normally sets its field even with a fallback value of its
				// own, such as DecodeDateTime returning the current time when no TIME field is
				// present.
				DateTimeOnServer = DecodeDateTime(data);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
				DateTimeOnServer = DateTime.Now;
			}
			
			try
			{
				ServerTypeEventNum = DecodeEventType(data);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
				ServerTypeEventNum = -1;
			}

			try
			{
				Input1 = DecodeInput1(data);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
				Input1 = -1;
			}

			try
			{
				Input2 = DecodeInput2(data);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
				Input2 = -1;
			}

			try
			{
				ExtraText = DecodeExtraInformation(data);
			}
			catch (Exception ex)
			{
                Trace.WriteLine(ex);
				ExtraText = "";
			}
			try
			{
				Location = DecodeLocationInformation(data);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
				Location = "";
			}

			try
			{
				URL = DecodeUrl(data);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
				URL = "";
			}
		}
	
	}
}
