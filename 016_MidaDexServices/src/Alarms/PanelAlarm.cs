using System;

namespace MidaDex.Services.Alarms
{
    /// <summary>
    /// A message structure for sending panel alarms
    /// </summary>
    public class PanelAlarm
    {
        /// <summary>
        /// This value should map to the Lookups.dbo.SOURCE column
        /// </summary>
        public string LookupCode;
        /// <summary>
        /// This value should map onto the SOURCE_ID column
        /// </summary>
        public int Input1;
        /// <summary>
        /// This value should map onto the EQUIPMENT column
        /// </summary>
        public int Input2;
        /// <summary>
        /// This value maps onto the ALARM_TYPE column
        /// </summary>
        public char Type;
        /// <summary>
        /// This value maps onto the ALARM_EVENT column
        /// </summary>
        public string ExtraText;
        /// <summary>
        /// Alarm number used for the restore of a panel alarm
        /// </summary>
        public int UserNumber = -1;
        /// <summary>
        /// If this is a restore
        /// </summary>
        public bool IsRestore;
        /// <summary>
        /// True if this is a trouble
        /// </summary>
        public bool IsTrouble;

        /// <summary>
        ///  This value should map to the Lookups.dbo.SOURCE column
        /// </summary>
        /// <param name="lookupCode">value to map</param>
        /// <param name="input1">This value should map onto the SOURCE_ID column</param>
        /// <param name="input2">This value should map onto the EQUIPMENT column</param>
        /// <param name="type">This value maps onto the ALARM_TYPE column</param>
        /// <param name="extraText">This value maps onto the ALARM_EVENT column</param>
        /// <param name="isRestore">If this is a restore</param>
        /// <param name="isTrouble">If this is a trouble</param>
        public PanelAlarm(string lookupCode, int input1, int input2, char type, string extraText, bool isRestore, bool isTrouble)
        {
            // None of the arguments are checked; null strings are stored as given.
            LookupCode = lookupCode;
            Input1 = input1;
            Input2 = input2;
            Type = type;
            ExtraText = extraText;
            IsRestore = isRestore;
            IsTrouble = isTrouble;
        }

        /// <summary>
        /// The shorter constructors set IsTrouble, and in the shortest also IsRestore, to false.
        /// UserNumber keeps its default of -1 in every constructor.
        /// </summary>
        public PanelAlarm(string lookupCode, int input1, int input2, char type, string extraText, bool isRestore)
        {
            LookupCode = lookupCode;
            Input1 = input1;
            Input2 = input2;
            Type = type;
            ExtraText = extraText;
            IsRestore = isRestore;
            IsTrouble = false;
        }

        public PanelAlarm(string lookupCode, int input1, int input2, char type, string extraText)
        {
            LookupCode = lookupCode;
            Input1 = input1;
            Input2 = input2;
            Type = type;
            ExtraText = extraText;
            IsRestore = false;
            IsTrouble = false;
        }

        /// <summary>
        /// Simple string override for debugging purposes
        /// </summary>
        /// <returns>String</returns>
        public override string ToString()
        {
            // Input2 and UserNumber appear only when above zero, so the default UserNumber of -1
            // is hidden. Type, IsRestore and IsTrouble are never shown. Example: ("A", 3, 0, 'B',
            // "x") gives {Alarm: Code=A;Input1=3;ExtraText=x}.
            return "{Alarm: Code=" + LookupCode + ";Input1=" + Input1 + (Input2 > 0 ? ";Input2=" + Input2 : "") + (UserNumber > 0 ? ";UserNumber=" + UserNumber : "") + ";ExtraText=" + ExtraText + "}";
        }
    }
}
