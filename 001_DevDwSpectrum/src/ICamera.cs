/*
 * Delegate type through which the audio buffer hands over each filled block.
 */
namespace DevDwSpectrum
{
    public delegate void BufferReadyEvent(byte[] data);
}
