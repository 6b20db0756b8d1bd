/*
 * Reads named AppSettings entries from the application configuration and returns them as string,
 * int, long or bool. Each getter falls back to a default when the key is absent, when the text
 * does not parse, or when reading throws; thrown errors are logged through DeviceProxy.Log and
 * never rethrown.
 */
using System;

namespace MidaDex.Proxy.Utilities
{
    public static class Config
    {
        public static string GetStringValue(string field)
        {
            try
            {
                string strCount = "";
                if (System.Configuration.ConfigurationManager.AppSettings[field] != null)
                {
                    strCount = System.Configuration.ConfigurationManager.AppSettings[field];
                }

                return strCount;
            }
            catch (Exception ex)
            {
                DeviceProxy.Log(ex);
                return "";
            }
        }

        public static int GetIntValue(string field)
        {
            try
            {
                // -1 covers a missing key, unparsable text such as "12a" and exceptions, so a
                // configured -1 cannot be told apart from failure.
                int intValue = -1;
                if (System.Configuration.ConfigurationManager.AppSettings[field] != null)
                {
                    int intValTemp = -1;
                    // TryParse rejects out-of-range text such as "3000000000" instead of
                    // overflowing, leaving the -1 default.
                    if (int.TryParse(System.Configuration.ConfigurationManager.AppSettings[field], out intValTemp))
                    {
                        intValue = intValTemp;
                    }
                }

                return intValue;
            }
            catch (Exception ex)
            {
                DeviceProxy.Log(ex);
                return -1;
            }
        }

        public static long GetLongValue(string field)
        {
            try
            {
                long longValue = -1;
                if (System.Configuration.ConfigurationManager.AppSettings[field] != null)
                {
                    long longValTemp = -1;
                    // Same fallback as GetIntValue, but "3000000000" parses here because it fits
                    // in a long.
                    if (long.TryParse(System.Configuration.ConfigurationManager.AppSettings[field], out longValTemp))
                    {
                        longValue = longValTemp;
                    }
                }

                return longValue;
            }
            catch (Exception ex)
            {
                DeviceProxy.Log(ex);
                return -1;
            }
        }

        public static bool GetBoolValue(string field)
        {
            try
            {
                bool boolValue = false;
                if (System.Configuration.ConfigurationManager.AppSettings[field] != null)
                {
                    bool boolValueTemp = false;
                    // bool.TryParse accepts only "true" or "false", ignoring case and surrounding
                    // whitespace, so "1" or "yes" returns false, exactly like a missing key.
                    if (bool.TryParse(System.Configuration.ConfigurationManager.AppSettings[field], out boolValueTemp))
                    {
                        boolValue = boolValueTemp;
                    }
                }

                return boolValue;
            }
            catch (Exception ex)
            {
                DeviceProxy.Log(ex);
                return false;
            }
        }
    }
}
