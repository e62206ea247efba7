/*
 * Backs a lookup dialog that lists the values found for one filter field and lets the user pick
 * one. The constructor stores the field name and the mark, then immediately runs a search with no
 * pattern. ExecuteFindCommand reruns the search with the current SearchPattern. Each run refills
 * Items from PH_History_Provider, clears the selection and updates a count summary. OK is enabled
 * only while an item is selected.
 */
using System.Collections.ObjectModel;
using System.Linq;

using MdbHistoryBrowser.Properties;

namespace MdbHistoryBrowser.ViewModels
{
   using System;

   using Solrovan.Practices.Prism.Extender.View;
   using Solrovan.Practices.Prism.Extender.ViewModel;

   using MdbHistoryBrowser.Models;

   using Microsoft.Practices.Prism.Commands;

   class DataWindowViewModel : DialogValidatableViewModel
   {
      #region Поля

      /// <summary>
      /// Only its runtime type is tested: a FilteredAttributes value sends the search to the
      /// attribute values for the field name.
      /// </summary>
      private Enum   _mark;
      private string _sysPropName;

      private DelegateCommand _executeFindCommand;

      #endregion

      #region Конструкторы

      public DataWindowViewModel(IDialogWindow view, string sysPropName, Enum mark)
         : base(view)
      {
         _mark       = mark;
         _sysPropName = sysPropName;
         Items = new ObservableCollection<string>();
         ExecuteFindHandler();
      }

      #endregion

      /// <summary>
      /// A plain property with no change notification; it is read only when a search runs.
      /// </summary>
      public string SearchPattern { get; set; }

      private void ExecuteFindHandler()
      {
         var count = 0;
         string[] vals = null;

         // ИСТОЧНИКИ ДАННЫХ
         if (_mark is FilteredAttributes)
            vals = PH_History_Provider.GetAttributesValues(_sysPropName, SearchPattern, out count);
         else
            switch (_sysPropName)
               {
                  // Any field name other than UserName or HostName leaves vals null, so the list
                  // ends up empty and the summary blank.
                  case "UserName":
                     vals = PH_History_Provider.GetUsersNames(SearchPattern, out count);
                     break;
                  case "HostName":
                     vals = PH_History_Provider.GetHosts(SearchPattern, out count);
                     break;
               }

         // ЗАПОЛНЕНИЕ ...
         Items.Clear();
         // Resetting through the setter also re-queries OkCommand, which disables OK until a new
         // item is picked.
         SelectedItem = null;
         if (vals == null || !vals.Any())
         {
            DisplayedItems = string.Empty;
            return;
         }

         foreach (var val in vals)
            Items.Add(val);
         // Shows the items listed against the provider's out count; for example, 3 values returned
         // with a count of 120 give the Count label followed by ": 3 / 120".
         DisplayedItems = string.Format("{0}: {1} / {2}", Resources.Count, Items.Count, count);
      }

      #region Свойства

      public DelegateCommand ExecuteFindCommand
      {
         get { return _executeFindCommand ?? (_executeFindCommand = new DelegateCommand(ExecuteFindHandler)); }
      }

      private string _displayedItems;
      public string DisplayedItems
      {
         get { return _displayedItems; }
         set { SetProperty(ref _displayedItems, value, () => DisplayedItems); }
      }

      public ObservableCollection<string> Items { get; private set; }

      private string _selectedItem;
      public string SelectedItem
      {
         get { return _selectedItem; }
         set
         {
            // Re-evaluates OK only when SetProperty reports that the value actually changed.
            if (SetProperty(ref _selectedItem, value, () => SelectedItem))
               OkCommand.RaiseCanExecuteChanged();
         }
      }

      public override DelegateCommand OkCommand
      {
         get
         {
            return _okCommand ??
                   (_okCommand = new DelegateCommand(
                                    () =>
                                       {
                                          CloseWindow(true);
                                       },
                                       () =>
                                          {
                                             return _selectedItem != null;
                                          }));
         }
      }

      #endregion
   }
}
