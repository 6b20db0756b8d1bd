/*
 * FLV video codec IDs, numbered as the codec field in video tags.
 */
namespace MidaDex.MediaServer.Rtmp
{
    public enum CodecId
    {
        Jpeg = 1,
        H263 = 2,
        ScreenVideo = 3,
        On2VP6 = 4,
        On2VP6WithAlpha = 5,
        ScreenVideoV2 = 6,
        H264AVC = 7,
    }
}
