using System;
using System.Net;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace MidaDex.Proxy.Behavior
{
    /// <summary>
    /// Flash players do not hand an HTTP error response to their code, so a fault is sent with
    /// status 200.
    /// </summary>
    public class WcfFlashFaultBehavior : IErrorHandler
    {
        void IErrorHandler.ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            if (fault != null)
            {
                HttpResponseMessageProperty property = new HttpResponseMessageProperty();
                property.StatusCode = HttpStatusCode.OK;
                fault.Properties[HttpResponseMessageProperty.Name] = property;
            }
        }

        bool IErrorHandler.HandleError(Exception error)
        {
            return true;
        }
    }
}
