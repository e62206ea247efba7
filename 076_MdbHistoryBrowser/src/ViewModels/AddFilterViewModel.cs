/*
 * Backs the add-filter dialog. It turns the field menu from the filter tree node's
 * GetRootFieldNodeExtended(false) into a tree of MenuItemTreeNode objects for display, and lets
 * the user confirm only once a node is selected. The tree is built once, on the first read of
 * RootMenuItemTreeNode, by recursing through each menu item's children. Setting SelectedTreeNode
 * re-evaluates OkCommand, whose action closes the window with true.
 */
using System;

using Solrovan.Practices.Prism.Extender.View;
using Solrovan.Practices.Prism.Extender.ViewModel;
using Microsoft.Practices.Prism.Commands;

namespace MdbHistoryBrowser.ViewModels
{
   class AddFilterViewModel : DialogValidatableViewModel
   {
      /// <summary>
      /// Required: the constructor throws ArgumentNullException when it is null.
      /// </summary>
      private readonly FilterTreeNode _treeNode;

      private MenuItemTreeNode _rootMenuItemTreeNode;

      #region Конструкторы

      public AddFilterViewModel(IDialogWindow view, FilterTreeNode treeNode)
         : base(view)
      {
         if ((_treeNode = treeNode) == null)
            throw new ArgumentNullException();
      }

      #endregion

      #region Свойства

      public MenuItemTreeNode RootMenuItemTreeNode
      {
         get
         {
            // Built lazily and cached, so later reads return the same tree even if the node's menu
            // changes afterwards.
            if (_rootMenuItemTreeNode == null)
            {
               var rootMenuItem = _treeNode.GetRootFieldNodeExtended(false);
               _rootMenuItemTreeNode = RecursiveCreateMenuTreeNode(rootMenuItem);
            }
            return _rootMenuItemTreeNode;
         }
      }

      private MenuItemTreeNode RecursiveCreateMenuTreeNode(MenuItemSelf<Type> menuItem)
      {
         if(menuItem == null)
            throw new ArgumentNullException();

         var root = new MenuItemTreeNode(menuItem);
         foreach (var child in menuItem.Childrens)
         {
            // Null children are separators added by AddSeparator, and they get no tree node.
            if (child == null)
               continue;

            var childTreeNode = RecursiveCreateMenuTreeNode(child);

            root.Children.Add(childTreeNode);
         }
         return root;
      }

      private MenuItemTreeNode _selectedTreeNode;
      public MenuItemTreeNode SelectedTreeNode
      {
         get { return _selectedTreeNode; }
         set
         {
            // An equal value returns early, so CanExecute is re-queried only on a real change; any
            // node, including the root, enables OK.
            if (_selectedTreeNode == value)
               return;

            _selectedTreeNode = value;
            OkCommand.RaiseCanExecuteChanged();

         }
      }

      public override DelegateCommand OkCommand
      {
         get
         {
            return _okCommand ??
                   (_okCommand = new DelegateCommand(() =>
                      {
                         CloseWindow(true);
                      }, () =>
                         {
                            return _selectedTreeNode != null;
                         }
                      ));
         }
      }
      #endregion
   }
}
