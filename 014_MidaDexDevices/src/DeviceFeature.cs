/*
 * Holds one serializable name and value pair, used as an entry in a peripheral configuration's
 * Features array.
 */
using System;

namespace MidaDex.Devices
{
    [Serializable()]
    public class DeviceFeature
    {
        private string _name;
        private string _value;
       /// <summary>
       /// Both fields start as empty strings, so a newly created feature reads back empty rather
       /// than null.
       /// </summary>
       public DeviceFeature()
        {
            _name = "";
            _value = "";
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
