using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CommonUtils.ModelProviders;
using VisualRadioPlugin.Properties;
using WpfUtils;
using WpfUtils.Notifiers;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs
{
    /// <summary>
    /// Вкладка диалога настроек, список моделей.
    /// </summary>
    public abstract class BaseNamedModelTabEditorDialogViewModel<TModel> : BaseTabEditorDialogViewModel where TModel : BaseNamedModel
    {
        #region Public properties

        /// <summary>
        /// Текущий элемент.
        /// </summary>
        public abstract TModel SelectedItem { get; set; }

        /// <summary>
        /// Список элементов.
        /// </summary>
        public ObservableCollection<TModel> Items { get; protected set; }

        #endregion

        /// <summary>
        /// A tab does not use its own window title; this only satisfies the abstract base.
        /// </summary>
        public override string WindowTitle { get; set; }
        /// <summary>
        /// Команда "Добавить элемент".
        /// </summary>
        public ICommand AddItemClickCommand { get; protected set; }

        /// <summary>
        /// Команда "Клонировать выбранный элемент".
        /// </summary>
        public ICommand CloneItemClickCommand { get; protected set; }

        /// <summary>
        /// Команда "Удалить выбранный элемент".
        /// </summary>
        public ICommand DeleteItemClickCommand { get; protected set; }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="tab_header">Заголовок закладки.</param>
        protected BaseNamedModelTabEditorDialogViewModel(string tab_header) : base(tab_header)
        {}

        /// <summary>
        /// Выбрать первый элемент.
        /// </summary>
        protected void SelectedFirstItem()
        {
            // "First" means first by Name, not by position in the list. When Items is empty,
            // SelectedItem becomes null.
            SelectedItem = Items.OrderBy(x => x.Name).FirstOrDefault();
        }

        /// <summary>
        /// Конвертировать модель в ViewModel.
        /// </summary>
        protected override void ModelToViewModel()
        {
            // Loading a tab only resets the selection; the tab class itself fills Items.
            SelectedFirstItem();
        }

        /// <summary>
        /// Проверить ViewModel перед конвертацией в модель.
        /// </summary>
        /// <returns>true - проверка пройдена</returns>
        protected override bool CheckViewModel()
        {
            // Named-model tabs pass validation by default; derived tabs override this to add
            // rules.
            return true;
        }

        /// <summary>
        /// Конвертировать ViewModel в модель.
        /// </summary>
        /// <returns>true - конвертация прошла успешно</returns>
        protected override bool ViewModelToModel()
        {
            // Для выполения в BaseSettingsDialogViewModel проверки на ресурсы.
            SelectedItem = null;
            return true;
        }
    }
}
