using System;
using System.Windows;

namespace Solrovan.Practices.Prism.Extender.View
{
    /// <summary>
    /// Вспомагательный класс Диалогового окна, для запуска активации и диактивации диалога
    /// </summary>
    public class DialogWindowHelper
    {
        /// <summary>
        /// Метод активации диалогового окно
        /// </summary>
        public static bool Focus(IDialogWindow iwnd)
        {
            Window wnd;
            // A view that is not a Window cannot be shown here, and is reported as a null
            // argument.
            if ((iwnd == null) || ((wnd = iwnd as Window) == null))
            {
                throw new ArgumentNullException();
            }

            // A minimized window cannot usefully take focus, so it is restored first.
            if (wnd.WindowState == WindowState.Minimized)
            {
                wnd.WindowState = WindowState.Normal;
            }

            return wnd.Focus();
        }

        /// <summary>
        /// Метод вызывающий диалог
        /// </summary>
        /// <param name="iwnd"> Диалоговое окно</param>
        /// <param name="owner"> Родителевский элемента диалогового окно</param>
        public static void ShowDialog(IDialogWindow iwnd, object owner)
        {
            // Blocks until the window closes.
            ShowBase(iwnd, owner).ShowDialog();
        }

        /// <summary>
        /// Метод открывающий диалоговое окно
        /// </summary>
        /// <param name="iwnd"> Диалоговое окно</param>
        /// <param name="owner"> Родителевский элемента диалогового окно</param>
        public static void Show(IDialogWindow iwnd, object owner)
        {
            ShowBase(iwnd, owner).Show();
        }

        /// <summary>
        /// Базовый метод для открытия и запуска метода диалога
        /// </summary>
        /// <returns> Диалоговое окно</returns>
        private static Window ShowBase(IDialogWindow iwnd, object owner)
        {
            Window wnd;
            // Only Window implementations are accepted; null and non-Window views both throw here.
            if((wnd = iwnd as Window) == null)
            {
                throw new ArgumentNullException();
            }

            // A non-Window owner leaves the dialog without an owner.
            wnd.Owner = owner as Window;
            // NaN Top or Left means no saved or explicit position was applied, so the window is
            // centred on its owner instead.
            if(double.IsNaN(wnd.Top) || double.IsNaN(wnd.Left))
            {
                wnd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            return wnd;
        }
    }
}
