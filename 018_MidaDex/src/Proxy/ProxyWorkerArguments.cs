/*
 * Holds the settings for a proxy worker as plain get/set properties: the device type, inputs,
 * quality, live flag, cameras, resolution, connection details, credentials and extra values. Two
 * read-only properties join the array settings into comma-separated strings. The constructor gives
 * CameraNumbers an empty array and DeviceExtraValue an empty string, so those can be read before
 * being set. DeviceExtraValues gets no default.
 */
namespace MidaDex.Proxy
{
    public class ProxyWorkerArguments
    {
        private string _deviceType;
        private int _input1;
        private int _input2;
        private int _quality;
        private bool _live;
        private int[] _cameraNumbers;
        private int _streamingResolution;
        private string _host;
        private int _port;
        private string _username;
        private string _password;
        private string _deviceExtraValue;
        private string[] _deviceExtraValues;
        private string _extraValue;

        /// <summary>
        /// Starting CameraNumbers as an empty array lets CameraNumbersString return "" without a
        /// null check. DeviceExtraValues stays null until it is assigned.
        /// </summary>
        public ProxyWorkerArguments()
        {
            this._cameraNumbers = new int[0];
            _deviceExtraValue = "";
        }		

        #region Public accessors
        public string DeviceType
        {
            get
            {
                return _deviceType;
            }
            set
            {
                this._deviceType = value;
            }
        }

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

        public int Quality
        {
            get
            {
                return _quality;
            }
            set
            {
                _quality = value;
            }
        }

        public bool Live
        {
            get
            {
                return _live;
            }
            set
            {
                _live = value;
            }
        }

        public int[] CameraNumbers
        {
            get
            {
                return _cameraNumbers;
            }
            set
            {
                _cameraNumbers = value;
            }
        }

        /// <summary>
        /// Joins the camera numbers with commas and no spaces. For example, {1, 4, 7} gives
        /// "1,4,7", {5} gives "5" and an empty array gives "". If CameraNumbers has been set to
        /// null, the foreach throws.
        /// </summary>
        public string CameraNumbersString
        {
            get
            {
                string result = "";
                int i = 0;
                foreach (int cameraNumber in _cameraNumbers)
                {
                    // The first element is written without a leading comma, and every later
                    // element gets ",", so the string never starts or ends with a separator.
                    if (i == 0)
                    {
                        result += cameraNumber;
                    }
                    else
                    {
                        result += "," + cameraNumber;
                    }
                    i++;
                }
                return result;
            }
        }

        public int StreamingResolution
        {
            get
            {
                return _streamingResolution;
            }
            set
            {
                _streamingResolution = value;
            }
        }

        public string Host
        {
            get
            {
                return _host;
            }
            set
            {
                _host = value;
            }
        }

        public int Port
        {
            get
            {
                return _port;
            }
            set
            {
                _port = value;
            }
        }

        public string Username
        {
            get
            {
                return _username;
            }

            set
            {
                _username = value;
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }

            set
            {
                _password = value;
            }
        }

        /// <summary>
        /// A null value, including one assigned through the setter, is returned as "", so callers
        /// of this getter never receive null.
        /// </summary>
        public string DeviceExtraValue
        {
            get
            {
                if (_deviceExtraValue == null)
                {
                    return "";
                }
                return _deviceExtraValue;
            }

            set
            {
                _deviceExtraValue = value;
            }
        }

        public string[] DeviceExtraValues
        {
            get
            {
                return _deviceExtraValues;
            }

            set
            {
                _deviceExtraValues = value;
            }
        }

        /// <summary>
        /// Joins the values the same way as CameraNumbersString. For example, {"a", "b"} gives
        /// "a,b". Unlike the camera array, DeviceExtraValues has no default, so it must be assigned
        /// before this is read, or the foreach throws on null.
        /// </summary>
        public string DeviceExtraValuesString
        {
            get
            {
                string result = "";
                int i = 0;
                // The loop variable is named cameraNumber, but it iterates over the device extra
                // values.
                foreach (string cameraNumber in _deviceExtraValues)
                {
                    if (i == 0)
                    {
                        result += cameraNumber;
                    }
                    else
                    {
                        result += "," + cameraNumber;
                    }
                    i++;
                }
                return result;
            }
        }

        public string ExtraValue
        {
            get
            {
                return _extraValue;
            }

            set
            {
                _extraValue = value;
            }
        }

        #endregion
    }
}
