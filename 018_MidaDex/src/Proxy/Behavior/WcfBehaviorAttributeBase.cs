/*
 * Lets one attribute add an error handler at either service or contract level. Each time WCF
 * applies a dispatch behavior, a new instance of the type given to the constructor is created by
 * reflection and added to a channel dispatcher's error handlers. The remaining interface members
 * are empty, so the attribute adds nothing to bindings or client runtimes and does no validation.
 */
namespace MidaDex.Proxy.Behavior
{
    using System;
    using System.Collections.ObjectModel;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;

    /// <summary>
    /// Base of the behavior attributes: put on a service class or a contract interface, it adds an
    /// instance of the given <see cref="IErrorHandler"/> type to the dispatchers.
    /// </summary>
    public abstract class WcfBehaviorAttributeBase : Attribute, IServiceBehavior, IContractBehavior
    {
        /// <summary>
        /// The type needs a public parameterless constructor and must implement IErrorHandler;
        /// otherwise CreateInstance or the cast throws when the behavior is applied.
        /// </summary>
        private readonly Type errorHandlerType;

        protected WcfBehaviorAttributeBase(Type errorHandlerType)
        {
            this.errorHandlerType = errorHandlerType;
        }

        private IErrorHandler CreateErrorHandler()
        {
            return (IErrorHandler)Activator.CreateInstance(errorHandlerType);
        }

        void IServiceBehavior.ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcherBase dispatcherBase in serviceHostBase.ChannelDispatchers)
            {
                // Only ChannelDispatcher has an ErrorHandlers list, so any other dispatcher kind
                // is skipped.
                ChannelDispatcher dispatcher = dispatcherBase as ChannelDispatcher;
                if (dispatcher != null)
                {
                    // Each dispatcher gets its own new handler instance.
                    dispatcher.ErrorHandlers.Add(CreateErrorHandler());
                }
            }
        }

        void IServiceBehavior.AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        void IServiceBehavior.Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        void IContractBehavior.ApplyDispatchBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, DispatchRuntime dispatchRuntime)
        {
            // At contract level, the handler goes only on the channel dispatcher that serves this
            // endpoint.
            dispatchRuntime.ChannelDispatcher.ErrorHandlers.Add(CreateErrorHandler());
        }

        void IContractBehavior.AddBindingParameters(ContractDescription contractDescription, ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        void IContractBehavior.ApplyClientBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        void IContractBehavior.Validate(ContractDescription contractDescription, ServiceEndpoint endpoint)
        {
        }
    }
}
