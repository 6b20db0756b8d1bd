/*
 * Plain data classes describing one device and its peripherals, with no logic of their own.
 * DeviceConfiguration holds the connection settings and one array per kind of peripheral. Cameras,
 * relays and audio channels share the IDeviceConfigurationPeripheral shape of name, input, sync
 * identifier, extra value and features, and each adds its own fields. An alarm stands apart: it
 * has a Title instead of a Name, two inputs, a linked camera input, a priority flag and an event
 * type. Cameras also carry their PTZ flag and a list of presets.
 */
using System;

namespace MidaDex.Devices
{
    /// <summary>
    /// A device and its peripherals, as IDeviceConfigurationGet lists them; the worker sends it as XML.
    /// </summary>
    [Serializable]
    public class DeviceConfiguration
    {
        public string Name { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string ExtraValue { get; set; }
        /// <summary>
        /// Each kind of peripheral has its own typed array, so code reading a device walks each
        /// array separately.
        /// </summary>
        public DeviceConfigurationCamera[] Cameras { get; set; }
        public DeviceConfigurationRelay[] Relays { get; set; }
        public DeviceConfigurationAudio[] Audios { get; set; }
        public DeviceConfigurationAlarm[] Alarms { get; set; }
    }

    /// <summary>
    /// [Serializable] is not passed on to the types a class refers to, so each class in the graph
    /// carries it for runtime serialization.
    /// </summary>
    [Serializable]
    public class DeviceConfigurationCamera : IDeviceConfigurationPeripheral
    {
        public string Name { get; set; }
        public int Input1 { get; set; }
        public string SyncIdentifier { get; set; }
        public string ExtraValue { get; set; }
        public DeviceFeature[] Features { get; set; }
        public bool HasPTZ { get; set; }
        public DeviceConfigurationPreset[] Presets { get; set; }
    }

    [Serializable]
    public class DeviceConfigurationPreset
    {
        public string Name { get; set; }
        public int Position { get; set; }
    }

    [Serializable]
    public class DeviceConfigurationRelay : IDeviceConfigurationPeripheral
    {
        public string Name { get; set; }
        public int Input1 { get; set; }
        public int Input2 { get; set; }
        public string SyncIdentifier { get; set; }
        public string ExtraValue { get; set; }
        public DeviceFeature[] Features { get; set; }
        /// <summary>
        /// The relay is the only peripheral here with a Type string and a second input.
        /// </summary>
        public string Type { get; set; }
    }

    [Serializable]
    public class DeviceConfigurationAudio : IDeviceConfigurationPeripheral
    {
        public string Name { get; set; }
        public int Input1 { get; set; }
        public string SyncIdentifier { get; set; }
        public string ExtraValue { get; set; }
        public DeviceFeature[] Features { get; set; }
    }

    /// <summary>
    /// The alarm does not implement IDeviceConfigurationPeripheral, so code that handles
    /// peripherals through that interface does not see alarms.
    /// </summary>
    [Serializable]
    public class DeviceConfigurationAlarm
    {
        public string Title { get; set; }
        public int Input1 { get; set; }
        public int Input2 { get; set; }
        public string SyncIdentifier { get; set; }
        public string ExtraValue { get; set; }
        public int LinkedCameraInput { get; set; }
        public bool HighPriority { get; set; }
        public int EventType { get; set; }
    }
}
