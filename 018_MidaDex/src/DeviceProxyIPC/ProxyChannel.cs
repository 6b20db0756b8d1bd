/*
 * Serves a per-session WCF endpoint through which a worker process drives a DeviceController. Each
 * operation reads the SessionId message header, looks up the matching controller in the
 * DeviceControllers singleton on first use and caches it in the session instance. OpenChannel
 * gives the controller a channel back to the worker, HeartBeat forwards liveness signals, and
 * DataAvailable routes video or audio bytes into the controller. OpenChannel and HeartBeat log and
 * rethrow failures, while DataAvailable logs them and returns normally.
 */
using System;
using System.ServiceModel;
using MidaDex.Proxy;
using MidaDex.Proxy.Behavior;

namespace DeviceProxyIPC
{
    /// <summary>
    /// PerSession gives each client session its own instance and its own _controller; Multiple lets
    /// calls on one session run concurrently, so more than one operation may run the lazy lookup.
    /// </summary>
    [WcfErrorBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false, AddressFilterMode = AddressFilterMode.Any)]
    public class ProxyChannel : IProxyChannel
    {
        /// <summary>
        /// Set by whichever operation runs first in the session; if the lookup returns null it
        /// stays null and the next call tries again.
        /// </summary>
        private DeviceController _controller;

        private string GetSessionId()
        {
            var headers = OperationContext.Current.IncomingMessageHeaders;
            var sessionId = headers.GetHeader<string>("SessionId", "");
            // An empty id is rejected here, so the controller lookup never receives an empty
            // string.
            if (string.IsNullOrEmpty(sessionId))
                throw new ArgumentException("SessionId not found in the header list");
            return sessionId;
        }

        private DeviceController GetController()
        {
            return DeviceControllers.Instance.GetControllerFromWorkerGuid(GetSessionId());
        }

        public void OpenChannel()
        {
            try
            {
                if (_controller == null)
                {
                    DeviceProxy.Log("[OpenChannel] - Setting worker controller");
                    _controller = GetController();
                }

                if (_controller != null)
                {
                    var headers = OperationContext.Current.IncomingMessageHeaders;
                    // A WorkerAddress header makes the proxy open its own channel to that address;
                    // without it the duplex callback channel of the current session is used.
                    var wc = headers.FindHeader("WorkerAddress", "") >= 0
                        ? WorkerServiceHost.CreateWorkerChannel(headers.GetHeader<string>("WorkerAddress", ""))
                        : OperationContext.Current.GetCallbackChannel<IWorkerChannel>();
                    if (wc == null)
                        throw new ArgumentException("The callback channel for the current operation is missing");

                    _controller.WorkerLaunch(wc);
                }
            }
            catch (Exception ex)
            {
                DeviceProxy.Log(ex.Message);
                // The bare throw keeps the original stack trace after logging, so the caller still
                // receives the fault.
                throw;
            }
        }

        public void HeartBeat()
        {
            try
            {
                if (_controller == null)
                {
                    DeviceProxy.Log("[HeartBeat] - Setting worker controller");
                    _controller = GetController();
                }

                // A controller in the Disposing state counts as invalid, so the heartbeat faults
                // back to the worker just as it does when no controller was found.
                if (_controller != null && _controller.State != ControllerState.Disposing)
                    _controller.WorkerHeartBeat();
                else
                    throw new Exception("Invalid controller detected!");
            }
            catch (Exception ex)
            {
                DeviceProxy.Log(ex.Message);
                throw;
            }
        }

        public void DataAvailable(byte[] data, DataType dataType)
        {
            try
            {
                if (_controller == null)
                {
                    DeviceProxy.Log("[DataAvailable] - Setting worker controller");
                    _controller = GetController();
                }

                if (_controller != null)
                {
                    try
                    {
                        // Any other DataType matches no case, and its data is dropped without a
                        // log entry.
                        switch (dataType)
                        {
                            case DataType.Video:
                                _controller.WriteVideo(data);
                                break;
                            case DataType.Audio:
                                _controller.WriteAudio(data);
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        DeviceProxy.Log(ex.Message);
                        // Write failures end the call normally, so the worker is not told that the
                        // data was lost.
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Lookup failures, such as a missing SessionId, are also only logged here, unlike
                // in the other two operations.
                DeviceProxy.Log(ex.Message);
            }
        }
    }
}
