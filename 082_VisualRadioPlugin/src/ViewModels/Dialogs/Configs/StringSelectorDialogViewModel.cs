using System.Collections.Generic;
using System.Linq;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace VisualRadioPlugin.ViewModels.Dialogs.Configs
{
    /// <summary>
    /// Выбор строки из списка.
    /// </summary>
    public class StringSelectorDialogViewModel : BaseSelectDialogViewModel
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="items">Список строк.</param>
        /// <param name="window_title">Заголовок окна.</param>
        /// <param name="prop_name">Свойство.</param>
        public StringSelectorDialogViewModel(Dictionary<int, string> items, string window_title, string prop_name) : base(false)
        {
            Items = items;
            // Starts on the first dictionary entry. With an empty dictionary this is
            // default(KeyValuePair), key 0 and null text.
            SelectedItem = Items.FirstOrDefault();
            WindowTitle = window_title;
            PropName = prop_name;
        }

        /// <summary>
        /// Заголовок окна.
        /// </summary>
        public sealed override string WindowTitle { get; set; }

        public string PropName { get; }

        /// <summary>
        /// Выбранный элемент.
        /// </summary>
        public KeyValuePair<int, string> SelectedItem { get; set; }

        /// <summary>
        /// Список строк.
        /// </summary>
        public Dictionary<int, string> Items { get; }

        /// <summary>
        /// Возможен ли выбор.
        /// </summary>
        protected override bool CanSelectClick()
        {
            // Selection is always allowed, even when nothing meaningful is selected.
            return true;
        }
    }
}
