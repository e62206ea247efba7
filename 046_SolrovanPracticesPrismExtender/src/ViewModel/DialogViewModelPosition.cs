using System;
using Solrovan.Practices.Prism.Extender.View;

namespace Solrovan.Practices.Prism.Extender.ViewModel
{
    /// <summary>
    /// Абстрактный класс Модели диалога вида с позиуиями
    /// </summary>
    public abstract class DialogViewModelPosition : DialogViewModel
    {
        /// <summary>
        /// Кореневая нода конфигурации 
        /// </summary>
        public readonly IValueContainer RootConfigurationNode;

        /// <summary>
        /// Конструктор модели диалога вида с позицией
        /// </summary>
        /// <param name="view"> Вид диалогового окна</param>
        /// <param name="rootNode"> Корневая нода</param>
        protected DialogViewModelPosition(IDialogWindow view, IValueContainer rootNode)
            : base(view)
        {
            // Throws after the base constructor has already subscribed to the view's Closed event.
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
            // Saved bounds are applied before showing.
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
            // Loading first sets Top and Left so the window is not re-centred on its owner.
            WindowPositionHelper.LoadPosition(ViewCore, RootConfigurationNode);
            // Uses DialogWindowHelper to set the owner before the modal show.
            DialogWindowHelper.ShowDialog(ViewCore, owner);
            return _dialogResult;
        }

        /// <summary>
        /// Метод активации окна с загрузкой сохраненной позиции 
        /// </summary>
        /// <returns> Возвращает результат активации </returns>
        public bool Focus()
        {
            // Restores saved bounds before activating the window.
            WindowPositionHelper.LoadPosition(ViewCore, RootConfigurationNode);
            return DialogWindowHelper.Focus(ViewCore);
        }

        /// <summary>
        /// Метод закрытия диалогового окна и сохранение позиции перед закрытием диалога
        /// </summary>
        /// <param name="DialogResult"> Результат диалога</param>
        public override void CloseWindow(bool DialogResult)
        {
            // Bounds are saved before the base class closes the window.
            WindowPositionHelper.SavePosition(ViewCore, RootConfigurationNode);
            base.CloseWindow(DialogResult);
        }
    }
}
