using System;
using System.Linq;
using System.Runtime.InteropServices;
public partial class AudioDecoder : IDisposable
{
    private unsafe AVFormatContext* formatContext;
    private OutputWrapper wrapper;
    private GCHandle handleToOutputWrapper;
    private object syncLock;
    private unsafe byte* audio_outbuf;
    private int audio_input_frame_size;
    private int audio_outbuf_size;
    private unsafe Int16* samples;

    /// <summary>
    /// Cleanup is reached only through explicit disposal; no finalizer is declared here to release
    /// the unmanaged pointers.
    /// </summary>
    protected virtual void Dispose( bool fDisposing )
    {
        if( fDisposing )
        {
            // Free other state (managed objects).
            Cleanup();
        }
    }

    public void Dispose()
    {
        // Runs the managed cleanup path before suppressing finalization.
        Dispose( true );
        // Take yourself off of the finalization queue 
        // to prevent finalization code for this object 
        // from executing a second time.
        GC.SuppressFinalize( this );
    }
}
