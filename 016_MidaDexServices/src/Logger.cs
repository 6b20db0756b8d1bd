using System;
using System.Diagnostics;

namespace MidaDex.Services
{
    [DebuggerStepThrough]
    public class Logger
    {


        string _source;
        /// <summary>
        /// Event log source
        /// </summary>
        public string EventLogSource
        {
            get { return _source; }
            set { _source = value; }
        }

        /// <summary>
        /// The log is used only to copy its Source; a null log throws here.
        /// </summary>
        public Logger(EventLog log, IReceiver receiver)
        {
            _source = log.Source;
            Receiver = receiver;
        }

        public Logger(EventLog log, ITask task)
        {
            _source = log.Source;
            Task = task;
        }
   

        /// <summary>
        /// Writes a message to the trace log and/or the event log
        /// </summary>
        /// <param name="message">The text to log</param>
        /// <param name="type">The type of message</param>
        /// <param name="toEventLog">Log to the event log?</param>
        /// <param name="toTrace">Log to the trace log?</param>
        /// <param name="category">The trace category; the message type is used when empty</param>
        public void Log(string message, EventLogEntryType type, bool toEventLog, bool toTrace, string category)
        {
            if (toTrace)
            {
                try
                {
                    // With no category given, the entry type name such as "Error" or "Information"
                    // is used as the trace category.
                    if (string.IsNullOrEmpty(category)) category = type.ToString();
                    Trace.WriteLine(message, category);
                }
                catch { } // Don't worry about logging errors - if thi sfile is bust, we have no other current trace option
            }

            // Event log writing is silently skipped when no source is set. WriteEntry may have to
            // register the source, which can fail without admin rights; that error is swallowed.
            if (toEventLog && !string.IsNullOrEmpty(_source))
            {
                try
                {
                    EventLog.WriteEntry(_source, message, type);
                }
                catch { } // Don't worry about event logging errors
            }
        }

        #region Receiver Event Logging

        IReceiver _receiver;
        /// <summary>
        /// Receiver for incoming data
        /// </summary>
        public IReceiver Receiver
        {
            get { return _receiver; }
            set
            {
                _receiver = value;
                // Handlers are added each time a receiver is set and are never removed from the
                // previous one, so assigning the same receiver twice logs every event twice.
                if (_receiver != null)
                {
                    _receiver.ConnectionReceived += new EventHandler<ReceivedConnectionEventArgs>(this.OnConnectionReceived);
                    _receiver.DataReceived += new EventHandler<ReceivedDataEventArgs>(OnDataReceived);
                    _receiver.AlarmDecoded += new EventHandler<ReceivedAlarmEventArgs>(OnAlarmDecoded);
                    _receiver.DataReceiveError += new EventHandler<ReceivedErrorEventArgs>(OnDataReceiveError);
                    _receiver.AlarmDecodeError += new EventHandler<ReceivedErrorEventArgs>(OnAlarmDecodeError);
                }
            }
        }


        private void OnConnectionReceived(object sender, ReceivedConnectionEventArgs e)
        {
            // Only connections from unknown accounts reach the event log; known accounts go to the
            // trace log only.
            bool log = !e.Known;
            EventLogEntryType type = EventLogEntryType.Information;
            if (!e.Known) type = EventLogEntryType.Warning; // Unknown/invalid account log as a warning
            Log("Connection received.\r\n" + e.ToString(), type, log, true, null);
        }

        private void OnDataReceived(object sender, ReceivedDataEventArgs e)
        {
            // Data and decoded-alarm events go to trace only, to keep high-volume traffic out of
            // the event log.
            Log("Data received.\r\n" + e.ToString(), EventLogEntryType.Information, false, true, null);
        }

        private void OnAlarmDecoded(object sender, ReceivedAlarmEventArgs e)
        {
            Log("Alarm decoded.\r\n" + e.ToString(), EventLogEntryType.Information, false, true, null);
        }

        private void OnDataReceiveError(object sender, ReceivedErrorEventArgs e)
        {
            Log("Data receive error.\r\n" + e.ToString(), EventLogEntryType.Error, true, true, null);
        }

        private void OnAlarmDecodeError(object sender, ReceivedErrorEventArgs e)
        {
            Log("Alarm decode error.\r\n" + e.ToString(), EventLogEntryType.Error, true, true, null);
        }

        #endregion

        #region Task Event Logging

        ITask _task;
        /// <summary>
        /// The current task
        /// </summary>
        public ITask Task
        {
            get { return _task; }
            set
            {
                _task = value;
                // As with Receiver, earlier subscriptions are never detached, so reassigning
                // attaches handlers again.
                if (_task != null)
                {
                    _task.ItemsRetrieved += new EventHandler<ItemsRetrievedEventArgs>(OnItemsRetrieved);
                    _task.ItemProcessed +=new EventHandler<ItemProcessedEventArgs>(OnItemProcessed);
                    _task.ItemProcessError +=new EventHandler<ItemProcessedEventArgs>(OnItemProcessError);
                }
            }
        }

        bool _logItemsRetrieved;
        /// <summary>
        /// Set to true to log a message to file for retrival of each record. This can create a long log much faster.
        /// </summary>
        public bool LogItemsRetrieved
        {
            get { return _logItemsRetrieved; }
            set { _logItemsRetrieved = value; }
        }

        private void OnItemsRetrieved(object sender, ItemsRetrievedEventArgs e)
        {
            if (_logItemsRetrieved)
            {
                // The sending task's type name is used as the trace category, so sender must not
                // be null.
                Log("Retrieved. " + e.ToString(), EventLogEntryType.Information, false, true, sender.GetType().Name);
            }
        }

        private void OnItemProcessed(object sender, ItemProcessedEventArgs e)
        {
            Log("Processed. " + e.ToString(), EventLogEntryType.Information, false, true, sender.GetType().Name);
        }

        private void OnItemProcessError(object sender, ItemProcessedEventArgs e)
        {
            // Processing errors are the only task events that reach the event log.
            Log("Process error. " + e.ToString(), EventLogEntryType.Error, true, true, sender.GetType().Name);
        }

        #endregion

    }
}
