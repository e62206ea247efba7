/*
 * Models an application registered on a computer. It holds plain settable fields plus two
 * relationships, the owning Computer and a collection of Profiles, and keeps both consistent from
 * either end. Setting Computer moves this application between computers' ApplicationsCollection
 * and copies the computer's ID into ComputerID. Adding or removing a profile in ProfilesCollection
 * sets or clears that profile's Application. The two sides call into each other, and the loop ends
 * because the setters skip unchanged values and FixupCollection ignores an item it already holds.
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
    public class Application : SetValuesHelper<Application>, IApplication
    {
        private int _computerID;
        private Computer _computer;
        private ICollection<Profile> _profilesCollection;
    
        public virtual int ID { get; private set; }
        public virtual System.DateTime CreatedOn { get; private set; }
        public virtual Nullable<System.DateTime> ModifiedOn { get; private set; }
        public virtual string ApplicationType { get; private set; }
        public virtual string Name { get; set; }
        public virtual string Description { get; set; }
        public virtual string Version { get; set; }
        public virtual string HelpUri { get; set; }
        public virtual string HostName { get; private set; }
        public virtual int Port { get; set; }

        public virtual int ComputerID
        {
            get { return _computerID; }
            // Setting a key that disagrees with the attached Computer detaches that Computer
            // first, so the key and the reference never name different rows. When FixupComputer
            // writes Computer.ID here, the IDs match and the reference is kept.
            internal set
            {
                if (_computerID != value)
                {
                    if (Computer != null && Computer.ID != value)
                    {
                        Computer = null;
                    }
                    _computerID = value;
                }
            }
        }

        public virtual string InstallationPath { get; set; }

        public virtual Computer Computer
        {
            get { return _computer; }
            // Only code in this assembly can set it, and the ReferenceEquals check ends the mutual
            // fixup once both sides agree.
            internal set
            {
                if (!ReferenceEquals(_computer, value))
                {
                    var previousValue = _computer;
                    _computer = value;
                    FixupComputer(previousValue);
                }
            }
        }

        internal virtual ICollection<Profile> ProfilesCollection
        {
            // Created on first read with FixupProfilesCollection already attached, so adding a
            // profile through it always sets that profile's Application.
            get
            {
                if (_profilesCollection == null)
                {

                   var newCollection = new FixupCollection<Profile>();
                    newCollection.CollectionChanged += FixupProfilesCollection;
                    _profilesCollection = newCollection;
                }
                return _profilesCollection;
            }
            set
            {
                // Replacing the collection moves the handler from the old FixupCollection to the
                // new one; a collection of any other type is stored but gets no fixup.
                if (!ReferenceEquals(_profilesCollection, value))
                {
                    var previousValue = _profilesCollection as FixupCollection<Profile>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupProfilesCollection;
                    }
                    _profilesCollection = value;
                    var newValue = value as FixupCollection<Profile>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupProfilesCollection;
                    }
                }
            }
        }

        /// <summary>
        /// Example: moving from computer A to B removes this from A.ApplicationsCollection and adds
        /// it to B's. That add raises B's fixup, which finds Computer already set to B and stops.
        /// Finally ComputerID is set to B.ID.
        /// </summary>
        private void FixupComputer(Computer previousValue)
        {
            if (previousValue != null && previousValue.ApplicationsCollection.Contains(this))
            {
                previousValue.ApplicationsCollection.Remove(this);
            }

            if (Computer != null)
            {
                if (!Computer.ApplicationsCollection.Contains(this))
                {
                    Computer.ApplicationsCollection.Add(this);
                }
                if (ComputerID != Computer.ID)
                {
                    ComputerID = Computer.ID;
                }
            }
        }
    
        private void FixupProfilesCollection(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Profile item in e.NewItems)
                {
                    item.Application = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Profile item in e.OldItems)
                {
                    // Only a back-reference that still points here is cleared, so a profile
                    // already moved to another application keeps its new owner.
                    if (ReferenceEquals(item.Application, this))
                    {
                        item.Application = null;
                    }
                }
            }
        }


        #region Constructors
        internal Application()
        {
        }

        /// <summary>
        /// ApplicationType and HostName can be set only here, and TrySetValue never copies them
        /// because their setters are private.
        /// </summary>
        public Application(string appType, string name, string installPath, string version, string hostName, int port)
        {
            ApplicationType = appType;
            Name = name;
            Version = version;
            InstallationPath = installPath;
            Port = port;
            HostName = hostName;
        }
        #endregion
        public IEnumerable<IProfile> Profiles
        {
            get { return ProfilesCollection; }
        }

    }
}
