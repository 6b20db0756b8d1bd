using System.Collections.Generic;
namespace Spectrum.API {
    /// <summary>
    /// The JSON reply of the presets call: the camera's presets in the server's order.
    /// </summary>
    public class GetPresetObject {
        public List<PresetInfo> reply { get; set; }
    }
}
