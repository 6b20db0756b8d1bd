/*
 * Event data carrying one Direction value that is fixed at construction and exposed through a
 * read-only Action property. The debugger steps through its members.
 */
using System;

namespace MidaDex.Devices
{
    [System.Diagnostics.DebuggerStepThrough]
    public class MoveEventArgs : EventArgs
    {
        private Direction _action;

        public MoveEventArgs(Direction action)
        {
            _action = action;
        }

        public Direction Action
        {
            get { return _action; }
        }
    }
}
