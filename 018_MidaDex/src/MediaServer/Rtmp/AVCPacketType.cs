/*
 * AVC packet kinds in FLV video tags: sequence header, NAL unit, end of sequence.
 */
namespace MidaDex.MediaServer.Rtmp
{
    public enum AVCPacketType
    {
        AVCSequenceHeader = 0,
        AVCNALU = 1,
        AVCEndOfSequence = 2,
    }
}
