/*
 * Parses the raw text of one alarm notification email into a date, an event type and extra text.
 * fromBase64 cuts out the base64 body that comes before the first image part, decodes it as UTF-8
 * and strips double quotes, which is why the style patterns contain no quotes. DecodeDateTime and
 * DecodeExtraInformation then match fixed inline-styled tags in that HTML, while DecodeEventType
 * reads the Subject header of the raw text. Exceptions thrown here are caught by
 * SMTPEventDecoderBase.FromString.
 */
using System;
using System.Text.RegularExpressions;
using System.Globalization;

namespace DevDwSpectrum
{
  class DwSpectrumEventDecoder : SMTPEventDecoderBase
  {

    #region Public interface

    public override DateTime DecodeDateTime( string smtpContent )
    {
      string decodedString = fromBase64( smtpContent );
      // The result is built from the whole match text, not from the named group.
      Match match = Regex.Match( decodedString, @"<i style=margin: 0;padding: 0;font-family: &quot;Helvetica Neue&quot;, &quot;Helvetica&quot;, Helvetica, Arial, sans-serif>(?<detetime>.*?)<" );
      if ( !match.Success )
      {
        // If the tag is absent, the current local time is used instead of failing.
        return DateTime.Now;
      }
      //remove html tags
      string s = match.Value.Replace( @"<i style=margin: 0;padding: 0;font-family: &quot;Helvetica Neue&quot;, &quot;Helvetica&quot;, Helvetica, Arial, sans-serif>", "" );
      s = s.Replace( @"<", "" );
      // After the first four characters are dropped, the rest must fit MMM dd yyyy HH:mm:ss in
      // invariant culture, or ParseExact throws.
      s = s.Remove( 0, 4 );
      DateTime res = DateTime.ParseExact( s, "MMM dd yyyy HH:mm:ss", CultureInfo.InvariantCulture );
      return res;
    }

    public override int DecodeEventType( string smtpContent )
    {
      // The whole text is upper-cased so the header matches in any case, and the capture runs up
      // to a carriage return.
      Match match = Regex.Match( smtpContent.ToUpper(), @"SUBJECT: (?<type>.*)\r" );
      if ( !match.Success )
      {
        return (int) EventTypes.UnknownEvent;
      }
      string s = match.Groups[ "type" ].Value;
      // The checks run in order and the first hit wins; e.g. a subject containing both NETWORK and
      // DISCONNECT maps to DeviceDisconnected.
      if ( s.ToUpper().Contains( "MOTION" ) )
        return (int) EventTypes.MotionOnCamera;
      if ( s.ToUpper().Contains( "INPUT" ) )
        return (int) EventTypes.InputSignalOnDevice;
      if ( s.ToUpper().Contains( "DISCONNECT" ) )
        return (int) EventTypes.DeviceDisconnected;
      if ( s.ToUpper().Contains( "STORAGE" ) )
        return (int) EventTypes.StorageFailure;
      if ( s.ToUpper().Contains( "NETWORK" ) )
        return (int) EventTypes.NetworkIssue;
      if ( s.ToUpper().Contains( "IP CONFLICT" ) )
        return (int) EventTypes.DeviceIPConflict;
      if ( s.ToUpper().Contains( "SERVER FAILURE" ) )
        return (int) EventTypes.ServerFailure;
      if ( s.ToUpper().Contains( "SERVER CONFLICT" ) )
        return (int) EventTypes.ServerConflict;
      if ( s.ToUpper().Contains( "SERVER STARTED" ) )
        return (int) EventTypes.ServerStarted;
      if ( s.ToUpper().Contains( "LICENSE" ) )
        return (int) EventTypes.LicenseIssue;
      if ( s.ToUpper().Contains( "ARCHIVE" ) )
        return (int) EventTypes.ArchiveBackupFinished;
      return (int) EventTypes.UnknownEvent;
    }

    public override int DecodeInput1( string smtpContent )
    {
      // No input number is extracted for these events.
      return -1;
    }

    public override string DecodeExtraInformation( string smtpContent )
    {

      string decodedString = fromBase64( smtpContent );
      Match match = Regex.Match( decodedString, @"<h5 style=margin: 0;padding: 0;font-family: &quot;HelveticaNeue-Light&quot;, &quot;Helvetica Neue Light&quot;, &quot;Helvetica Neue&quot;, Helvetica, Arial, &quot;Lucida Grande&quot;, sans-serif;line-height: 1.1;margin-bottom: 15px;color: #000;font-weight: 900;font-size: 17px>(?<subject>.*?)<" );
      if ( !match.Success )
      {
        // The base version returns an empty string.
        return base.DecodeExtraInformation( smtpContent );
      }
      //remove html tags
      string s = match.Value.Replace( @"<h5 style=margin: 0;padding: 0;font-family: &quot;HelveticaNeue-Light&quot;, &quot;Helvetica Neue Light&quot;, &quot;Helvetica Neue&quot;, Helvetica, Arial, &quot;Lucida Grande&quot;, sans-serif;line-height: 1.1;margin-bottom: 15px;color: #000;font-weight: 900;font-size: 17px>", "" );
      // Drops the trailing "<" that the pattern captures.
      s = s.Remove( s.Length - 1 );
      //example Subject: Input Signal: 1 on Axis M1065-L (10.1.30.151)
      //Axis M1065-L (10.1.30.151)
      string[] extraParts = s.Split( ':' );
      // With no colon, the whole heading is kept; otherwise only the text between the first and
      // second colon is kept, minus its first character, e.g. "Motion: Cam A" becomes "Cam A".
      // Remove throws if that part is empty.
      string extra = extraParts[ 0 ];
      if ( extraParts.Length > 1 )
      {
        extra = extraParts[ 1 ];
        extra = extra.Remove( 0, 1 );
      }

      return extra;
    }
    #endregion

    #region Private interface
    private string fromBase64( string smtpContent )
    {
      //first lets retrieve base64 content
      int htmlEnd = smtpContent.IndexOf( "Content-Type: image/" );
      // Keeps everything before the first image part plus the final character; IndexOf returns -1
      // if there is no image part, and Remove then throws.
      string smtpContent1 = smtpContent.Remove( htmlEnd, smtpContent.Length - htmlEnd - 1 );

      int base64Start = smtpContent1.IndexOf( "Content-Transfer-Encoding: base64" );
      // Skips the header and the four characters after it.
      string smtpContent2 = smtpContent1.Remove( 0, base64Start + "Content-Transfer-Encoding: base64".Length + 4 );
      // Drops the last 39 characters; FromBase64String throws if the rest is not valid base64.
      string base64Content = smtpContent2.Remove( smtpContent2.Length - 38 - 1, 39 );
      byte[] subjectData = Convert.FromBase64String( base64Content );
      string decodedString = System.Text.Encoding.UTF8.GetString( subjectData );

      //Replace escaped characters
      string decodedString2 = decodedString.Replace( @"""", "" );
      return decodedString2;
    }
    #endregion
    /// <summary>
    /// UnknownEvent is -1 and the rest count up from 1 in declaration order, so
    /// ArchiveBackupFinished is 11; DecodeEventType returns these values as ints.
    /// </summary>
    private enum EventTypes { UnknownEvent = -1, MotionOnCamera = 1, InputSignalOnDevice, DeviceDisconnected, StorageFailure, NetworkIssue, DeviceIPConflict, ServerFailure, ServerConflict, ServerStarted, LicenseIssue, ArchiveBackupFinished };

  }
}
