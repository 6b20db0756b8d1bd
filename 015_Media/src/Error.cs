/*
 * Maps negative FFmpeg error codes to fixed English messages. A private nested class holds the
 * codes as compile-time constants so that the public switch can use them as case labels. The
 * lookup keeps no state and allocates nothing beyond the literal strings, so it can be called from
 * any thread.
 */
using System.Text;


/// <summary>
/// Utility methods interacting with FFMpeg error codes
/// </summary>
public static class Error
{
    /// <summary>
    /// FFMpeg error codes.
    /// </summary>
    private static class AV_ERROR
    {
        /// <summary>
        /// These must stay const rather than static readonly, because switch case labels need
        /// compile-time constants. Each value must also be distinct, or the switch below will not
        /// compile.
        /// </summary>
        public const int AVERROR_BSF_NOT_FOUND = -1179861752;
        public const int AVERROR_BUG = -558323010;
        public const int AVERROR_DECODER_NOT_FOUND = -1128613112;
        public const int AVERROR_DEMUXER_NOT_FOUND = -1296385272;
        public const int AVERROR_ENCODER_NOT_FOUND = -1129203192;
        public const int AVERROR_EOF = -541478725;
        public const int AVERROR_EXIT = -1414092869;
        public const int AVERROR_FILTER_NOT_FOUND = -1279870712;
        public const int AVERROR_INVALIDDATA = -1094995529;
        public const int AVERROR_MUXER_NOT_FOUND = -1481985528;
        public const int AVERROR_OPTION_NOT_FOUND = -1414549496;
        public const int AVERROR_PATCHWELCOME = -1163346256;
        public const int AVERROR_PROTOCOL_NOT_FOUND = -1330794744;
        public const int AVERROR_STREAM_NOT_FOUND = -1381258232;
    }

    /// <summary>
    /// Converts an FFMpeg error code to its error message.
    /// </summary>
    /// <param name="error">Error code to convert.</param>
    /// <returns>Error message associated with the error code.</returns>
    public static string ErrorCodeToString(int error)
    {
        // Every branch assigns message, including default, so the compiler's definite-assignment
        // check passes before the single return.
        string message;
        switch (error)
        {
            case AV_ERROR.AVERROR_BSF_NOT_FOUND:
                message = "Bitstream filter not found";
                break;
            case AV_ERROR.AVERROR_BUG:
                // AVERROR_BUG2 has no constant in the table above, so that code reaches the
                // default branch and returns "Unknown error".
                message = "Internal bug, also see AVERROR_BUG2";
                break;
            case AV_ERROR.AVERROR_DECODER_NOT_FOUND:
                message = "Decoder not found";
                break;
            case AV_ERROR.AVERROR_DEMUXER_NOT_FOUND:
                message = "Demuxer not found";
                break;
            case AV_ERROR.AVERROR_ENCODER_NOT_FOUND:
                message = "Encoder not found";
                break;
            case AV_ERROR.AVERROR_EOF:
                message = "End of file";
                break;
            case AV_ERROR.AVERROR_EXIT:
                message = "Immediate exit was requested; the called function should not be restarted";
                break;
            case AV_ERROR.AVERROR_FILTER_NOT_FOUND:
                message = "Filter not found";
                break;
            case AV_ERROR.AVERROR_INVALIDDATA:
                message = "Invalid data found when processing input";
                break;
            case AV_ERROR.AVERROR_MUXER_NOT_FOUND:
                message = "Muxer not found";
                break;
            case AV_ERROR.AVERROR_OPTION_NOT_FOUND:
                message = "Option not found";
                break;
            case AV_ERROR.AVERROR_PATCHWELCOME:
                message = "Not yet implemented in FFmpeg";
                break;
            case AV_ERROR.AVERROR_PROTOCOL_NOT_FOUND:
                message = "Protocol not found";
                break;
            case AV_ERROR.AVERROR_STREAM_NOT_FOUND:
                message = "Stream not found";
                break;
            // Any code not listed, such as 0, a positive byte count or an unlisted negative code,
            // returns "Unknown error" and throws nothing. A caller cannot tell an unlisted code
            // apart from success by the message alone.
            default:
                message = "Unknown error";
                break;
        }

        return message;
    }
}
