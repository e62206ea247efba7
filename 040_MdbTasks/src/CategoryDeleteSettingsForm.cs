/*
 * Dialog for one auto-deletion entry: the user picks a database category and media type, then sets
 * the expire and delete delays and the action. The constructor stores the settings and the other
 * grid entries. For a new entry the settings are null, so Load opens the category browser first
 * and cancels the whole dialog if the user backs out. ModelToView copies the seconds into the day
 * and hour spinners and sets _initialized. From then on, every spinner or combo change runs
 * ViewToModel, which writes the seconds back into CategoryDeleteSettings. The caller reads that
 * property once ShowDialog returns OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Solrovan;
using static Solrovan.SolrovanEnvironment;
using Solrovan.Helpers;
using Solrovan.Sys;

namespace MdbTasks
{
    public partial class CategoryDeleteSettingsForm : Form
    {
        /// <summary>
        /// The entries already in the grid, used only to refuse a category and type pair that is
        /// already configured; when editing, the caller leaves the edited entry out of this list.
        /// </summary>
        private readonly IEnumerable<CategoryDeleteSettingsView> _currentGridItems;
        private readonly ResourceManager _resources = Properties.Resources.ResourceManager;
        /// <summary>
        /// Stays false until ModelToView has filled the spinners. Until then, change events raised
        /// by InitializeComponent and by the first fill write nothing, and they never touch
        /// CategoryDeleteSettings while it is still null for a new entry.
        /// </summary>
        private bool _initialized;

        /// <summary>
        /// Rebuilt by each constructor; holds anonymous items that the combo shows through
        /// DisplayMember "Description" and ValueMember "Value".
        /// </summary>
        public static IList DeletionTypes { get; private set; }

        //For new tasks.
        public CategoryDeleteSettingsForm(IEnumerable<CategoryDeleteSettingsView> current_grid_items)
            : this(null, current_grid_items)
        {
        }

        //For editing existing tasks.
        public CategoryDeleteSettingsForm(ContractCategoryDeleteSettings category_delete_settings, IEnumerable<CategoryDeleteSettingsView> current_grid_items)
        {
            CategoryDeleteSettings = category_delete_settings;
            _currentGridItems = current_grid_items;
            DeletionTypes = ToValueDescriptionList(typeof (ContractCategoryDeleteSettings.ActionTypes));

            InitializeComponent();
        }

        /// <summary>
        /// Null for a new entry until SelectCategory creates it; otherwise the caller's object is
        /// changed in place.
        /// </summary>
        public ContractCategoryDeleteSettings CategoryDeleteSettings { get; private set; }

        /// <summary>
        /// Each enum member must carry a LocalizedDescriptionAttribute, because the attribute found
        /// by reflection on the member's field is read without a null check. The anonymous property
        /// names must match the DisplayMember and ValueMember strings used in Load.
        /// </summary>
        private static IList ToValueDescriptionList(Type source)
        {
            var descriptions = from Enum value in Enum.GetValues(source)
                               let name = value.ToString()
                               let attribute = System.Attribute.GetCustomAttribute(value.GetType().GetField(name), typeof(LocalizedDescriptionAttribute)) as LocalizedDescriptionAttribute
                               select new
                               {
                                   ((DescriptionAttribute)attribute).Description,
                                   Value = value
                               };

            return descriptions.ToList();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Accept();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        /// <summary>
        /// Enter and Escape close the dialog from any focused control. Combinations such as
        /// Shift+Enter do not equal these values and fall through to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch(keyData)
            {
                case Keys.Enter:
                    Accept();
                    return true;

                case Keys.Escape:
                    Cancel();
                    return true;

                default:
                    //May be more than one key pressed.
                    return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        private void Accept()
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Cancel()
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void CategoryDeleteSettingsForm_Load(object sender, EventArgs e)
        {
            deletionTypes.DataSource = DeletionTypes;
            deletionTypes.DisplayMember = "Description";
            deletionTypes.ValueMember = "Value";

            // Because of the short-circuit, the browser opens here only for a new entry; if it is
            // cancelled, the dialog closes with Cancel.
            if (CategoryDeleteSettings == null && !SelectCategory())
            {
                Cancel();
                return;
            }

            // Binding is added only after the settings exist; it writes the chosen action straight
            // into ActionType, so ViewToModel never handles the action.
            deletionTypes.DataBindings.Add("SelectedValue", CategoryDeleteSettings, "ActionType");

            ModelToView();
        }

        /// <summary>
        /// Loops over the category browser, starting from the current type and category, until the
        /// pick is not used by another entry or equals the entry's own pair. Only the first
        /// selected category counts, and an empty pick is stored as "". Returns false without
        /// changing anything if the browser is cancelled.
        /// </summary>
        private bool SelectCategory()
        {
            var selected_type = CategoryDeleteSettings == null
                ? MediaType.mtEmpty
                : CategoryDeleteSettings.Type;

            var selected_categories = CategoryDeleteSettings == null
                ? new string[] { }
                : new[] {CategoryDeleteSettings.Category};

            while (true)
            {
                if (!ServiceLocator.MdbEngine.BrowseForDbCategories((int)Handle, BrowseDbFlags.BrUnknown, MediaType.mtAnySpot, ref selected_type, new string[] { }, ref selected_categories))
                    return false;

                // Example: the grid already has category "News" with type T; picking "News" with T
                // shows the error and reopens the browser, while "News" with another type is
                // accepted.
                if (!_currentGridItems.Any(x => x.ContractCategoryDeleteSettings.Category.Equals(selected_categories.FirstOrDefault())  && x.ContractCategoryDeleteSettings.Type == selected_type) ||
                     (CategoryDeleteSettings != null && selected_categories.FirstOrDefault() == CategoryDeleteSettings.Category && selected_type == CategoryDeleteSettings.Type))
                    break;

                MessageBox.Show(this, _resources.GetString("autodeletion_exist_for_category"), _resources.GetString("category_selection_error"));
            }

            if (CategoryDeleteSettings == null)
            {
                CategoryDeleteSettings = new ContractCategoryDeleteSettings
                {
                    Category = selected_categories.FirstOrDefault() ?? "",
                    Type = selected_type
                };
            }
            else
            {
                CategoryDeleteSettings.Category = selected_categories.FirstOrDefault() ?? "";
                CategoryDeleteSettings.Type = selected_type;
            }

            return true;
        }

        /// <summary>
        /// The result is ignored: if the browser is cancelled, the settings stay as they were and
        /// ModelToView simply redisplays them.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            SelectCategory();
            ModelToView();
        }

        /// <summary>
        /// Assigning a spinner Value outside its range throws, and the day spinners allow 0 to
        /// 1000. Setting _initialized last keeps the ValueChanged events raised by the first fill
        /// from reaching the model.
        /// </summary>
        private void ModelToView()
        {
            deleteDays.Value = TimeConverter.SecondsToDays(CategoryDeleteSettings.SecondsToDelete);
            deleteHours.Value = TimeConverter.SecondsToHours(CategoryDeleteSettings.SecondsToDelete);
            expireDays.Value = TimeConverter.SecondsToDays(CategoryDeleteSettings.SecondsToExpire);
            expireHours.Value = TimeConverter.SecondsToHours(CategoryDeleteSettings.SecondsToExpire);

            mediaTypeLabel.Text = CategoryDeleteSettings.Type.GetDescription();
            categoryTextBox.Text = CategoryDeleteSettings.Category;
            deletionTypes.Refresh();

            _initialized = true;
        }

        /// <summary>
        /// Combines each days and hours pair into seconds through TimeConverter; the decimal
        /// spinner values are cast to int.
        /// </summary>
        private void ViewToModel(object sender, EventArgs e)
        {
            if (!_initialized)
            {
                return;
            }

            // Hours of 24 or more are pulled back to 23; the assignment raises ValueChanged again,
            // which reenters this method with the clamped value.
            if (expireHours.Value >= 24)
                expireHours.Value = 23;
            if (deleteHours.Value >= 24)
                deleteHours.Value = 23;

            CategoryDeleteSettings.SecondsToDelete = TimeConverter.DaysHoursToSeconds((int)deleteDays.Value, (int)deleteHours.Value);
            CategoryDeleteSettings.SecondsToExpire = TimeConverter.DaysHoursToSeconds((int)expireDays.Value, (int)expireHours.Value);
        }
    }
}
