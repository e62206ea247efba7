/*
 * Code-behind for the pane's list view that forwards list events to the view model held in
 * DataContext. A selection change copies the selected items to the view model, and a double-click
 * runs its edit command on the clicked item, but only if the command allows it.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using D3Model;
using Solrovan.Practices.Prism.Extender.View;
using ImagePane.Plugin.Model;
using ImagePane.Plugin.ViewModel;

namespace ImagePane.Plugin
{
   /// <summary>
   /// Interaction logic for ImagePaneUserControl.xaml
   /// </summary>
   public partial class ImagePaneUserControl : IView
   {
      public ImagePaneUserControl()
      {
         InitializeComponent();
      }

      public ImagePaneViewModel ViewModel
      {
         get { return DataContext as ImagePaneViewModel; }
      }

      private void _listViewItem_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
         var listView = (ListView) sender;
         if (ViewModel != null)
         {
            // Cast throws if any selected item is not a MediaItemWithState.
            ViewModel.SelectedMediaItems = listView.SelectedItems.Cast<MediaItemWithState>().ToList();
         }
      }

      private void _listViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
      {
         var listView = (ListView) sender;
         var mediaItem = listView.SelectedItem as IMediaItem;
         // Skipped when the selected item is not an IMediaItem, when no view model is set, or when
         // the command refuses the item.
         if (mediaItem != null && ViewModel != null && ViewModel.EditImageCommand.CanExecute(mediaItem))
         {
            ViewModel.EditImageCommand.Execute(mediaItem);
         }
      }

      object IView.DataContext
      {
         get { return DataContext; }
         set { DataContext = value; }
      }
   }
}
