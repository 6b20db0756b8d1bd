/*
 * Holds native encoding state: an output wrapper with its GCHandle, a lock object, a format
 * context, and a sample buffer plus an output buffer with their sizes; Dispose(true) hands cleanup
 * to DoDispose.
 */
using System;
using System.Runtime.InteropServices;

public unsafe partial class FLVAudioEncoder : IDisposable
{

    #region Public Methods (3) 

    #region IDisposable Members
    protected virtual void Dispose(bool e)
    {
        if (e)
        {
            DoDispose();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
    #endregion

    #endregion Public Methods 

    private OutputWrapper wrapper;
    GCHandle handleToOutputWrapper;
    private object syncLock;

    private AVFormatContext *formatContext;

    byte* audio_outbuf;
    int audio_input_frame_size;
    int audio_outbuf_size;
    short* samples;
}
