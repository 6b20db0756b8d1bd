/*
 * Turns the text of an alarm e-mail into the fields of an IncomingAlarm. The abstract base fixes
 * the order in which FromString fills each field from a Decode method and gives each field its own
 * fallback. DwVmaxPEventDecoder implements the time, event-type and first-input decoders for one
 * message layout, using regular expressions over CRLF-terminated lines. The second input, extra
 * text, location and URL keep the base defaults of -1 and empty strings.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace DevDwVmaxP
{
    public abstract class SMTPEventDecoderBase : MidaDex.Types.IncomingAlarm
    {
        #region SMTPEventDecoder Members

        public abstract DateTime DecodeDateTime(string smtpContent);
        public abstract int DecodeEventType(string smtpContent);
        public abstract int DecodeInput1(string smtpContent);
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

        #endregion

        /// <summary>
        /// Each field is decoded in its own try/catch, so a throwing decoder only sets that field
        /// to its fallback (current time, -1 or empty) and the remaining fields are still filled.
        /// </summary>
        public override void FromString(string data)
        {
            try
            {
                this.DateTimeOnServer = this.DecodeDateTime(data);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);

                this.DateTimeOnServer = DateTime.Now;
            }

            try
            {
                this.ServerTypeEventNum = this.DecodeEventType(data);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);

                this.ServerTypeEventNum = -1;
            }

            try
            {
                this.Input1 = this.DecodeInput1(data);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);

                this.Input1 = -1;
            }

            try
            {
                this.Input2 = this.DecodeInput2(data);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);

                this.Input2 = -1;
            }

            try
            {
                this.ExtraText = this.DecodeExtraInformation(data);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                this.ExtraText = "";
            }

            try
            {
                this.Location = this.DecodeLocationInformation(data);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                this.Location = "";
            }

            try
            {
                this.URL = this.DecodeUrl(data);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                this.URL = "";
            }
        }
    }

    class DwVmaxPEventDecoder : SMTPEventDecoderBase
    {
        #region SMTPEventDecoder Members

        private enum EventTypes
        {
            UnknownEvent = -1,
            SystemStart = 1,
            InputAlarm,
            UserLogin,
            UserLogout,
            MotionDetected,
            VideoLoss,
            DiskFull
        }

        public override DateTime DecodeDateTime(string smtpContent)
        {
            // Expects a line of the form "Time  : MM/dd/yyyy HH:mm:ss" ending in a carriage
            // return, with two spaces before the colon. A missing line yields the current time; a
            // malformed value makes ParseExact throw, which FromString also turns into the current
            // time.
            Match match = Regex.Match(smtpContent, @"Time  : (?<datetime>.*)\r");
            if (false == match.Success)
                return DateTime.Now;

            string datetime = match.Groups["datetime"].Value;
            DateTime dt = DateTime.ParseExact(datetime, "MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);

            return dt;
        }

        public override int DecodeEventType(string smtpContent)
        {
            Match match = Regex.Match(
                smtpContent, @"Event : (?<type>.*)\r");
            if (false == match.Success)
                return (int)EventTypes.UnknownEvent;

            string type = match.Groups["type"].Value;

            // Matching is by substring on the upper-cased text, checked in this order, and the
            // first hit wins; "Event : Motion Detected" followed by a carriage return gives 5.
            if (type.ToUpper().Contains("SYSTEM START")) return (int)EventTypes.SystemStart;
            if (type.ToUpper().Contains("ALARM-INPUT DETECTED")) return (int)EventTypes.InputAlarm;
            if (type.ToUpper().Contains("LOG IN")) return (int)EventTypes.UserLogin;
            if (type.ToUpper().Contains("LOG OUT")) return (int)EventTypes.UserLogout;
            if (type.ToUpper().Contains("MOTION DETECTED")) return (int)EventTypes.MotionDetected;
            if (type.ToUpper().Contains("VIDEO LOSS")) return (int)EventTypes.VideoLoss;
            if (type.ToUpper().Contains("DISK FULL")) return (int)EventTypes.DiskFull;

            return (int)EventTypes.UnknownEvent;
        }

        public override int DecodeInput1(string smtpContent)
        {
            int eventType = DecodeEventType(smtpContent);

            // These event types carry no channel, so Input1 is -1 for them without looking for a
            // CH line; every other type, including unknown ones, is searched.
            switch ((EventTypes)eventType)
            {
                case EventTypes.SystemStart:
                case EventTypes.UserLogin:
                case EventTypes.UserLogout:
                case EventTypes.DiskFull:
                    return -1;
            }

            Match match = Regex.Match(smtpContent, @" CH: (?<channel>\d*)\r");
            if (false == match.Success)
                return -1;

            string channel = match.Groups["channel"].Value;

            // The channel in the message is zero-based and becomes one-based, so " CH: 0" gives 1.
            // An empty number makes int.Parse throw, which FromString turns into -1.
            return int.Parse(channel) + 1;
        }

        #endregion
    }

}
