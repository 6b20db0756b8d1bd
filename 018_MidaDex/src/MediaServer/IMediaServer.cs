/*
 * Contract for a server started on a local address and port, then stopped.
 */
using System.Net;

namespace MidaDex.MediaServer
{
    public interface IMediaServer
    {
        void Start(IPAddress localAddress, int port);
        void Stop();
    }
}
