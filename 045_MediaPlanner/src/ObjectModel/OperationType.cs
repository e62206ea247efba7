using System;
using System.Collections.Generic;
using MediaPlanner.Utilities;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// An operation applied to several selected spots at once: a grid command (a shortcut
    /// type) or another operation named by its text.
    /// </summary>
    public class OperationType
    {
        public OperationType(string name)
        {
            Name = name;
        }

        public OperationType(ShortCutType shortCut)
        {
            Name = DefaultShortcut.GetName(shortCut);
            ShortCut = shortCut;
        }

        public string Name { get; private set; }

        /// <summary>
        /// The grid command, or null for a named operation.
        /// </summary>
        public ShortCutType? ShortCut { get; private set; }
    }
}
