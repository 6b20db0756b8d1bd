/*
 * Holds counts and ID values for cameras, outputs, audio and alarm triggers as public integer
 * properties, which the inherited Metadata Export and Import turn to and from XML under the root
 * element IO.
 */
using System.Xml.Serialization;
using System.Diagnostics;

namespace MidaDex.Types.Meta
{
	[XmlRoot("IO")]
	[DebuggerStepThrough()]
	public class MetaServerTypeIO : Metadata
	{
		int _cams;
		int _camIDs;
		int _outputs;
		int _outputIDs;
		int _audios;
		int _audioIDs;
		int _alarmTrigs;
		int _alarmTrigIDs;

		public MetaServerTypeIO()
		{
			// ID fields start at 1 while counts stay 0; XmlSerializer also builds through this
			// constructor, so an ID element missing from imported XML keeps 1.
			_camIDs = 1;
			_outputIDs = 1;
			_audioIDs = 1;
			_alarmTrigIDs = 1;
		}

		public int Cameras { get{return _cams;} set{_cams = value;} }
		public int CameraIDs { get{return _camIDs;} set{_camIDs = value;} }
		public int Outputs { get{return _outputs;} set{_outputs = value;} }
		public int OutputIDs { get{return _outputIDs;} set{_outputIDs = value;} }
		public int Audios { get{return _audios;} set{_audios = value;} }
		public int AudioIDs { get{return _audioIDs;} set{_audioIDs = value;} }
		public int AlarmTriggers { get{return _alarmTrigs;} set{_alarmTrigs = value;} }
		public int AlarmTriggerIDs { get{return _alarmTrigIDs;} set{_alarmTrigIDs = value;} }
	}
}
