/*
 * Remembers the column layout of every DataGridView under a parent control and stores it through
 * the component's data accessor. On construction it applies the stored width, visibility and
 * display order to each grid. It then watches column width, visibility and order changes, marking
 * the grid as modified and restarting a ten second timer. When the timer fires, or when Dispose
 * runs (including when a parent form starts closing), the columns of each modified grid are
 * written back as a named setting. Settings are cached under a name built from the control path
 * between the grid and the parent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Wintellect.PowerCollections;
using MediaPlanner.ObjectModel;
using System.Text;

namespace MediaPlanner
{
    internal class GridSettings : IDisposable
    {
        /// <summary>
        /// One column's saved state; Index holds the DisplayIndex, not the column's position in the
        /// Columns collection.
        /// </summary>
        [Serializable]
        private struct GridColumnSetting
        {
            public string Name;
            public int    Width;
            public bool   Visible;
            public int    Index;
        }

        private MediaPlannerControl component;
        private Control             parentControl;
        /// <summary>
        /// Cache of settings already present in the store, keyed by the name from GetName.
        /// </summary>
        private Dictionary<string, Setting<GridColumnSetting[]>> settings = new Dictionary<string, Setting<GridColumnSetting[]>>();
        /// <summary>
        /// Grids changed since the last save. ApplySettings skips these, so a reload does not undo
        /// changes that have not been saved yet.
        /// </summary>
        private Set<DataGridView>   modifiedGrids = new Set<DataGridView>();
        private bool                disposed;
        private Timer               timer;

        public GridSettings(MediaPlannerControl component, Control parentControl)
        {
            this.component     = component;
            this.parentControl = parentControl;

            ApplySettings();

            foreach (DataGridView grid in GetGrids())
            {
                grid.ColumnStateChanged  += new DataGridViewColumnStateChangedEventHandler(grid_ColumnStateChanged);
                grid.ColumnWidthChanged  += new DataGridViewColumnEventHandler(grid_ColumnWidthChanged);
                grid.ColumnDisplayIndexChanged += new DataGridViewColumnEventHandler(grid_ColumnDisplayIndexChanged);
            }

            if (parentControl is Form)
            {
                ((Form)parentControl).FormClosing += new FormClosingEventHandler(GridSettings_FormClosed);
            }

            // The timer starts only after a column change and restarts on each later change, so a
            // save waits until ten seconds pass with no further edits.
            timer = new Timer();
            timer.Interval = 10000;//10 сек
            timer.Tick += new EventHandler(timer_Tick);
        }

        void timer_Tick(object sender, EventArgs e)
        {
            if (timer != null)
            {
                // Stopped first so each quiet period leads to one save instead of a save every ten
                // seconds.
                timer.Stop();
            }
            SaveSettings();
        }

        void GridSettings_FormClosed(object sender, FormClosingEventArgs e)
        {
            Dispose();
        }

        void grid_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (timer != null)
            {
                timer.Stop();
            }
            modifiedGrids.Add((DataGridView )sender);
            if (timer != null)
            {
                timer.Start();
            }
        }

        void grid_ColumnStateChanged(object sender, DataGridViewColumnStateChangedEventArgs e)
        {
            // Only visibility changes count; other column state changes are ignored.
            if (e.StateChanged != DataGridViewElementStates.Visible)
                return;

            if (timer != null)
            {
                timer.Stop();
            }
            modifiedGrids.Add((DataGridView) sender);
            if (timer != null)
            {
                timer.Start();
            }
            
        }

        void grid_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (timer != null)
            {
                timer.Stop();
            }
            modifiedGrids.Add((DataGridView) sender);
            if (timer != null)
            {
                timer.Start();
            }
        }

        public void ApplySettings()
        {
            settings.Clear();

            foreach (DataGridView grid in GetGrids())
            {
                // Auto sizing is turned off on every grid, including modified ones, so sizing does
                // not override the stored or user widths.
                grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                if (modifiedGrids.Contains(grid))
                    continue;

                Setting<GridColumnSetting[]> setting = GetSetting(GetName(grid));
                // A grid with no stored record, or with a record that holds no value, keeps its
                // existing layout.
                if (setting.IsNew() || setting.Value == null)
                    continue;

                GridColumnSetting[] values = setting.Value;

                foreach (GridColumnSetting item in values)
                {
                    DataGridViewColumn column = grid.Columns[item.Name];
                    if (column != null)
                    {
                        column.Visible = item.Visible;
                        column.Width   = item.Width;
                        // An index beyond the column count is skipped. For example, a stored index
                        // of 7 on a grid that now has 5 columns is not applied.
                        if (item.Index < grid.Columns.Count)
                        {
                            column.DisplayIndex = item.Index;
                        }
                    }
                }
                modifiedGrids.Remove(grid);
            }
        }
        
        public void SaveSettings()
        {
            foreach (DataGridView grid in GetGrids())
            {
                if (!modifiedGrids.Contains(grid))
                    continue;

                // The array is sized to the column count, giving one entry per column in
                // collection order.
                GridColumnSetting[] data = new GridColumnSetting[grid.Columns.Count];
                int count = 0;

                foreach (DataGridViewColumn column in grid.Columns)
                {
                    data[count].Name    = column.Name;
                    data[count].Width   = column.Width;
                    data[count].Visible = column.Visible;
                    data[count].Index   = column.DisplayIndex;
                    count++;
                }
                string name = GetName(grid);
                
                Setting<GridColumnSetting[]> setting = GetSetting(name);
                setting.Value = data;

                // A new setting is cached here so the next save reuses the same object instead of
                // asking the store again.
                if (setting.IsNew())
                {
                    settings[name] = setting;
                }

                component.DataAccessor.UpdateSetting(setting);
            }

            // The set is cleared only after every modified grid has been written, after which
            // HasChanges reports false.
            modifiedGrids.Clear();
        }

        public bool HasChanges
        {
            get
            {
                return modifiedGrids.Count > 0;
            }
        }

        private string GetName(DataGridView grid)
        {
            Stack<string> names = new Stack<string>();
            // Walks from the grid up to the parent and pushes each name, so popping yields names
            // from outermost to innermost. A control with no Name uses its AccessibleName.
            for (Control ctrl = grid; ctrl != parentControl && ctrl != null; ctrl = ctrl.Parent)
            {
                names.Push(string.IsNullOrEmpty(ctrl.Name) ? ctrl.AccessibleName : ctrl.Name);
            }

            // Example: grid "spots" in panel "left" under parent "MainForm" gives
            // gs::MainForm.left.spots. An empty name is skipped and adds no dot.
            StringBuilder sb = new StringBuilder("gs::");
            sb.Append(parentControl.Name);
            while (names.Count > 0)
            {
                string name = names.Pop();
                if (!string.IsNullOrEmpty(name))
                {
                    sb.Append(".");
                    sb.Append(name);
                }
            }
            return string.Format(sb.ToString());
        }

        private Setting<GridColumnSetting[]> GetSetting(string name)
        {
            Setting<GridColumnSetting[]> setting;
            if (settings.TryGetValue(name, out setting))
                return setting;

            // When the store has nothing, a placeholder with id -1 and a null value is returned.
            // Only settings that are not new are cached, so a missing one is asked for again next
            // time.
            setting = component.DataAccessor.GetSetting<GridColumnSetting[]>(name);
            if (setting == null)
            {
                setting = new Setting<GridColumnSetting[]>(-1, name);
                setting.Enabled = false;
                setting.Value   = null;
            }

            if (!setting.IsNew())
            {
                settings[name] = setting;
            }
            return setting;
        }

        private IEnumerable<DataGridView> GetGrids()
        {
            foreach (Control item in MediaPlannerUtils.GetControls(parentControl))
            {
                if (item is DataGridView)
                    yield return (DataGridView)item;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Saving runs on every call, before the handlers are detached, so pending changes are
            // written first.
            SaveSettings();
            if (!disposed)
            {
                foreach (DataGridView grid in GetGrids())
                {
                    grid.ColumnStateChanged -= new DataGridViewColumnStateChangedEventHandler(grid_ColumnStateChanged);
                    grid.ColumnWidthChanged -= new DataGridViewColumnEventHandler(grid_ColumnWidthChanged);
                    grid.ColumnDisplayIndexChanged -= new DataGridViewColumnEventHandler(grid_ColumnDisplayIndexChanged);
                }

                if (parentControl is Form)
                {
                    ((Form)parentControl).FormClosing -= new FormClosingEventHandler(GridSettings_FormClosed);
                }

                // Setting timer to null makes the null checks in the change handlers skip it after
                // disposal.
                timer.Dispose();
                timer = null;
                disposed = true;
            }
        }

        #endregion
    }
}
