using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MidaDex.Proxy;

namespace MidaDex.MediaServer
{
    /// <summary>
    /// Answers Flash socket policy requests ("&lt;policy-file-request/&gt;") on its own port, and on
    /// the RTMP port through HandleFlashPolicyRequest.
    /// </summary>
    public class FlashPolicyProviderServer : IMediaServer
    {
        private const string POLICY = "<?xml version=\"1.0\"?><cross-domain-policy><allow-access-from domain=\"*\" to-ports=\"*\" /></cross-domain-policy>\0";
        private TcpListener listener;
        private volatile bool running;

        public void Start(IPAddress localAddress, int port)
        {
            listener = new TcpListener(localAddress, port);
            listener.Start();
            running = true;
            Thread acceptThread = new Thread(() =>
            {
                while (running)
                {
                    try
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        ThreadPool.QueueUserWorkItem(state => HandleFlashPolicyRequest(client));
                    }
                    catch (Exception ex)
                    {
                        if (running) DeviceProxy.Log("Flash policy server: accept failed. " + ex.Message);
                    }
                }
            });
            acceptThread.Name = "Flash policy server: Accept thread";
            acceptThread.IsBackground = true;
            acceptThread.Start();
        }

        public void Stop()
        {
            running = false;
            if (listener != null)
            {
                listener.Stop();
                listener = null;
            }
        }

        /// <summary>
        /// Reads the request up to its closing zero byte, sends the policy and closes the client.
        /// </summary>
        public static void HandleFlashPolicyRequest(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                stream.ReadTimeout = 5000;
                int b;
                while ((b = stream.ReadByte()) > 0)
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
