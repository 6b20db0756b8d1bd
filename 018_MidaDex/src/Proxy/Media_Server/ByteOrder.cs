/*
 * Byte order kinds; UNKNOWN is -1, BIG_ENDIAN 2, MIXED_ENDIAN 3.
 */
namespace MidaDex.Proxy.Media_Server {
    public enum ByteOrder {
        UNKNOWN = -1,
        LITTLE_ENDIAN = 1,
        BIG_ENDIAN,
        MIXED_ENDIAN
    }
}
