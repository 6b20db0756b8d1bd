using System;
using System.Net.Sockets;
using System.Text;
using MidaDex.MediaServer.Rtmp;
using MidaDex.Proxy;

namespace MidaDex.MediaServer
{
    /// <summary>
    /// Answers Flash socket policy requests ("&lt;policy-file-request/&gt;") on its own port, served
    /// as the RTMP port serves them: a connection that opens with '&lt;' gets the policy.
    /// </summary>
    public class FlashPolicyProviderServer : RTMPMediaServer
    {
        private const string POLICY = "<?xml version=\"1.0\"?><cross-domain-policy><allow-access-from domain=\"*\" to-ports=\"*\" /></cross-domain-policy>\0";

        /// <summary>
        /// Reads the request, whose '&lt;' was read, up to its closing zero byte, sends the policy
        /// and closes the client.
        /// </summary>
        public static void HandleFlashPolicyRequest(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                stream.ReadTimeout = 5000;
                while (stream.ReadByte() > 0)
                {
                }
                byte[] policy = Encoding.ASCII.GetBytes(POLICY);
                stream.Write(policy, 0, policy.Length);
            }
            catch (Exception ex)
            {
                DeviceProxy.Log("Flash policy request failed. " + ex.Message);
            }
            finally
            {
                client.Close();
            }
        }
    }
}
