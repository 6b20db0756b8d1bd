/*
 * Tags bytes passed through DataAvailable as video or audio.
 */
namespace DeviceProxyIPC
{
    public enum DataType
    {
        Video = 1,
        Audio = 2,
    }
}
