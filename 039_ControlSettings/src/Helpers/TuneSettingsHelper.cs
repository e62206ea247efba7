/*
 * Instantiates the settings type named by a type's TuneSettingsAttribute, returning null if the
 * attribute is missing or the instance is not a BaseSettings.
 */
using System;
using System.Reflection;
using D3API.Common.Serializable;
using D3API.Tunable;

namespace ControlSettings.Helpers
{
    public class TuneSettingsHelper
    {
        public static BaseSettings GetFromType(Type type)
        {
            var attribute = (TuneSettingsAttribute) Attribute.GetCustomAttribute(type, typeof(TuneSettingsAttribute));
            return attribute == null ? null : Activator.CreateInstance(attribute.TuneSettingsType) as BaseSettings;
        }
    }
}
