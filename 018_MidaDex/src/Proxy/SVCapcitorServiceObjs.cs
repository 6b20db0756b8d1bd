/*
 * Defines a preset record holding a number and a title that serializes as the XML root "Pre"
 * through the inherited Metadata Export and Import. MetaPresetList keeps such presets in a
 * CollectionBase, offering a typed Add and a typed indexer.
 */
using System;
using MidaDex.Proxy;

namespace MidaDex.Proxy
{
#region MetaPreset

    /// <summary>
    /// Preset Data Object
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("Pre")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MetaPreset: Metadata
    {
        private int _num;
        private string _title;


        /// <summary>
        /// Constructor
        /// </summary>
        public MetaPreset()
        {
            // Starting at an empty string keeps Title from being null on a newly built preset.
            _title = "";
        }

        public int Number
        {
            get { return _num; }
            set { _num = value; }
        }
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
    }

    /// <summary>
    /// Preset List
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("PreList")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MetaPresetList : System.Collections.CollectionBase
    {
        /// <summary>
        /// Returns the zero-based index at which the preset was stored.
        /// </summary>
        public int Add(MetaPreset preset)
        {
            return base.List.Add(preset);
        }

        public MetaPreset this[int index]
        {
            get { return (MetaPreset)base.List[index]; }
            set { base.List[index] = value; }
        }
    }

    #endregion MetaPreset
}
