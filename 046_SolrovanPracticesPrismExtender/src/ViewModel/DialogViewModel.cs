using System;
using Solrovan.Practices.Prism.Extender.View;
using Microsoft.Practices.Prism.Commands;

namespace Solrovan.Practices.Prism.Extender.ViewModel
{
    /// <summary>
    /// Абстрактный клас Модели диалога вида
    /// </summary>
    public abstract class DialogViewModel : ViewModel
    {
        /// <summary>
        /// Переменная результата диалога
        /// </summary>
        protected bool _dialogResult;

        /// <summary>
        /// Переменная делегата Комманды Ок
        /// </summary>
        protected DelegateCommand _okCommand;

        /// <summary>
        /// Переменная делегата Комманды Отмена
        /// </summary>
        protected DelegateCommand _cancelCommand;

        /// <summary>
        /// Конструктор для модели диалогового вида
        /// </summary>
        /// <param name="view"> Вид</param>
        protected DialogViewModel(IDialogWindow view)
            : base(view)
        {
            // Window-frame closes are routed to CloseWindow(false) so the result stays false.
            ViewCore.Closed += CloseWindowEventHandler;
        }

        /// <summary>
        /// Метод получения видимому по типу от базового класса
        /// </summary>
        public IDialogWindow ViewCore
        {
            get
            {
                return (IDialogWindow)View;
            }
        }

        /// <summary>
        /// Виртуальнй метод для вызова диалога
        /// </summary>
        /// <param name="owner"> Родительский влемент</param>
        /// <returns> Возвращает значение удачного вызова диалога</returns>
        public virtual bool ShowDialog(object owner)
        {
            // Blocks until close; _dialogResult is then final.
            ViewCore.ShowDialog(owner);
            return _dialogResult;
        }

        /// <summary>
        /// Виртуальный метод открытия диалогового окона
        /// </summary>
        public virtual void Show()
        {
            ViewCore.Show();
        }

        /// <summary>
        /// Обработчик события закрытия диалогового окна
        /// </summary>
        /// <param name="sender"> Отправитель сообщения</param>
        /// <param name="ea"> Событие</param>
        private void CloseWindowEventHandler(object sender, EventArgs ea)
        {
            // Only reached for closes not started by CloseWindow, which detaches this handler
            // first.
            CloseWindow(false);
        }

        /// <summary>
        /// Виртуальный метод закрытия диалогового окна
        /// </summary>
        /// <param name="DialogResult"> Результат завершения диалога</param>
        public virtual void CloseWindow(bool DialogResult)
        {
            // Detach before Close so the Closed event does not call back and reset the result.
            ViewCore.Closed -= CloseWindowEventHandler;
            // Stored before closing so ShowDialog returns it after the modal loop ends.
            _dialogResult = DialogResult;
            ViewCore.Close();
        }

        /// <summary>
        /// Комманда редактирования ок
        /// </summary>
        public virtual DelegateCommand OkCommand
        {
            get
            {
                // Lazily created and cached once per view model.
                return _okCommand == null
                    ? (_okCommand = new DelegateCommand(() => { CloseWindow(true); }))
                    : _okCommand;
            }
        }

        /// <summary>
        /// Комманда редактирования отмена
        /// </summary>
        public virtual DelegateCommand CancelCommand
        {
            get
            {
                // Cached like OkCommand; records a false result.
                return _cancelCommand == null
                    ? (_cancelCommand = new DelegateCommand(() => { CloseWindow(false); }))
                    : _cancelCommand;
            }
        }
    }
}
