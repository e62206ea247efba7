using System;

namespace CommonUtils.Annotations
{
    /// <summary>
    /// Marks a value that may be null (a note for readers and analysers; nothing checks it).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property |
                    AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event)]
    public sealed class CanBeNullAttribute : Attribute
    {
    }
}
