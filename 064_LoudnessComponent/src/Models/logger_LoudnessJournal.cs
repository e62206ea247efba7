/*
 * Journal row for one measured block of a stream, holding three optional loudness readings, the
 * block timing, a control result code and error text. Its SchStreamId key and its logger_Streams
 * reference are kept in step. Assigning the reference moves this row from the old stream's
 * collection to the new one and copies the stream's Id into the key. Changing the key to a
 * different id drops a reference that no longer matches.
 */
namespace LoudnessComponent.Models
{
    using System;
    using System.Collections.Generic;
    
    public partial class logger_LoudnessJournal
    {
        public virtual int Id { get; set; }
        private int _schStreamId;
        public virtual int SchStreamId
        {
            get { return _schStreamId; }
            set
            {
                // Assigning the same value does nothing, so the fixup below, which writes this
                // property, does not loop.
                if (_schStreamId != value)
                {
                    // A loaded stream whose Id differs from the new key is detached; clearing it
                    // runs Fixuplogger_Streams with null, which removes this row from that
                    // stream's collection.
                    if (this.logger_Streams != null && this.logger_Streams.Id != value)
                    {
                        this.logger_Streams = null;
                    }
                    _schStreamId = value;
                }
            }
        }
        public virtual Nullable<double> LufsBefore { get; set; }
        public virtual Nullable<double> LufsAfter { get; set; }
        public virtual Nullable<double> LufsBlock { get; set; }
        public virtual Nullable<int> IsManualTime { get; set; }
        public virtual Nullable<int> ControlResult { get; set; }
        public virtual Nullable<System.DateTime> ModifyTime { get; set; }
        public virtual string ErrorText { get; set; }
        public virtual string BlockId { get; set; }
        public virtual System.DateTime BlockBegin { get; set; }
        public virtual System.DateTime BlockEnd { get; set; }
        public virtual Nullable<System.DateTime> BlockPlanTime { get; set; }
    
        private logger_Streams _logger_Streams;
        public virtual logger_Streams logger_Streams
        {
            get { return _logger_Streams; }
            set
            {
                // Compared by reference, so assigning the same stream object again does nothing;
                // this stops the two-way fixup with the stream's collection from recursing.
                if (!ReferenceEquals(_logger_Streams, value))
                {
                    var previousValue = _logger_Streams;
                    _logger_Streams = value;
                    Fixuplogger_Streams(previousValue);
                }
            }
        }
    
        private void Fixuplogger_Streams(logger_Streams previousValue)
        {
            // The Contains check is needed because the stream's collection handler may already
            // have removed this row before it clears the reference and calls back here.
            if (previousValue != null && previousValue.logger_LoudnessJournal.Contains(this))
            {
                previousValue.logger_LoudnessJournal.Remove(this);
            }
    
            if (this.logger_Streams != null)
            {
                if (!this.logger_Streams.logger_LoudnessJournal.Contains(this))
                {
                    this.logger_Streams.logger_LoudnessJournal.Add(this);
                }
                // The key is set after the reference so both sides agree; for a stream with Id 7,
                // SchStreamId becomes 7, and that setter then sees a match and keeps the
                // reference.
                if (SchStreamId != this.logger_Streams.Id)
                {
                    SchStreamId = this.logger_Streams.Id;
                }
            }
        }
    }
}
