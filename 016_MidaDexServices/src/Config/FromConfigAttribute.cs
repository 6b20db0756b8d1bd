using System;

namespace MidaDex.Services.Config
{
    /// <summary>
    /// Configuration element value property attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FromConfigAttribute : System.Attribute
    {
        /// <summary>
        /// Key for the configuration file value (optional)
        /// </summary>
        public string ConfigKey { get; set; }
        /// <summary>
        /// Default value (optional)
        /// </summary>
        public object DefaultValue { get; set; }
        /// <summary>
        /// Whether to allow empty strings
        /// </summary>
        public bool AllowEmpty { get; set; }
    }
}
