using System;
using System.Diagnostics;
using System.Globalization;
using System.ComponentModel;

namespace MidaDex.Types {
	/// <summary>
	/// Represents License information
	/// </summary>
    public class LicenseCode {
        /// <summary>
        /// The number of days to grace activation before recording ceases.
        /// </summary>
        public const int ActivationDays = 7;
        private long _cameras;
        private int _sites;
        private int _seats;
        private long _saleId;
        private DateTime _expiry;
        private bool _activated;
        private string _sessionCode;
        private const char Delimiter = ';';
        private const string DateFormat = "dd-MM-yyyy";

		/// <summary>
		/// Initializes a new instance of the LicenseCode class.
		/// </summary>
        [DebuggerStepThrough]
        public LicenseCode() {
            // MaxValue is the "no expiry" sentinel tested by HasExpiry.
            _expiry = DateTime.MaxValue;
            // Empty rather than null, so ToLicense omits the seventh field by default.
            _sessionCode = "";
        }
		/// <summary>
		/// Gets or sets the number of cameras for this license
		/// </summary>
        public long Cameras {
            [DebuggerStepThrough]
            get { return _cameras; }
            [DebuggerStepThrough]
            set { _cameras = value; }
        }
		/// <summary>
		/// Gets or sets the number of sites for this license
		/// </summary>
        public int Sites {
            [DebuggerStepThrough]
            get { return _sites; }
            [DebuggerStepThrough]
            set { _sites = value; }
        }
		/// <summary>
		/// Gets or sets the number of simultaneous users for this license
		/// </summary>
        public int Seats {
            [DebuggerStepThrough]
            get { return _seats; }
            [DebuggerStepThrough]
            set { _seats = value; }
        }
		/// <summary>
		/// Gets or sets the Sale Id
		/// </summary>
        public long SaleId {
            [DebuggerStepThrough]
            get { return _saleId; }
            [DebuggerStepThrough]
            set { _saleId = value; }
        }
		/// <summary>
		/// Gets or sets the Expiry Date
		/// </summary>
        public DateTime Expiry {
            [DebuggerStepThrough]
            get { return _expiry; }
            [DebuggerStepThrough]
            set { _expiry = value; }
        }
		/// <summary>
		/// Gets or sets a value indicating whether this license as been activated, or should the <see cref="ActivationDays">grace period</see> be applied.
		/// </summary>
        public bool Activated {
            get { return _activated; }
            set { _activated = value; }
        }
        /// <summary>
        /// Gets or sets a Session Code
        /// </summary>
        public string SessionCode {
            get { return _sessionCode; }
            set { _sessionCode = value; }
        }
        /// <summary>
        /// Gets a value indicating whether this instance has a sale id.
        /// </summary>
        /// <value><c>true</c> if this instance has a sale id; otherwise, <c>false</c>.</value>
        [Browsable(false)]
        public bool HasSaleId {
            [DebuggerStepThrough]
            get { return _saleId > 0; }
        }
        /// <summary>
        /// Gets a value indicating whether this instance has an expiry date.
        /// </summary>
        /// <value><c>true</c> if this instance has an expiry date; otherwsie, <c>false</c>.</value>
        [Browsable(false)]
        public bool HasExpiry {
            [DebuggerStepThrough]
            get { return _expiry != DateTime.MaxValue; }
        }
        /// <summary>
        /// Generates a session code, which is derived from the current date and time.
        /// </summary>
        public void GenerateSessionCode() {
            Random random = new Random();
            int seed = random.Next(1,10);
            long ticks;
            // Twelve digits of time fields always fit in a long. Dividing by a seed from 1 to 9
            // keeps the result positive.
            ticks = long.Parse(DateTime.Now.ToString("ssmmhhddMMyy"));
            
            ticks = ticks / seed;
            _sessionCode = ticks.ToString();
        }
        /// <summary>
        /// Checks license expiration status, including activation grace period.
        /// </summary>
        /// <param name="now">The current time.</param>
        /// <returns>True of the license has expired.</returns>
        public bool HasExpired(DateTime now) {
			// DateTime.MaxValue marks "no expiry", so such licences never expire whatever the
			// activation state.
			if (HasExpiry) {
				// An activated licence lapses only strictly after its expiry, with no grace
				// window.
				if (Activated && now > _expiry) {
					return true;
				}
				if (!Activated) {
					// An unactivated licence is only valid while its expiry lies within the next
					// ActivationDays days. For example, expiry 3 days ahead gives 3, which is
					// still valid, while 10 days ahead exceeds 7 and counts as expired.
					TimeSpan diff = (_expiry - now);
					// Zero or negative means the expiry moment has been reached, so this returns
					// true even at exactly the expiry time, unlike the activated check above.
					if (diff.TotalDays <= 0) {
						return true;
					} else if(diff.TotalDays > ActivationDays) {
						return true;
					}
				}
			}
            return false;
        }
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
        public override string ToString() {
            // This is for display, so it uses the UI culture. It is not meant to be parsed back.
            CultureInfo ci = CultureInfo.CurrentUICulture;
            string s = "LicenseId=" + _saleId.ToString(ci);
            if (_cameras > 0) {
                s += ", Cameras=" + _cameras.ToString(ci);
            }
            if (_sites > 0) {
                s += ", Sites=" + _sites.ToString(ci);
            }
            if (_seats > 0) {
                s += ", Seats=" + _seats.ToString(ci);
            }
            if (HasExpiry) {
                s += ", Expiry=" + _expiry.ToShortDateString();
            }
            if (Activated) {
                s += ", Activated=" + _activated.ToString();
            }
            return s;
        }
		/// <summary>
		/// Converts this instance to a license string.
		/// </summary>
        /// <param name="serial">Whether to generate a serial license, which is just the license id. A Web Only license</param>
        /// <param name="key">A Crypto key, if supplied will encrypt the license string.</param>
		/// <returns>The string representation.</returns>
        public string ToLicense(bool serial, string key) {
            // The invariant culture keeps numbers free of group separators so long.Parse can read
            // them back.
            CultureInfo ci = CultureInfo.InvariantCulture;
            string s = _saleId.ToString(ci);
            if (!serial) {
                // Every delimiter is written even when its field is empty, so positions stay fixed
                // for Parse. For example, sale 42, 8 cameras, 2 seats, no expiry, not activated
                // gives "42;8;;2;;".
                s += Delimiter;
                if (_cameras > 0) s += _cameras.ToString(ci);
                s += Delimiter;
                if (_sites > 0) s += _sites.ToString(ci);
                s += Delimiter;
                if (_seats > 0) s += _seats.ToString(ci);
                s += Delimiter;
                // The fixed day-month-year format with the invariant culture keeps the text
                // parseable by ParseExact in Parse on any machine.
                if (HasExpiry) s += _expiry.ToString(DateFormat, ci);
                s += Delimiter;
                if (Activated) s += "1";
                // The session code is appended only when non-empty, producing the 7-field form. A
                // code containing the delimiter would break Parse's field count.
                if (!string.IsNullOrEmpty(_sessionCode)) s += Delimiter + _sessionCode;
            }
            // Encryption wraps the whole delimited string, including the serial-only form.
            if (!string.IsNullOrEmpty(key)) s = Crypto.Encrypt(s, key);
            return s;
        }
		/// <summary>
		/// Converts a string to a LicenseCode instance.
		/// </summary>
		/// <param name="s">The license string.</param>
        /// <param name="key">A Crypto key, if supplied will decrypt the string.</param>
		/// <returns>A LicenseCode instance.</returns>
        public static LicenseCode Parse(string s, string key) {
            CultureInfo ci = CultureInfo.InvariantCulture;
            LicenseCode li = new LicenseCode();
            // Decryption happens before splitting, so the key must match the one given to
            // ToLicense.
            if (!string.IsNullOrEmpty(key)) s = Crypto.Decrypt(s, key);
            string[] split = s.Split(Delimiter);
            // The only accepted shapes are 1 field (serial), 6 fields (full, no session code) or 7
            // fields (full with session code). Any other count is rejected before indexing, so
            // split[1] to split[5] exist whenever Length > 1.
            if(split.Length != 1 && split.Length != 6 && split.Length != 7) {
                throw new ArgumentException("The string does not contain a valid license", "s");
            }
            // An empty field leaves the constructor default: zero for numbers, MaxValue for
            // expiry, not activated, and an empty session code.
            if (split[0].Length > 0) li._saleId = long.Parse(split[0], ci);
            if(split.Length > 1) {
                if (split[1].Length > 0) li._cameras = long.Parse(split[1], ci);
                if (split[2].Length > 0) li._sites = int.Parse(split[2], ci);
                if (split[3].Length > 0) li._seats = int.Parse(split[3], ci);
                if (split[4].Length > 0) li._expiry = DateTime.ParseExact(split[4], DateFormat, ci);
                // Only the exact text "1" activates. Any other value, including empty, leaves the
                // licence unactivated.
                if (split[5] == "1") li._activated = true;
            }
            if (split.Length > 6) li._sessionCode = split[6];
            return li;
        }
    }
}
