using System;
using System.Linq;
using System.ServiceModel;

namespace MidaDex.Services
{
    /// <summary>
    /// Defines an classed that can "receive" information from a client. The
    /// receiver should implement a passive interface and raise events for the
    /// introduced data.
    /// </summary>
    public interface IReceiver
    {
        /// <summary>
        /// Starts the service, if the service was running previously, the original service will be
        /// shut down.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops the service
        /// </summary>
        void Stop();

        /// <summary>
        /// Type that describes the source of the data the receiver has just received.
        /// </summary>
        MidaDex.Types.IDataSource DataSource { get; set; }

        /// <summary>
        /// Occurs when this receiver receives an additional connection.
        /// </summary>
        event EventHandler<ReceivedConnectionEventArgs> ConnectionReceived;

        /// <summary>
        /// Occurs when this receiver receives additional data.
        /// </summary>
        event EventHandler<ReceivedDataEventArgs> DataReceived;

        /// <summary>
        /// Occurs when an alarm is successfully decoded.
        /// </summary>
        event EventHandler<ReceivedAlarmEventArgs> AlarmDecoded;

        /// <summary>
        /// Occurs when there is trouble retrieving information from the client.
        /// </summary>
        event EventHandler<ReceivedErrorEventArgs> DataReceiveError;

        /// <summary>
        /// Occurs when there is trouble decoding information sent from the client.
        /// </summary>
        event EventHandler<ReceivedErrorEventArgs> AlarmDecodeError;
    }
}
