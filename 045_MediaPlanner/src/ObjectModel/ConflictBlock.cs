using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// A conflict found in a block: its kind, the key of what it concerns (a spot's hash code, or
    /// a fixed negative id for the whole block), the spots it groups, and an optional text.
    /// </summary>
    public class ConflictBlock
    {
        private readonly string text;
        private readonly HashSet<int> group = new HashSet<int>();

        public ConflictBlock(int id, Conflicts conflict)
            : this(id, conflict, null)
        {
        }

        public ConflictBlock(int id, Conflicts conflict, string text)
        {
            Key = id;
            ConflictType = conflict;
            this.text = text;
        }

        public int Key { get; private set; }

        public Conflicts ConflictType { get; private set; }

        /// <summary>
        /// The conflict's own text, or the name of its kind.
        /// </summary>
        public string FullDescription
        {
            get { return string.IsNullOrEmpty(text) ? MediaPlannerUtils.ConflictToString(ConflictType) : text; }
        }

        /// <summary>
        /// Adds a spot (by hash code) to the spots the conflict concerns.
        /// </summary>
        public void AddToGroup(int key)
        {
            group.Add(key);
        }

        public bool ContainsInGroup(int key)
        {
            return group.Contains(key);
        }
    }
}
