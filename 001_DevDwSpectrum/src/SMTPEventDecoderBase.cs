/*
 * Base for decoders that turn raw mail text into an IncomingAlarm. Subclasses must supply the
 * date, event type and first input, and may override the rest, which default to -1 or an empty
 * string. FromString runs every decoder on the same text, each in its own try block, so one
 * failure is traced and replaced by a default while later fields are still filled.
 */
using System;
using System.Diagnostics;

using MidaDex.Types;

namespace DevDwSpectrum
{
  public abstract class SMTPEventDecoderBase : IncomingAlarm
  {
    public abstract DateTime DecodeDateTime( string smtpContent );
    public abstract int DecodeEventType( string smtpContent );
    public abstract int DecodeInput1( string smtpContent );
    public virtual int DecodeInput2( string smtpContent )
    {
      return -1;
    }
    public virtual string DecodeExtraInformation( string smtpContent )
    {
      return "";
    }
    public virtual string DecodeLocationInformation( string smtpContent )
    {
      return "";
    }
    public virtual string DecodeUrl( string smtpContent )
    {
      return "";
    }

    /// <summary>
    /// The order is date, type, both inputs, extra text, location, then URL. On failure the
    /// defaults are the current local time, -1 for numbers and an empty string for text, so no
    /// decoder exception escapes.
    /// </summary>
    public override void FromString( string data )
    {
      try
      {
        DateTimeOnServer = DecodeDateTime( data );
      }
      catch ( Exception e )
      {
        Trace.WriteLine( e );
        DateTimeOnServer = DateTime.Now;
      }
      try
      {
        ServerTypeEventNum = DecodeEventType( data );
      }
      catch ( Exception e )
      {
        Trace.WriteLine( e );
        ServerTypeEventNum = -1;
      }
      try
      {
        Input1 = DecodeInput1( data );
      }
      catch ( Exception e )
      {
        Trace.WriteLine( e );
        Input1 = -1;
      }
      try
      {
        Input2 = DecodeInput2( data );
      }
      catch ( Exception e )
      {
        Trace.WriteLine( e );
        Input2 = -1;
      }
      try
      {
        ExtraText = DecodeExtraInformation( data );
      }
      catch ( Exception e )
      {
        Trace.WriteLine( e );
        ExtraText = "";
      }
      try
      {
        Location = DecodeLocationInformation( data );
      }
      catch ( Exception e )
      {
        Trace.WriteLine( e );
        Location = "";
      }
      try
      {
        URL = DecodeUrl( data );
      }
      catch ( Exception e )
      {
        Trace.WriteLine( e );
        URL = "";
      }

    }

  }
}
