/*
 * Builds an object of type T by reflection, filling each property marked with FromConfigAttribute
 * from the application settings. The property name is the key when the attribute gives none, and
 * missing or unconvertible values fall back to the attribute's DefaultValue.
 */
using System;
using System.Linq;
using System.Configuration;

namespace MidaDex.Services.Config
{
    public class Config
    {
        /// <summary>
        /// Loads the properties marked with <see cref="FromConfigAttribute"/> from the application settings.
        /// </summary>
        /// <typeparam name="T">The type of configuration to create.</typeparam>
        /// <returns>The loaded configuration.</returns>
        public static T Load<T>()
        {
            // T needs a public parameterless constructor, or Activator.CreateInstance throws
            // MissingMethodException.
            T config = Activator.CreateInstance<T>();
            System.Reflection.PropertyInfo[] properties = config.GetType().GetProperties();

            foreach (var property in properties)
            {
                object[] attributes = property.GetCustomAttributes(typeof(FromConfigAttribute), true);
                foreach (FromConfigAttribute attribute in attributes)
                {
                    if (string.IsNullOrEmpty(attribute.ConfigKey))
                        attribute.ConfigKey = property.Name;

                    string value = ConfigurationManager.AppSettings[attribute.ConfigKey];

                    // With AllowEmpty set, an empty or missing setting is passed on to conversion
                    // instead of taking the default.
                    if (string.IsNullOrEmpty(value) && !attribute.AllowEmpty)
                    {
                        property.SetValue(config, attribute.DefaultValue, null);
                    }
                    else
                    {
                        try
                        {
                            // Example: "30" on an int property becomes 30, while "abc" throws
                            // FormatException and DefaultValue is used. Other conversion
                            // exceptions are not caught.
                            property.SetValue(config, Convert.ChangeType(value, property.PropertyType), null);
                        }
                        catch (FormatException)
                        {
                            property.SetValue(config, attribute.DefaultValue, null);
                        }
                    }                    
                }
            }
            return config;
        }
    }
}
