using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

/// <summary>
/// Owns only the file streams among the outputs it wraps; other stream types are left open for
/// their creators.
/// </summary>
class OutputWrapper : IDisposable
{
    public IEnumerable<Stream> outputStreams;

    public OutputWrapper( IEnumerable<Stream> streams )
    {
        outputStreams = streams;
    }

    private void Cleanup()
    {
        FileStream fileStream = null;
        if( outputStreams != null )
        {
            // Streams that are not FileStream are skipped, so a null or empty sequence closes
            // nothing.
            foreach( Stream s in outputStreams )
            {
                fileStream = s as FileStream;
                if( fileStream != null )
                {
                    fileStream.Close();
                    fileStream.Dispose();
                }
            }
        }
    }

    protected virtual void Dispose( bool fDisposing )
    {
        // Only an explicit Dispose reaches Cleanup, because other managed objects may already be
        // finalized otherwise.
        if( fDisposing )
        {
            // Free other state (managed objects).
            Cleanup();
        }
    }

    public void Dispose()
    {
        Dispose( true );
        // Take yourself off of the finalization queue 
        // to prevent finalization code for this object 
        // from executing a second time.
        GC.SuppressFinalize( this );
    }
}
