/*
 * Shared enumerations for the device contracts: output state and type, quality and speed steps,
 * connection status, mouse actions, window messages, audio capabilities, codec tags and zoom. They
 * hold no logic; their numeric values matter when they are cast, stored or combined.
 */
using System;

namespace MidaDex.Devices
{
    public enum MouseAction
    {
        Move,
        Left,
        Right,
        Middle
    }

    public enum OutputState
    {
        On,
        Off,
        /// <summary>
        /// Unknown is last, so a zero-initialised OutputState reads as On rather than Unknown.
        /// </summary>
        Unknown
    }

    public enum OutputType
    {
        Output,
        Reader
    }

    public enum Quality
    {
        Lowest,
        Low,
        Medium,
        High,
        Highest
    }

    public enum QualityMeta
    {
        /// <summary>
        /// Default takes -1, so Lowest to Highest keep 0 to 4 and line up with Quality: casting
        /// Quality.High (3) gives QualityMeta.High.
        /// </summary>
        Default = -1,
        Lowest,
        Low,
        Medium,
        High,
        Highest
    }
    
    /// <summary>
    /// Device status enumeration for tracking component connection status
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// Disconnected is 0, so a default Status starts as Disconnected.
        /// </summary>
        Disconnected,
        Connected,
        Disconnecting,
        Connecting,
        ConnectionFailed
    }

    public enum Speed
    {
        Slowest,
        Slow,
        Medium,
        Fast,
        Fastest
    }

    public enum SpeedMeta
    {
        /// <summary>
        /// Same layout as QualityMeta: Default is -1, and Slowest to Fastest match Speed's 0 to 4.
        /// </summary>
        Default = -1,
        Slowest,
        Slow,
        Medium,
        Fast,
        Fastest
    }

    public enum WM
    {
        Char = 0x0102,
        Clear = 0x0303,
        Close = 0x0010,
        Command = 0x0111,
        Copy = 0x0301,
        Cut = 0x0300,
        Enable = 0x0A,
        GetTextLength = 0x0E,
        Hotkey = 0x0312,
        KeyDown = 0x0100,
        KeyUp = 0x0101,
        LButtonDoubleClick = 0x0203,
        LButtonDown = 0x0201,
        LButtonUp = 0x0202,
        MButtonDoubleClick = 0x0209,
        MButtonDown = 0x0207,
        MButtonUp = 0x0208,
        MenuSelect = 0x011F,
        MouseMove = 0x0200,
        Null = 0x0000,
        Paste = 0x0302,
        Quit = 0x12,
        ReplaceSelection = 0xC2,
        RButtonDoubleClick = 0x0206,
        RButtonDown = 0x0204,
        RButtonUp = 0x0205,
        SetSelection = 0xB1,
        SystemKeyDown = 0x104,
        SystemKeyUp = 0x105,
        /// <summary>
        /// User (0x0400) marks the start of the range left for application-defined messages.
        /// </summary>
        User = 0x0400
    }

    /// <summary>
    /// Each member is a separate bit, so capabilities combine with OR: Volume | LRVolume is 12, and
    /// None (0) means no capability.
    /// </summary>
    [Flags]
    public enum WaveCaps
    {
        None = 0,
        Pitch = 1,
        PlaybackRate = 2,
        Volume = 4,
        LRVolume = 8,
        Sync = 16,
        SampleAccurate = 32,
        DirectSound = 64
    }

    public enum WaveCodec
    {
        Unknown = 0x0000,
        Pcm = 0x0001,
        ADPcm = 0x0002,
        ALaw = 0x0006,
        ULaw = 0x0007,
        G723ADPcm = 0x0014,
        DolbyAC2 = 0x0030,
        Gsm610 = 0x0031,
        MsnAudio = 0x0032,
        G721ADPcm = 0x0040,
        G728Celp = 0x0041,
        ItuTG726 = 0x0045,
        Mpeg = 0x0050,
        MpegLayer3 = 0x0055,
        G726ADPcm = 0x0064,
        G722ADPcm = 0x0065,
        LHCodec = 0x1100
    }

    public enum Zoom
    {
        None,
        Tele,
        Wide
    }
}
