/*
 * Builds a lookup from placeholder names to display text for one loudness journal entry, then
 * fills a template string from it. The constructor works out every value once, from the journal
 * and the schedule configuration. Replace passes the template to StringHelper.Replace, with
 * ReplaceParams as the callback that turns a field name into its text.
 */
using Solrovan.Sys;
using LoudnessComponent.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Solrovan.AirSchedule;
using D3API.Helpers;

namespace LoudnessComponent.TaskScheduler
{
	class LoudnessFormatsReplacer
	{
        #region string_formats

        /// <summary>
        /// Keys of _formats. Each is added once in the constructor, so they must stay distinct or
        /// Dictionary.Add throws.
        /// </summary>
        const string SCHEDULE_NAME_FORMAT = "SCHEDULE";
		const string STREAM_NAME_FORMAT = "STREAM";
        const string SCHEDULE_DATE_FORMAT = "SCHEDULE_DATE";
        const string BLOCK_TIME_FORMAT = "BLOCK_TIME";
        const string RESULT_CHECK_FORMAT = "RESULT";
        const string LOUDNESS_BEFORE_FORMAT = "LOUDNESS_BEFORE";
        const string LOUDNESS_AFTER_FORMAT = "LOUDNESS_AFTER";
        const string COMMERCIAL_LOUDNESS_FORMAT = "BLOCK_LOUDNESS";
        const string DIFF_BETWEEN_BEFORE_FORMAT = "DIFF_BEFORE";
        const string DIFF_BETWEEN_AFTER_FORMAT = "DIFF_AFTER";
        #endregion string_formats

        private readonly Dictionary<string, string> _formats = new Dictionary<string, string>();

		public LoudnessFormatsReplacer(ISpfConfiguration spf_configuration, Journal journal)
		{
			// The schedule is looked up only when the logger stream has a schedule id. A missing
			// id or a null lookup result both give "Undefined schedule".
			var sch = journal.LoudnessJournal.logger_Streams.SchId != null ?
                spf_configuration.GetScheduleInfoById((uint)journal.LoudnessJournal.logger_Streams.SchId.Value) : 
                null;

            _formats.Add(SCHEDULE_NAME_FORMAT, sch?.Name ?? "Undefined schedule");
			_formats.Add(STREAM_NAME_FORMAT, journal.Stream);
            // ToShortDateString follows the current culture, so the date text depends on the
            // machine's regional settings.
            _formats.Add(SCHEDULE_DATE_FORMAT, journal.LoudnessJournal.BlockBegin.ToShortDateString());
            _formats.Add(BLOCK_TIME_FORMAT, journal.BlockBegin);
            _formats.Add(RESULT_CHECK_FORMAT, journal.ControlResult);
            _formats.Add(LOUDNESS_BEFORE_FORMAT, journal.LufsBefore);
            _formats.Add(LOUDNESS_AFTER_FORMAT, journal.LufsAfter);
            _formats.Add(COMMERCIAL_LOUDNESS_FORMAT, journal.LufsElem);
            // Each difference stays "UNDEFINED" unless both the neighbouring loudness and the
            // block loudness have values. Otherwise it is the absolute gap with two decimals, e.g.
            // before -23.0 and block -25.456 give "2.46".
            var diff_before = "UNDEFINED";
            var diff_after = "UNDEFINED";
            if (journal.LoudnessJournal.LufsBefore != null)
            {
                if (journal.LoudnessJournal.LufsBlock != null)
                {
                    diff_before = string.Format("{0:0.00}", Math.Abs(journal.LoudnessJournal.LufsBefore.Value - journal.LoudnessJournal.LufsBlock.Value));
                }
            }
            if (journal.LoudnessJournal.LufsAfter != null)
            {
                if (journal.LoudnessJournal.LufsBlock != null)
                {
                    diff_after = string.Format("{0:0.00}", Math.Abs(journal.LoudnessJournal.LufsAfter.Value - journal.LoudnessJournal.LufsBlock.Value));
                }
            }

            _formats.Add(DIFF_BETWEEN_BEFORE_FORMAT, diff_before);
            _formats.Add(DIFF_BETWEEN_AFTER_FORMAT, diff_after);
        }

        public string Replace(string source)
        {
            return StringHelper.Replace(source, ReplaceParams);
        }

        /// <summary>
        /// An unknown field name yields an empty string. The fmt argument is ignored.
        /// </summary>
        private string ReplaceParams(string fld_name, string fmt)
        {
            string value;
            if (!_formats.TryGetValue(fld_name, out value))
                return string.Empty;

            return value;
        }
    }
}
