/*
 * WCF duplex client for the IProxyChannel contract. Each constructor passes a callback
 * InstanceContext to DuplexClientBase, which dispatches calls coming back from the service to that
 * object. The three operations pass their arguments through unchanged to the channel proxy that
 * the base class creates.
 */
namespace DeviceProxyWorker.RalroRo {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ProxyChannelClient : System.ServiceModel.DuplexClientBase<IProxyChannel>, IProxyChannel {
        
        /// <summary>
        /// The other overloads also take an endpoint configuration name, a remote address or an
        /// explicit binding.
        /// </summary>
        public ProxyChannelClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }
        
        public ProxyChannelClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }
        
        public ProxyChannelClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public ProxyChannelClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public ProxyChannelClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }
        
        public void OpenChannel() {
            base.Channel.OpenChannel();
        }
        
        public void HeartBeat() {
            base.Channel.HeartBeat();
        }
        
        /// <summary>
        /// Sends a raw byte payload together with a DataType value describing what it holds.
        /// </summary>
        public void DataAvailable(byte[] data, DataType dataType) {
            base.Channel.DataAvailable(data, dataType);
        }
    }
}
