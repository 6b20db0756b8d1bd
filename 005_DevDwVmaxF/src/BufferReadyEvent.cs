namespace DevDwVmaxF
{
    /// <summary>
    /// Raised by AudioBuffer with each full chunk of audio.
    /// </summary>
    public delegate void BufferReadyEvent(byte[] data);
}
