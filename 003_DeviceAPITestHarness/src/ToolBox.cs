/*
 * Gives the harness a shared trace logger plus tolerant helpers for splitting strings, pulling
 * regex groups and converting objects to int, double, DateTime or bool. The string and regex
 * helpers never throw: bad input or a failed match returns null, and exceptions are written
 * through Log to Trace. The *_SV conversions are extension methods on object that return a
 * caller-supplied default when text does not parse, but reject null with an exception.
 * SetIntegrationName only changes the prefix used by later Log calls that pass no name of their
 * own.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using System.Text.RegularExpressions;
using System.Diagnostics;

using MidaDex.Devices;

namespace DeviceAPITestHarness
{
    public static class ToolBox
    {
        /// <summary>
        /// Prefix added to every log line that does not supply its own name; stays empty until
        /// SetIntegrationName receives a non-empty name.
        /// </summary>
        static string _integrationName = "";

        public static void SetIntegrationName(string name)
        {
            // Null or empty names are ignored, so an earlier prefix survives; "Pump" becomes
            // "Pump| ".
            if (!string.IsNullOrEmpty(name))
                _integrationName = string.Format("{0}| ", name);
        }

        public static void Log(object obj, string integrationName = null)
        {
            if (obj == null)
                return;

            try
            {
                // Frame 1 is the method that called Log, so an explicit name yields a prefix such
                // as "Pump(Connect)| ".
                StackTrace stackTrace = new StackTrace();
                string calledMthdName = stackTrace.GetFrame(1).GetMethod().Name;

                // The stored prefix carries no caller name; only a name passed in gets the calling
                // method appended.
                string integrationNameRef = string.IsNullOrEmpty(integrationName) ? _integrationName : string.Format("{0}({1})| ", integrationName, calledMthdName);

                // Lines look like "[<local time>]-Pump| text", using obj.ToString().
                Trace.WriteLine(string.Format("[{0}]-{1}{2}", System.DateTime.Now, integrationNameRef, obj.ToString()));
            }
            catch (Exception ex)
            {
                // Logging failures are swallowed after one trace line so that calling Log never
                // throws.
                Trace.WriteLine(string.Format("Error tracing message: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Seperate command into List of strings from original string
        /// </summary>
        /// <param name="data"></param>
        /// <param name="delimiter"></param>
        /// <param name="strOpt"></param>
        /// <returns></returns>
        public static List<string> SplitString(string data, string delimiter, StringSplitOptions strOpt = StringSplitOptions.RemoveEmptyEntries)
        {
            try
            {
                if (data == null || delimiter == null)
                    return null;

                // With the default RemoveEmptyEntries, "a,,b" split by "," gives ["a", "b"]; pass
                // None to keep the empty middle entry.
                return data.Split(new string[] { delimiter }, strOpt).ToList();
            }
            catch (Exception ex)
            {
                Log(string.Format("Error splitting string by {0}: {1}", delimiter, ex.Message));
            }
            return null;
        }

        public static void LaunchDebugger()
        {
        }

        /// <summary>
        /// Helper method to grab regex pattern from Host
        /// </summary>
        public static string GetRegexByGroupNo(string command, string data, RegexOptions regOpt = RegexOptions.None, int selectGroup = 1)
        {
            try
            {
                var reg = new Regex(command, regOpt);
                var match = reg.Match(data);
                if (match.Success)
                {
                    // A group number beyond the pattern's groups yields an unsuccessful group with
                    // an empty value, so the method returns null instead of throwing. Example:
                    // "id=(\d+)" on "id=42" returns "42".
                    var result = match.Groups[selectGroup].Value;
                    if (result != null && !string.IsNullOrEmpty(result))
                        return result;
                }
            }
            catch (Exception ex)
            {
                // An invalid pattern or null data ends here, and the caller gets null.
                Log(string.Format("Error getting data from {0} using commnad {1}: {2}", data, command, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Helper method to grab regex pattern from Host
        /// </summary>
        /// 
        public static string GetRegex(string command, object data, RegexOptions regOpt = RegexOptions.None, string groupName = "1")
        {
            try
            {
                var reg = new Regex(command, regOpt);
                var match = reg.Match(data.ToString());
                if (match.Success)
                {
                    string result = null;
                    // Numbered groups are looked up by their text, so the default "1" means the
                    // first capturing group; a name the pattern lacks leaves result null.
                    if (reg.GetGroupNames().Contains(groupName))
                        result = match.Groups[groupName].Value;

                    if (result != null && !string.IsNullOrEmpty(result))
                        return result;
                }
            }
            catch (Exception ex)
            {
                Log(string.Format("Error getting data from {0} using commnad {1}: {2}", data, command, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Helper method to grab regex pattern from Host
        /// </summary>
        /// 
        public static List<string> GetRegex_AllMatches(string command, object data, RegexOptions regOpt = RegexOptions.None)
        {
            try
            {
                var reg = new Regex(command, regOpt);
                var match = reg.Match(data.ToString());
                if (match.Success)
                {
                    var matches = new List<string>();

                    // Only the first match is read. GetGroupNames lists group 0 first, so
                    // "(\d+)-(\d+)" on "3-4" returns ["3-4", "3", "4"].
                    foreach (var groupName in reg.GetGroupNames())
                    {
                        matches.Add(match.Groups[groupName].Value);
                    }

                    // Group 0 always exists, so any successful match yields at least the
                    // whole-match entry.
                    if (matches.Count > 0)
                        return matches;
                }
            }
            catch (Exception ex)
            {
                Log(string.Format("Error getting data from {0} using commnad {1}: {2}", data, command, ex.Message));
            }
            return null;
        }

        public static int ToInt_SV(this Object data, int defaultValue = -1)
        {
            try
            {
                if (data == null)
                    throw new Exception("Data is invalid");

                // TryParse sets result to 0 on failure, which is why the failure branch returns
                // defaultValue explicitly; "12" gives 12, while "abc" logs and gives -1 by
                // default.
                int result = defaultValue;
                if (!int.TryParse(data.ToString(), out result))
                {
                    Log(string.Format("Error, could not convert object {0} to Int", data.ToString()));
                    return defaultValue;
                }
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Error converting object ({0}) to Int: {1}", data.ToString(), ex.Message));
            }
        }

        public static double ToDouble_SV(this Object data, double defaultValue = -1)
        {
            try
            {
                if (data == null)
                    throw new Exception("Data is invalid");

                double result = defaultValue;
                // Parsing follows the current culture, so whether "1.5" or "1,5" is accepted
                // depends on the machine settings.
                if (!double.TryParse(data.ToString(), out result))
                {
                    Log(string.Format("Error, could not convert object {0} to double", data.ToString()));
                    return defaultValue;
                }
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Error converting object ({0}) to double: {1}", data.ToString(), ex.Message));
            }
        }

        /// <summary>
        /// default(DateTime) is DateTime.MinValue, which is returned for unparseable text unless
        /// another default is given.
        /// </summary>
        public static DateTime ToDate_SV(this Object data, DateTime defaultValue = default(DateTime))
        {
            try
            {
                if (data == null)
                    throw new Exception("Data is invalid");

                var result = defaultValue;
                if (!DateTime.TryParse(data.ToString(), out result))
                {
                    Log(string.Format("Error, could not convert object {0} to DateTime", data.ToString()));
                    return defaultValue;
                }
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Error converting object ({0}) to DateTime: {1}", data.ToString(), ex.Message));
            }
        }

        public static bool ToBool_SV(this Object data, bool defaultValue = false)
        {
            try
            {
                if (data == null)
                    throw new Exception("Data is invalid");

                bool result = defaultValue;
                // Boolean.TryParse accepts only "true" or "false", ignoring case and surrounding
                // whitespace; "1" or "yes" logs and returns the default.
                if (!Boolean.TryParse(data.ToString(), out result))
                {
                    Log(string.Format("Error, could not convert object {0} to bool", data.ToString()));
                    return defaultValue;
                }
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Error converting object ({0}) to bool: {1}", data.ToString(), ex.Message));
            }
        }
    }
}
