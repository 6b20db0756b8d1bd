using MidaDex.Devices;

namespace MidaDex.Devices
{
    /// <summary>
    /// Each value is one bit, so a device's supported formats arrive as a bitwise OR; test
    /// membership with a mask, not equality.
    /// </summary>
    public enum WaveFormats
    {
        Format1M08 = 0x00000001,  //11.025kHz, Mono,   8-bit
        Format1S08 = 0x00000002,  //11.025kHz, Stereo, 8-bit
        Format1M16 = 0x00000004,  //11.025kHz, Mono,   16-bit
        Format1S16 = 0x00000008,  //11.025kHz, Stereo, 16-bit
        Format2M08 = 0x00000010,  //22.05kHz,  Mono,   8-bit
        Format2S08 = 0x00000020,  //22.05kHz,  Stereo, 8-bit
        Format2M16 = 0x00000040,  //22.05kHz,  Mono,   16-bit
        Format2S16 = 0x00000080,  //22.05kHz,  Stereo, 16-bit
        Format4M08 = 0x00000100,  //44.1kHz,   Mono,   8-bit
        Format4S08 = 0x00000200,  //44.1kHz,   Stereo, 8-bit
        Format4M16 = 0x00000400,  //44.1kHz,   Mono,   16-bit
        Format4S16 = 0x00000800,  //44.1kHz,   Stereo, 16-bit
    }
    
}
