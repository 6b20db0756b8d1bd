/*
 * RTMP chunk header formats, from a full new header down to a continuation header.
 */
namespace MidaDex.MediaServer.Rtmp
{
    public enum HeaderType
    {
        HeaderNew = 0,
        HeaderSameSource = 1,
        HeaderTimerChange = 2,
        HeaderContinue = 3,
    }
}
