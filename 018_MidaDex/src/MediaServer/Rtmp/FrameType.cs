/*
 * FLV video frame types, numbered as the frame type field in video tags.
 */
namespace MidaDex.MediaServer.Rtmp
{
    public enum FrameType
    {
        KeyFrame = 1,
        InterFrame = 2,
        DisposableInterFrame = 3,
        GeneratedKeyFrame = 4,
        VideoInfoOrCommandFrame = 5,
    }
}
