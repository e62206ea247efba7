using System;
using Solrovan.Practices.Prism.Extender.View;
using Microsoft.Practices.Prism.Commands;

namespace Solrovan.Practices.Prism.Extender.ViewModel
{
    /// <summary>
    /// Абстрактная валидируемая модел вида для диалогов
    /// </summary>
    public abstract class DialogValidatableViewModel : ValidatableViewModel
    {
        /// <summary>
        /// Результат диалога
        /// </summary>
        protected bool _dialogResult;

        /// <summary>
        /// Делегат для комманды "Ok"
        /// </summary>
        protected DelegateCommand _okCommand;

        /// <summary>
        /// Делегат для комманды "Отмена"
        /// </summary>
        protected DelegateCommand _cancelCommand;

        /// <summary>
        /// Конструктор Абстрактная валидируемая модел вида для диалог
        /// </summary>
        /// <param name="view"> Вид</param>
        protected DialogValidatableViewModel(IDialogWindow view)
            : base(view)
        {
            // Closing by the window frame goes through CloseWindow(false), so the result is false
            // unless OK was used.
            ViewCore.Closed += CloseWindowEventHandler;
        }

        /// <summary>
        /// Вид в виде диалогового окна
        /// </summary>
        public IDialogWindow ViewCore
        {
            get
            {
                return (IDialogWindow)View;
            }
        }

        /// <summary>
        /// Виртуальный метод вызова диалога
        /// </summary>
        /// <param name="owner"> Родительский элемент</param>
        /// <returns> Возвращает значение удачного диалога</returns>
        public virtual bool ShowDialog(object owner)
        {
            // Returns only after the window closes, when _dialogResult has been set by
            // CloseWindow.
            ViewCore.ShowDialog(owner);
            return _dialogResult;
        }

        /// <summary>
        /// Виртуал метод открытия диалогового окна
        /// </summary>
        public virtual void Show()
        {
            ViewCore.Show();
        }

        /// <summary>
        /// Метод обработчик события закрытия диалогового окна
        /// </summary>
        /// <param name="sender"> Отправитель сообщения</param>
        /// <param name="ea"> Событие</param>
        private void CloseWindowEventHandler(object sender, EventArgs ea)
        {
            // Runs only when the user closes the window directly; CloseWindow unsubscribes before
            // closing.
            CloseWindow(false);
        }

        /// <summary>
        /// Виртуальный метод закрытия диалогового окна
        /// </summary>
        /// <param name="DialogResult"> Результат завершения диалога</param>
        public virtual void CloseWindow(bool DialogResult)
        {
            // Unsubscribe first so the Closed event raised by Close does not re-enter and
            // overwrite the result with false.
            ViewCore.Closed -= CloseWindowEventHandler;
            // Set before Close so ShowDialog reads the final value once it returns.
            _dialogResult = DialogResult;
            ViewCore.Close();
        }

        /// <summary>
        /// Виртуальная комманда "Готово"
        /// </summary>
        public virtual DelegateCommand OkCommand
        {
            get
            {
                // Created lazily once and cached, so bindings always get the same command
                // instance.
                return _okCommand == null
                    ? (_okCommand = new DelegateCommand(() => { CloseWindow(true); }))
                    : _okCommand;
            }
        }

        /// <summary>
        /// Виртуальная комманда отмены
        /// </summary>
        public virtual DelegateCommand CancelCommand
        {
            get
            {
                // Cached like OkCommand; Cancel records a false result.
                return _cancelCommand == null
                    ? (_cancelCommand = new DelegateCommand(() => { CloseWindow(false); }))
                    : _cancelCommand;
            }
        }
    }
}
