/*
 * A menu entry for one property of the filtered type, adding a sort order and the property name to
 * MenuItemSelf.
 */
using Microsoft.Practices.Prism.Commands;
using System.Runtime.Serialization;

namespace MdbHistoryBrowser.ViewModels
{
   [DataContract(Namespace = "http://schemas.example", Name = "PropertyMenuItemSelfOf{0}")]
   public class PropertyMenuItemSelf<T> : MenuItemSelf<T>
   {
      /// <summary>
      /// The sort key used before the header when the field menu is ordered.
      /// </summary>
      [DataMember]
      public readonly int Order;

      /// <summary>
      /// The property name handed to the filter that FieldCommandHandler creates; the header holds
      /// the display label instead.
      /// </summary>
      [DataMember]
      public readonly string PropertyName;

      #region Конструкторы

      public PropertyMenuItemSelf(string propName, string header, int order,
                                                     DelegateCommand<MenuItemSelf<T>> command,
                                                     T parameter,
                                                     bool isCheckable = true, bool isChecked = false, bool isOptional = false)
         : base(header, command, parameter, isCheckable, isChecked, isOptional)
      {
         Order = order;
         PropertyName = propName;
      }
      #endregion
   }
}
