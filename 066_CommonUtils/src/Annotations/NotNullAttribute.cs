using System;

namespace CommonUtils.Annotations
{
    /// <summary>
    /// Marks a member whose value is never null (a code-analysis hint; nothing checks it at run time).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property |
                    AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}
