/*
 * Holds a preset's id and name as settable strings, null until assigned.
 */
namespace Spectrum.API {
    public class PresetInfo {
        public string id { get; set; }
        public string name { get; set; }
    }
}
