/*
 * Marks media as video or audio, numbered from zero, unlike DataType.
 */
namespace MidaDex.MediaServer.Rtmp
{
    public enum MediaTypes
    {
        Video = 0,
        Audio = 1,
    }
}
