/*
 * Builds a debug report as a string of XML-style elements under a RalroRo root element. The
 * report's sections are only gathered after Authenticate returns. Service details, the thread
 * count and controller entries are then appended in that order, each inside its own try, so one
 * failing section is recorded and the remaining ones still run. All captured exceptions are
 * gathered into a single Errors element placed after the sections, just before the root closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Diagnostics;
using System.Reflection;


using MidaDex.Proxy;
using System.Security.Cryptography;

namespace MidaDex.Proxy
{
    public class DebugInformation
    {
        public static string GetDebugInformation(string username, string password)
        {
            string errors = "";
            string xml = "";

            xml += "<RalroRo>\r\n";
            try
            {
                // If Authenticate throws, control jumps to the outer catch, and the report holds
                // only the Errors element.
                if (Authenticate(username, password))
                {
                    //service
                    try
                    {
                        xml += GetServiceInformation();
                    }
                    catch (Exception ex)
                    {
                        errors += GetError(ex);
                    }

                    //threads
                    try
                    {
                        xml += GetThreadInformation();
                    }
                    catch (Exception ex)
                    {
                        errors += GetError(ex);
                    }

                    //controllers
                    try
                    {
                        xml += GetControllerInformation();
                    }
                    catch (Exception ex)
                    {
                        errors += GetError(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                errors += GetError(ex);
            }

            // The Errors element appears only when at least one exception was caught.
            if (errors != "")
            {
                xml += "\t<Errors>\r\n";
                xml += errors;
                xml += "\t</Errors>\r\n";
            }

            xml += "</RalroRo>\r\n";

            return xml;
        }

        public static bool Authenticate(string username, string password)
        {
            // The result is always true, so a request is turned away only when CheckUserDetails
            // throws.
            DataFactory.CheckUserDetails(username, password, -1);
            return true;
        }

        /// <summary>
        /// Produces one Error element, indented with two tabs so it nests inside Errors, holding
        /// the exception's message, source and stack trace.
        /// </summary>
        public static string GetError(Exception ex)
        {
            string result = "";
            result += "\t\t<Error>\r\n";
            result += "\t\t\t<Message>" + ex.Message + "</Message>\r\n";
            result += "\t\t\t<Source>" + ex.Source + "</Source>\r\n";
            result += "\t\t\t<StackTrace>" + ex.StackTrace + "</StackTrace>\r\n";
            result += "\t\t</Error>\r\n";
            return result;
        }

        public static string GetServiceInformation()
        {
            string result = "";
            result += "\t<Information>\r\n";
            // The version is taken from the assembly that contains this code.
            result += "\t\t<Version>" + Assembly.GetExecutingAssembly().GetName().Version.ToString() + "</Version>\r\n";
            result += "\t\t<LoadBalancingEnabled>" + DeviceProxy.ProxyLoadBalancingEnabled + "</LoadBalancingEnabled>\r\n";
            result += "\t\t<InterProxyHost>" + InterProxyServiceHost.Instance.Host + "</InterProxyHost>\r\n";
            result += "\t\t<ProxyHost>" + DeviceProxyIPC.ProxyServiceHost.Instance.Host + "</ProxyHost>\r\n";
            // TCPPort comes from InterProxyServiceHost, while HTTPPort comes from the
            // ProxyServiceHost inside DeviceProxyIPC.
            result += "\t\t<TCPPort>" + InterProxyServiceHost.Instance.Port + "</TCPPort>\r\n";
            result += "\t\t<HTTPPort>" + DeviceProxyIPC.ProxyServiceHost.Instance.Port + "</HTTPPort>\r\n";
            result += "\t\t<RTMPPort>" + DeviceProxy.RTMPPort + "</RTMPPort>\r\n";
            result += "\t</Information>\r\n";

            return result;
        }

        public static string GetControllerInformation()
        {
            string result = "";
            result += "\t<Controllers>\r\n";

            // Builds a List from ControllersList and loops over that list, appending each
            // controller's own XML.
            List<DeviceController> controllers = DeviceControllers.Instance.ControllersList.ToList<DeviceController>();
            foreach (DeviceController controller in controllers)
            {
                result += controller.ToXML();
            }

            result += "\t</Controllers>\r\n";
            return result;
        }

        public static string GetThreadInformation()
        {
            string result = "";
            // Process.Threads counts the operating-system threads of the current process.
            result += "\t<Threads>" + Process.GetCurrentProcess().Threads.Count + "</Threads>\r\n";
            return result;
        }
    }
}
