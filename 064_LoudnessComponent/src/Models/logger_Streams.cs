/*
 * Stream entity with its level correction, signal delay, log path and control flag, linked to one
 * SCHEDULES row and owning a collection of journal rows. Both links are two-way. Assigning
 * SCHEDULES removes this stream from the old schedule's logger_Streams, adds it to the new one and
 * syncs SchId. Adding or removing journal rows sets or clears each row's back-reference through
 * the collection's change events. The _settingFK flag tells a reference cleared by the SchId
 * setter apart from one cleared directly, so SchId is set to null only in the second case.
 */
namespace LoudnessComponent.Models
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    
    public partial class logger_Streams
    {
        public logger_Streams()
        {
        }
    
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual Nullable<double> LevelCorrection { get; set; }
        public virtual Nullable<int> SignalDelay { get; set; }
        private Nullable<int> _schId;
        public virtual Nullable<int> SchId
        {
            get { return _schId; }
            set
            {
                // The try/finally keeps _settingFK true only while the key is being written, which
                // includes the FixupSCHEDULES call made when SCHEDULES is cleared inside this
                // setter.
                try
                {
                    _settingFK = true;
                    if (_schId != value)
                    {
                        // A schedule whose id no longer matches is dropped while _settingFK is
                        // set, so FixupSCHEDULES does not null the key before the new value is
                        // stored.
                        if (this.SCHEDULES != null && this.SCHEDULES.id != value)
                        {
                            this.SCHEDULES = null;
                        }
                        _schId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
        public virtual string LogPath { get; set; }
        public virtual Nullable<int> ControlEnable { get; set; }
    
        private ICollection<logger_LoudnessJournal> _logger_LoudnessJournal;
        public virtual ICollection<logger_LoudnessJournal> logger_LoudnessJournal
        {
            get
            {
                // Created lazily as a FixupCollection, which ignores duplicates and removes items
                // one by one on Clear, so the change handler sees every removed row.
                if (_logger_LoudnessJournal == null)
                {
                    var newCollection = new FixupCollection<logger_LoudnessJournal>();
                    newCollection.CollectionChanged += Fixuplogger_LoudnessJournal;
                    _logger_LoudnessJournal = newCollection;
                }
                return _logger_LoudnessJournal;
            }
            set
            {
                if (!ReferenceEquals(_logger_LoudnessJournal, value))
                {
                    // The handler is moved only between FixupCollection instances; any other
                    // ICollection assigned here gets no change handler, and adding to it does not
                    // set the rows' back-references.
                    var previousValue = _logger_LoudnessJournal as FixupCollection<logger_LoudnessJournal>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= Fixuplogger_LoudnessJournal;
                    }
                    _logger_LoudnessJournal = value;
                    var newValue = value as FixupCollection<logger_LoudnessJournal>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += Fixuplogger_LoudnessJournal;
                    }
                }
            }
        }
    
        private SCHEDULES _sCHEDULES;
        public virtual SCHEDULES SCHEDULES
        {
            get { return _sCHEDULES; }
            set
            {
                if (!ReferenceEquals(_sCHEDULES, value))
                {
                    var previousValue = _sCHEDULES;
                    _sCHEDULES = value;
                    FixupSCHEDULES(previousValue);
                }
            }
        }
    
        private bool _settingFK = false;
    
        private void FixupSCHEDULES(SCHEDULES previousValue)
        {
            if (previousValue != null && previousValue.logger_Streams.Contains(this))
            {
                previousValue.logger_Streams.Remove(this);
            }
    
            if (this.SCHEDULES != null)
            {
                if (!this.SCHEDULES.logger_Streams.Contains(this))
                {
                    this.SCHEDULES.logger_Streams.Add(this);
                }
                // For a schedule with id 4 this sets SchId to 4; the SchId setter then sees that
                // the schedule's id matches and keeps the reference.
                if (SchId != this.SCHEDULES.id)
                {
                    SchId = this.SCHEDULES.id;
                }
            }
            else if (!_settingFK)
            {
                // Reached when SCHEDULES was cleared directly rather than from the SchId setter,
                // so the key follows the reference to null.
                SchId = null;
            }
        }
    
        private void Fixuplogger_LoudnessJournal(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (logger_LoudnessJournal item in e.NewItems)
                {
                    // Each added row points back to this stream, and that assignment also sets the
                    // row's SchStreamId to this Id.
                    item.logger_Streams = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (logger_LoudnessJournal item in e.OldItems)
                {
                    // Only rows that still point here are cleared, so a row already moved to
                    // another stream keeps its new owner.
                    if (ReferenceEquals(item.logger_Streams, this))
                    {
                        item.logger_Streams = null;
                    }
                }
            }
        }

        /// <summary>
        /// Returns Name as it is, which may be null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
