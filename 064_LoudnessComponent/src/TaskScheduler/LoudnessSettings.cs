/*
 * Exposes loudness-control options read from a value container, with a default for any key that is
 * absent. The enable flags and the optional loudness limits are read once, in the constructor.
 * Zone sizes, loudness range, mail texts and recipient addresses are loaded on first access and
 * cached in nullable fields. A recipient address is read only when its matching report flag is
 * set, so the flags from the constructor decide what those getters return.
 */
using Solrovan;
using D3API.Common.ValueContainer;

namespace LoudnessComponent.TaskScheduler
{
    class LoudnessSettings
    {
        private readonly IValueContainer _loudnessControlSettings;
        /// <summary>
        /// A null field means the value has not been loaded yet. Once loaded, it is kept for the
        /// life of the object, so later changes in the container are not seen.
        /// </summary>
        int? _zoneSizeBefore;
        int? _zoneSizeAfter;
        double? _maxLoudnessRange;
        string _mailBody;
        string _mailSubject;
        string _successMeasuringEmail;
        string _violationsEmail;
        string _failMeasuringEmail;

        /// <summary>
        /// Falls back to 300 when "ZoneSizeBeforeCommercial" is missing.
        /// </summary>
        public int ZoneSizeBefore
        {
            get
            {
                if (_zoneSizeBefore == null)
                    _zoneSizeBefore = _loudnessControlSettings.Load("ZoneSizeBeforeCommercial", 300);

                return (int)_zoneSizeBefore;
            }
        }
        public int ZoneSizeAfter
        {
            get
            {
                if (_zoneSizeAfter == null)
                    _zoneSizeAfter = _loudnessControlSettings.Load("ZoneSizeAfterCommercial", 300);

                return (int)_zoneSizeAfter;
            }
        }
        /// <summary>
        /// Falls back to 1.5 when "MaxLoudnessRange" is missing.
        /// </summary>
        public double MaxLoudnessRange
        {
            get
            {
                if (_maxLoudnessRange == null)
                    _maxLoudnessRange = _loudnessControlSettings.Load("MaxLoudnessRange", 1.5);

                return (double)_maxLoudnessRange;
            }
        }
        /// <summary>
        /// These stay null unless their enable flag is true. If enabled but the value key is
        /// absent, they become 0.
        /// </summary>
        public double? MaxLoudnessValue { get; private set; }
        public double? MinLoudnessValue { get; private set; }

        public bool SuccessMeasuring { get; private set; }
        public bool ViolationsMeasuring { get; private set; }
        public bool FailsMeasuring { get; private set; }

        /// <summary>
        /// An empty string from the default is non-null, so the container is read at most once even
        /// when no body is configured.
        /// </summary>
        public string MailBody
        {
            get
            {
                if (_mailBody == null)
                    _mailBody = _loudnessControlSettings.Load("MailBody", string.Empty);

                return _mailBody;
            }
        }
        public string MailSubject
        {
            get
            {
                if (_mailSubject == null)
                    _mailSubject = _loudnessControlSettings.Load("MailSubject", string.Empty);

                return _mailSubject;
            }
        }
        /// <summary>
        /// When SuccessMeasuring is false, an empty string is cached without reading the container,
        /// so this address cannot be loaded later in the object's life.
        /// </summary>
        public string SuccessMeasuringEmail
        {
            get {
                if (_successMeasuringEmail != null)
                    return _successMeasuringEmail;

                if (SuccessMeasuring)
                    _successMeasuringEmail = _loudnessControlSettings.Load("SuccessMeasuringEmail", string.Empty);
                else
                    _successMeasuringEmail = string.Empty;

                return _successMeasuringEmail;
            }
        }
        public string ViolationsEmail
        {
            get {
                if (_violationsEmail != null)
                    return _violationsEmail;

                if (ViolationsMeasuring)
                    _violationsEmail = _loudnessControlSettings.Load("ViolationsEmail", string.Empty);
                else
                    _violationsEmail = string.Empty;

                return _violationsEmail;
            }
        }
        public string FailMeasuringEmail
        {
            get
            {
                if (_failMeasuringEmail != null)
                    return _failMeasuringEmail;

                if (FailsMeasuring)
                    _failMeasuringEmail = _loudnessControlSettings.Load("FailMeasuringEmail", string.Empty);
                else
                    _failMeasuringEmail = string.Empty;

                return _failMeasuringEmail;
            }
        }

        public LoudnessSettings(IValueContainer loudness_control_settings)
        {
            _loudnessControlSettings = loudness_control_settings;

            // Both enable flags default to false, so the limits are off unless configured.
            if (loudness_control_settings.Load("MaxLoudnessValueEnable", false))
                MaxLoudnessValue = loudness_control_settings.Load("MaxLoudnessValue", 0);

            if (loudness_control_settings.Load("MinLoudnessValueEnable", false))
                MinLoudnessValue = loudness_control_settings.Load("MinLoudnessValue", 0);

            SuccessMeasuring = loudness_control_settings.Load("SuccessMeasuring", false);
            // This flag is stored under the key "Violations".
            ViolationsMeasuring = loudness_control_settings.Load("Violations", false);
            FailsMeasuring = loudness_control_settings.Load("FailsMeasuring", false);
        }
    }
}
