/*
 * A plain name/value pair with no validation; both properties store any string given, including
 * null.
 */
namespace MidaDex.Devices {
    public class ExtraValueItem {
        string _name, _value;

        public string name { get { return _name; } set { _name = value; } }
        public string value { get { return _value; } set { _value = value; } }
    }
}
