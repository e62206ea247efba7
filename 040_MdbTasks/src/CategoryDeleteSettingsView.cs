/*
 * Read-only row adapter that exposes one settings object as display strings for the task grid,
 * whose columns bind by these property names.
 */
using Solrovan.Helpers;

namespace MdbTasks
{
    public class CategoryDeleteSettingsView
    {
        public ContractCategoryDeleteSettings ContractCategoryDeleteSettings { get; set; }
        /// <summary>
        /// Each getter reads the wrapped object at call time, so swapping
        /// ContractCategoryDeleteSettings changes the row text after a grid refresh.
        /// </summary>
        public string MediaType { get { return ContractCategoryDeleteSettings.Type.GetDescription(); } }
        public string Category { get { return ContractCategoryDeleteSettings.Category; } }
        public string TimeToExpire { get { return TimeConverter.SecondsToText(ContractCategoryDeleteSettings.SecondsToExpire); } }
        public string TimeToDelete { get { return TimeConverter.SecondsToText(ContractCategoryDeleteSettings.SecondsToDelete); } }
        public string ActionType { get { return ContractCategoryDeleteSettings.ActionType.GetDescription(); } }

        public CategoryDeleteSettingsView(ContractCategoryDeleteSettings contract_category_delete_settings)
        {
            ContractCategoryDeleteSettings = contract_category_delete_settings;
        }
    }
}
