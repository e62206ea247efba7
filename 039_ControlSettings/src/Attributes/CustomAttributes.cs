/*
 * Two property-level attributes each hold one double bound. The maximum attribute derives from the
 * minimum one, so a lookup for MinimumValueAttribute also matches it.
 */
using System;

namespace ControlSettings.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    class MaximumValueAttribute : MinimumValueAttribute
    {
        public MaximumValueAttribute(double value) : base(value)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    class MinimumValueAttribute : Attribute
    {
        public double Value { get; protected set; }

        public MinimumValueAttribute(double value)
        {
            Value = value;
        }
    }
}
