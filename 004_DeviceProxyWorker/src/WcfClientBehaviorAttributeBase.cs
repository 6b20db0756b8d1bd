using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace DeviceProxyWorker
{
    /// <summary>
    /// Base for attributes that put an error handler of the given type on a WCF client. On a
    /// duplex client's callback class it is read as an endpoint behaviour, and the handler then
    /// serves the calls that the service makes back into the client.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public abstract class WcfClientBehaviorAttributeBase : Attribute, IEndpointBehavior
    {
        private readonly Type errorHandlerType;

        protected WcfClientBehaviorAttributeBase(Type errorHandlerType)
        {
            this.errorHandlerType = errorHandlerType;
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.CallbackDispatchRuntime.ChannelDispatcher.ErrorHandlers.Add((IErrorHandler)Activator.CreateInstance(errorHandlerType));
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
