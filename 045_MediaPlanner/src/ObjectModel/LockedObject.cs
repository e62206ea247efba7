/*
 * Public fields describing a locked object: id, name, owner and lock start text.
 */
using System;

namespace MediaPlanner.ObjectModel
{
    public struct LockedObject
    {
        public int Id;
        public String Name;
        public String Owner;
        public String BeginDateLocked;
    }
}
