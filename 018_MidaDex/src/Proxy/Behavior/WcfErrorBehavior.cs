/*
 * Turns any exception thrown by a WCF service operation into a sender fault that carries the
 * exception's message and an ExceptionDetail. Every error is then reported as handled.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;

namespace MidaDex.Proxy.Behavior
{
    public class WcfErrorBehavior : IErrorHandler
    {
        void IErrorHandler.ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            try
            {
                FaultReason reason = new FaultReason(error.Message);
                ExceptionDetail div = new ExceptionDetail(error);
                // A CommunicationObjectAbortedException keeps its ExceptionDetail but gets a fixed
                // reason text in place of its own message.
                CommunicationObjectAbortedException comException = error as CommunicationObjectAbortedException;
                if (comException != null)
                {
                    reason = new FaultReason("Connection to the current DeviceProxyWorker has been lost.");
                }               
                // Builds a sender fault code wrapping a subcode named "0"; the reply message takes
                // its Action from this FaultException.
                FaultException<ExceptionDetail> faultException = new FaultException<ExceptionDetail>(div, reason, FaultCode.CreateSenderFaultCode(new FaultCode("0")));              
                MessageFault messageFault = faultException.CreateMessageFault();           
                fault = Message.CreateMessage(version, messageFault, faultException.Action);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Returns true for every exception type, so each error counts as handled.
        /// </summary>
        bool IErrorHandler.HandleError(Exception ex)
        {
            //Exception fault here is remainder on server side and have nothing to do with client
            return true;
        }
    }
}
