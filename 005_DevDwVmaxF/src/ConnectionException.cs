/*
 * Exception type for connection failures; it carries only a message.
 */
using System;

namespace DevDwVmaxF
{
    public class ConnectionException : Exception
    {
        public ConnectionException(string message)
            : base(message)
        {
        }
    }
}
