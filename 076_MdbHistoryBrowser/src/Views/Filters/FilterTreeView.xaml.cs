/*
 * Code-behind for the filter tree view: when the tree's selection changes to a non-null item, it
 * scrolls that item into view.
 */
using System.Windows.Controls;

namespace MdbHistoryBrowser.Views.Filters
{
   public partial class FilterTreeView
   {
      public FilterTreeView()
      {
         InitializeComponent();
      }
      
      /// <summary>
      /// The sender is handled only as a ListView; other senders and cleared selections are
      /// ignored.
      /// </summary>
      private void SharpTreeView_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
         var sharpTreeView = sender as ListView;
         if (sharpTreeView == null)
            return;

         if (sharpTreeView.SelectedItem == null)
            return;

         sharpTreeView.ScrollIntoView(sharpTreeView.SelectedItem);
      }
   }
}
