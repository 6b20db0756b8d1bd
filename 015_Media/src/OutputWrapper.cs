using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

/// <summary>
/// Wraps an output stream.
/// </summary>
class OutputWrapper: IDisposable {
    /// <summary>
    /// The instance keeps this sequence and enumerates it again on Dispose, so a lazy query is
    /// evaluated a second time there.
    /// </summary>
    public IEnumerable<Stream> outputStreams;

    public OutputWrapper(IEnumerable<Stream> streams)
    {
        this.outputStreams = streams;
    }

    /// <summary>
    /// Disposes any managed resources created by this instance.
    /// </summary>
    /// <param name="disposing">True if being called from a managed Dispose.</param>
    protected virtual void Dispose(bool disposing)
    {
        // Call Dispose from a managed place (IDisposable.Dispose)
        if (disposing)
        {
            FileStream fileStream;
            if (this.outputStreams != null)
            {
                foreach (Stream stream in this.outputStreams)
                {
                    // Only FileStream instances are closed; every other stream type is left to its
                    // owner.
                    fileStream = stream as FileStream;
                    if (fileStream != null)
                    {
                        // Close and Dispose release the same handle, and calling both does no
                        // harm.
                        fileStream.Close();
                        fileStream.Dispose();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Dispose of any resources used by this instance.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);

        // Tell the GC that the Finalize process no longer needs
        // to be run for this object.
        GC.SuppressFinalize(this);
    }
}
