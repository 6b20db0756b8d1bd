/*
 * Holds VolumeTx and VolumeRx for XML root "Audio"; the constructor sets both to -1, the NoValue
 * marker, outside IntRange 0–100, and the setters check neither.
 */
namespace MidaDex.Types.Meta {
using System;
using System.Xml.Serialization;
[XmlRoot("Audio")]
[System.Diagnostics.DebuggerStepThrough]
public class MetaAudio : Metadata {
    public MetaAudio ()
    {
        _volRx = -1;
        _volTx = -1;
    }
    private Int32 _volTx;
    [NoValue(-1)]
    [IntRange(0, 100)]
    public Int32 VolumeTx {
        get { return _volTx; }
        set { _volTx = value; }
    }

    private Int32 _volRx;
    [NoValue(-1)]
    [IntRange(0, 100)]
    public Int32 VolumeRx {
        get { return _volRx; }
        set { _volRx = value; }
    }
}
}
