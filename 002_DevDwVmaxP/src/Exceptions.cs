/*
 * Five exception types, one each for connection, camera, PTZ, relay and audio failures; each only
 * carries a message to the base Exception, so callers can catch them by category.
 */
using System;

namespace DevDwVmaxP
{
    public class ConnectionException : Exception
    {
        public ConnectionException(string message) : base(message) { }
    }

    public class CameraException : Exception
    {
        public CameraException(string message) : base(message) { }
    }

    public class PTZException : Exception
    {
        public PTZException(string message) : base(message) { }
    }

    public class RelayException : Exception
    {
        public RelayException(string message) : base(message) { }
    }

    public class AudioException : Exception
    {
        public AudioException(string message) : base(message) { }
    }
}
