using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace WpfUtils.Windows.Helpers
{
    /// <summary>
    /// Asks the user a yes/no question and runs the action on yes; warns of a list of problems and
    /// asks whether to go on.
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

        /// <summary>
        /// True with no errors; else shows the message ("...:") over the errors, one a line, and
        /// answers whether the user goes on.
        /// </summary>
        public static bool AskToContinueIfErrors(string message, IEnumerable<string> errors)
        {
            var list = errors.ToList();
            return list.Count == 0 ||
                   MessageBox.Show(message + Environment.NewLine + string.Join(Environment.NewLine, list), string.Empty,
                       MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes;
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
