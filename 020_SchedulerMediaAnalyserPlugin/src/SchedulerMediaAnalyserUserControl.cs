using System;
using System.Linq;
using System.Windows.Forms;
using D3API.Common;
using Solrovan;
using Solrovan.Sys;

namespace SchedulerMediaAnalyser.Plugin
{
    /// <summary>
    /// Editor of the action's arguments (ConfigurationArgs, named by its [Editor]): the media
    /// categories to check, picked with the host's category browser, and the analysers of the
    /// "SignalDetect" extension point that check them, each with its settings.
    /// </summary>
    public class SchedulerMediaAnalyserUserControl : UserControl, ITunable
    {
        private ConfigurationArgs _args;
        private readonly DataGridView _categories = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false };
        private readonly CheckedListBox _analyzers = new CheckedListBox { Dock = DockStyle.Left, Width = 200, CheckOnClick = true };
        private readonly PropertyGrid _settings = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

        public SchedulerMediaAnalyserUserControl()
        {
            _categories.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Category", HeaderText = "Category", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            _categories.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "SelectedMediaTypeDescription", HeaderText = "Media type", ReadOnly = true });
            _categories.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "IsRecursive", HeaderText = "Recursive" });

            var add = new Button { Text = "Add...", AutoSize = true };
            add.Click += (s, e) => AddCategories();
            var remove = new Button { Text = "Remove", AutoSize = true };
            remove.Click += (s, e) =>
            {
                if (_categories.CurrentRow != null)
                {
                    _args.CategoriesList.RemoveAt(_categories.CurrentRow.Index);
                    _args.QueryCondition = null;
                }
            };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.Add(add);
            buttons.Controls.Add(remove);

            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(_categories);
            split.Panel1.Controls.Add(buttons);
            split.Panel2.Controls.Add(_settings);
            split.Panel2.Controls.Add(_analyzers);
            Controls.Add(split);
            Size = new System.Drawing.Size(480, 400);

            _analyzers.ItemCheck += AnalyzerChecked;
            _analyzers.SelectedIndexChanged += (s, e) => _settings.SelectedObject = SettingsOf((ITunable)_analyzers.SelectedItem)?.Settings;
        }

        public object TunableSettings
        {
            get { return _args; }
            set
            {
                _args = (ConfigurationArgs)value;
                _categories.DataSource = _args.CategoriesList;
                _analyzers.Items.Clear();
                _analyzers.DisplayMember = "Title";
                foreach (ITunable analyzer in SchedulerMediaAnalyser.Extenders.OfType<ITunable>())
                    _analyzers.Items.Add(analyzer, SettingsOf(analyzer) != null);
            }
        }

        /// <summary>
        /// The saved settings of an analyser: those of its settings type.
        /// </summary>
        private SettingsObject SettingsOf(ITunable analyzer)
        {
            if (analyzer == null)
                return null;
            string type_name = analyzer.TunableSettings.GetType().FullName;
            return _args.SettingObjects.FirstOrDefault(o => o.Settings.GetType().FullName == type_name);
        }

        private void AnalyzerChecked(object sender, ItemCheckEventArgs e)
        {
            var analyzer = (ITunable)_analyzers.Items[e.Index];
            var settings = SettingsOf(analyzer);
            if (e.NewValue == CheckState.Checked && settings == null)
                _args.SettingObjects.Add(new SettingsObject(((IDescription)analyzer).Title, analyzer.TunableSettings));
            else if (e.NewValue != CheckState.Checked && settings != null)
                _args.SettingObjects.Remove(settings);
        }

        /// <summary>
        /// Adds the categories the user picks in the host's category browser, with their media type.
        /// </summary>
        private void AddCategories()
        {
            MediaType type = MediaType.eUndefined;
            string[] names = new string[0];
            if (!MdbEngine.BrowseForDbCategories(Handle.ToInt32(), MediaType.eUndefined, ref type, ref names))
                return;
            foreach (var name in names.Where(n => !_args.CategoriesList.Any(c => c.Category == n && c.SelectedMediaType == type)))
                _args.CategoriesList.Add(new Categories(type, name));
            _args.QueryCondition = null;
        }
    }
}
