/*
 * Enumerations for the proxy: alarm kinds, media data kinds, rule inclusion, worker state bits,
 * worker kinds and session parameter kinds.
 */
using System;

namespace MidaDex.Proxy {
    public enum PLBAlarmType {
        OUTGOING_NETWORK_CONNECTION = 0x1,
        INCOMMING_NETWORK_CONNECTION = 0x2,
        DEVICE_RULE_VIOLATION = 0x3
    }

    public enum ProxyDataType {
        VIDEO = 1,
        AUDIO,
        OBJECT,
    }

    public enum RuleType {
        NONE = 0x0,
        INCLUDE = 0x1,
        EXCLUDE = 0x2
    }

    /// <summary>
    /// WorkerState values are single bits that can be combined, e.g. Connected | CameraLive gives
    /// 0x3; Idle is 0, meaning no bit is set.
    /// </summary>
    [Flags]
    public enum WorkerState {
        Idle = 0x0,
        Connected = 0x1,
        CameraLive = 0x2,
        CameraPlayback = 0x4,
        CameraSettingsSetSingle = 0x8,
        CameraSettingsSetMultiple = 0x10,
        CameraSettingsSetQuality = 0x20,
        AudioTxOn = 0x40,
        AudioRxOn = 0x80,
    }

    public enum WorkerType {
        Unicast,
        Multicast,
        Recorder
    }

    public enum SessionParameterType {
        NONE,
        CAMERA_NUMBER,
        CAMERA_NUMBERS,
        QUALITY,
        PLAYBACK
    }
}
