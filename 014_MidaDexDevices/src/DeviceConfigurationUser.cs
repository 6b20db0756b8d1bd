/*
 * Holds a user's contact details plus an external identifier and a numeric server identifier. It
 * is marked serializable and does no validation; every property simply reads and writes its
 * backing field.
 */
using System;

namespace MidaDex.Devices
{
	[Serializable]
	public sealed class DeviceConfigurationUser
	{
		private string _name;
		public string Name
		{
			get{return this._name;}
			set{this._name = value;}
		}

		private string _address;
		public string Address
		{
			get{return this._address;}
			set{this._address = value;}
		}

		private string _email;
		public string Email
		{
			get{return this._email;}
			set{this._email = value;}
		}

		private string _phone;
		public string Phone
		{
			get{return this._phone;}
			set{this._phone = value;}
		}

		private string _extraValue;
		public string ExtraValue
		{
			get{return this._extraValue;}
			set{this._extraValue = value;}
		}

		private string _externalID;
		public string ExternalID
		{
			get{return this._externalID;}
			set{this._externalID = value;}
		}

		/// <summary>
		/// ServerID is backed by this field and is 0 until set.
		/// </summary>
		private long _SID;
		public long ServerID
		{
			get{return this._SID;}
			set{this._SID = value;}
		}
	}
}
