/*
 * Journal adapts one loudness journal record and its stream record into display-ready text. Each
 * property reads through the two wrapped objects on every access, so both must be assigned before
 * any getter runs. Nullable measurements and flags fall back to the NullLufs resource text. A raw
 * ControlResult code becomes a localized state name through the nested enum's display attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetHelpers;
using NetHelpers.Localized;

namespace LoudnessComponent.Models
{
    public class Journal
    {
        public logger_LoudnessJournal LoudnessJournal { get; set; }
        public logger_Streams Streams { get; set; }

        public int Id { get { return LoudnessJournal.Id; } }
        public string UID { get { return LoudnessJournal.Id.ToString(); } }
        public int ScheduleId { get; set; }
        public int StreamId { get { return Streams.Id; } }
        public string Schedule { get; set; }
        public string Stream { get { return Streams.Name; } }
        /// <summary>
        /// "F" is fixed-point with the culture's default decimal count, so -23.5 reads as "-23.50"
        /// where that count is two.
        /// </summary>
        private string LUFS_FORMAT = "F";
        public string LufsBefore { get {return LoudnessJournal.LufsBefore.HasValue ? LoudnessJournal.LufsBefore.Value.ToString(LUFS_FORMAT) :  Properties.Resources.NullLufs;} }
        public string LufsAfter { get {return LoudnessJournal.LufsAfter.HasValue ?  LoudnessJournal.LufsAfter.Value.ToString(LUFS_FORMAT) : Properties.Resources.NullLufs;} }
        public string LufsElem { get { return LoudnessJournal.LufsBlock.HasValue ? LoudnessJournal.LufsBlock.Value.ToString(LUFS_FORMAT) : Properties.Resources.NullLufs; } }
        private const string TIME_FORMAT = "HH:mm:ss";
        private const string DATE_FORMAT = "yyyy.MM.dd";
        /// <summary>
        /// The date and the start time both come from BlockBegin; the dots in DATE_FORMAT are
        /// literal, and "HH" is the 24-hour clock.
        /// </summary>
        public string BlockDate { get { return LoudnessJournal.BlockBegin.ToString(DATE_FORMAT); } }
        public string BlockBegin { get { return LoudnessJournal.BlockBegin.ToString(TIME_FORMAT); } }
        public string BlockEnd { get { return LoudnessJournal.BlockEnd.ToString(TIME_FORMAT); } }
        /// <summary>
        /// IsManualTime is an int flag. Null shows NullLufs, 1 shows Yes and 0 shows blank. Any
        /// other value, such as 5, shows as "5".
        /// </summary>
        public string ControlMode {
            get { 
                if (!LoudnessJournal.IsManualTime.HasValue) return LoudnessComponent.Properties.Resources.NullLufs;
                else if (LoudnessJournal.IsManualTime == 1) return LoudnessComponent.Properties.Resources.Yes;
                else if (LoudnessJournal.IsManualTime == 0) return string.Empty;
                else return LoudnessJournal.IsManualTime.ToString();
                }
        }
        public string ControlResult {
            get { 
                if (!LoudnessJournal.ControlResult.HasValue) return LoudnessComponent.Properties.Resources.NullLufs;
                // A defined code such as 2 shows WithWarning's localized name. An undefined code
                // such as 7 falls through to its plain number.
                if (Enum.IsDefined(typeof(ControlState), LoudnessJournal.ControlResult)) return ((ControlState)LoudnessJournal.ControlResult).GetDisplayName(); 
                return LoudnessJournal.ControlResult.ToString();
                }
        }
        public string ErrorMessage { get { return LoudnessJournal.ErrorText; } }

        /// <summary>
        /// The numeric values are the stored ControlResult codes, so renumbering a member changes
        /// how existing records display.
        /// </summary>
        public enum ControlState : int
        {
            [LocalizedDisplayName("cs_InProgress", typeof(LoudnessComponent.Properties.Resources))]
            InProgress = -1,
            [LocalizedDisplayName("cs_NotProcessing", typeof(LoudnessComponent.Properties.Resources))]
            NotProcessed = 0,
            [LocalizedDisplayName("cs_Normal", typeof(LoudnessComponent.Properties.Resources))]
            Normal = 1,
            [LocalizedDisplayName("cs_WithWarning", typeof(LoudnessComponent.Properties.Resources))]
            WithWarning = 2,
            [LocalizedDisplayName("cs_WithErrors", typeof(LoudnessComponent.Properties.Resources))]
            WithErrors = 3
        }
        /// <summary>
        /// Maps every ControlState member to its localized name, in the enum's numeric order from
        /// InProgress to WithErrors.
        /// </summary>
        public static Dictionary<ControlState, string> GetTypes()
        {
            return Enum.GetValues(typeof(ControlState)).Cast<ControlState>().ToDictionary(state => state, state => state.GetDisplayName());
        }
    }
}
