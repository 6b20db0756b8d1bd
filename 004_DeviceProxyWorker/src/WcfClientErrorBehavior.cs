using System;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Configuration;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace DeviceProxyWorker
{
    /// <summary>
    /// Handles generic errors in WCF calls and sends the error back to the caller as a fault.
    /// 
    /// <para>
    /// Apply it to a WCF client with the <see cref="WcfClientErrorBehaviorAttribute"/>,
    /// so that every instance of the proxy client automatically has the behavior included.
    /// </para>
    /// </summary>
    public class WcfClientErrorBehavior : IErrorHandler
    {
        /// <summary>
        /// Turns any unhandled service exception into a FaultException&lt;ExceptionDetail&gt;.
        /// ExceptionDetail carries the exception's type, message, stack trace and inner exceptions.
        /// The code is a sender fault with subcode "0". If building the fault throws, the fault is
        /// left as WCF supplied it.
        /// </summary>
        void IErrorHandler.ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            try
            {
                //send back the reason of the error
                FaultReason faultreason = new FaultReason(error.Message);

                //specifiy the faultcode information in the details
                ExceptionDetail errorDetails = new ExceptionDetail(error);

                FaultException<ExceptionDetail> fException = new FaultException<ExceptionDetail>(errorDetails, faultreason, FaultCode.CreateSenderFaultCode(new FaultCode("0")));
                MessageFault messageFault = fException.CreateMessageFault();
                fault = Message.CreateMessage(version, messageFault, fException.Action);
            }
            catch
            {
                // lets not worry about x2 errors... better just to exit then hang here
            }
        }



        /// <summary>
        /// Returning true tells WCF the error is handled, so it does not abort the session and
        /// instance context.
        /// </summary>
        bool IErrorHandler.HandleError(Exception ex)
        {
            return true;
        }
    }
    
    public sealed class WcfClientErrorBehaviorAttribute : WcfClientBehaviorAttributeBase
    {
        public WcfClientErrorBehaviorAttribute()
            : base(typeof(WcfClientErrorBehavior))
        {
        }
    }

}
