/*
 * Models a named profile of an application and holds the components registered under it. The
 * Application reference, ApplicationID and the application's ProfilesCollection are kept in step
 * from both sides. So are each component's Profile and this profile's ComponentsCollection. Unlike
 * Application and Component it does not derive from SetValuesHelper, and RegisterProfile reuses a
 * matching profile without updating it.
 */
using System;
using Solrovan.ConfigurationManager.Interfaces;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Xml.Serialization;

namespace Solrovan.ConfigurationManager
{
    public class Profile : IProfile
    {
        private int _applicationID;
        private Application _application;
        private ICollection<Component> _componentsCollection;
    
        public virtual int ID { get; private set; }
        public virtual System.DateTime CreatedOn { get; private set; }
        public virtual Nullable<System.DateTime> ModifiedOn { get; private set; }
        public virtual string Name { get; private set; }

        public virtual int ApplicationID
        {
            get { return _applicationID; }
            // A new key that the attached Application does not have detaches it first;
            // FixupApplication writes the matching ID, so it keeps the reference.
            internal set
            {
                if (_applicationID != value)
                {
                    if (Application != null && Application.ID != value)
                    {
                        Application = null;
                    }
                    _applicationID = value;
                }
            }
        }

        public virtual Application Application
        {
            get { return _application; }
            // Only code in this assembly can set it; the ReferenceEquals check ends the mutual
            // fixup once both sides agree.
            internal set
            {
                if (!ReferenceEquals(_application, value))
                {
                    var previousValue = _application;
                    _application = value;
                    FixupApplication(previousValue);
                }
            }
        }

        internal virtual ICollection<Component> ComponentsCollection
        {
            // Built on first read with FixupComponentsCollection attached, so RegisterComponent's
            // add sets the component's Profile and ProfileID.
            get
            {
                if (_componentsCollection == null)
                {

                   var newCollection = new FixupCollection<Component>();
                    newCollection.CollectionChanged += FixupComponentsCollection;
                    _componentsCollection = newCollection;
                }
                return _componentsCollection;
            }
            set
            {
                if (!ReferenceEquals(_componentsCollection, value))
                {
                    var previousValue = _componentsCollection as FixupCollection<Component>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupComponentsCollection;
                    }
                    _componentsCollection = value;
                    var newValue = value as FixupCollection<Component>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupComponentsCollection;
                    }
                }
            }
        }
    
        /// <summary>
        /// Example: when an application's ProfilesCollection gets this profile, its fixup sets
        /// Application here. This method then finds the profile already in that collection, skips
        /// the add and copies Application.ID into ApplicationID.
        /// </summary>
        private void FixupApplication(Application previousValue)
        {
            if (previousValue != null && previousValue.ProfilesCollection.Contains(this))
            {
                previousValue.ProfilesCollection.Remove(this);
            }

            if (Application != null)
            {
                if (!Application.ProfilesCollection.Contains(this))
                {
                    Application.ProfilesCollection.Add(this);
                }
                if (ApplicationID != Application.ID)
                {
                    ApplicationID = Application.ID;
                }
            }
        }
    
        private void FixupComponentsCollection(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Component item in e.NewItems)
                {
                    item.Profile = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Component item in e.OldItems)
                {
                    // Only a back-reference that still points here is cleared.
                    if (ReferenceEquals(item.Profile, this))
                    {
                        item.Profile = null;
                    }
                }
            }
        }
        #region Constructors
        internal Profile()
        {
        }

        public Profile(string profileName)
        {
            Name = profileName;
        }
        #endregion

        #region IProfile Members

        /// <summary>
        /// Exposes the internal collection as IEnumerable&lt;IComponent&gt;, so callers outside
        /// this assembly read the components through it.
        /// </summary>
        public IEnumerable<Interfaces.IComponent> Components
        {
            get { return this.ComponentsCollection; }
        }

        #endregion
    }
}
