using System;
using MidaDex.Services.Alarms;
using MidaDex.Services.Receivers;

namespace MidaDex.Services
{
    /// <summary>
    /// A connection an IReceiver accepted; Known is false for an unknown or invalid account.
    /// </summary>
    public class ReceivedConnectionEventArgs : ConnectionEventArgs
    {
        public bool Known { get; set; }

        public override string ToString()
        {
            return "{Host=" + Host + ", Port=" + Port + ", Title=" + Title + ", ServerID=" + ServerID + ", Known=" + Known + "}";
        }
    }

    /// <summary>
    /// Raw data an IReceiver read from its client.
    /// </summary>
    public class ReceivedDataEventArgs : EventArgs
    {
        public string Data { get; set; }

        public override string ToString()
        {
            return "{Data=" + Data + "}";
        }
    }

    /// <summary>
    /// An alarm an IReceiver decoded.
    /// </summary>
    public class ReceivedAlarmEventArgs : EventArgs
    {
        public PanelAlarm Alarm { get; set; }

        public override string ToString()
        {
            return "{Alarm=" + Alarm + "}";
        }
    }

    /// <summary>
    /// A receive or decode failure of an IReceiver.
    /// </summary>
    public class ReceivedErrorEventArgs : EventArgs
    {
        public Exception Error { get; set; }

        public override string ToString()
        {
            return "{Error=" + Error + "}";
        }
    }
}
