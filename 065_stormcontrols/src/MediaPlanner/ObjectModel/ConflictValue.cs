/*
 * Pairs a Conflicts value with a checked flag in a serializable object; Name is the text of the
 * Conflicts value and can be overridden.
 */
using System;

namespace MediaPlanner.ObjectModel
{
    [Serializable]
    public class ConflictValue
    {
        private Conflicts ConflictType;
        private bool ConflictChecked;

        /// <summary>
        /// Leaves ConflictType at its default and Checked false.
        /// </summary>
        public ConflictValue() { }

        public ConflictValue(Conflicts type)
        {
            this.ConflictType = type;
            this.ConflictChecked = false;
        }

        public ConflictValue(Conflicts type, bool check)
        {
            this.ConflictType = type;
            this.ConflictChecked = check;
        }

        public Conflicts Conflict
        {
            get
            {
                return ConflictType;
            }
            set
            {
                ConflictType = value;
            }
        }
        public virtual string Name
        {
            get
            {
                return Conflict.ToString();
            }
        }
        public bool Checked
        {
            get
            {
                return ConflictChecked;
            }
            set
            {
                ConflictChecked = value;
            }
        }

        /// <summary>
        /// Compares only the conflict type and ignores Checked, so a checked and an unchecked value
        /// of the same type match; value must not be null.
        /// </summary>
        public bool ContainsConflict(ConflictValue value)
        {
            return ConflictType == value.Conflict;
        }
    }
}
