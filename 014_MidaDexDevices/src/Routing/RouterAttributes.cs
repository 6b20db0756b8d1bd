/*
 * Defines two attributes that attach a display name to router members: one for editable
 * properties, which also carries a restart flag, and one for action methods.
 */
using System;
using MidaDex.Types;

namespace MidaDex.Devices.Routing
{
    [AttributeUsage(AttributeTargets.Property)]
    public class RouterEditAttribute : Attribute
    {
        private string _DisplayName;
        /// <summary>
        /// Defaults to false unless set as a named argument, for example [RouterEdit("Gain",
        /// RestartOnEdit = true)].
        /// </summary>
        private bool _RestartOnEdit;

        public RouterEditAttribute(string DisplayName)
        {
            this.DisplayName = DisplayName;
        }

        public string DisplayName
        {
            get { return _DisplayName; }
            set { _DisplayName = value; }
        }

        public bool RestartOnEdit
        {
            get { return _RestartOnEdit; }
            set { _RestartOnEdit = value; }
        }
    }

    /// <summary>
    /// Only methods may carry this attribute; the compiler rejects it on any other target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class RouterActionAttribute : Attribute
    {
        private string _DisplayName;

        public RouterActionAttribute(string DisplayName)
        {
            this.DisplayName = DisplayName;
        }

        public string DisplayName
        {
            get { return _DisplayName; }
            set { _DisplayName = value; }
        }
    }
}
