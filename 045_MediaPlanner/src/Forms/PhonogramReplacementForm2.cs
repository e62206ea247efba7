/*
 * Shows a dialog for swapping phonograms in a plan, in one of three modes. In the first two modes,
 * one used phonogram is replaced by one or more checked phonograms. In the multiple mode, each
 * used phonogram in the grid gets its own replacement chosen from the unused ones. The type combo
 * box and the tab control keep each other in step. Every input change runs
 * ValidateAndSwitchReplacementButton, which enables the OK button only when the current mode has
 * enough input. The chosen mode and the window state are read from the settings node on
 * construction and written back on close.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using D3API.Common.Window;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;

namespace MediaPlanner.Forms
{
    public partial class PhonogramReplacementForm2 : System.Windows.Forms.Form
    {
        #region Fields

        private const string SETTINGS_PATH = "PhonogramReplacementForm";
        private const string REPLACE_PLACEMENT_SETTING = "ReplacementType";
        private const string WINDOW_STATE_SETTING = "WindowState";
        private const string DISPLAY_MEMBER_NAME = "PlanIdentifier";
        private const string REPLACE_SPOT_COLUMN_NAME = "ReplaceSpotColumn";
        private const string ON_COLUMN_NAME = "OnColumn";

        private readonly MediaPlannerControl _mediaPlannerComponent;
        /// <summary>
        /// Holds the unused phonograms keyed by PlanIdentifier, so a name picked in the grid's
        /// combo column can be turned back into its Phonogram.
        /// </summary>
        private readonly Dictionary<string, Phonogram> _allWithoutUsedPhonograms;

        #endregion

        #region Properties

        /// <summary>
        /// Maps the combo index onto the enum. No selection (-1) or any other index falls back to
        /// OneToAll.
        /// </summary>
        public ReplacementType ReplacementType => replaceTypeComboBox.SelectedIndex switch
        {
            0 => ReplacementType.OneToAll,
            1 => ReplacementType.OneToOneWithRotation,
            2 => ReplacementType.MultipleOneToOne,
            _ => ReplacementType.OneToAll
        };

        public Phonogram FindPhonogram => (Phonogram)replaceSpotComboBox.SelectedItem;

        public IEnumerable<Phonogram> ReplacePhonograms => replaceOnCheckedListBox.CheckedItems.Cast<Phonogram>();

        /// <summary>
        /// Built lazily, so each enumeration reads the grid's current cell values.
        /// </summary>
        public IEnumerable<(Phonogram Find, Phonogram Replace)> FindReplacePhonograms
        {
            get
            {
                foreach (DataGridViewRow row in dataGridView.Rows.Cast<DataGridViewRow>())
                {
                    // Rows whose bound item is not a Phonogram are skipped.
                    if(row.DataBoundItem is not Phonogram find)
                    {
                        continue;
                    }
                    // A row is left out if its cell is blank, which is the empty entry added to
                    // the column, or if its name is not a key of the unused set.
                    if (row.Cells[ON_COLUMN_NAME].Value is not string on || string.IsNullOrEmpty(on) ||
                        !_allWithoutUsedPhonograms.TryGetValue(on, out var replace))
                    {
                        continue;
                    }
                    yield return (find, replace);
                }
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// The controls exist only after InitializeComponent, so it must run before anything below.
        /// </summary>
        public PhonogramReplacementForm2(MediaPlannerControl component, IReadOnlyList<Phonogram> used_phs, IReadOnlyList<Phonogram> all_phs)
        {
            InitializeComponent();

            _mediaPlannerComponent = component;
            // Except drops the used phonograms by their own equality. ToDictionary throws if two
            // of the remaining phonograms share a PlanIdentifier.
            _allWithoutUsedPhonograms = all_phs.Except(used_phs).ToDictionary(x => x.PlanIdentifier);

            replaceTypeComboBox.Items.Add(Resources.Str_OneToAll);
            replaceTypeComboBox.Items.Add(Resources.Str_OneToOneWithRotation);
            replaceTypeComboBox.Items.Add(Resources.Str_MultipleOneToOne);

            replaceSpotComboBox.DisplayMember = DISPLAY_MEMBER_NAME;
            replaceSpotComboBox.Items.AddRange(used_phs.Cast<object>().ToArray());
            if (replaceSpotComboBox.Items.Count > 0)
            {
                replaceSpotComboBox.SelectedIndex = 0;
            }
            
            replaceOnCheckedListBox.DisplayMember = DISPLAY_MEMBER_NAME;
            replaceOnCheckedListBox.Items.AddRange(all_phs.Cast<object>().ToArray());

            // The grid shows each used phonogram's PlanIdentifier through data binding. Turning
            // off AutoGenerateColumns keeps the grid from adding a column for every Phonogram
            // property.
            if (dataGridView.Columns[REPLACE_SPOT_COLUMN_NAME] is DataGridViewTextBoxColumn replace_spot_col)
            {
                replace_spot_col.DataPropertyName = DISPLAY_MEMBER_NAME;
                dataGridView.AutoGenerateColumns = false;
                dataGridView.DataSource = used_phs;
                if (dataGridView.Columns[ON_COLUMN_NAME] is DataGridViewComboBoxColumn on_col)
                {
                    // The leading empty item lets the user clear a row's choice.
                    // FindReplacePhonograms ignores such rows.
                    on_col.Items.Add(string.Empty);
                    foreach (string ph in _allWithoutUsedPhonograms.Keys)
                    {
                        on_col.Items.Add(ph);
                    }
                }
            }

            // LoadProfile sets the type index, which raises
            // ChangeTypeComboBox_SelectedIndexChanged and selects the matching tab. The validation
            // call after it covers the case where no settings exist and no index is set.
            LoadProfile();
            ValidateAndSwitchReplacementButton();
        }

        #endregion

        #region Events

        /// <summary>
        /// Modes 0 and 1 share the first tab, and mode 2 uses the grid tab. The button is then
        /// revalidated because the validation rules depend on the mode.
        /// </summary>
        private void ChangeTypeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            switch (ReplacementType)
            {
                case ReplacementType.OneToAll:
                    tabControl.SelectTab(0);
                    break;
                case ReplacementType.OneToOneWithRotation:
                    tabControl.SelectTab(0);
                    break;
                case ReplacementType.MultipleOneToOne:
                    tabControl.SelectTab(1);
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }

            ValidateAndSwitchReplacementButton();
        }

        /// <summary>
        /// Switching tabs by hand moves the type combo to match. Leaving the grid tab falls back to
        /// OneToAll, and a single-mode type that is already chosen is kept.
        /// </summary>
        private void TabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            switch (tabControl.SelectedIndex)
            {
                case 0:
                    if (ReplacementType == ReplacementType.MultipleOneToOne)
                    {
                        replaceTypeComboBox.SelectedIndex = 0;
                    }

                    break;
                case 1:
                    replaceTypeComboBox.SelectedIndex = 2;
                    break;
            }

            ValidateAndSwitchReplacementButton();
        }

        private void FindWhatComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ValidateAndSwitchReplacementButton();
        }

        /// <summary>
        /// ItemCheck is raised before the item's state changes, so CheckedItems would still hold
        /// the old state. The handler applies the new state itself, detached so that it does not
        /// re-enter, and validation then sees the state the user just set.
        /// </summary>
        private void CheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            System.Windows.Forms.CheckedListBox clb = (System.Windows.Forms.CheckedListBox)sender;
            clb.ItemCheck -= CheckedListBox_ItemCheck;
            clb.SetItemCheckState(e.Index, e.NewValue);
            clb.ItemCheck += CheckedListBox_ItemCheck;
            ValidateAndSwitchReplacementButton();
        }

        /// <summary>
        /// Commits a grid combo edit at once, so CellValueChanged, and with it validation, fires
        /// when a value is picked rather than when the cell loses focus.
        /// </summary>
        private void DataGridView_CurrentCellDirtyStateChanged(object sender, System.EventArgs e)
        {
            if (dataGridView.IsCurrentCellDirty)
            {
                dataGridView.CommitEdit(System.Windows.Forms.DataGridViewDataErrorContexts.Commit);
            }
        }

        private void DataGridView_CellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            ValidateAndSwitchReplacementButton();
        }

        /// <summary>
        /// Validates once more before accepting. Setting DialogResult closes the form when it is
        /// shown as a dialog.
        /// </summary>
        private void ReplacementButton_Click(object sender, System.EventArgs e)
        {
            if (ValidateAndSwitchReplacementButton())
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        /// <summary>
        /// Runs on every close, Cancel included, so the last chosen mode is saved either way.
        /// </summary>
        private void OnFormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            SaveProfile();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Clears all error icons first, then marks each control whose input is missing. The
        /// button's enabled state and the return value both come from the same result.
        /// </summary>
        private bool ValidateAndSwitchReplacementButton()
        {
            eP.Clear();

            bool result = true;
            switch (ReplacementType)
            {
                case ReplacementType.OneToAll:
                case ReplacementType.OneToOneWithRotation:
                    if (FindPhonogram == null)
                    {
                        result = false;
                        eP.SetError(replaceSpotComboBox, Resources.Str_SelectValue);
                    }

                    if (!ReplacePhonograms.Any())
                    {
                        result = false;
                        eP.SetError(replaceOnCheckedListBox, Resources.Str_SelectValue);
                    }

                    break;
                case ReplacementType.MultipleOneToOne:
                    if (!FindReplacePhonograms.Any())
                    {
                        result = false;
                        eP.SetError(dataGridView, Resources.Str_SelectValue);
                    }

                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }

            replacementButton.Enabled = result;

            return result;
        }

        private void LoadProfile()
        {
            ExternalSettings settings = _mediaPlannerComponent.SettingsNode;
            if(settings == null)
            {
                return;
            }

            object replacePlacementValue = settings.GetValue(SETTINGS_PATH + "\\" + REPLACE_PLACEMENT_SETTING);
            // A missing value gives index 0. A stored value is used directly as the combo index.
            int replacePlacement = replacePlacementValue == null ? 0 : System.Convert.ToInt32(replacePlacementValue);
            replaceTypeComboBox.SelectedIndex = replacePlacement;

            WindowStateData.LoadWndState(this, settings.Container, SETTINGS_PATH + "\\" + WINDOW_STATE_SETTING);

        }

        private void SaveProfile()
        {
            ExternalSettings settings = _mediaPlannerComponent.SettingsNode;
            if(settings == null)
            {
                return;
            }
            // Stores the enum's integer value, which LoadProfile later reads back as the combo
            // index.
            settings.SetValue(SETTINGS_PATH + "\\" + REPLACE_PLACEMENT_SETTING, (int)ReplacementType);

            WindowStateData.SaveWndState(this, settings.Container, SETTINGS_PATH + "\\" + WINDOW_STATE_SETTING);
            
        }

        #endregion
    }

}
