/*
 * AMF0 type markers stored as bytes. Each value is the marker byte written before an encoded
 * value, so the numbers must stay as they are.
 */
namespace MidaDex.MediaServer.Rtmp
{
    public enum AMF0Type : byte
    {
        AMF_NUMBER = 0,
        AMF_BOOLEAN = 1,
        AMF_STRING = 2,
        AMF_OBJECT = 3,
        AMF_NULL = 5,
        AMF_UNDEFINED = 6,
        AMF_REFERENCE = 7,
        AMF_ASSOCIATIVE_ARRAY = 8,
        AMF_END_OF_OBJECT = 9,
        AMF_ARRAY = 10,
        AMF_DATE_TIME = 11,
        AMF_LONG_STRING = 12,
        AMF_XML = 15,
        AMF_CUSTOM_CLASS = 16,
        AMF_AMF3_TAG = 17,
    }
}
