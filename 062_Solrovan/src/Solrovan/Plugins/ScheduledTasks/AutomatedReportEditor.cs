/*
 * A user control that edits one AutomatedReportArgs object through an
 * AutomatedReportEditorViewModel. On Load it fills the combo boxes from the view model's lists and
 * binds the numeric ranges, enabled states and preview text to the view model itself. It then
 * binds each value control to the view model's DataSource. When the view model reports a
 * DataSource change, the changing handler removes the bindings to the old object and the changed
 * handler builds them again for the new one. Path mask edits go through SetPathMask, which has the
 * view model splice text at the caret. Folder picking calls the shell32 folder dialog through
 * P/Invoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.XPath;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Solrovan.Plugins.ScheduledTasks
{
    public partial class AutomatedReportEditor : UserControl, ITunable
    {
        /// <summary>
        /// Cleared just before the pattern menu is shown and set by the menu item click handler;
        /// the check after Show uses it to tell a chosen pattern from a dismissed menu.
        /// </summary>
        private bool _pathMaskSelected = false;

        /// <summary>
        /// Maps localized display names to percent-wrapped date and time tokens. For example, the
        /// Time entry inserts "%HH%_%mm%_%ss%". The initializer calls Add, so two resources with
        /// the same text would throw when the type initializes. A key containing a tab would break
        /// the lookup in the click handler.
        /// </summary>
        private static Dictionary<string, string> _dateTimePatterns = new Dictionary<string, string>()
        {
            { global::AutomatedReport.Properties.Resources.Date, @"%yyyy%_%dd%_%MM%" },
            { global::AutomatedReport.Properties.Resources.Year, @"%yyyy%" },
            { global::AutomatedReport.Properties.Resources.Month, @"%MM%" },
            { global::AutomatedReport.Properties.Resources.Day, @"%dd%" },
            { global::AutomatedReport.Properties.Resources.Time, @"%HH%_%mm%_%ss%" },
            { global::AutomatedReport.Properties.Resources.Hour, @"%HH%" },
            { global::AutomatedReport.Properties.Resources.Minutes, @"%mm%" },
            { global::AutomatedReport.Properties.Resources.Seconds, @"%ss%" }
        };

        /// <summary>
        /// Reads and writes the view model's DataSource. The setter casts, so an object of another
        /// type throws InvalidCastException. After Load, setting it triggers the unbind and rebind
        /// handlers.
        /// </summary>
        public object TunableSettings
        {
            get
            {
                return _viewModel.DataSource;
            }
            set
            {
                _viewModel.DataSource = (AutomatedReportArgs)value;
            }
        }

        private AutomatedReportEditorViewModel _viewModel = new AutomatedReportEditorViewModel();
        /// <summary>
        /// Filled in Load with one item per entry in _dateTimePatterns.
        /// </summary>
        private ContextMenu _dateTimePatternSelection = new ContextMenu();

        #region Init

        /// <summary>
        /// Only builds the controls; lists, bindings and the pattern menu wait for Load.
        /// </summary>
        public AutomatedReportEditor()
        {
            InitializeComponent();
        }

        private void AutomatedReportEditor_Load(object sender, EventArgs e)
        {
            // These static lists hold items with Description and Value. The box shows Description,
            // and SelectedValue yields Value, which is the property InitializeBindings binds.
            comboBoxReportSource.DataSource = AutomatedReportEditorViewModel.ReportSources;
            comboBoxReportSource.DisplayMember = "Description";
            comboBoxReportSource.ValueMember = "Value";

            comboBoxSyncronizationType.DataSource = AutomatedReportEditorViewModel.SyncronizationTypes;
            comboBoxSyncronizationType.DisplayMember = "Description";
            comboBoxSyncronizationType.ValueMember = "Value";

            comboBoxReportEncoding.DataSource = AutomatedReportEditorViewModel.ReportEncodings;
            comboBoxReportEncoding.DisplayMember = "Description";
            comboBoxReportEncoding.ValueMember = "Value";

            // No DisplayMember is set here, so items show through ToString and are bound by
            // SelectedItem rather than SelectedValue.
            comboBoxFilter.DataSource = _viewModel.Filters;
            comboBoxReportTemplate.DataSource = _viewModel.ReportTemplates;

            // The range bindings are made here, before InitializeBindings adds the Value bindings,
            // so a value is taken against the view model's range. ClearBindings removes only the
            // Value bindings, so these survive a DataSource change.
            numericUpDownReportTimeShift.DataBindings.Add("Minimum", _viewModel, "ReportTimeShiftMinimum");
            numericUpDownReportTimeShift.DataBindings.Add("Maximum", _viewModel, "ReportTimeShiftMaximum");

            numericUpDownReportTimeLength.DataBindings.Add("Minimum", _viewModel, "ReportTimeLengthMinimum");
            numericUpDownReportTimeLength.DataBindings.Add("Maximum", _viewModel, "ReportTimeLengthMaximum");

            // Both bindings target the view model rather than DataSource, so they stay in place
            // when the data source is swapped.
            checkBoxOnAirOnly.DataBindings.Add("Enabled", _viewModel, "OnAirOnlyEnabled");
            textBoxFormattedPathMask.DataBindings.Add("Text", _viewModel, "FormattedPathMask");

            comboBoxReportFileType.DataSource = AutomatedReportEditorViewModel.ReportFileTypes;
            comboBoxReportFileType.DisplayMember = "Description";
            comboBoxReportFileType.ValueMember = "Value";            

            // Binds whatever DataSource was set before Load. The change handlers are attached
            // afterwards, so an earlier assignment is not bound twice.
            InitializeBindings();

            _viewModel.PropertyChanging += new PropertyChangingEventHandler(PropertyChangingHandler);
            _viewModel.PropertyChanged += new PropertyChangedEventHandler(PropertyChangedHandler);

            foreach (KeyValuePair<string, string> item in _dateTimePatterns)
            {
                // The item text is key, tab, then the token in brackets; the click handler depends
                // on this layout.
                _dateTimePatternSelection.MenuItems.Add(new MenuItem(item.Key + "\t (" + item.Value + ")", new EventHandler(_dateTimePatternSelection_MenuItem_Click)));
            }
        }

        /// <summary>
        /// Date and Time patten menu item click handler.
        /// </summary>
        /// <param name="sender">context menu item</param>
        /// <param name="e">event parameters</param>
        private void _dateTimePatternSelection_MenuItem_Click(object sender, EventArgs e)
        {
            _pathMaskSelected = true; // Set selection flag
            // For a key K the item text is "K\t (%yyyy%)", so splitting on the tab and taking the
            // first part gives K back.
            string key = ((MenuItem)sender).Text.Split('\t')[0]; // Extract selected menu item name
            SetPathMask(_dateTimePatterns[key]); // Set text value to the path mask and set control focus back                      
        }


        #endregion

        #region Control event handlers

        private void buttonAddReportSource_Click(object sender, EventArgs e)
        {

            // Null means the dialog was cancelled or returned an empty path, so nothing is added.
            string path = BrowseForDirectoryEx();
            if (path != null)
            {
                _viewModel.AddSourceDirectory(path);
            }
        }

        private void buttonRemoveReportSource_Click(object sender, EventArgs e)
        {
            // The list box allows extended multi-selection, so several directories can be removed
            // at once.
            _viewModel.RemoveSourceDirectories(listBoxSourceDirectories.SelectedItems);
        }

        #endregion

        /// <summary>
        /// Processes click handler for the button next to the path mask edit box. Displays available 
        /// date and time patters and inserts selected one into the path mask
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">event parameters</param>
        private void buttonInsertMaskToPathMask_Click(object sender, EventArgs e)
        {
            // Initialize selection flag and display context menu
            _pathMaskSelected = false;
            // Shows the menu at the button's top-left corner in the button's own coordinates.
            _dateTimePatternSelection.Show(buttonInsertMaskToPathMask, new Point(0, 0));

            // If no selection used has been made, we have to deselect path mask value
            if (!_pathMaskSelected)
            {
                // With null, SetPathMask leaves the text unchanged and only restores focus and the
                // previous selection.
                SetPathMask(null);
            }
        }

        /// <summary>
        /// Processing click handler for button to browse file too
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">event parameters</param>
        private void buttonBrowseForPathMask_Click(object sender, EventArgs e)
        {
            // A cancelled dialog gives null, so only focus and selection are restored; otherwise
            // the path replaces the selection.
            string path = BrowseForDirectoryEx();
            SetPathMask(path); // Insert path into the path mask
        }        

        /// <summary>
        /// Registers changes in the view model properties. Processes changes to the DataSource property
        /// by removing DataBindings.
        /// </summary>
        /// <param name="sender">AutomatedReportEditorViewModel</param>
        /// <param name="e">event parameters</param>
        private void PropertyChangingHandler(object sender, PropertyChangingEventArgs e)
        {
            // Raised while the old DataSource is still set, so ClearBindings acts on the old
            // object's bindings.
            if (e.PropertyName == "DataSource") // Data Source propery is bound to the all the control data bindings
            {
                ClearBindings();
            }
        }

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            // Raised after the new DataSource is set; if it is null, InitializeBindings binds
            // nothing.
            if (e.PropertyName == "DataSource") // Data Source propery is bound to the all the control data bindings
            {
                InitializeBindings();
            }
        }

        /// <summary>
        /// Initializes all the data bindings
        /// </summary>
        private void InitializeBindings()
        {
            if (_viewModel.DataSource != null)
            {
                // These five bindings push to the source on every change. The ones added by name
                // below use the default mode, which updates the source on validation.
                Binding reportSource = new Binding("SelectedValue", _viewModel.DataSource, "ReportSource", false, DataSourceUpdateMode.OnPropertyChanged);
                Binding reportTimeShift = new Binding("Value", _viewModel.DataSource, "ReportTimeShift", false, DataSourceUpdateMode.OnPropertyChanged);
                Binding pathMask = new Binding("Text", _viewModel.DataSource, "PathMask", false, DataSourceUpdateMode.OnPropertyChanged);
                Binding reportFileType = new Binding("SelectedValue", _viewModel.DataSource, "ReportFileType", false, DataSourceUpdateMode.OnPropertyChanged);
                Binding destinationEmail = new Binding("Text", _viewModel.DataSource, "DestinationEmail", false, DataSourceUpdateMode.OnPropertyChanged);

                comboBoxReportSource.DataBindings.Add(reportSource);
                listBoxSourceDirectories.DataBindings.Add("DataSource", _viewModel.DataSource, "SourceDirectories");
                numericUpDownReportTimeShift.DataBindings.Add(reportTimeShift);
                numericUpDownReportTimeLength.DataBindings.Add("Value", _viewModel.DataSource, "ReportTimeLength");
                checkBoxOnAirOnly.DataBindings.Add("Checked", _viewModel.DataSource, "OnAirOnly");
                comboBoxSyncronizationType.DataBindings.Add("SelectedValue", _viewModel.DataSource, "SyncronizationType");
                comboBoxFilter.DataBindings.Add("SelectedItem", _viewModel.DataSource, "Filter");
                comboBoxReportTemplate.DataBindings.Add("SelectedItem", _viewModel.DataSource, "ReportTemplate");
                comboBoxReportEncoding.DataBindings.Add("SelectedValue", _viewModel.DataSource, "ReportEncoding");
                // The Enabled bindings target the view model but sit on controls that
                // ClearBindings clears completely, so they are re-added here on each rebind rather
                // than once in Load.
                comboBoxReportEncoding.DataBindings.Add("Enabled", _viewModel, "ReportEncodingEnabled");
                textBoxPathMask.DataBindings.Add(pathMask);
                comboBoxReportFileType.DataBindings.Add(reportFileType);
                comboBoxReportFileType.DataBindings.Add("Enabled", _viewModel, "ReportFileTypeEnabled");
                checkBoxSendReportByEmail.DataBindings.Add("Checked", _viewModel.DataSource, "SendReportByEmail");
                textBoxDestinationEmail.DataBindings.Add(destinationEmail);             
            }
        }

        /// <summary>
        /// Clears data bindings for the current data source
        /// </summary>
        private void ClearBindings()
        {
            if (_viewModel.DataSource != null)
            {
                // Clear is used where every binding on a control comes from InitializeBindings.
                // Remove by property name is used where Load added range or Enabled bindings that
                // must be kept.
                comboBoxReportSource.DataBindings.Clear();
                listBoxSourceDirectories.DataBindings.Clear();
                numericUpDownReportTimeShift.DataBindings.Remove(numericUpDownReportTimeShift.DataBindings["Value"]);
                numericUpDownReportTimeLength.DataBindings.Remove(numericUpDownReportTimeLength.DataBindings["Value"]);
                checkBoxOnAirOnly.DataBindings.Remove(checkBoxOnAirOnly.DataBindings["Checked"]);
                comboBoxSyncronizationType.DataBindings.Clear();
                comboBoxFilter.DataBindings.Clear();
                comboBoxReportTemplate.DataBindings.Clear();
                comboBoxReportEncoding.DataBindings.Clear();
                textBoxPathMask.DataBindings.Clear();
                comboBoxReportFileType.DataBindings.Clear();
                checkBoxSendReportByEmail.DataBindings.Remove(checkBoxSendReportByEmail.DataBindings["Checked"]);
                textBoxDestinationEmail.DataBindings.Clear();
            }
        }

        /// <summary>
        /// Displays standard folder browser dialog for system file folder search
        /// </summary>
        /// <returns>selected path on success; Returns null otherwise</returns>
        private string BrowseForDirectory()
        {
            // Managed folder dialog: returns SelectedPath on OK and null for any other result.
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                return folderBrowserDialog.SelectedPath;
            }
            else
            {
                return null;
            }
        }

        private string BrowseForDirectoryEx()
        {
            // Owned by this control's window with an empty title. An empty result is turned into
            // null, so callers test only for null.
            string selectedPath = FolderBrowser.ShowDialog(this.Handle, "");            
            return !string.IsNullOrEmpty(selectedPath) ? selectedPath : null;            
        }

        public class FolderBrowser
        {
            /// <summary>
            /// Sequential layout keeps the fields in the native structure's order. The Unicode
            /// charset makes the strings marshal as UTF-16, which suits the wide-character entry
            /// points chosen by the DllImport charset.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            private struct BROWSEINFO
            {
                public IntPtr hwndOwner;
                public IntPtr pidlRoot;
                [MarshalAs(UnmanagedType.LPTStr)]
                public string pszDisplayName;
                [MarshalAs(UnmanagedType.LPTStr)]
                public string lpszTitle;
                public uint ulFlags;
                public IntPtr lpfn;
                public IntPtr lParam;
                public int iImage;
            }

            [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
            private static extern IntPtr SHBrowseForFolder(ref BROWSEINFO lpbi);

            [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
            private static extern bool SHGetPathFromIDList(IntPtr pidl, IntPtr pszPath);

            public static string ShowDialog(IntPtr hwnd, string title)
            {
                // Together these make 0x01|0x04|0x10|0x40 = 0x55. The dialog returns only file
                // system folders, shows status text and an edit box, and uses the newer resizable
                // layout.
                const uint BIF_RETURNONLYFSDIRS = 0x00000001;
                const uint BIF_STATUSTEXT = 0x00000004;
                const uint BIF_EDITBOX = 0x00000010;
                const uint BIF_NEWDIALOGSTYLE = 0x00000040;

                BROWSEINFO info = new BROWSEINFO();
                info.hwndOwner = hwnd;
                info.lpszTitle = title;
                info.ulFlags = BIF_RETURNONLYFSDIRS | BIF_STATUSTEXT | BIF_EDITBOX | BIF_NEWDIALOGSTYLE;

                // A zero PIDL means the user cancelled, and null is returned.
                IntPtr pidl = SHBrowseForFolder(ref info);
                if (pidl != IntPtr.Zero)
                {
                    // 520 bytes hold 260 UTF-16 characters, the classic MAX_PATH. The PIDL is
                    // freed with the COM task allocator, which the shell uses to allocate it.
                    IntPtr buffer = Marshal.AllocHGlobal(520);
                    SHGetPathFromIDList(pidl, buffer);
                    string path = Marshal.PtrToStringUni(buffer);
                    Marshal.FreeHGlobal(buffer);
                    Marshal.FreeCoTaskMem(pidl);
                    return path;
                }
                return null;
            }
        }

        /// <summary>
        /// Pastes value to the path mask edit box
        /// </summary>
        /// <param name="value">value to paste; mask editior content will be deselected if value is null</param>
        private void SetPathMask(string value)
        {
            // The selection is read before anything changes focus or text, and the view model gets
            // the selected range with the value. The caret then moves past the inserted text. For
            // example, a selection at 2 of length 3 with a 6-character value ends with the caret
            // at 8 and length 0.
            int selectionStart = textBoxPathMask.SelectionStart;
            int selectionLength = textBoxPathMask.SelectionLength;
            if (value != null)
            {
                _viewModel.SetPathMask(selectionStart, textBoxPathMask.SelectionLength, value);
                selectionStart += value.Length;
                selectionLength = 0;
            }
            // The button or menu took focus, so focus returns to the box before the selection is
            // set.
            textBoxPathMask.Focus();
            textBoxPathMask.SelectionStart = selectionStart;
            textBoxPathMask.SelectionLength = selectionLength;
        }
    }
}
