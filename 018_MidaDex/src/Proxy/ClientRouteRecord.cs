/*
 * Plain record that links a client id and a controller id to a host and a port. The three-argument
 * constructor leaves Port at 0 until the setter assigns it. The four properties read and write
 * their fields with no checks.
 */
namespace MidaDex.Proxy
{
    public class ClientRouteRecord
    {
        private string _host;
        private int _port;
        private string _clientGuid;
        private string _controllerGuid;

        public ClientRouteRecord()
        {
        }

        public ClientRouteRecord(string clientGuid, string controllerGuid, string host)
        {
            _clientGuid = clientGuid;
            _controllerGuid = controllerGuid;
            _host = host;
        }

        public string Host
        {
            get => _host;
            set => _host = value;
        }

        public int Port
        {
            get => _port;
            set => _port = value;
        }

        public string ClientGuid
        {
            get => _clientGuid;
            set => _clientGuid = value;
        }

        public string ControllerGuid
        {
            get => _controllerGuid;
            set => _controllerGuid = value;
        }
    }
}
