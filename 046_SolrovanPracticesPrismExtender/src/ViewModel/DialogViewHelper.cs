using System;
using Solrovan.Practices.Prism.Extender.View;

namespace Solrovan.Practices.Prism.Extender.ViewModel
{
    /// <summary>
    /// Диалоговый помошник виды
    /// </summary>
    public static class DialogViewHelper
    {
        /// <summary>
        /// Метод получения Модели диалога вида
        /// </summary>
        /// <param name="view"> Диалоговое окно</param>
        /// <returns> Возвращает диалоговую модель вида</returns>
        public static DialogValidatableViewModel GetViewModel(this IDialogWindow view)
        {
            // Throws on null view but returns null when the DataContext is not a dialog view
            // model.
            if (view == null)
            {
                throw new ArgumentNullException("View can not be a null !");
            }

            // DataContext may still be unset if the view model assigned it through the dispatcher
            // and that has not run yet.
            return view.DataContext as DialogValidatableViewModel;
        }

        /// <summary>
        /// Метод получения  Модели диалога вида с проверкой типа абстрактного класса
        /// </summary>
        /// <typeparam name="T"> Тип диалоговой модели</typeparam>
        /// <param name="view"> Диалоговое окно</param>
        /// <returns>  Возвращает диалоговая модель вида проверенная по типу</returns>
        public static T GetViewModel<T>(this IDialogWindow view) where T : DialogValidatableViewModel
        {
            // Yields null both when there is no view model and when it is of another type.
            return view.GetViewModel() as T;
        }
    }
}
