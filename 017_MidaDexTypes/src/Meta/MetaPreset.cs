using System.Xml.Serialization;
using System.Collections;

namespace MidaDex.Types.Meta
{
	/// <summary>
	/// Camera preset description object that contains optional metadata.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[XmlRoot("Pre")]
	public class MetaPreset : Metadata
	{
		private int _num;
		private string _title;

		/// <summary>
		/// Constructs a new preset with empty variables.
		/// </summary>
		public MetaPreset() : base()
		{
			// Title starts empty rather than null; Number starts at 0.
			_title = "";
		}

		/// <summary>
		/// Number of the preset position.
		/// </summary>
		public int Number
		{
			get { return _num; }
			set { _num = value; }
		}

		/// <summary>
		/// Preset name.
		/// </summary>
		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}
	}

	/// <summary>
	/// A typed wrapper over CollectionBase. Add returns the new item's index. The indexer's cast
	/// throws if a non-MetaPreset was put in through the IList interface.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[XmlRoot("PreList")]
	public class MetaPresetList : CollectionBase
	{
		public int Add(MetaPreset preset)
		{
			return List.Add(preset);
		}

		public MetaPreset this[int index]
		{
		  get {return((MetaPreset) List[index]);}
		  set {List[index] = value;}
		}
	}
}
