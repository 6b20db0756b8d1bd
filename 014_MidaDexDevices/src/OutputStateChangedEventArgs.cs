/*
 * Event data that reports an output's number and its new OutputState, both fixed at construction.
 * Alongside it are mutable holders for notification recipients and for a message to send them.
 * NotificationMessage pairs a Recipients array with a single Message. None of these classes
 * validate or copy the values they store.
 */
using System;

namespace MidaDex.Devices {
    [System.Diagnostics.DebuggerStepThrough]
    public class OutputStatusEventArgs : EventArgs {
        private int _outputNumber;
        private OutputState _state;

        public int OutputNumber {
            get { return this._outputNumber; }
        }

        public OutputState State {
            get { return this._state; }
        }

        /// <summary>
        /// Both values are stored without checks; any int, including zero or a negative number, is
        /// accepted as the output number.
        /// </summary>
        public OutputStatusEventArgs(int OutputNumber, OutputState NewState) {
            _outputNumber = OutputNumber;
            _state = NewState;
        }
    }

    public class Recipient {
        string _fullname;
        string _externalID;
        string _email;
        string _telephone;

        public string Fullname {
            get { return _fullname; }
            set { _fullname = value; }
        }

        public string ExternalID {
            get { return _externalID; }
            set { _externalID = value; }
        }

        public string Email {
            get { return _email; }
            set { _email = value; }
        }

        public string Telephone {
            get { return _telephone; }
            set { _telephone = value; }
        }
    }

    public class NotificationMessage {
        Recipient[] _recipient;
        Message _message;

        public Recipient[] Recipients {
            get { return _recipient; }
            set { _recipient = value; }
        }

        public Message Message {
            get { return _message; }
            set { _message = value; }
        }
    }
}
