using System;
using System.Collections.Generic;
using MediaPlanner.Utilities;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Whether an action is written to the logbook (an entry of the logbook settings).
    /// </summary>
    [Serializable]
    public class LogbookAction
    {
        public LogbookAction(Actions action, bool enabled)
        {
            Action = action;
            Enabled = enabled;
        }

        public Actions Action { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Matches an entry of the same action and the same state.
        /// </summary>
        public bool ActionPredicate(LogbookAction other)
        {
            return other.Action == Action && other.Enabled == Enabled;
        }
    }
}
