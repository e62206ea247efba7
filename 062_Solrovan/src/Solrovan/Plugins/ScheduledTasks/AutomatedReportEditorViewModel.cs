namespace Solrovan.Plugins.ScheduledTasks
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Data and methods connected with 'AutomatedReport' plugin editor window.
    /// </summary>
    internal class AutomatedReportEditorViewModel : NotifyPropertyChange
    {
        /// <summary>
        /// Gets all available <see cref="AutomatedReportArgs.ReportSources"/> values.
        /// </summary>
        public static IList ReportSources { get; private set; }

        /// <summary>
        /// Gets all available <see cref="AutomatedReportArgs.SyncronizationTypes"/> values.
        /// </summary>
        public static IList SyncronizationTypes { get; private set; }

        /// <summary>
        /// Gets all available <see cref="AutomatedReportArgs.ReportEncodings"/> values.
        /// </summary>
        public static IList ReportEncodings { get; private set; }

        /// <summary>
        /// Gets all current filters.
        /// </summary>
        public List<string> Filters { get; private set; }

        /// <summary>
        /// Gets all current report templates.
        /// </summary>
        public BindingList<string> ReportTemplates => this._reportTemplates;

        /// <summary>
        /// Gets all available <see cref="AutomatedReportArgs.ReportFileTypes"/> values.
        /// </summary>
        public static IList ReportFileTypes { get; private set; }

        public BindingList<string> _reportTemplates;

        private AutomatedReportArgs _dataSource;

        private decimal _reportTimeShiftMinimum;

        private decimal _reportTimeShiftMaximum;

        private decimal _reportTimeLengthMinimum;

        private decimal _reportTimeLengthMaximum;

        private bool _onAirOnlyEnabled;

        private bool _reportEncodingEnabled;

        private bool _reportFileTypeEnabled;

        private string _formattedPathMask;

        private bool _sendReportByEmail;

        private string _destinationEmail;

        /// <summary>
        /// Gets or sets the automated report args.
        /// </summary>
        public AutomatedReportArgs DataSource
        {
            get
            {
                return this._dataSource;
            }

            set
            {
                // Handlers are detached from the previous source first, so an old args object can
                // no longer drive this view model after it is replaced.
                if (this._dataSource != null)
                {
                    this._dataSource.PropertyChanging -= this.PropertyChangingHandler;
                    this._dataSource.PropertyChanged -= this.PropertyChangedHandler;
                }

                if (value != null)
                {
                    value.PropertyChanging += this.PropertyChangingHandler;
                    value.PropertyChanged += this.PropertyChangedHandler;
                    // The "<< Whole schedule >>" entry is offered only for JSON output, and
                    // encoding is disabled for it; other file types remove the entry and enable
                    // encoding again.
                    if (value.ReportFileType == AutomatedReportArgs.ReportFileTypes.JsonFile)
                    {
                        // The check keeps the entry from being listed twice when the same or
                        // another JSON-type source is assigned again.
                        if (!this._reportTemplates.Contains("<< Whole schedule >>"))
                        {
                            this._reportTemplates.Add("<< Whole schedule >>");
                        }

                        this.ReportEncodingEnabled = false;
                    }
                    else
                    {
                        this._reportTemplates.Remove("<< Whole schedule >>");
                        this.ReportEncodingEnabled = true;
                    }
                }

                // PropertyChanging is raised here, but PropertyChanged is raised later by
                // Recalculate(null), after limits and clamped values are in place.
                this.NotifyPropertyChanging(nameof(this.DataSource));
                this._dataSource = value;

                // A null source means a whole new DataSource, so the saved per-source states are
                // cleared instead of restored.
                this.Recalculate(null);
            }
        }

        /// <summary>
        /// Gets or sets the minimum of <see cref="AutomatedReportArgs.ReportTimeShift"/> for current <see cref="DataSource"/>.
        /// </summary>
        public decimal ReportTimeShiftMinimum
        {
            get
            {
                return this._reportTimeShiftMinimum;
            }

            set
            {
                this.NotifyPropertyChanging(nameof(this.ReportTimeShiftMinimum));
                this._reportTimeShiftMinimum = value;
                this.NotifyPropertyChanged(nameof(this.ReportTimeShiftMinimum));
            }
        }

        /// <summary>
        /// Gets or sets the maximum of <see cref="AutomatedReportArgs.ReportTimeShift"/> for current <see cref="DataSource"/>.
        /// </summary>
        public decimal ReportTimeShiftMaximum
        {
            get
            {
                return this._reportTimeShiftMaximum;
            }

            set
            {
                this.NotifyPropertyChanging(nameof(this.ReportTimeShiftMaximum));
                this._reportTimeShiftMaximum = value;
                this.NotifyPropertyChanged(nameof(this.ReportTimeShiftMaximum));
            }
        }

        /// <summary>
        /// Gets or sets the minimum of <see cref="AutomatedReportArgs.ReportTimeLength"/> for current <see cref="DataSource"/>.
        /// </summary>
        public decimal ReportTimeLengthMinimum
        {
            get
            {
                return this._reportTimeLengthMinimum;
            }

            set
            {
                this.NotifyPropertyChanging(nameof(this.ReportTimeLengthMinimum));
                this._reportTimeLengthMinimum = value;
                this.NotifyPropertyChanged(nameof(this.ReportTimeLengthMinimum));
            }
        }

        /// <summary>
        /// Gets or sets the maximum of <see cref="AutomatedReportArgs.ReportTimeLength"/> for current <see cref="DataSource"/>.
        /// </summary>
        public decimal ReportTimeLengthMaximum
        {
            get
            {
                return this._reportTimeLengthMaximum;
            }

            set
            {
                this.NotifyPropertyChanging(nameof(this.ReportTimeLengthMaximum));
                this._reportTimeLengthMaximum = value;
                this.NotifyPropertyChanged(nameof(this.ReportTimeLengthMaximum));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the UI element that correspond to <see cref="AutomatedReportArgs.OnAirOnly"/> is enabled or disabled.
        /// </summary>
        public bool OnAirOnlyEnabled
        {
            get
            {
                return this._onAirOnlyEnabled;
            }

            set
            {
                this.NotifyPropertyChanging(nameof(this.OnAirOnlyEnabled));
                this._onAirOnlyEnabled = value;
                this.NotifyPropertyChanged(nameof(this.OnAirOnlyEnabled));
            }
        }

        public bool ReportEncodingEnabled
        {
            get
            {
                return this._reportEncodingEnabled;
            }

            set
            {
                this.NotifyPropertyChanging(nameof(this.ReportEncodingEnabled));
                this._reportEncodingEnabled = value;
                this.NotifyPropertyChanged(nameof(this.ReportEncodingEnabled));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the UI element that correspond to <see cref="AutomatedReportArgs.ReportFileType"/> is enabled or disabled.
        /// </summary>
        public bool ReportFileTypeEnabled
        {
            get
            {
                return this._reportFileTypeEnabled;
            }

            set
            {
                this.NotifyPropertyChanging(nameof(this.ReportFileTypeEnabled));
                this._reportFileTypeEnabled = value;
                this.NotifyPropertyChanged(nameof(this.ReportFileTypeEnabled));
            }
        }

        /// <summary>
        /// Gets or sets the formatted string that attempts to represent <see cref="AutomatedReportArgs.PathMask"/>.
        /// </summary>
        public string FormattedPathMask
        {
            get
            {
                return this._formattedPathMask;
            }

            set
            {
                this.NotifyPropertyChanging(nameof(this.FormattedPathMask));
                this._formattedPathMask = value;
                this.NotifyPropertyChanged(nameof(this.FormattedPathMask));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the report shall be send via e-mail.
        /// </summary>
        public bool SendReportByEmail
        {
            get
            {
                return this._sendReportByEmail;
            }

            set
            {
                this.NotifyPropertyChanging(nameof(this.SendReportByEmail));
                this._sendReportByEmail = value;
                this.NotifyPropertyChanged(nameof(this.SendReportByEmail));
            }
        }

        /// <summary>
        /// Gets or sets string of comma separated email receivers.
        /// </summary>
        public string DestinationEmail
        {
            get
            {
                return this._destinationEmail;
            }

            set
            {
                this.NotifyPropertyChanging(nameof(this.DestinationEmail));
                this._destinationEmail = value;
                this.NotifyPropertyChanged(nameof(this.DestinationEmail));
            }
        }

        private static IList ToValueDescriptionList(Type source)
        {
            // Each enum value becomes an anonymous object with Description and Value, for list
            // binding. A value that lacks LocalizedDescriptionAttribute makes the cast result
            // null, and reading Description then throws.
            return Enum.GetValues(source).Cast<object>()
                .Select(Value => new { Description = ((Solrovan.Helpers.LocalizedDescriptionAttribute)System.Attribute.GetCustomAttribute(Value.GetType().GetField(Value.ToString()), typeof(Solrovan.Helpers.LocalizedDescriptionAttribute))).Description, Value })
                .ToList();
        }

        /// <summary>
        /// Holds one clone of the args per ReportSource name, so switching sources back and forth
        /// restores the settings entered earlier for each.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, AutomatedReportArgs> _savedArgs = new Dictionary<string, AutomatedReportArgs>();

        /// <summary>
        /// Initializes static members of the <see cref="AutomatedReportEditorViewModel"/> class.
        /// </summary>
        static AutomatedReportEditorViewModel()
        {
            ReportSources = ToValueDescriptionList(typeof(AutomatedReportArgs.ReportSources));
            SyncronizationTypes = ToValueDescriptionList(typeof(AutomatedReportArgs.SyncronizationTypes));
            ReportEncodings = ToValueDescriptionList(typeof(AutomatedReportArgs.ReportEncodings));
            ReportFileTypes = ToValueDescriptionList(typeof(AutomatedReportArgs.ReportFileTypes));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AutomatedReportEditorViewModel"/> class.
        /// </summary>
        public AutomatedReportEditorViewModel()
        {
            // The list must exist before DataSource is set, since the DataSource setter adds or
            // removes the "<< Whole schedule >>" entry in it.
            this._reportTemplates = new BindingList<string>();
            this.Filters = this.LoadFilters();
            foreach (string reportTemplate in this.LoadReportTemplates())
            {
                this._reportTemplates.Add(reportTemplate);
            }

            // int.MinValue and int.MaxValue serve as the "no limit" marker; AdjustTimeLength
            // relies on them to tell whether real limits have been computed yet.
            this.ReportTimeShiftMinimum = int.MinValue;
            this.ReportTimeShiftMaximum = int.MaxValue;
            this.ReportTimeLengthMinimum = int.MinValue;
            this.ReportTimeLengthMaximum = int.MaxValue;
            this.OnAirOnlyEnabled = true;
            this.ReportFileTypeEnabled = false;
            this.ReportEncodingEnabled = true;
        }

        /// <summary>
        /// Add specified directory to <see cref="AutomatedReportArgs.SourceDirectories"/> of current <see cref="DataSource"/>.
        /// </summary>
        /// <param name="directory">Directory to add.</param>
        public void AddSourceDirectory(string directory)
        {
            if (this.DataSource != null && this.DataSource.SourceDirectories != null)
            {
                // Entries that match apart from letter case count as the same directory, so adding
                // "C:\A" after "c:\a" does nothing.
                foreach (string listedDirectory in this.DataSource.SourceDirectories)
                {
                    if (listedDirectory.Equals(directory, StringComparison.OrdinalIgnoreCase))
                    {
                        return;
                    }
                }

                this.DataSource.SourceDirectories.Add(directory);
            }
        }

        /// <summary>
        /// Remove directories from <see cref="AutomatedReportArgs.SourceDirectories"/> of current <see cref="DataSource"/>.
        /// </summary>
        /// <param name="directories">Directories to remove.</param>
        public void RemoveSourceDirectories(IEnumerable directories)
        {
            if (this.DataSource != null && this.DataSource.SourceDirectories != null)
            {
                // The directories are copied first because the argument may be a live view of
                // SourceDirectories itself, such as a list box selection; removing items while
                // enumerating it would change the collection under the loop.
                var listedDirectories = new List<string>();
                foreach (string listedDirectory in directories)
                {
                    listedDirectories.Add(listedDirectory);
                }

                foreach (string listedDirectory in listedDirectories)
                {
                    this.DataSource.SourceDirectories.Remove(listedDirectory);
                }
            }
        }

        /// <summary>
        /// Modify <see cref="AutomatedReportArgs.PathMask"/> of current <see cref="DataSource"/>.
        /// </summary>
        /// <param name="index">The index of modification in <see cref="AutomatedReportArgs.PathMask"/>.</param>
        /// <param name="length">The length of modification in <see cref="AutomatedReportArgs.PathMask"/> of -1 specifies to end (i.e. its a replace).</param>
        /// <param name="value">Value to modify <see cref="AutomatedReportArgs.PathMask"/> with.</param>
        public void SetPathMask(int index, int length, string value)
        {
            if (this.DataSource != null)
            {
                if (string.IsNullOrEmpty(this.DataSource.PathMask))
                {
                    this.DataSource.PathMask = value;
                }
                else
                {
                    // With length -1 everything from index onward is replaced. For example, mask
                    // "abcdef" with index 2, length 2 and value "XY" gives "abXYef", and with
                    // length -1 it gives "abXY". Index and length must lie within the current
                    // mask, or String.Remove throws.
                    this.DataSource.PathMask = (length == -1 ? this.DataSource.PathMask.Remove(index) : this.DataSource.PathMask.Remove(index, length)).Insert(index, value);
                }
            }
        }

        /// <summary>
        /// Handles the PropertyChanging event.
        /// </summary>
        /// <param name="sender">The object which raised the event.</param>
        /// <param name="e"><see cref="PropertyChangingEventArgs"/> describing event argument.</param>
        private void PropertyChangingHandler(object sender, PropertyChangingEventArgs e)
        {
            // The state is saved while ReportSource still holds the old value, so the snapshot is
            // filed under the source being left.
            if (e.PropertyName == nameof(this.DataSource.ReportSource))
            {
                this.SaveState(this.DataSource.ReportSource.ToString());
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event.
        /// </summary>
        /// <param name="sender">The object which raised the event.</param>
        /// <param name="e"><see cref="PropertyChangedEventArgs"/> describing event argument.</param>
        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(this.DataSource.ReportSource))
            {
                // Recalculate receives the new source name, so LoadState restores that source's
                // saved settings before limits are applied.
                this.Recalculate(this.DataSource.ReportSource.ToString());
            }
            else if (e.PropertyName == nameof(this.DataSource.ReportTimeShift))
            {
                this.AdjustTimeLength();
            }

            if (e.PropertyName == nameof(this.DataSource.PathMask))
            {
                this.SetFormattedPathMask();
            }

            // Only the Schedules source with JSON output offers the whole-schedule template. This
            // is stricter than the DataSource setter, which checks the file type alone.
            if (e.PropertyName == nameof(this.DataSource.ReportFileType))
            {
                if (this._dataSource != null && this._dataSource.ReportSource == AutomatedReportArgs.ReportSources.Schedules && this._dataSource.ReportFileType == AutomatedReportArgs.ReportFileTypes.JsonFile)
                {
                    this.ReportEncodingEnabled = false;
                    if (!this._reportTemplates.Contains("<< Whole schedule >>"))
                    {
                        this._reportTemplates.Add("<< Whole schedule >>");
                    }
                }
                else
                {
                    this._reportTemplates.Remove("<< Whole schedule >>");
                    this.ReportEncodingEnabled = true;
                }
            }
        }

        /// <summary>
        /// Load avaialble filters.
        /// </summary>
        private List<string> LoadFilters()
        {
            List<string> filterNames = AutomatedReport.GetFilterNames();
            // An empty first entry lets the user choose no filter.
            filterNames.Insert(0, string.Empty);
            return filterNames;
        }

        /// <summary>
        /// Load the available report templates.
        /// </summary>
        /// <returns>A list of names.</returns>
        private List<string> LoadReportTemplates()
        {
            return AutomatedReport.GetTemplateNames();
        }

        /// <summary>
        /// Save the <see cref="DataSource"/> for later retrival.
        /// </summary>
        /// <param name="source">The key for storing the state.</param>
        private void SaveState(string source)
        {
            if (this.DataSource != null)
            {
                this._savedArgs[source] = (AutomatedReportArgs)this.DataSource.Clone();
            }
        }

        /// <summary>
        /// Load the <see cref="DataSource"/> for later retrival.
        /// </summary>
        /// <param name="source">The key for retriving the state.</param>
        private void LoadState(string source)
        {
            if (this.DataSource != null)
            {
                if (this._savedArgs.ContainsKey(source))
                {
                    AutomatedReportArgs savedState = this._savedArgs[source];
                    this.DataSource.SourceDirectories = savedState.SourceDirectories;
                    this.DataSource.OnAirOnly = savedState.OnAirOnly;
                    this.DataSource.ReportFileType = savedState.ReportFileType;
                    this.DataSource.SendReportByEmail = savedState.SendReportByEmail;
                    this.DataSource.DestinationEmail = savedState.DestinationEmail;
                }
                else
                {
                    // The first visit to a source gets defaults: no directories, OnAirOnly off and
                    // text output. Email settings are left as they are.
                    this.DataSource.SourceDirectories.Clear();
                    this.DataSource.OnAirOnly = false;
                    this.DataSource.ReportFileType = AutomatedReportArgs.ReportFileTypes.TxtFile;
                }
            }
        }

        /// <summary>
        /// Clears the states.
        /// </summary>
        private void ClearStates()
        {
            this._savedArgs.Clear();
        }

        /// <summary>
        /// Recalculates all appropriate properties.
        /// </summary>
        /// <param name="source">Optional parameter specifying <see cref="AutomatedReportArgs.ReportSource"/> when recalcualtion is triggered by <see cref="AutomatedReportArgs.ReportSource"/> change.</param>
        private void Recalculate(string source)
        {
            // The limits are first reset to unbounded, so that clamping driven by property changes
            // during LoadState does not use the limits of the previous source.
            int minimumTimeShift = int.MinValue;
            int maximumTimeShift = int.MaxValue;
            int minimumTimeLength = int.MinValue;
            int maximumTimeLength = int.MaxValue;

            this.ReportTimeShiftMinimum = minimumTimeShift;
            this.ReportTimeShiftMaximum = maximumTimeShift;
            this.ReportTimeLengthMinimum = minimumTimeLength;
            this.ReportTimeLengthMaximum = maximumTimeLength;

            // A null source marks a new DataSource: the saved states no longer apply and are
            // dropped.
            if (source != null)
            {
                this.LoadState(source);
            }
            else
            {
                this.ClearStates();
            }

            if (this.DataSource == null)
            {
                this.OnAirOnlyEnabled = true;
                this.ReportFileTypeEnabled = false;
                this.ReportEncodingEnabled = true;
            }
            else
            {
                minimumTimeShift = AutomatedReportArgs.ReportTimeShiftMinimum(this.DataSource.ReportSource);
                maximumTimeShift = AutomatedReportArgs.ReportTimeShiftMaximum(this.DataSource.ReportSource);

                switch (this.DataSource.ReportSource)
                {
                    // The playback-log source always uses text output and never on-air-only, and
                    // both controls are locked so the user cannot change them.
                    case AutomatedReportArgs.ReportSources.PlaybackLogs:
                        this.DataSource.OnAirOnly = false;
                        this.OnAirOnlyEnabled = false;
                        this.DataSource.ReportFileType = AutomatedReportArgs.ReportFileTypes.TxtFile;
                        this.ReportFileTypeEnabled = false;
                        break;

                    case AutomatedReportArgs.ReportSources.Schedules:
                        this.OnAirOnlyEnabled = true;
                        this.ReportFileTypeEnabled = true;
                        break;

                    default:
                        // Any ReportSource value added later must be handled here, or assigning a
                        // DataSource with that value throws.
                        throw new Exception();
                }

                // The shift is clamped before the length limits are computed, because the maximum
                // length depends on the shift.
                if (this.DataSource.ReportTimeShift < minimumTimeShift)
                {
                    this.DataSource.ReportTimeShift = minimumTimeShift;
                }
                else if (this.DataSource.ReportTimeShift > maximumTimeShift)
                {
                    this.DataSource.ReportTimeShift = maximumTimeShift;
                }

                minimumTimeLength = AutomatedReportArgs.ReportTimeLengthMinimum(this.DataSource.ReportSource);
                maximumTimeLength = AutomatedReportArgs.ReportTimeLengthMaximum(this.DataSource.ReportSource, this.DataSource.ReportTimeShift);

                if (this.DataSource.ReportTimeLength < minimumTimeLength)
                {
                    this.DataSource.ReportTimeLength = minimumTimeLength;
                }
                else if (this.DataSource.ReportTimeLength > maximumTimeLength)
                {
                    this.DataSource.ReportTimeLength = maximumTimeLength;
                }
            }

            // Only a full DataSource replacement raises DataSource changed. A change of source
            // inside the same object raises nothing for it.
            if (source == null)
            {
                this.NotifyPropertyChanged(nameof(this.DataSource));
            }

            // The final limits are published last, so that bound controls see values that already
            // lie inside them.
            this.ReportTimeShiftMinimum = minimumTimeShift;
            this.ReportTimeShiftMaximum = maximumTimeShift;
            this.ReportTimeLengthMinimum = minimumTimeLength;
            this.ReportTimeLengthMaximum = maximumTimeLength;

            this.SetFormattedPathMask();
        }

        /// <summary>
        /// Adjust the value of <see cref="AutomatedReportArgs.ReportTimeLength"/> in such way that it still falls within the valid limits for given <see cref="AutomatedReportArgs.ReportTimeShift"/>.
        /// </summary>
        private void AdjustTimeLength()
        {
            // Nothing is done until Recalculate has set real limits, which avoids clamping against
            // the "no limit" markers.
            if (this.DataSource != null && this.ReportTimeShiftMinimum != int.MinValue && this.ReportTimeShiftMaximum != int.MaxValue &&
                this.ReportTimeLengthMinimum != int.MinValue && this.ReportTimeLengthMaximum != int.MaxValue)
            {
                // Only the maximum length depends on the shift. For example, a larger shift may
                // give a smaller maximum, which pulls ReportTimeLength down with it.
                int maximumTimeLength = AutomatedReportArgs.ReportTimeLengthMaximum(this.DataSource.ReportSource, this.DataSource.ReportTimeShift);

                if (this.DataSource.ReportTimeLength > maximumTimeLength)
                {
                    this.DataSource.ReportTimeLength = maximumTimeLength;
                }

                if (this.ReportTimeLengthMaximum != maximumTimeLength)
                {
                    this.ReportTimeLengthMaximum = maximumTimeLength;
                }
            }
        }

        /// <summary>
        /// Sets <see cref="FormattedPathMask"/> based on <see cref="AutomatedReportArgs.PathMask"/>.
        /// </summary>
        private void SetFormattedPathMask()
        {
            if (this.DataSource == null)
            {
                this.FormattedPathMask = AutomatedReportArgs.FormatPathMask(null);
            }
            else
            {
                this.FormattedPathMask = AutomatedReportArgs.FormatPathMask(this.DataSource.PathMask);
            }
        }
    }
}
