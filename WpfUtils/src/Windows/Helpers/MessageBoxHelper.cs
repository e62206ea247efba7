using System;
using System.Windows;

namespace WpfUtils.Windows.Helpers
{
    /// <summary>
    /// Asks the user a yes/no question and runs the action on yes.
    /// </summary>
    public static class MessageBoxHelper
    {
        public static bool AskToExecuteAction(string question, Action action)
        {
            return Run(MessageBox.Show(question, string.Empty, MessageBoxButton.YesNo, MessageBoxImage.Question), action);
        }

        public static bool AskToExecuteAction(Window owner, string question, Action action)
        {
            return Run(MessageBox.Show(owner, question, string.Empty, MessageBoxButton.YesNo, MessageBoxImage.Question), action);
        }

        private static bool Run(MessageBoxResult result, Action action)
        {
            if (result != MessageBoxResult.Yes)
                return false;
            action();
            return true;
        }
    }
}
