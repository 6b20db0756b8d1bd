/// <summary>
/// Configuration used to send to an encoder.
/// </summary>
public class VideoCodecConfig
{
    /// <summary>
    /// Frame gop.
    /// </summary>
    public int gopSize;
    /// <summary>
    /// Frame height.
    /// </summary>
    public int height;
    /// <summary>
    /// Frame width.
    /// </summary>
    public int width;
    /// <summary>
    /// Minimum quality.
    /// </summary>
    public int qMin;
    /// <summary>
    /// Maximum quality.
    /// </summary>
    public int qMax;

    /// <summary>
    /// Initializes a new instance of the VideoCodecConfig class.
    /// </summary>
    /// <param name="width">Frame width</param>
    /// <param name="height">Frame height</param>
    /// <param name="gopSize">Frame gop</param>
    /// <param name="qMin">Minimum quality</param>
    /// <param name="qMax">Maximum quality</param>
    public VideoCodecConfig(int width, int height, int gopSize, int qMin, int qMax)
    {
        // Every field is set by this overload, so it is the only constructor that gives qMin and
        // qMax a value other than zero.
        this.width = width;
        this.height = height;
        this.gopSize = gopSize;
        this.qMin = qMin;
        this.qMax = qMax;
    }

    /// <summary>
    /// Initializes a new instance of the VideoCodecConfig class.
    /// </summary>
    /// <param name="width">Frame width</param>
    /// <param name="height">Frame height</param>
    /// <param name="gopSize">Frame gop</param>
    public VideoCodecConfig(int width, int height, int gopSize)
    {
        // qMin and qMax stay at zero here, so any caller that needs limits must set them itself.
        this.width = width;
        this.height = height;
        this.gopSize = gopSize;
    }

    /// <summary>
    /// Initializes a new instance of the VideoCodecConfig class.
    /// </summary>
    /// <param name="width">Frame width</param>
    /// <param name="height">Frame height</param>
    public VideoCodecConfig(int width, int height)
    {
        this.width = width;
        this.height = height;
        // Without an explicit GOP size, this uses 5.
        gopSize = 5;
    }
}
