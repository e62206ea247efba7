using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Solrovan;

namespace D3API.Common.Serializable
{
    /// <summary>
    /// Base of the settings classes edited in a property grid. A new object takes each property's
    /// [DefaultValue]; a string default of another property type goes through that type's converter,
    /// so "Red" gives Color.Red and "0:0:3" three seconds. OverrideDefaultValues then runs.
    /// Serialization keeps every public read/write property under its name, so a derived class only
    /// declares the (SerializationInfo, StreamingContext) constructor, and [KnownType] for the
    /// non-primitive property types.
    /// </summary>
    [Serializable]
    public abstract class BaseSettings : ISerializable
    {
        protected BaseSettings()
        {
            foreach (PropertyInfo prop in GetSettingProperties())
            {
                var default_value = (DefaultValueAttribute)System.Attribute.GetCustomAttribute(prop, typeof(DefaultValueAttribute));
                if (default_value != null)
                    SetDefaultValue(prop, default_value.Value);
            }
            OverrideDefaultValues();
        }

        /// <summary>
        /// Copies the property values of source, which is of this object's type; reference values
        /// (a Font) are shared.
        /// </summary>
        protected BaseSettings(BaseSettings source)
        {
            foreach (PropertyInfo prop in GetSettingProperties())
                prop.SetValue(this, prop.GetValue(source, null), null);
        }

        /// <summary>
        /// Restores the stored properties; defaults are not applied, and a stored name or value that
        /// no longer fits a property is skipped.
        /// </summary>
        protected BaseSettings(SerializationInfo info, StreamingContext context)
        {
            Dictionary<string, PropertyInfo> props = GetSettingProperties().ToDictionary(p => p.Name);
            foreach (SerializationEntry entry in info)
            {
                PropertyInfo prop;
                if (props.TryGetValue(entry.Name, out prop)
                    && (entry.Value == null || prop.PropertyType.IsInstanceOfType(entry.Value)))
                {
                    prop.SetValue(this, entry.Value, null);
                }
            }
        }

        /// <summary>
        /// Version of the settings layout; a derived class sets it in OverrideDefaultValues.
        /// </summary>
        [Browsable(false)]
        public string Version { get; set; }

        /// <summary>
        /// Called for a new object after the [DefaultValue] values are set.
        /// </summary>
        protected virtual void OverrideDefaultValues()
        {
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            foreach (PropertyInfo prop in GetSettingProperties())
                info.AddValue(prop.Name, prop.GetValue(this, null));
        }

        private IEnumerable<PropertyInfo> GetSettingProperties()
        {
            return GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetGetMethod() != null && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0);
        }

        private void SetDefaultValue(PropertyInfo prop, object value)
        {
            if (value == null || prop.PropertyType.IsInstanceOfType(value))
            {
                prop.SetValue(this, value, null);
                return;
            }
            TypeConverter converter = TypeDescriptor.GetConverter(prop.PropertyType);
            if (!converter.CanConvertFrom(value.GetType()))
                return;
            try
            {
                prop.SetValue(this, converter.ConvertFrom(null, CultureInfo.InvariantCulture, value), null);
            }
            catch (Exception e)
            {
                // A default the converter rejects leaves the property at its type's default.
                DigiException.AssertAndLog("Can't convert the default value of " + prop.Name, e);
            }
        }
    }
}
