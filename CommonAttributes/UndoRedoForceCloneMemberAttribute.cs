using System;

namespace CommonAttributes
{
    /// <summary>
    /// Marks an undo/redo member whose value is shared by reference (e.g. an array), so undo/redo
    /// keeps a copy of it rather than the reference.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class UndoRedoForceCloneMemberAttribute : Attribute
    {
    }
}
