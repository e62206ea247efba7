/*
 * Models a computer by name and holds the applications registered on it; it has no owner, so only
 * the collection side of a relationship lives here. Adding an application to
 * ApplicationsCollection sets that application's Computer, whose fixup copies this ID into its
 * ComputerID. Removing one clears that reference if it still points here. Applications exposes the
 * same collection as an IEnumerable to callers outside this assembly.
 */
using System;
using Solrovan.ConfigurationManager.Interfaces;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;

namespace Solrovan.ConfigurationManager
{
    public class Computer : IComputer
    {
        private ICollection<Application> _applicationsCollection;
    
        public virtual int ID { get; private set; }
        public virtual System.DateTime CreatedOn { get; private set; }
        public virtual Nullable<System.DateTime> ModifiedOn { get; private set; }
        public virtual string Name { get; private set; }

        internal virtual ICollection<Application> ApplicationsCollection
        {
            // Created on first read so the fixup handler is attached before anything is added.
            get
            {
                if (_applicationsCollection == null)
                {

                   var newCollection = new FixupCollection<Application>();
                    newCollection.CollectionChanged += FixupApplicationsCollection;
                    _applicationsCollection = newCollection;
                }
                return _applicationsCollection;
            }
            set
            {
                if (!ReferenceEquals(_applicationsCollection, value))
                {
                    var previousValue = _applicationsCollection as FixupCollection<Application>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupApplicationsCollection;
                    }
                    _applicationsCollection = value;
                    var newValue = value as FixupCollection<Application>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupApplicationsCollection;
                    }
                }
            }
        }

        private void FixupApplicationsCollection(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Application item in e.NewItems)
                {
                    item.Computer = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Application item in e.OldItems)
                {
                    // Skips applications already moved to another computer, so a late removal does
                    // not undo that move.
                    if (ReferenceEquals(item.Computer, this))
                    {
                        item.Computer = null;
                    }
                }
            }
        }

        #region Constructors

        internal Computer()
        {
        }

        public Computer(string computerName)
        {
            // Name has a private setter, so it is set only here; RegisterComputer matches existing
            // rows on it case-insensitively.
            Name = computerName;
        }
        #endregion
        public IEnumerable<Application> Applications
        {
            get { return ApplicationsCollection; }
        }

    }
}
