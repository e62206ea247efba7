/*
 * Entity class for a schedule row, with data-contract attributes so instances can be serialised
 * with shared object references, and a logger_Streams collection that keeps each stream's
 * back-reference pointing at this schedule. Adding a stream to the collection sets its SCHEDULES
 * to this object, and removing it clears that link only if the link still points here.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace LoudnessComponent.Models
{
    
    /// <summary>
    /// IsReference=true makes the serializer write each object once and refer to it afterwards, so
    /// the schedule–stream cycle can be serialised; the KnownType entries name the other types the
    /// serializer may meet in the graph.
    /// </summary>
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [KnownType(typeof(SCHEDULE_USER_LINK))]
    [KnownType(typeof(logger_Streams))]
    [KnownType(typeof(logger_LoudnessJournal))]
    [KnownType(typeof(SCHCOM_MESSAGES))]
    [KnownType(typeof(MML_ACTIVE_SCH))]
    [KnownType(typeof(sp_GET_ACTIVE_SCH_IN_INTERVAL_Result))]
    [KnownType(typeof(SCHEDULE))]
    [KnownType(typeof(sp_GetSchedules_Result))]
    public class SCHEDULES
    {
        #region Primitive Properties
    
        [DataMember()]
        public virtual int id
        {
            get;
            set;
        }
        [DataMember()]
        public virtual string name
        {
            get;
            set;
        }
        [DataMember()]
        public virtual string path
        {
            get;
            set;
        }
        [DataMember()]
        public virtual string skel_path
        {
            get;
            set;
        }
        [DataMember()]
        public virtual Nullable<int> manual_load
        {
            get;
            set;
        }
        [DataMember()]
        public virtual Nullable<int> disabled
        {
            get;
            set;
        }
        [DataMember()]
        public virtual Nullable<int> network_id
        {
            get;
            set;
        }
        [DataMember()]
        public virtual Nullable<int> rotate_music
        {
            get;
            set;
        }
        [DataMember()]
        public virtual string user_name
        {
            get;
            set;
        }
        [DataMember()]
        public virtual string advanced
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Backing field; it stays null until the getter first creates a FixupCollection.
        /// </summary>
        private ICollection<logger_Streams> _logger_Streams;
    
        [DataMember()]
        public virtual ICollection<logger_Streams> logger_Streams
        {
            get
            {
                // The collection is created lazily and hooked to Fixuplogger_Streams, so every
                // later add or remove updates the stream's back-reference.
                if (_logger_Streams == null)
                {
                    var newCollection = new FixupCollection<logger_Streams>();
                    newCollection.CollectionChanged += Fixuplogger_Streams;
                    _logger_Streams = newCollection;
                }
                return _logger_Streams;
            }
            set
            {
                // Assigning a new collection moves the handler: the old FixupCollection is
                // unhooked and the new one is hooked. A collection that is not a FixupCollection
                // gets no handler, so changes to it do not update the streams.
                if (!ReferenceEquals(_logger_Streams, value))
                {
                    var previousValue = _logger_Streams as FixupCollection<logger_Streams>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= Fixuplogger_Streams;
                    }
                    _logger_Streams = value;
                    var newValue = value as FixupCollection<logger_Streams>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += Fixuplogger_Streams;
                    }
                }
            }
        }
    
        #endregion

        #region Association Fixup
    
        private void Fixuplogger_Streams(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (logger_Streams item in e.NewItems)
                {
                    item.SCHEDULES = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (logger_Streams item in e.OldItems)
                {
                    // The check stops a stream that has already moved to another schedule from
                    // being detached from it.
                    if (ReferenceEquals(item.SCHEDULES, this))
                    {
                        item.SCHEDULES = null;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Shows the name alone, or name:user_name when a user name is set.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(user_name))
            {
                return name;
            }
            return string.Format("{0}:{1}", name, user_name);
        }
    }
}
