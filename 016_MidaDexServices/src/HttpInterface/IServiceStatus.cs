/*
 * Exposes an overall connection status and a list of per-connection views.
 */
using System.Collections.Generic;

namespace MidaDex.Services.HttpInterface
{
    public interface IServiceStatus
    {
        ConnectionStatus GlobalConnectionStatus
        {
            get;
        }

        List<ConnectionView> Connections
        {
            get;
        }
    }
}
