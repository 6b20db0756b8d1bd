/*
 * Event codes of RTMP user control messages, such as stream begin and ping, with UNKNOWN at 255.
 */
namespace MidaDex.MediaServer.Rtmp
{
    public enum RTMPMessageUserControlEventType
    {
        STREAM_BEGIN = 0,
        STREAM_EOF = 1,
        STREAM_DRY = 2,
        SET_BUFFER_LENGTH = 3,
        STREAM_IS_RECORDED = 4,
        PING_REQUEST = 6,
        PING_RESPONSE = 7,
        STREAM_BUFFER_READY = 32,
        UNKNOWN = 255,
    }
}
