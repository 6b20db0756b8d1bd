using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace DeviceProxyWorker
{
    /// <summary>
    /// Endpoint behaviour that adds one message inspector to the client.
    /// </summary>
    public class ClientBehaviour : IEndpointBehavior
    {
        private IClientMessageInspector inspector;

        public ClientBehaviour(IClientMessageInspector inspector)
        {
            this.inspector = inspector;
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(inspector);
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }

    /// <summary>
    /// Tags every call to the proxy with the worker's session id, which the proxy reads from the
    /// "SessionId" header in the empty namespace, and with the address where the worker takes the
    /// proxy's calls ("WorkerAddress", see WorkerChannelHost) once that is set.
    /// </summary>
    public class ClientInspector : IClientMessageInspector
    {
        private const string HeaderName = "SessionId";

        public string SessionId { get; private set; }

        public string WorkerAddress { get; set; }

        public ClientInspector(string sessionId)
        {
            SessionId = sessionId;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            request.Headers.Add(MessageHeader.CreateHeader(HeaderName, "", SessionId));
            if (WorkerAddress != null)
            {
                request.Headers.Add(MessageHeader.CreateHeader("WorkerAddress", "", WorkerAddress));
            }
            return request;
        }
    }
}
