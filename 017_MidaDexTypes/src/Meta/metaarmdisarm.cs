/*
 * Metadata serialized to XML under the root element ArmDisarm, carrying one NewState flag that
 * starts false; the public parameterless constructor lets XmlSerializer create it.
 */
using System.Xml.Serialization;
using System.Diagnostics;

namespace MidaDex.Types.Meta
{
    [System.Xml.Serialization.XmlRootAttribute("ArmDisarm")]
    [DebuggerStepThrough()]
    public class MetaArmDisarm : Metadata
    {
        private bool _newState;

        public MetaArmDisarm()
        {
            _newState = false;
        }

        #region 'Properties'

        public bool NewState
        {
            get { return _newState; }
            set { _newState = value; }
        }

        #endregion 'Properties'
    }
}
