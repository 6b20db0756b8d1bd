/*
 * Serves the Flash cross-domain policy file as a stream over HTTP GET at /crossdomain.xml.
 */
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using MidaDex.Proxy.Behavior;

namespace MidaDex.Proxy {
    [WcfFlashFaultBehavior]
    [WcfErrorBehavior]
    [ServiceContract]
    public interface IPolicyRetriever {
        [OperationContract]
        [WebGet(UriTemplate = "/crossdomain.xml")]
        Stream GetFlashPolicy();
    }
}
