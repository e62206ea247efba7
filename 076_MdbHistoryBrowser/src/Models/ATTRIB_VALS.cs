/*
 * Holds one attribute value record, tied to its owning ATTRIBS both by an object reference and by
 * the attr_id key. The ATTRIBS setter calls FixupATTRIBS, which takes this object out of the old
 * owner's collection, adds it to the new owner's collection and copies the new owner's id into
 * attr_id. The attr_id setter drops the object reference when it is given an id that differs from
 * the loaded owner's id, so the reference and the key never disagree.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MdbHistoryBrowser.Models
{   
    public class ATTRIB_VALS
    {
        private int _attr_id;
        private ATTRIBS _aTTRIBS;
    
        public virtual int id
        {
            get;
            set;
        }
    
        public virtual string Name
        {
            get;
            set;
        }
    
        public virtual int Type
        {
            get;
            set;
        }
    
        /// <summary>
        /// Changing the key detaches a loaded owner with a different id. For example, if ATTRIBS.id
        /// is 5 and attr_id is set to 7, ATTRIBS becomes null (which also removes this object from
        /// that owner's collection), and then _attr_id becomes 7. Setting 5 again changes nothing.
        /// </summary>
        public virtual int attr_id
        {
            get { return _attr_id; }
            set
            {
                if (_attr_id != value)
                {
                    if (ATTRIBS != null && ATTRIBS.id != value)
                    {
                        // This clears the reference before the key changes. FixupATTRIBS then sees
                        // ATTRIBS as null and leaves attr_id alone.
                        ATTRIBS = null;
                    }
                    _attr_id = value;
                }
            }
        }
    
        public virtual int Deleted
        {
            get;
            set;
        }
    
        public virtual System.DateTime ModifyDate
        {
            get;
            set;
        }
    
        public virtual int RadioID
        {
            get;
            set;
        }
    
        public virtual string FILE_PATH
        {
            get;
            set;
        }
    
        public virtual int JM_pos
        {
            get;
            set;
        }
    
        public virtual string DDB_Owner
        {
            get;
            set;
        }
    
        public virtual int DDB_Allowed
        {
            get;
            set;
        }
    
        public virtual int DDB_ID
        {
            get;
            set;
        }
    
        public virtual int Color
        {
            get;
            set;
        }
    
        public virtual System.DateTime ActivateDate
        {
            get;
            set;
        }
    
        public virtual Nullable<int> ForNewsBrowser
        {
            get;
            set;
        }
    
        public virtual Nullable<int> SearchDepth
        {
            get;
            set;
        }
    
        public virtual byte[] TmStamp
        {
            get;
            set;
        }
    
        public virtual ATTRIBS ATTRIBS
        {
            get
            {
                return _aTTRIBS;
            }
            set
            {
                // Reassigning the same owner is a no-op, which stops the two-way fixup from
                // looping between the two objects.
                if (!ReferenceEquals(_aTTRIBS, value))
                {
                    // The old owner is kept so that FixupATTRIBS can take this object out of that
                    // owner's collection.
                    var previousValue = _aTTRIBS;
                    _aTTRIBS = value;
                    FixupATTRIBS(previousValue);
                }
            }
        }

        /// <summary>
        /// Setting ATTRIBS to null only removes this object from the old collection, and attr_id
        /// keeps its last value.
        /// </summary>
        private void FixupATTRIBS(ATTRIBS previousValue)
        {
            if (previousValue != null && previousValue.ATTRIB_VALS.Contains(this))
            {
                // Removing from a FixupCollection fires the owner's handler. That handler clears
                // ATTRIBS only if it still points to the old owner, and by now it already holds
                // the new value.
                previousValue.ATTRIB_VALS.Remove(this);
            }
    
            if (ATTRIBS != null)
            {
                if (!ATTRIBS.ATTRIB_VALS.Contains(this))
                {
                    // Adding fires the new owner's handler, which assigns this same owner back.
                    // The reference check in the setter makes that assignment do nothing.
                    ATTRIBS.ATTRIB_VALS.Add(this);
                }
                if (attr_id != ATTRIBS.id)
                {
                    // The key is made to match the owner. Because the values are then equal, the
                    // attr_id setter does not clear the reference it has just been given.
                    attr_id = ATTRIBS.id;
                }
            }
        }
    }
}
