/*
 * Chooses the WPF data template that edits a filter node's FilterBase<T>, looking the template up
 * by key in the resources that the container can reach. Items that are not filters get null, so no
 * template is chosen for them.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using MdbHistoryBrowser.ViewModels.Filters;

namespace MdbHistoryBrowser.Views.Filters
{
   public class FilterDataTemplateSelector<T>: DataTemplateSelector
   {
      public override DataTemplate SelectTemplate(object item, DependencyObject container)
      {
         var dt = null as DataTemplate;

         var filterBase = item as FilterBase<T>;
         if (filterBase == null)
            return dt;

         var fe = container as FrameworkElement;
         // Checks run in this order, so an item that matches an earlier type never reaches a later
         // check.
         if (filterBase is TextFilterWithData<T>)
            dt = GetDataTemplateFromString(fe, "TextFilterWithDataInstance");
         else if (filterBase is TextFilterBase<T>)
            dt = GetDataTemplateFromString(fe, "TextFilterInstance");
         else if (filterBase is DateFilter<T>)
         {
            var itemFilter = ((DateFilter<T>) filterBase).SelectedItem.Value;
            // Between needs two inputs, so it gets the double template; any other choice gets the
            // single one.
            if (itemFilter == DataFilterEnum.Between)
               dt = GetDataTemplateFromString(fe, "DoubleDateFilterInstance");
            else
               dt = GetDataTemplateFromString(fe, "DateFilterInstance");
         }
         else if (filterBase is TimeToDateFilter<T>)
         {
            var itemFilter = ((TimeToDateFilter<T>) filterBase).SelectedItem.Value;
            if (itemFilter == DataFilterEnum.Between)
               dt = GetDataTemplateFromString(fe, "DoubleTimeToDateFilterInstance");
            else
               dt = GetDataTemplateFromString(fe, "TimeToDateFilterInstance");
         }
         else if (filterBase is IntFilter<T>)
            dt = GetDataTemplateFromString(fe, "IntegerFilterInstance");
         else if (filterBase is ComboBoxFilterBase<T>)
            dt = GetDataTemplateFromString(fe, "ComboboxFilterInstance");
         else
            dt = GetDataTemplateFromString(fe, "EmptyDataTemplate");

         return dt;
      }

      private static DataTemplate GetDataTemplateFromString(FrameworkElement element, string resourceKey)
      {
         if (element == null || string.IsNullOrEmpty(resourceKey))
            throw new ArgumentNullException();

         // FindResource throws when the key is not found; a resource that is not a DataTemplate
         // becomes null here and raises InvalidCastException.
         var dt = element.FindResource(resourceKey) as DataTemplate;
         if (dt == null)
            throw new InvalidCastException();

         return dt;
      }
   }
}
