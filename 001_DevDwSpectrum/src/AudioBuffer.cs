/*
 * Collects written bytes in a memory stream. Once at least AmountRequired bytes are pending, it
 * raises BufferReady with as many fixed-size chunks as fit and keeps the shorter tail for the next
 * write. Write and Flush lock on the instance, so chunking never overlaps a reset.
 */
using System;
using System.IO;

namespace DevDwSpectrum
{
  public class AudioBuffer : IDisposable
  {
    public event BufferReadyEvent BufferReady;

    public AudioBuffer( int amountRequired )
    {
      Buffer = new MemoryStream();
      AmountRequired = amountRequired;
    }
    public MemoryStream Buffer { get; private set; }
    public int AmountRequired { get; set; }
    /// <summary>
    /// Chunking only starts once the total reaches AmountRequired; e.g. with AmountRequired 100, 30
    /// pending bytes plus a 250-byte write give 280, which raises BufferReady twice with 100-byte
    /// chunks and keeps 80.
    /// </summary>
    public void Write( byte[] data, int length )
    {
      lock ( this )
      {
        Buffer.Write( data, 0, length );
        if ( Buffer.Length < AmountRequired )
        {
          return;
        }
        long toRead = Buffer.Length;
        // The append left the position at the end, so rewind to read from the oldest pending byte.
        Buffer.Seek( 0, SeekOrigin.Begin );
        while ( toRead >= AmountRequired )
        {
          // Each chunk gets its own array, so a handler may keep it after the event returns.
          byte[] toBeRead = new byte[ AmountRequired ];
          int read = Buffer.Read( toBeRead, 0, toBeRead.Length );
          toRead -= read;

          if ( BufferReady != null )
          {
            BufferReady( toBeRead );
          }
        }
        //nothing remaining in stream
        if ( toRead == 0 )
        {
          //reset buffer
          Buffer.Seek( 0, SeekOrigin.Begin );
          Buffer.SetLength( 0 );
        }
        else
        {
          //remaining data in stream: remaining < amountRequired
          byte[] remainingData = new byte[ toRead ];
          Buffer.Read( remainingData, 0, remainingData.Length );
          Buffer.Seek( 0, SeekOrigin.Begin );
          // Moving the leftover to the front and truncating leaves the stream holding only unsent
          // bytes.
          Buffer.Write( remainingData, 0, remainingData.Length );
          Buffer.SetLength( remainingData.Length );
        }
      }
    }
    /// <summary>
    /// Discards pending data without raising BufferReady; like Write it takes the lock.
    /// </summary>
    public void Flush()
    {
      lock ( this )
      {
        //reset buffer
        Buffer.Seek( 0, SeekOrigin.Begin );
        Buffer.SetLength( 0 );
      }
    }
    public void Dispose()
    {
      Buffer.Dispose();
    }
  }
}
