/*
 * Holds the settings for importing a file into the media database and does the work around them.
 * It chooses and parses an Excel or CSV file, maps file columns to media element properties,
 * previews the mapped rows, and saves or loads the settings as ".imp" presets. The constructor
 * builds the lookup lists: encodings, properties including user attributes from AttribDb, and
 * media types. It then restores the last preset from the SYSTEM\ImportToMdb folder under the
 * application base directory. FinishImportViewModel, created here with a reference back to this
 * object, calls ParseFile, GetVisibleColumns and WriteReport and reads the settings during an
 * import. AddColumn and RemoveColumn renumber each mapping's column index to match its position in
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Win32;
using Solrovan;
using Solrovan.Sys;
using MdbImportFromFileExtender.Model;
using MdbImportFromFileExtender.Properties;
using MdbImportFromFileExtender.Views;

namespace MdbImportFromFileExtender.ViewModels
{
    public class ImportViewModel : ViewModelBase
    {
        private string _pathToFile;
        public string PathToFile
        {
            get { return _pathToFile; }
            set
            {
                _pathToFile = value;
                OnPropertyChanged("PathToFile");
            }
        }

        /// <summary>
        /// Read by FinishImportViewModel during an import, and queried here for the names of
        /// user-defined attributes.
        /// </summary>
        public readonly AttribDb _attribDb;

        public EncodingInfo SelectedEncoding { get; set; }
        public string Separator { get; set; }
        public List<EncodingInfo> AllEncodings { get; set; }

        /// <summary>
        /// Keyed by each type's description text, with MT_UNDEFINED left out.
        /// </summary>
        public Dictionary<string, MediaType> MediaTypes { get; private set; }
        /// <summary>
        /// Built-in IMediaElem properties, user attributes and the "&lt;&lt; Skipping &gt;&gt;"
        /// placeholder, sorted by name; LoadPreset keeps only mappings whose name appears here.
        /// </summary>
        public List<MediaElemProperty> AllMediaProperties { get; private set; }

        private readonly FinishImportViewModel _finishViewModel;

        public List<string> FileTypes { get; set; }
        public string SelectedFileType { get; set; }
        
        public Dispatcher _parentDispatcher;

        private ObservableCollection<AttributesMap> _attributesMapCollection = new ObservableCollection<AttributesMap>();
        public ObservableCollection<AttributesMap> AttributesMapCollection
        {
            get { return _attributesMapCollection; }
        }

        private AttributesMap _selectedAttribute;
        public AttributesMap SelectedAttribute
        {
            get { return _selectedAttribute; }
            set
            {
                _selectedAttribute = value;
                OnPropertyChanged("SelectedAttribute");
            }

        }

        public MediaType DefaultMediaType { get; set; }

        public ICommand LoadPresetCommand { get; set; }
        public ICommand SavePresetCommand { get; set; }
        public ICommand OpenFileCommand { get; private set; }

        public bool IgnoreFirstRow { get; set; }
        public bool CreateNewIfNeed { get; set; }
        public ICommand AddColumnCommand { get; set; }
        public ICommand RemoveColumnCommand { get; set; }
        public DataView PreviewRows { get; set; }
        /// <summary>
        /// Placeholder property name for a file column that is not imported; GetVisibleColumns
        /// filters it out, so neither the import nor the preview uses it.
        /// </summary>
        private readonly string SkippingElem = "<< Skipping >>";

        public FinishImportViewModel FinishViewModel
        {
            get { return _finishViewModel; }
        }

        public MdbImportWindow _parentWindow;

        private bool _isButtonStartEnabled = true;
        public bool IsButtonStartEnabled
        {
            get { return _isButtonStartEnabled; }
            set
            {
                _isButtonStartEnabled = value;
                OnPropertyChanged("IsButtonStartEnabled");
            }
        }

        /// <summary>
        /// Folder under SYSTEM in the application base directory where presets and reports are
        /// stored.
        /// </summary>
        private string _dirForSave = "ImportToMdb";
        /// <summary>
        /// File name of the preset written by SaveLastPreset and restored at construction.
        /// </summary>
        private string _lastPresetName = "_lastPreset.imp";

        public ImportViewModel()
        {
            try
            {
                // AttribDb must exist before PrepareCollections, because GetAllProperties asks it
                // for user attributes.
                _attribDb = new AttribDb(GetConnectionString());
                PrepareCollections();
                _finishViewModel = new FinishImportViewModel(this);

                // Selects the code page of Encoding.Default, so AllEncodings must already be
                // filled.
                SelectedEncoding = AllEncodings.FirstOrDefault(c => c.CodePage == Encoding.Default.CodePage);
                Separator = ";";
                SelectedFileType = "Excel";

                OpenFileCommand = new RelayCommand(obj => OpenFile(null));
                SavePresetCommand = new RelayCommand(obj => SavePreset());
                LoadPresetCommand = new RelayCommand(obj => LoadPreset());
                AddColumnCommand = new RelayCommand(obj => AddColumn());
                RemoveColumnCommand = new RelayCommand(obj => RemoveColumn());

                // LoadLastPreset needs AllMediaProperties and AllEncodings to match saved names
                // and the saved code page; any exception in this block is logged and leaves the
                // remaining members unset.
                PrepareFolder();
                LoadLastPreset();
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("MdbImportFromFileExtender: initialize error ImportViewModel", ex);
            }
        }

        private string GetConnectionString()
        {
            try
            {
                // On failure the error is logged and null is returned, and that null is passed to
                // the AttribDb constructor.
                return MdbEngine.GetDbConnectionString(DB_STR_TYPE.DS_DB_READ);
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("MdbImportFromFileExtender: initialize error ImportViewModel", ex);
            }
            return null;
        }

        private void PrepareCollections()
        {
            FileTypes = new List<string>() { "Excel", "Csv" };
            AllEncodings = Encoding.GetEncodings().ToList();
            AllEncodings.Sort(
                delegate(EncodingInfo x, EncodingInfo y)
                { return string.Compare(x.DisplayName, y.DisplayName); }
            );
            // AddColumn uses the first property after this sort as the initial mapping of a new
            // column.
            AllMediaProperties = GetAllProperties();
            AllMediaProperties.Sort(
                delegate(MediaElemProperty x, MediaElemProperty y)
                { return string.Compare(x.PropertyName, y.PropertyName); }
            );
            // Two MediaType values with the same description would leave only the later one in the
            // dictionary.
            var types = (Enum.GetValues(typeof(MediaType)).Cast<MediaType>().Select(c => c)).Where(c => c.ToString() != "MT_UNDEFINED").ToList();
            MediaTypes = new Dictionary<string, MediaType>();
            foreach (var type in types)
            {
                MediaTypes[type.GetDescription(true)] = type;
            }
        }

        public void WriteReport(StringBuilder sbReport)
        {
            try
            {
                PrepareFolder();
                var dirSys = new DirectoryInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SYSTEM"), _dirForSave));
                // The name carries only the time of day, for example
                // ImportFileToMdB_Report_14-05-09.txt; File.WriteAllText replaces a file of the
                // same name, and UTF8Encoding(true) writes a byte order mark.
                var fileName = string.Format("ImportFileToMdB_Report_{0}.txt", DateTime.Now.ToString("HH-mm-ss"));
                File.WriteAllText(Path.Combine(dirSys.FullName, fileName), sbReport.ToString(), new UTF8Encoding(true));
            }
            catch (Exception ex)
            {
                // Write errors are logged rather than thrown, so the import's caller is not
                // interrupted.
                DigiException.AssertAndLog("MdbImportFromFileExtender: initialize error ImportViewModel", ex);
            }
        }

        private void PrepareFolder()
        {
            var dirSys = new DirectoryInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SYSTEM"), _dirForSave));
            if (!Directory.Exists(dirSys.Name))
            {
                dirSys.Create();
            }
        }

        public void LoadLastPreset()
        {
            var dirSys = new DirectoryInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SYSTEM"), _dirForSave));
            // Resolves to BaseDirectory\SYSTEM\ImportToMdb\_lastPreset.imp.
            var lastPresetName = Path.Combine(dirSys.FullName, _lastPresetName);
            if (File.Exists(lastPresetName))
            {
                LoadPreset(lastPresetName);
            }
            else
            {
                // Without a saved preset the mapping starts with one "<< Skipping >>" column at
                // index 0, and the other settings take the values of a new Preset.
                var preset = new Preset();
                preset.AttributesMapObservable = new ObservableCollection<AttributesMap>();
                var skipping = new AttributesMap()
                {
                    IndexOfColumn = 0,
                    MElemProperty = new MediaElemProperty() { PropertyName = SkippingElem }
                };
                preset.AttributesMapObservable.Add(skipping);
                LoadPreset(preset);
            }
        }

        public void SaveLastPreset()
        {
            try
            {
                PrepareFolder();
                var dirSys = new DirectoryInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SYSTEM"), _dirForSave));
                var lastPresetName = Path.Combine(dirSys.FullName, _lastPresetName);
                // Saves to the fixed last-preset file; failures, including a folder that can't be
                // created, are logged rather than thrown.
                SavePreset(lastPresetName);
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("MdbImportFromFileExtender: initialize error ImportViewModel", ex);
            }
        }

        private void LoadPreset(string path)
        {
            // The deserialized preset goes to the overload below, which ignores a null preset.
            var preset = Preset.Deserialize(path);
            LoadPreset(preset);
        }

        private void LoadPreset(Preset preset)
        {
            try
            {
                // A null preset returns before anything is cleared, so the current settings stay
                // as they are.
                if (preset == null) 
                    return;
                AttributesMapCollection.Clear();
                if (preset.AttributesMapObservable != null)
                {
                    foreach (var attrFromPreset in preset.AttributesMapObservable)
                    {
                        // Mappings are rebuilt against AllMediaProperties by name, so a property
                        // that no longer exists, such as a removed user attribute, is dropped and
                        // the rest keep their saved column index.
                        var mediaAttrib = AllMediaProperties.FirstOrDefault(c => c.PropertyName == attrFromPreset.MElemProperty.PropertyName);
                        if (mediaAttrib != null)
                        {
                            AttributesMapCollection.Add(new AttributesMap(this, mediaAttrib) { IndexOfColumn = attrFromPreset.IndexOfColumn });
                        }
                    }
                }
                // These auto-properties raise no change event on their own, so each assignment is
                // followed by a manual notification.
                CreateNewIfNeed = preset.CreateNewIfNeed;
                OnPropertyChanged("CreateNewIfNeed");
                IgnoreFirstRow = preset.IgnoreFirstRow;
                OnPropertyChanged("IgnoreFirstRow");
                DefaultMediaType = preset.DefaultMediaTime;
                OnPropertyChanged("DefaultMediaType");
                // If no encoding or file type matches the preset, the selection becomes null.
                SelectedEncoding = AllEncodings.FirstOrDefault(c => c.CodePage == preset.EncodingCodepage);
                OnPropertyChanged("SelectedEncoding");
                SelectedFileType = FileTypes.FirstOrDefault(c => c == preset.DefaultFileType);
                OnPropertyChanged("SelectedFileType");
                Separator = preset.DefaultSeparator;
                OnPropertyChanged("Separator");
                PathToFile = preset.DefaultFilePath;
                OnPropertyChanged("Separator");
            }
            catch (Exception ex)
            {
                DigiException.AssertAndLog("MdbImportFromFileExtender: initialize error ImportViewModel", ex);
            }
        }

        private void LoadPreset()
        {
            var op = new OpenFileDialog();
            op.Filter = "Import files preset (*.imp)|*.imp";
            op.Multiselect = false;
            var result = op.ShowDialog();
            // ShowDialog returns a nullable bool; only an explicit true loads the chosen file.
            if (result != null && result.Value)
            {
                LoadPreset(op.FileName);
            }
        }

        private void SavePreset()
        {
            var op = new SaveFileDialog();
            op.Filter = "Import files preset (*.imp)|*.imp";
            var result = op.ShowDialog();
            if (result != null && result.Value)
            {
                SavePreset(op.FileName);
            }
        }

        public void SavePreset(string path)
        {
            var preset = new Preset();
            // SelectedEncoding must not be null here, because its CodePage is read; the encoding
            // is stored by code page and the mappings keep their column indexes.
            preset.SetValues(AttributesMapCollection, CreateNewIfNeed, IgnoreFirstRow, 
                DefaultMediaType, SelectedEncoding.CodePage, SelectedFileType, Separator, PathToFile);
            preset.Serialize(path);

        }

        public IEnumerable<AttributesMap> GetVisibleColumns()
        {
            // Filters lazily, so each enumeration sees the current mappings; the import and
            // Preview both use it to leave out skipped columns.
            return AttributesMapCollection.Where(c => c.MElemProperty.PropertyName != SkippingElem);
        }

        private void RemoveColumn()
        {
            // With nothing selected nothing is removed, but the indexes are renumbered anyway.
            if (this.SelectedAttribute != null)
                AttributesMapCollection.Remove(this.SelectedAttribute);
            // Later mappings shift down: with mappings at 0, 1 and 2, removing 1 makes the former
            // 2 read file column 1.
            OrderAttributes();
        }
        private void AddColumn()
        {
            // The new mapping goes after the selected one, or at the end when none is selected;
            // with an empty list the index is -1 and the insert lands at 0.
            int index = AttributesMapCollection.Count - 1;
            if (this.SelectedAttribute != null)
                index = AttributesMapCollection.IndexOf(SelectedAttribute);
            AttributesMapCollection.Insert(index + 1, new AttributesMap(this, AllMediaProperties[0]));
            OrderAttributes();
        }

        /// <summary>
        /// Sets every mapping's IndexOfColumn to its list position, overwriting indexes that were
        /// loaded from a preset.
        /// </summary>
        private void OrderAttributes()
        {
            for (int i = 0; i < AttributesMapCollection.Count; i++)
            {
                AttributesMapCollection[i].IndexOfColumn = i;
            }
        }

        private void OpenFile(object parameter)
        {
            var op = new OpenFileDialog();
            op.Multiselect = false;
            // The filter follows the selected file type; any other value leaves the dialog without
            // a filter.
            switch (SelectedFileType)
            {
                case "Excel": op.Filter = "Excel files (*.xlsx)|*.xlsx"; break;
                case "Csv": op.Filter = "Csv files (*.csv)|*.csv"; break;
                default: break;
            }
            var result = op.ShowDialog();
            if(result != null && result.Value)
            {
                // PathToFile changes only when the user confirms a file.
                PathToFile = op.FileName;
            }
        }

        public List<ParsedMediaRow> ParseFile()
        {
            List<ParsedMediaRow> parsedRows = null;
            // Returns null for an unknown file type or a CSV with no separator; callers treat null
            // as nothing to import.
            switch (SelectedFileType)
            {
                case "Excel":
                    parsedRows = DocumentHelper.ParseXlsxFile(PathToFile);
                    break;
                case "Csv":
                    if (string.IsNullOrEmpty(Separator))
                    {
                        MessageBox.Show(Resources.msgNoSeparatorForCsv, Resources.msgErrorTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                        return null;
                    }
                    // Only the first character of Separator is used, so a separator of "|x" splits
                    // on '|'.
                    parsedRows = DocumentHelper.ParseCsvFile(PathToFile, Separator[0], SelectedEncoding.CodePage);
                    break;
                default: break;
            }
            return parsedRows;
        }

        public List<MediaElemProperty> GetAllProperties()
        {
            var allProperties = TypesHelper.GetAvailibleProperties(typeof(IMediaElem));
            // The placeholder goes in first, and PrepareCollections sorts the list afterwards.
            allProperties.Insert(0, new MediaElemProperty() { PropertyName = SkippingElem });
            // A user attribute is added only if no existing entry has its name, and it is flagged
            // IsUserAttribute.
            foreach (var attr in _attribDb.GetUserAttributes())
            {
                if (allProperties.All(c => c.PropertyName != attr.Name))
                {
                    allProperties.Add(new MediaElemProperty() { PropertyName = attr.Name, IsUserAttribute = true });
                }
            }
            return allProperties;
        }
        

        /// <summary>
        /// Builds a DataTable from the parsed rows, with one column per visible mapping named after
        /// its property; PreviewRows changes only when this runs to the end.
        /// </summary>
        public void Preview()
        {

            var parsedRows = ParseFile();
            if (parsedRows == null)
                return;
            var table = new DataTable();
            // With no mappings at all, nothing is built and the earlier preview stays.
            if (AttributesMapCollection.Count > 0)
            {
                foreach (var attributesMap in GetVisibleColumns())
                {
                    // DataTable column names must be unique, so a property mapped twice stops the
                    // preview with a message.
                    if (table.Columns.Contains(attributesMap.MElemProperty.PropertyName))
                    {
                        MessageBox.Show(Resources.msgColumnsMustBeUnique);
                        return;
                    }
                    table.Columns.Add(new DataColumn(attributesMap.MElemProperty.PropertyName));
                }
                int rowTo = parsedRows.Count;
                for (int j = 0; j < rowTo; j++)
                {
                    // Row 0 is left out when it is a header row, as the import does.
                    if (IgnoreFirstRow && j == 0)
                        continue;
                    var parsedRow = parsedRows[j];
                    DataRow dataRow = table.NewRow();
                    foreach (var attributesMap in GetVisibleColumns())
                    {
                        // A mapping that points past the end of a short row leaves that cell empty
                        // instead of failing.
                        if (attributesMap.IndexOfColumn < parsedRow.ValuesOfRow.Length)
                        {
                            dataRow[attributesMap.MElemProperty.PropertyName] = parsedRow.ValuesOfRow[attributesMap.IndexOfColumn];
                        }
                    }
                    table.Rows.Add(dataRow);
                }
                PreviewRows = table.DefaultView;
                OnPropertyChanged("PreviewRows");
            }
        }
    }
}
