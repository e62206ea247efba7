/*
 * Holds the settings of a scheduled report task: where its data comes from, which time window it
 * covers, its source folders, template, encoding, output path mask and email options. The setters
 * raise change notifications through the base class; ReportFileType raises them only when the
 * value actually changes. Validate runs a fixed chain of checks and stops at the first failure
 * with a resource message, and CheckPathMask expands the mask with FormatPathMask and probes the
 * file system. Clone, SaveTo and LoadFrom copy, write and read the same set of properties. Static
 * helpers give the allowed shift and length limits for each source and compute a start date.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AutomatedReport.Properties;
using D3API.Common.ValueContainer;
using Solrovan;
using Solrovan.Helpers;

namespace Solrovan.Plugins.ScheduledTasks
{
    [Editor(typeof(AutomatedReportEditor), typeof(UserControl))]
    public class AutomatedReportArgs : NotifyPropertyChange, ICloneable, IValidable, IVCSerializable, IVCDeserializable
    {
        #region ReportEncodings enumeration

        public enum ReportEncodings
        {
            [LocalizedDescription("ActiveCodePage", typeof(Resources))]
            ActiveCodePage,

            [LocalizedDescription("Utf8", typeof(Resources))]
            Utf8,

            [LocalizedDescription("Utf8Bom", typeof(Resources))]
            Utf8Bom,

            [LocalizedDescription("Utf16", typeof(Resources))]
            Utf16,

            [LocalizedDescription("Utf16Bom", typeof(Resources))]
            Utf16Bom,

            [LocalizedDescription("Windows1251", typeof(Resources))]
            Windows1251,

            [LocalizedDescription("Windows1252", typeof(Resources))]
            Windows1252,
        }

        #endregion

        #region SyncronizationTypes enumeration

        public enum SyncronizationTypes
        {
            [LocalizedDescription("None", typeof(Resources))]
            None,

            [LocalizedDescription("DbId", typeof(Resources))]
            DbId,

            [LocalizedDescription("IdNumber", typeof(Resources))]
            IdNumber,

            [LocalizedDescription("DdbId", typeof(Resources))]
            DdbId,

            [LocalizedDescription("SourceDbId", typeof(Resources))]
            SourceDbId,
        }

        #endregion

        #region ReportFileTypes enumeration

        public enum ReportFileTypes
        {
            [LocalizedDescription("TxtFile", typeof(Resources))]
            TxtFile,

            [LocalizedDescription("JsonFile", typeof(Resources))]
            JsonFile,
        }

        #endregion

        #region ReportSources enumeration

        public enum ReportSources
        {
            [LocalizedDescription("PlaybackLogs", typeof(Resources))]
            PlaybackLogs,

            [LocalizedDescription("Schedules", typeof(Resources))]
            Schedules,
        }

        #endregion

        #region report time shift minimum and maximum and time length minimum and maximum constants and methods

        /// <summary>
        /// Shift limits per source: playback logs allow only 0 to 370, while schedules allow -370
        /// to 370, so only schedules accept a negative shift.
        /// </summary>
        private const int _reportTimeShiftMinimumPlaybackLogs = 0;
        private const int _reportTimeShiftMaximumPlaybackLogs = 370;
        private const int _reportTimeShiftMinimumSchedules = -370;
        private const int _reportTimeShiftMaximumSchedules = 370;

        /// <summary>
        /// Any value outside the two defined sources, such as an integer cast to the enum, falls
        /// through the switch to a plain Exception. ReportTimeShiftMaximum behaves the same way.
        /// </summary>
        public static int ReportTimeShiftMinimum(ReportSources source)
        {
            switch (source)
            {
                case ReportSources.PlaybackLogs:
                    return _reportTimeShiftMinimumPlaybackLogs;

                case ReportSources.Schedules:
                    return _reportTimeShiftMinimumSchedules;
            }

            throw new Exception();
        }

        public static int ReportTimeShiftMaximum(ReportSources source)
        {
            switch (source)
            {
                case ReportSources.PlaybackLogs:
                    return _reportTimeShiftMaximumPlaybackLogs;

                case ReportSources.Schedules:
                    return _reportTimeShiftMaximumSchedules;
            }

            throw new Exception();
        }

        /// <summary>
        /// The minimum length is 1 for every source.
        /// </summary>
        public static int ReportTimeLengthMinimum(ReportSources source)
        {
            return 1;
        }

        /// <summary>
        /// Computes shift minus the source's shift minimum, plus one. For example, playback logs
        /// with shift 5 give 5 - 0 + 1 = 6, and schedules with shift 0 give 0 + 370 + 1 = 371. A
        /// larger shift therefore allows a longer report.
        /// </summary>
        public static int ReportTimeLengthMaximum(ReportSources source, int shift)
        { 
            return -(ReportTimeShiftMinimum(source) - shift) + 1;
        }

        #endregion

        #region properties

        /// <summary>
        /// Playback logs is the default source, which is also the default LoadFrom uses for a
        /// missing key.
        /// </summary>
        private ReportSources _reportSource = ReportSources.PlaybackLogs;

        public ReportSources ReportSource
        {
            get { return _reportSource; }
            set
            {
                NotifyPropertyChanging();
                _reportSource = value;
                NotifyPropertyChanged();
            }
        }

        private int _reportTimeShift = 0;

        public int ReportTimeShift
        {
            get { return _reportTimeShift; }
            set
            {
                NotifyPropertyChanging();
                _reportTimeShift = value;
                NotifyPropertyChanged();
            }
        }

        private int _reportTimeLength = 0;

        public int ReportTimeLength
        {
            get { return _reportTimeLength; }
            set
            {
                NotifyPropertyChanging();
                _reportTimeLength = value;
                NotifyPropertyChanged();
            }
        }

        private bool _onAirOnly = false;

        public bool OnAirOnly
        {
            get { return _onAirOnly; }
            set
            {
                NotifyPropertyChanging();
                _onAirOnly = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The list raises its own change events when items are added or removed. The constructor
        /// creates it empty, and LoadFrom calls Clear on it, so LoadFrom needs it to be non-null.
        /// </summary>
        private BindingList<string> _sourceDirectories;

        public BindingList<string> SourceDirectories
        {
            get { return _sourceDirectories; }
            set
            {
                NotifyPropertyChanging();
                _sourceDirectories = value;
                NotifyPropertyChanged();
            }
        }

        private SyncronizationTypes _syncronizationType;

        public SyncronizationTypes SyncronizationType
        {
            get { return _syncronizationType; }
            set
            {
                NotifyPropertyChanging();
                _syncronizationType = value;
                NotifyPropertyChanged();
            }
        }

        private string _filter;

        public string Filter
        {
            get { return _filter; }
            set
            {
                NotifyPropertyChanging();
                _filter = value;
                NotifyPropertyChanged();
            }
        }

        private string _reportTemplate;

        public string ReportTemplate
        {
            get { return _reportTemplate; }
            set
            {
                NotifyPropertyChanging();
                _reportTemplate = value;
                NotifyPropertyChanged();
            }
        }

        private ReportEncodings _reportEncoding;

        public ReportEncodings ReportEncoding
        {
            get { return _reportEncoding; }
            set
            {
                NotifyPropertyChanging();
                _reportEncoding = value;
                NotifyPropertyChanged();
            }
        }

        private string _pathMask;

        public string PathMask
        {
            get { return _pathMask; }
            set
            {
                NotifyPropertyChanging();
                _pathMask = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Splits the mask on '%'. Even-indexed pieces are copied as literal text and odd-indexed
        /// pieces are used as DateTime format strings. For example, "out_%yyyyMMdd%.txt" splits
        /// into "out_", "yyyyMMdd" and ".txt", which gives "out_" followed by the eight date digits
        /// and then ".txt". A null or empty mask returns "".
        /// </summary>
        public static string FormatPathMask(string pathMask)
        {
            StringBuilder str = new StringBuilder("");

            if (!string.IsNullOrEmpty(pathMask))
            {
                // The time is read once, so every fragment formats the same instant.
                DateTime dt = DateTime.Now;

                string[] fragments = pathMask.Split('%');

                int counter = 0;

                foreach (string fragment in fragments)
                {
                    // With an unmatched '%', all text after it is treated as a format string.
                    if (counter % 2 == 0)
                        str.Append(fragment);
                    else
                        try
                        {
                            // A one-character fragment is read as a standard format specifier, so
                            // "%d%" yields the short date pattern and not the day number. An
                            // invalid format throws, and the whole result becomes "".
                            str.Append(dt.ToString(fragment));
                        }
                        catch (Exception)
                        {
                            return "";
                        }

                    counter++;
                }
            }

            return str.ToString();
        }

        private ReportFileTypes _reportFileType = ReportFileTypes.TxtFile;

        public ReportFileTypes ReportFileType
        {
            get { return _reportFileType; }
            set
            {
                // Unlike the other setters, this one skips notifications when the value is
                // unchanged.
                if (_reportFileType != value)
                {
                    NotifyPropertyChanging();
                    _reportFileType = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private bool _sendReportByEmail;

        public bool SendReportByEmail
        {
            get { return _sendReportByEmail; }
            set
            {
                NotifyPropertyChanging();
                _sendReportByEmail = value;
                NotifyPropertyChanged();
            }
        }

        private string _destinationEmail;

        public string DestinationEmail
        {
            get { return _destinationEmail; }
            set
            {
                NotifyPropertyChanging();
                _destinationEmail = value;
                NotifyPropertyChanged();
            }
        }

        #endregion

        #region GetReportStartDate method

        /// <summary>
        /// Takes today's local midnight and subtracts offset days. It then relabels those ticks as
        /// UTC without converting them and returns the Windows file time, which counts
        /// 100-nanosecond intervals since 1601. An offset of 1 gives yesterday's local midnight
        /// read as if it were UTC, and a negative offset moves the date forward.
        /// </summary>
        public static long GetReportStartDate(int offset)
        {
            DateTime dt = DateTime.Now;
            dt = dt.Date;
            dt = dt.AddDays(-offset);

            DateTime date = new DateTime(dt.Ticks, DateTimeKind.Utc);

            return date.ToFileTime();
        }

        #endregion

        #region constructor

        public AutomatedReportArgs()
        {
            SourceDirectories = new BindingList<string>();
        }

        #endregion

        #region Implementation of ICloneable

        /// <summary>
        /// Builds a new instance through the property setters. SourceDirectories gets a new list
        /// holding the same strings, so editing the clone's list leaves the original alone, and a
        /// null list stays null.
        /// </summary>
        public object Clone()
        {
            return new AutomatedReportArgs
            {
                ReportSource = ReportSource,
                ReportTimeShift = ReportTimeShift,
                ReportTimeLength = ReportTimeLength,
                OnAirOnly = OnAirOnly,
                SourceDirectories = SourceDirectories != null ? new BindingList<string>(SourceDirectories.ToList()) : null,
                SyncronizationType = SyncronizationType,
                Filter = Filter,
                ReportTemplate = ReportTemplate,
                ReportEncoding = ReportEncoding,
                PathMask = PathMask,
                ReportFileType = ReportFileType,
                SendReportByEmail = SendReportByEmail,
                DestinationEmail = DestinationEmail,
            };
        }

        #endregion

        #region validation and methods

        /// <summary>
        /// The order matters: the length limit depends on ReportTimeShift, so the shift is checked
        /// first. The message stays null when every check passes, and it holds the first failing
        /// check's text otherwise.
        /// </summary>
        public bool Validate(out string message)
        {
            message = null;

            // check report time shift

            if (!CheckReportTimeShift(ref message))
                return false;

            // check report time length

            if (!CheckReportTimeLength(ref message))
                return false;

            // check on air only

            if (!CheckOnAirOnly(ref message))
                return false;

            // check source directories

            if (!CheckSourceDirectories(ref message))
                return false;

            // check filter

            if (!CheckFilter(ref message))
                return false;

            // check report template name

            if (!CheckReportTemplate(ref message))
                return false;

            // check path

            if (!CheckPathMask(ref message))
                return false;

            return true;
        }

        /// <summary>
        /// The limits follow ReportSource. A shift of -5 passes for schedules but fails for
        /// playback logs.
        /// </summary>
        private bool CheckReportTimeShift(ref string message)
        {
            int reportTimeShiftMinimum = ReportTimeShiftMinimum(ReportSource);
            int reportTimeShiftMaximum = ReportTimeShiftMaximum(ReportSource);

            if (ReportTimeShift < reportTimeShiftMinimum)
            {
                message = Resources.ReportTimeShiftLessThanMinimum;
                return false;
            }
            else if (ReportTimeShift > reportTimeShiftMaximum)
            {
                message = Resources.ReportTimeShiftMoreThanMaximum;
                return false;
            }

            return true;
        }

        /// <summary>
        /// The upper bound moves with the current shift. For example, playback logs with shift 3
        /// allow a length from 1 to 4.
        /// </summary>
        private bool CheckReportTimeLength(ref string message)
        {
            int reportTimeLengthMinimum = ReportTimeLengthMinimum(ReportSource);
            int reportTimeLengthMaximum = ReportTimeLengthMaximum(ReportSource, ReportTimeShift);

            if (ReportTimeLength < reportTimeLengthMinimum)
            {
                message = Resources.ReportTimeLengthLessThanMinimum;
                return false;
            }
            else if (ReportTimeLength > reportTimeLengthMaximum)
            {
                message = Resources.ReportTimeLengthMoreThanMaximum;
                return false;
            }

            return true;
        }

        /// <summary>
        /// OnAirOnly may be set only when the source is schedules.
        /// </summary>
        private bool CheckOnAirOnly(ref string message)
        {
            if (ReportSource == ReportSources.PlaybackLogs && OnAirOnly)
            {
                message = Resources.OnAirOnlyCannotBeSetWithPlaybackLogsSources;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Every listed directory must exist at the moment validation runs, and checking stops at
        /// the first one that doesn't.
        /// </summary>
        private bool CheckSourceDirectories(ref string message)
        {
            if (SourceDirectories == null || SourceDirectories.Count == 0)
            {
                message = Resources.SourceDirectoriesCannotBeEmpty;
                return false;
            }
            else
            {
                foreach (string sourceDirectory in SourceDirectories)
                    if (!Directory.Exists(sourceDirectory))
                    {
                        // The "%1%" placeholder in the resource text is replaced with the missing
                        // path. If the resource is null, the message stays null.
                        message = Resources.SourceDirectoryDoesNotExist?.Replace("%1%", sourceDirectory);
                        return false;
                    }
            }

            return true;
        }

        /// <summary>
        /// Every filter value passes, including null and empty.
        /// </summary>
        private bool CheckFilter(ref string message)
        {
            return true;
        }

        private bool CheckReportTemplate(ref string message)
        {
            if (string.IsNullOrEmpty(ReportTemplate))
            {
                message = Resources.TemplateNameCannotBeEmpty;
                return false;
            }

            return true;
        }

        private bool CheckPathMask(ref string message)
        {
            if (string.IsNullOrEmpty(PathMask))
            {
                message = Resources.PathMaskCannotBeEmpty;
                return false;
            }

            // Any exception raised while expanding the mask or touching the file, such as a
            // missing folder, denied access or an invalid path, is caught below and its text
            // becomes the message.
            try
            {
                // make real path. from path mask

                string path = FormatPathMask(PathMask);

                // An empty result means FormatPathMask hit an invalid date format, or that the
                // mask expanded to nothing.
                if (string.IsNullOrEmpty(path))
                {
                    message = Resources.CannotFormatPathMask;
                    return false;
                }

                // Creates the formatted file and deletes it on close, which proves the folder
                // exists and is writable without leaving a file behind. An existing file at that
                // path is only opened for writing, so it keeps its content.
                if (File.Exists(path))
                    File.Open(path, FileMode.Open, FileAccess.Write).Close();
                else
                    File.Create(path, 1 << 9, FileOptions.DeleteOnClose).Close();
            }
            catch (Exception e)
            {
                message = e.Message;
                return false;
            }

            return true;
        }

        #endregion

        #region serialization and deserialization methods

        /// <summary>
        /// Enums are stored as integers. Null values of Filter, ReportTemplate and PathMask are
        /// written as "", so LoadFrom reads them back as empty strings.
        /// </summary>
        public void SaveTo(IValueContainer dst, ISerializeOptions options)
        {
            dst.SetValue("ReportSource", (int)ReportSource);

            dst.SetValue("ReportTimeShift", ReportTimeShift);

            dst.SetValue("ReportTimeLength", ReportTimeLength);

            dst.SetValue("OnAirOnly", OnAirOnly);

            // The child node is created even when the list is null or empty, so a saved file
            // always contains it.
            var nodeSourceDirectories = dst.CreateNode("SourceDirectories");

            if (SourceDirectories != null)
                for (int i = 0; i < SourceDirectories.Count; i++)
                    nodeSourceDirectories.SetValue(string.Format("Value{0}", i), SourceDirectories[i]);

            dst.SetValue("SyncronizationType", (int)SyncronizationType);

            dst.SetValue("Filter", Filter != null ? Filter : "");

            dst.SetValue("ReportTemplate", ReportTemplate != null ? ReportTemplate : "");

            dst.SetValue("ReportEncoding", (int)ReportEncoding);

            dst.SetValue("PathMask", PathMask != null ? PathMask : "");

            dst.SetValue("ReportFileType", (int)ReportFileType);

            dst.SetValue("SendReportByEmail", SendReportByEmail);

            dst.SetValue("DestinationEmail", DestinationEmail);
        }

        /// <summary>
        /// Each key falls back to a default when it is missing, so older or partial data still
        /// loads. Every assignment goes through its setter and raises notifications.
        /// </summary>
        public void LoadFrom(IValueContainer src)
        {
            ReportSource = src.LoadEnum("ReportSource", ReportSources.PlaybackLogs);

            ReportTimeShift = src.Load("ReportTimeShift", 0);

            ReportTimeLength = src.Load("ReportTimeLength", 0);

            OnAirOnly = src.Load("OnAirOnly", false);

            // The existing list is emptied and refilled instead of replaced, so anything holding a
            // reference to it sees the loaded items.
            SourceDirectories.Clear();

            var nodeSourceDirectories = src.FindNode("SourceDirectories");

            if (nodeSourceDirectories != null)
                foreach (IValue v in nodeSourceDirectories.Values)
                    SourceDirectories.Add((string)v.Value);

            SyncronizationType = src.LoadEnum("SyncronizationType", SyncronizationTypes.None);

            Filter = src.Load("Filter", "");

            ReportTemplate = src.Load("ReportTemplate", "");

            ReportEncoding = src.LoadEnum("ReportEncoding", ReportEncodings.ActiveCodePage);

            PathMask = src.Load("PathMask", "");

            ReportFileType = src.LoadEnum("ReportFileType", ReportFileTypes.TxtFile);

            SendReportByEmail = src.Load("SendReportByEmail", false);

            DestinationEmail = src.Load("DestinationEmail", "");
        }

        #endregion
    }
}
