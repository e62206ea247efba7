/*
 * Wraps one MenuItemSelf<Type> as a tree view node for the add-filter dialog; the item is required
 * and the node starts expanded.
 */
using System;

using ICSharpCode.TreeView;

namespace MdbHistoryBrowser.ViewModels
{
   class MenuItemTreeNode: SharpTreeNode
   {
      private readonly MenuItemSelf<Type> _menuItem;

      public MenuItemTreeNode(MenuItemSelf<Type> menuItem)
      {
         if ((_menuItem = menuItem) == null)
            throw new ArgumentNullException();

         IsExpanded = true;
      }

      #region Свойства

      public MenuItemSelf<Type> MenuItem => _menuItem;
      #endregion
   }
}
