/*
 * Builds a client proxy for the local CommandHandler service and adds the assembly version, as a
 * SOAP header, to each outgoing message. CreateClient attaches a ClientBehaviour that carries one
 * ClientInspector. When the client runtime is built, that behaviour registers the inspector, and
 * the inspector then adds the version header to every request the client sends.
 */
using System;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using DeviceAPITestHarness.RalroRo;

namespace DeviceAPITestHarness
{
    //Helper class that creates proxy CommandHandlerClient
    public static class ProxyConnection
    {
        public static string Auth { get { return "00000000-0000-0000-0000-000000000000"; } }

        public static CommandHandlerClient CreateClient()
        {
            // Plain HTTP with no transport or message security, to a fixed address on the local
            // machine.
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.None);
            var adr = new EndpointAddress("http://localhost:8000/CommandHandler");

            // Inject the client version into the header
            var client = new CommandHandlerClient(binding, adr);

            var endpoint = client.Endpoint;            
            // Endpoint behaviours are applied when the channel factory opens, so this must be
            // added before the client is first opened or used.
            endpoint.Behaviors.Add(new ClientBehaviour(new ClientInspector()));            

            return client;
        }
    }

    /// <summary>
    /// Endpoint behaviour that adds one message inspector to the client.
    /// </summary>
    public class ClientBehaviour : IEndpointBehavior
    {
        /// <summary>
        /// The inspector instance is shared by every client runtime this behaviour is applied to.
        /// </summary>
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
            // This is the only hook this behaviour acts on; the other interface members are left
            // empty.
            clientRuntime.MessageInspectors.Add(inspector);
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }

    public class ClientInspector : IClientMessageInspector
    {
        private const string HeaderName = "ProxyClientVersion";

        public string Version { get { return "APITestHarnessV" + Assembly.GetExecutingAssembly().GetName().Version.ToString(); } }

        public ClientInspector()
        {

        }

        public void AfterReceiveReply(ref System.ServiceModel.Channels.Message reply, object correlationState)
        {
        }

        public object BeforeSendRequest(ref System.ServiceModel.Channels.Message request, IClientChannel channel)
        {
            // The header has an empty namespace and is added before each send, so every request
            // carries its own copy.
            request.Headers.Add(MessageHeader.CreateHeader(HeaderName, "", Version));
            // The return value becomes the correlation state passed to AfterReceiveReply, which
            // ignores it.
            return request;
        }
    }
}
