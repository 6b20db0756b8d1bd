namespace MidaDex.MediaServer.Rtmp
{
    // values are important, as these are the tag type codes
    public enum FLVTagType
    {
        /// <summary>
        /// These values are the tag type codes written into the stream.
        /// </summary>
        VIDEO = 9,
        AUDIO = 8,
        SCRIPTDATAOBJECT = 18,
    }
}
