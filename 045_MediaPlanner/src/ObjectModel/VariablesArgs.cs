/*
 * Event arguments that carry a version number and a handle.
 */
using System;

namespace MediaPlanner.ObjectModel
{
    public class VariablesArgs : EventArgs
    {
        public int Version { get; set; }
        public int Handle { get; set; }
    }
}
