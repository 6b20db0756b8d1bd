/*
 * Enumerations for the fields of an FLV audio tag: sound format, rate, sample size, channel layout
 * and AAC packet type. Each number is the code that field carries. AACPacketType adds an
 * out-of-range marker below the real codes.
 */
namespace MidaDex.MediaServer.Rtmp
{
    public enum SoundFormat
    {
        PCMPlatformEndian = 0,
        ADPCM = 1,
        MP3 = 2,
        PCMLittleEndian = 3,
        Nellymoser16 = 4,
        Nellymoser8 = 5,
        Nellymoser = 6,
        ALAW = 7,
        MULAW = 8,
        Reserved = 9,
        AAC = 10,
        SPEEX = 11,
        MP3_8kHz = 12,
        DeviceSpecific = 13,
    }

    public enum SoundRate
    {
        kHz55 = 0,
        kHz11 = 1,
        kHz22 = 2,
        kHz44 = 3,
    }

    public enum SoundSize
    {
        Snd8Bit = 0,
        Snd16Bit = 1,
    }

    public enum SoundType
    {
        SndMono = 0,
        SndStereo = 1,
    }

    public enum AACPacketType
    {
        UNKNOWN = -1, // this is our invalid packet type
        AACSequenceHeader = 0,
        AACRaw = 1,
    }
}
