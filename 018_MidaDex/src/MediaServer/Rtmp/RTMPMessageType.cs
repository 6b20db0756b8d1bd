/*
 * RTMP message type IDs as carried in the chunk message header. The values follow the protocol's
 * numbering, and MESSAGE_UNKNOWN takes 255, outside the other IDs listed.
 */
namespace MidaDex.MediaServer.Rtmp
{
    public enum RTMPMessageType
    {
        MESSAGE_CHUNK_SIZE = 1,
        MESSAGE_ABORT = 2,
        MESSAGE_ACK = 3,
        MESSAGE_USER_CONTROL = 4,
        MESSAGE_WINDOW_ACK_SIZE = 5,
        MESSAGE_PEER_BANDWIDTH = 6,
        MESSAGE_AUDIO = 8,
        MESSAGE_VIDEO = 9,
        MESSAGE_AMF3_DATA = 15,
        MESSAGE_AMF3_COMMAND = 17,
        MESSAGE_AMF0_DATA = 18,
        MESSAGE_AMF0_COMMAND = 20,
        MESSAGE_SHARED_OBJECT = 19,
        MESSAGE_AGGREGATE = 22,
        MESSAGE_UNKNOWN = 255,
    }
}
