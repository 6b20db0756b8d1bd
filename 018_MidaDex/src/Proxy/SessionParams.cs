using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using DeviceProxyIPC;
using DeviceProxyWorker;
using MidaDex.Devices;
using MidaDex.Proxy.RalroRoCommander;

namespace MidaDex.Proxy
{
    /// <summary>
    /// Encapsulates all information required to load and initialize a DVR.DLL which implements the device interface
    /// </summary>
    public class SessionParams
    {
        private string dllFileName;
        /// <summary>
        /// Get/set the device dll file name. Relative names are resolved against the configured device location
        /// </summary>
        public string DllFileName
        {
            get { return dllFileName; }
            set {
                // Rooted paths are kept as given. Relative names are joined to DeviceDllLocation (itself
                // taken from the program folder when relative) or, if that is empty, to the install folder.
                if (Path.IsPathRooted(value))
                {
                    dllFileName = value;
                }
                else
                {
                    //get the device path
                    string devPath = ConfigurationManager.AppSettings["DeviceDllLocation"];
                    if (string.IsNullOrEmpty(devPath))
                    {
                        devPath = @"C:\Program Files (x86)\Immix Cloud\Devices";
                    }
                    dllFileName = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, devPath, value));
                }
            }
        }

        /// <summary>
        /// Get/set the type name
        /// </summary>
        public string DllTypeName { get; set; }

        /// <summary>
        /// Get/set the host
        /// </summary>
        public string Host { get; set; }

        /// <summary>
        /// Get/set the port
        /// </summary>
        public Int32 Port { get; set; }

        /// <summary>
        /// Get/set the user name
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// Get/set the password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Miscellaneous extra information
        /// </summary>
        public string Extra { get; set; }

        /// <summary>
        /// String template for URL values
        /// </summary>
        public string URLTemplate { get; set; }

        /// <summary>
        /// Bool switch to fetch server cameras
        /// </summary>
        public bool RequiresDatabaseAccess { get; set; }

        /// <summary>
        /// AuthInfo field for Milestone SOAP integration to return informaiton to users about their license
        /// </summary>
        public string AuthInfo { get; set; }

        private SessionSettings clientSettings;
        public SessionSettings ClientSettings
        {
            get { return clientSettings; }
            set {
                // A null value is replaced by new end user settings, so after any assignment the
                // getter never returns null. Before any assignment it is still null.
                if (value == null)
                {
                    clientSettings = new SessionSettings();
                    clientSettings.ClientUsage = ClientUsageType.EndUser;
                }
                else
                {
                    clientSettings = value;
                }
            }
        }

        public WorkerType WorkerType { get; set; }

        public string ImpersonationUser { get; set; }
        public string ImpersonationPassword { get; set; }

        public string DLLLoaderIssue { get; set; }

        public TimeSpan TimeToLive
        {
            get
            {
                // Any missing or non-numeric setting drops to 1800 seconds (30 minutes). Usage
                // types that are not listed also get 1800.
                long timeToLiveInSeconds = 1800;
                try
                {
                    if (this.ClientSettings == null)
                    {
                        timeToLiveInSeconds = 1800;
                    }
                    else
                    {
                        switch (this.ClientSettings.ClientUsage)
                        {
                            case ClientUsageType.AlarmProcessing:
                                // long.Parse throws on a missing key, and the catch below turns
                                // that into the default.
                                timeToLiveInSeconds = long.Parse(ConfigurationManager.AppSettings["TimeToLiveAlarmProcessing"]);
                                break;
                            case ClientUsageType.EndUser:
                                timeToLiveInSeconds = long.Parse(ConfigurationManager.AppSettings["TimeToLiveEndUser"]);
                                break;
                            case ClientUsageType.VideoWall:
                                timeToLiveInSeconds = long.Parse(ConfigurationManager.AppSettings["TimeToLiveVideoWall"]);
                                break;
                            default:
                                break;
                        }
                    }
                }
                catch
                {
                    timeToLiveInSeconds = 1800;
                }

                return TimeSpan.FromSeconds(timeToLiveInSeconds);
            }
        }

        #region support functions

        private List<Type> interfaceImplementationList;

        public List<Type> InterfaceImplementationList
        {
            get { return interfaceImplementationList; }
            set { interfaceImplementationList = value; }
        }


        private List<string> _stringInterfaceImplementationList;
        public List<string> StringInterfaceImplementationList
        {
            get 
            {
                // When no string list was set, the names are built from the Type list, keeping
                // only types in the MidaDex.Devices namespace. This throws if neither list is set.
                if (_stringInterfaceImplementationList == null)
                {
                    return interfaceImplementationList.Where(i => i.Namespace == "MidaDex.Devices")
                        .Select(i => i.FullName.ToString()).ToList();
                }

                return _stringInterfaceImplementationList;
            }
            set { _stringInterfaceImplementationList = value; }
        }
        /// <summary>
        /// Build the session parameters from a stored server
        /// </summary>
        /// <param name="serverId"></param>
        public SessionParams(long serverId)
        {
            // Indexes 1 to 8 of the server record are read, and the port is parsed from index 4,
            // so a short or malformed record throws.
            String[] serverData = DataFactory.GetServerDetails(serverId);
            DllFileName = serverData[1];
            // The type name is set before the host lookup because the lookup checks it against the
            // exclusion list.
            DllTypeName = serverData[2];
            Host = DNSLookup(serverData[3], serverData[2]);
            Port = Int32.Parse(serverData[4]);
            User = serverData[5];
            Password = serverData[6];
            Extra = serverData[7];
            URLTemplate = serverData[8];
        }

        /// <summary>
        /// Build the session parameters from a stored server type
        /// </summary>
        /// <param name="serverTypeId"></param>
        /// <param name="host"></param>
        /// <param name="port"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        public SessionParams(Int32 serverTypeId, string host, Int32 port, string userName, string password, string extraValue)
        {
            String[] serverTypeData = DataFactory.GetServerTypeDetails(serverTypeId);
            DllFileName = serverTypeData[0];
            DllTypeName = serverTypeData[1];
            Host = DNSLookup(host, serverTypeData[1]);
            Port = port;
            User = userName;
            Password = password;
            Extra = extraValue;
            URLTemplate = serverTypeData[2];
        }

        /// <summary>
        /// Build the session parameters from explicit values
        /// </summary>
        /// <param name="dllFileName"></param>
        /// <param name="dllTypeName"></param>
        /// <param name="host"></param>
        /// <param name="port"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        public SessionParams(string dllFileName, string dllTypeName, string host, Int32 port, string userName, string password, string extraValue)
        {
            DllFileName = dllFileName;
            DllTypeName = dllTypeName;
            Host = DNSLookup(host, dllTypeName);
            Port = port;
            User = userName;
            Password = password;
            // URLTemplate is left null in this constructor.
            Extra = extraValue;
        }

        /// <summary>
        /// Load the device assembly and read the interfaces its type implements
        /// </summary>
        public void GetInterfaces()
        {
            try
            {
                using (DLLLoader loader = new DLLLoader())
                {
                    DeviceProxy.Log("Loading assembly: " + DllFileName + "...");
                    Assembly assembly = loader.LoadAssembly(DllFileName);
                    // Type lookup throws if the type is missing and ignores case, so the name in
                    // the database may differ in case.
                    Type t = assembly.GetType(DllTypeName, true, true);
                    interfaceImplementationList = t.GetInterfaces().ToList();
                    DeviceProxy.Log("Assembly: " + DllFileName + " loaded!");
                    // An empty DLLLoaderIssue means the load worked. On failure the interface list
                    // keeps its old value.
                    DLLLoaderIssue = "";
                }
            }
            catch (FileNotFoundException fnfe)
            {
                DLLLoaderIssue = "Integration is not installed: " + DllFileName + " [" + System.Environment.MachineName + "]";
                DeviceProxy.Log("Integration is not installed: " + DllFileName + " [" + System.Environment.MachineName + "]");
                DeviceProxy.Log(fnfe);
            }
            catch (Exception ex)
            {
                DLLLoaderIssue = "Integration is not accessible: " + DllFileName + " [" + System.Environment.MachineName + "]";
                DeviceProxy.Log("Integration is not accessible: " + DllFileName + " [" + System.Environment.MachineName + "]"); 
                DeviceProxy.Log(ex);
            }
        }

        /// <summary>
        /// Check whether the device type implements the named interface
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        public bool ImplementsInterface(string fullName)
        {
            if (interfaceImplementationList == null)
            {
                if (_stringInterfaceImplementationList != null)
                {
                    // A short name such as IPtz is given the MidaDex.Devices. prefix before
                    // matching.
                    if (!fullName.StartsWith("MidaDex.Devices."))
                    {
                        fullName = "MidaDex.Devices." + fullName;
                    }
                    return _stringInterfaceImplementationList.Any(t => t == fullName);
                }
                else
                {
                    // Throws until GetInterfaces has run or a string list has been set.
                    throw new ArgumentNullException("interfaceList", "Interface list has not yet been populated.");
                }
            }
            else
            {
                if (!fullName.StartsWith("MidaDex.Devices."))
                {
                    fullName = "MidaDex.Devices." + fullName;
                }
                return interfaceImplementationList.Any(t => t.FullName == fullName);
            }
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            SessionParams sessionParams = obj as SessionParams;
            if (sessionParams == null)
            {
                return false;
            }
            // The password and Extra are compared by case. This throws if any of the other fields
            // is null on this instance.
            if (dllFileName.Equals(sessionParams.dllFileName, StringComparison.OrdinalIgnoreCase) &&
                DllTypeName.Equals(sessionParams.DllTypeName, StringComparison.OrdinalIgnoreCase) &&
                Host.Equals(sessionParams.Host, StringComparison.OrdinalIgnoreCase) && Port.Equals(sessionParams.Port) &&
                User.Equals(sessionParams.User, StringComparison.OrdinalIgnoreCase) &&
                Password.Equals(sessionParams.Password, StringComparison.Ordinal) &&
                string.Equals(Extra, sessionParams.Extra))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Server name DNS lookup
        /// </summary>
        /// <param name="host"></param>
        /// <param name="dllType"></param>
        /// <returns></returns>
        private string DNSLookup(string host, string dllType = "")
        {
            //if host is blank return blank
            if (string.IsNullOrEmpty(host))
            {
                return "";
            }

            string useDNS = ConfigurationManager.AppSettings["UseDNSLookup"];
            bool useDNSLookup = true;
            if (!bool.TryParse(useDNS, out useDNSLookup))
            {
                useDNSLookup = true;
            }
            if (useDNSLookup)
            {
                DeviceProxy.Log("Attempting DNS lookup for host: " + host);
                // Excluded device types keep their host as given; the hosts are matched by dll
                // type name.
                if (ProxyServiceHost.Instance.DNSLookupExlusions.Contains(dllType))
                {
                    DeviceProxy.Log("Device type excluded from lookup: " + host);
                    return host;
                }
                // A host with a path root, such as a drive or UNC path, is treated as a file and
                // is not resolved.
                if (!string.IsNullOrEmpty(Path.GetPathRoot(host)))
                {
                    DeviceProxy.Log("Host is a file path");
                    return host;
                }

                try
                {
                    IPAddress.Parse(host);
                    DeviceProxy.Log("Host is a valid IP address");
                    return host;
                }
                catch
                {
                    try
                    {
                        // Any host that contains localhost, or that is the machine name or starts
                        // with it followed by a dot, resolves to loopback.
                        if (host.ToLower().Contains("localhost"))
                        {
                            DeviceProxy.Log("Using 'localhost', resolving to '127.0.0.1'");
                            return "127.0.0.1";
                        }

                        if (host.ToLower() == Environment.MachineName.ToString().ToLower() ||
                            host.ToLower().StartsWith(Environment.MachineName.ToString().ToLower() + "."))
                        {
                            DeviceProxy.Log("Using 'localhost', resolving to '127.0.0.1'");
                            return "127.0.0.1";
                        }

                        IPAddress[] serverIPAddresses = Dns.GetHostAddresses(host);
                        if (serverIPAddresses.Length > 0)
                        {
                            // Only the first address returned is used, which may be IPv6.
                            string serverIPAddress = serverIPAddresses[0].ToString();
                            DeviceProxy.Log("DNS lookup yields IP address: " + serverIPAddress);
                            return serverIPAddress;
                        }
                        DeviceProxy.Log("DNS lookup failed, using original host value: " + host);
                        return host;
                    }
                    catch
                    {
                        DeviceProxy.Log("DNS lookup failed, using original host value: " + host);
                        return host;
                    }
                }
            }
            else
            {
                //if lookup is disabled, don't even bother trying
                DeviceProxy.Log("Skipping DNS lookup for host: " + host);
                return host;
            }
        }
        #endregion


        public override int GetHashCode()
        {
            // The hash uses the same fields and comparisons as Equals.
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + StringComparer.OrdinalIgnoreCase.GetHashCode(dllFileName ?? "");
                hash = hash * 31 + StringComparer.OrdinalIgnoreCase.GetHashCode(DllTypeName ?? "");
                hash = hash * 31 + StringComparer.OrdinalIgnoreCase.GetHashCode(Host ?? "");
                hash = hash * 31 + Port.GetHashCode();
                hash = hash * 31 + StringComparer.OrdinalIgnoreCase.GetHashCode(User ?? "");
                hash = hash * 31 + StringComparer.Ordinal.GetHashCode(Password ?? "");
                hash = hash * 31 + StringComparer.Ordinal.GetHashCode(Extra ?? "");
                return hash;
            }
        }

        public override string ToString()
        {
            // The password is written out in plain text.
            return string.Format("DllFile={0}, DllType={1}, Host={2}, Port={3}, UserName={4}, Password={5}, ExtraValue={6}, WorkerType={7}",
                DllFileName, DllTypeName, Host, Port, User, Password, Extra, WorkerType);
        }
    }
}
