using System;

namespace CommonAttributes
{
    /// <summary>
    /// Marks a property whose changes the editor's undo/redo records.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class UndoRedoMemberAttribute : Attribute
    {
    }
}
