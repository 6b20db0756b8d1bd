/*
 * Declares five exception types for connection, camera, PTZ, relay and audio failures. Each only
 * passes a message to System.Exception, so callers can catch them by type to tell these failure
 * areas apart.
 */
using System;

namespace DevDwSpectrum
{
  #region Exceptions

  public class ConnectionException : System.Exception
  {
    public ConnectionException( String message ) : base( message ) { }
  }
  public class CameraException : System.Exception
  {
    public CameraException( String message ) : base( message ) { }
  }
  public class PTZException : System.Exception
  {
    public PTZException( String message ) : base( message ) { }
  }
  public class RelayException : System.Exception
  {
    public RelayException( String message ) : base( message ) { }
  }
  public class AudioException : System.Exception
  {
    public AudioException( String message ) : base( message ) { }
  }
  #endregion
}
