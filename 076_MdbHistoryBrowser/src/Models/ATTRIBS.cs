/*
 * Holds one ATTRIBS record: its scalar columns and the collection of ATTRIB_VALS that belong to
 * it. The collection property creates a FixupCollection on first read and subscribes
 * FixupATTRIB_VALS to its CollectionChanged event. Adding a value to that collection points the
 * value's ATTRIBS reference at this object. Removing a value clears that reference, but only if it
 * still points here. Together with the ATTRIBS setter on ATTRIB_VALS, this keeps both sides of the
 * parent–child link in step whichever side the caller changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace MdbHistoryBrowser.Models
{
    public class ATTRIBS
    {
        /// <summary>
        /// Backing store for ATTRIB_VALS. It stays null until the getter first creates a collection
        /// or a caller assigns one.
        /// </summary>
        private ICollection<ATTRIB_VALS> _aTTRIB_VALS;
    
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
    
        public virtual int RadioID
        {
            get;
            set;
        }
    
        public virtual string DDB_Owner
        {
            get;
            set;
        }
    
        public virtual int DDB_ID
        {
            get;
            set;
        }
    
        public virtual System.DateTime ModifyDate
        {
            get;
            set;
        }
    
        public virtual Nullable<int> ForNewsBrowser
        {
            get;
            set;
        }
    
        public virtual Nullable<int> ToolBar
        {
            get;
            set;
        }
    
        public virtual string NICK
        {
            get;
            set;
        }
    
        public virtual byte[] TmStamp
        {
            get;
            set;
        }
    
        public virtual ICollection<ATTRIB_VALS> ATTRIB_VALS
        {
            get
            {
                // The collection is created lazily, and the fixup handler is subscribed here so
                // that even the default collection keeps back-references in step.
                if (_aTTRIB_VALS == null)
                {
                    var newCollection = new FixupCollection<ATTRIB_VALS>();
                    newCollection.CollectionChanged += FixupATTRIB_VALS;
                    _aTTRIB_VALS = newCollection;
                }
                return _aTTRIB_VALS;
            }
            set
            {
                // Assigning the instance already held is a no-op, which avoids unsubscribing and
                // resubscribing the same handler.
                if (!ReferenceEquals(_aTTRIB_VALS, value))
                {
                    // Only FixupCollection instances get the handler. A plain ICollection assigned
                    // here is stored as is, and adding to it will not set the items' ATTRIBS
                    // reference.
                    var previousValue = _aTTRIB_VALS as FixupCollection<ATTRIB_VALS>;
                    if (previousValue != null)
                    {
                        // The old collection is detached so that its later changes no longer
                        // rewrite the ATTRIBS reference of its items.
                        previousValue.CollectionChanged -= FixupATTRIB_VALS;
                    }
                    _aTTRIB_VALS = value;
                    var newValue = value as FixupCollection<ATTRIB_VALS>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupATTRIB_VALS;
                    }
                }
            }
        }
    
        /// <summary>
        /// Runs on every change of a FixupCollection held by this object and moves the items'
        /// parent reference to match the change.
        /// </summary>
        private void FixupATTRIB_VALS(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ATTRIB_VALS item in e.NewItems)
                {
                    // Going through the ATTRIBS setter removes the item from any previous owner's
                    // collection. That setter checks Contains before adding, so it does not add
                    // the item a second time.
                    item.ATTRIBS = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ATTRIB_VALS item in e.OldItems)
                {
                    // The reference is cleared only when it still points here. An item that was
                    // already moved to another ATTRIBS keeps its new owner.
                    if (ReferenceEquals(item.ATTRIBS, this))
                    {
                        item.ATTRIBS = null;
                    }
                }
            }
        }
    }
}
