using System;
using Solrovan.Practices.Prism.Extender.View;

namespace Solrovan.Practices.Prism.Extender.ViewModel
{
    /// <summary>
    /// Абстрактная валидируемая модель вида для диалогов с позициями
    /// </summary>
    public abstract class DialogValidatableViewModelPosition : DialogValidatableViewModel
    {
        /// <summary>
        /// Кореневая нода конфигурации
        /// </summary>
        public readonly IValueContainer RootConfigurationNode;

        /// <summary>
        /// Конструктор валидационной модели вида для диалогового окна
        /// </summary>
        /// <param name="view"> Диалоговое окно</param>
        /// <param name="rootNode"> Корневая нода</param>
        protected DialogValidatableViewModelPosition(IDialogWindow view, IValueContainer rootNode)
            : base(view)
        {
            // The base constructor has already run, so the view's Closed handler is attached even
            // when this throws.
            if ((RootConfigurationNode = rootNode) == null)
            {
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Метод открытия диалогового окна с загрузкой сохраненной позиции
        /// </summary>
        public override void Show()
        {
            // Loads the saved bounds before the window appears.
            WindowPositionHelper.LoadPosition(ViewCore, RootConfigurationNode);
            base.Show();
        }

        /// <summary>
        /// Метод вызова диалога с загрузкой сохраненной позиции 
        /// </summary>
        /// <param name="owner"> Родительский элемент</param>
        /// <returns> Возвращает результат </returns>
        public override bool ShowDialog(object owner)
        {
            // Position is loaded first so DialogWindowHelper skips centring when a saved Top and
            // Left exist.
            WindowPositionHelper.LoadPosition(ViewCore, RootConfigurationNode);
            // Goes through DialogWindowHelper instead of the base so owner and startup location
            // are applied.
            DialogWindowHelper.ShowDialog(ViewCore, owner);
            return _dialogResult;
        }

        /// <summary>
        /// Метод активации окна с загрузкой сохраненной позиции 
        /// </summary>
        /// <returns> Возвращает результат активации </returns>
        public bool Focus()
        {
            // Reapplies the saved bounds, moving an already open window back to its last saved
            // place.
            WindowPositionHelper.LoadPosition(ViewCore, RootConfigurationNode);
            return DialogWindowHelper.Focus(ViewCore);
        }

        /// <summary>
        /// Метод закрытия диалогового окна и сохранение позиции перед закрытием диалога
        /// </summary>
        /// <param name="DialogResult"> Результат диалога</param>
        public override void CloseWindow(bool DialogResult)
        {
            // Saved before base.CloseWindow closes the window, while its bounds are still
            // readable.
            WindowPositionHelper.SavePosition(ViewCore, RootConfigurationNode);
            base.CloseWindow(DialogResult);
        }
    }
}
