using System;
using System.Threading;
using System.Windows.Threading;
using Solrovan.Practices.Prism.Extender.View;

namespace Solrovan.Practices.Prism.Extender.ViewModel
{
    /// <summary>
    /// Наследуемый базовый клас Модели Вида (Контролл)
    /// </summary>
    public abstract class ViewModel : ObservableObject
    {
        /// <summary>
        /// Базовый вид
        /// </summary>
        public readonly IView View;

        /// <summary>
        /// Конструктор Наследуемый базовый класс Модели Вида, устанавливающий себя контекстом данных вида
        /// </summary>
        /// <param name="view"> Ссылка на вид</param>
        protected ViewModel(IView view)
        {
            // The view is stored and checked in one step; null throws before any DataContext work.
            if ((View = view) == null)
            {
                throw new ArgumentNullException("View cannot be a null");
            }
            // On a dispatcher thread the assignment is queued, so DataContext is set only after
            // the derived constructor finishes.
            if (SynchronizationContext.Current is DispatcherSynchronizationContext)
            {
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => { View.DataContext = this; }));
            }
            else
            {
                // Off the UI thread, DataContext is set at once, before derived constructors run.
                View.DataContext = this;
            }
        }
    }
}
