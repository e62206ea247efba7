/*
 * Property page that lists auto-deletion entries in a grid and lets the user add, edit and delete
 * them. The host calls ObjectToGui to load a ContractCategoryDelete into a sortable list of view
 * wrappers bound to the grid, and GuiToObject to write the entries back. Add and edit open
 * CategoryDeleteSettingsForm and pass the other entries, so the dialog can refuse a duplicate
 * category and type pair. Edit hands the dialog a clone, so cancelling leaves the row untouched.
 */
using System;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using D3API;
using Solrovan;
using Solrovan.Plugins;
using Solrovan.Unisex;

namespace MdbTasks
{
    public partial class CategoryDeleteTasksChildControl : UserControl, IPropertyWnd
    {
        private readonly ResourceManager _resources = Properties.Resources.ResourceManager;
        /// <summary>
        /// Not bound to the grid until ObjectToGui replaces and binds it; GuiToObject reads
        /// whatever this list holds at that moment.
        /// </summary>
        private SortableBindingList<CategoryDeleteSettingsView> _currentGridItems = new SortableBindingList<CategoryDeleteSettingsView>();

        public CategoryDeleteTasksChildControl()
        {
            InitializeComponent();
            // Columns come from the designer with DataPropertyName matching the view's properties;
            // this stops the grid from adding one column per property.
            categoryDeleteTasksGridView.AutoGenerateColumns = false;
        }

        private void addTask_Click(object sender, EventArgs e)
        {
            var auto_deletion_form = new CategoryDeleteSettingsForm(_currentGridItems);

            if (auto_deletion_form.ShowDialog() != DialogResult.OK)
                return;

            // Reached only on OK, when the dialog has created the settings; the new row is then
            // selected.
            var task = new CategoryDeleteSettingsView(auto_deletion_form.CategoryDeleteSettings);
            _currentGridItems.Add(task);

            //This forces the grid and binding list to synchronize.
            categoryDeleteTasksGridView.Refresh();

            SetSelectedCategoryDeleteTask(task);
        }

        private void deleteTask_Click(object sender, EventArgs e)
        {
            CategoryDeleteSettingsView category_delete_task;
            if (!GetSelectedCategoryDeleteTask(out category_delete_task))
                return;

            _currentGridItems.Remove(category_delete_task);
            categoryDeleteTasksGridView.Refresh();
        }

        /// <summary>
        /// With full-row selection and MultiSelect off, the first selected cell's row is the
        /// selected row. Returns false with null when nothing is selected or the row is not bound
        /// to a view object.
        /// </summary>
        private bool GetSelectedCategoryDeleteTask(out CategoryDeleteSettingsView category_delete_task)
        {
            category_delete_task = null;

            if (categoryDeleteTasksGridView.SelectedCells.Count == 0)
                return false;
            if (!(categoryDeleteTasksGridView.SelectedCells[0].OwningRow.DataBoundItem is CategoryDeleteSettingsView))
                return false;

            category_delete_task = (CategoryDeleteSettingsView)categoryDeleteTasksGridView.SelectedCells[0].OwningRow.DataBoundItem;

            return true;
        }

        /// <summary>
        /// Finds the row by reference to the bound object rather than by index.
        /// </summary>
        private void SetSelectedCategoryDeleteTask(CategoryDeleteSettingsView category_delete_task)
        {
            for (var i = 0; i < categoryDeleteTasksGridView.RowCount; i++)
                if (categoryDeleteTasksGridView.Rows[i].DataBoundItem == category_delete_task)
                    categoryDeleteTasksGridView.Rows[i].Selected = true;

            categoryDeleteTasksGridView.Refresh();
        }

        private void editTask_Click(object sender, EventArgs e)
        {
            EditSelectedTask();
        }

        private void categoryDeleteTasksGridView_DoubleClick(object sender, EventArgs e)
        {
            EditSelectedTask();
        }

        private void EditSelectedTask()
        {
            CategoryDeleteSettingsView category_delete_task;
            if (!GetSelectedCategoryDeleteTask(out category_delete_task))
                return;

            // The clone keeps the dialog's edits away from the row until OK, and excluding the
            // edited entry lets it keep its own category without a duplicate error.
            var auto_deletion_form = new CategoryDeleteSettingsForm((ContractCategoryDeleteSettings)category_delete_task.ContractCategoryDeleteSettings.Clone(), _currentGridItems.Where(x => x != category_delete_task).ToList());

            if (auto_deletion_form.ShowDialog() != DialogResult.OK)
                return;

            // The edited clone replaces the wrapped object, and the refresh makes the row's
            // getters show it.
            category_delete_task.ContractCategoryDeleteSettings = auto_deletion_form.CategoryDeleteSettings;
            categoryDeleteTasksGridView.Refresh();
        }

        #region IPropertyWnd Members

        /// <summary>
        /// Builds the window handle, then reparents the control into the host window; any exception
        /// is reported as false.
        /// </summary>
        public bool CreateChildWnd(object parent_window)
        {
            try
            {
                CreateControl();

                WindowRelator.SetParent(this, parent_window);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public void SetWindowPosSize(int x, int y, int cx, int cy)
        {
            Location = new System.Drawing.Point(x, y);
            Size = new System.Drawing.Size(cx, cy);
        }

        public void DestroyWindow()
        {
            Dispose();
        }

        public string PageId { get { return "autodeletion"; } }
        public string PageName { get { return _resources.GetString("autodeletion_settings"); } }
        
        /// <summary>
        /// Replaces CategoryDeleteTasks with a new list that holds the grid's own settings objects,
        /// in the list's current order; nothing is changed when validation fails.
        /// </summary>
        public bool GuiToObject(object object_to_edit)
        {
            var contract_category_delete = object_to_edit as ContractCategoryDelete;

            if (contract_category_delete == null || !ValidateObject(object_to_edit))
                return false;

            contract_category_delete.CategoryDeleteTasks = _currentGridItems.Select(x => x.ContractCategoryDeleteSettings).ToList();

            return true;
        }

        public void ObjectToGui(object object_to_edit)
        {
            var contract_category_delete = object_to_edit as ContractCategoryDelete;

            if (contract_category_delete == null || !ValidateObject(object_to_edit))
                return;

            // Each load builds a fresh list, so grid changes not yet written back through
            // GuiToObject are dropped; rows are then sorted by category, ascending.
            _currentGridItems = new SortableBindingList<CategoryDeleteSettingsView>(contract_category_delete.CategoryDeleteTasks.Select(x=> new CategoryDeleteSettingsView(x)).ToList());
            categoryDeleteTasksGridView.DataSource = _currentGridItems;
            categoryDeleteTasksGridView.Sort(CategoryColumn, System.ComponentModel.ListSortDirection.Ascending);
            categoryDeleteTasksGridView.Refresh();
        }

        /// <summary>
        /// Both GuiToObject and ObjectToGui rely on this check, so a null task list makes each of
        /// them do nothing.
        /// </summary>
        public bool ValidateObject(object object_to_edit)
        {
            var contract_category_delete = object_to_edit as ContractCategoryDelete;
            return contract_category_delete != null && contract_category_delete.CategoryDeleteTasks != null;
        }

        #endregion
    }
}
