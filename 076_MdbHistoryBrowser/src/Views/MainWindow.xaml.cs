using System.Windows;
using MdbHistoryBrowser.Models;
using MdbHistoryBrowser.ViewModels;
using MdbHistoryBrowser.Views.Filters;
using Solrovan.Practices.Prism.Extender.View;

namespace MdbHistoryBrowser.Views
{
    public partial class MainWindow : IDialogWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            Title = Properties.Resources.WindowFullTitle;
            // A generic selector can't be named in XAML: the node template finds it by key.
            Resources.Add("FilterTemplates", new FilterDataTemplateSelector<PH_HISTORY>());
        }

        public void ShowDialog(object owner)
        {
            Owner = owner as Window;
            ShowDialog();
        }

        /// <summary>
        /// The chosen filter node becomes the view model's SelectedItem (the root's item stands
        /// for the root node).
        /// </summary>
        private void FilterTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var node = e.NewValue as FilterTreeNode ?? (e.NewValue as FrameworkElement)?.DataContext as FilterTreeNode;
            ((MainWindowViewModel)DataContext).SelectedItem = node;
        }
    }
}
