/*
 * Base for a node in a filter tree over items of type T. Each node holds a FilterBase<T> and the
 * label of the field it filters, and can fold itself and its subtree into one Expression<Func<T,
 * bool>>. The field choices come from a menu built by reflection over T's public properties.
 * Picking an entry runs FieldCommandHandler, which creates the matching kind of filter and calls
 * UpdateParentState. Group nodes hold a CombinerFilter<T>, and their children's expressions are
 * joined with And or Or through LinqKit; derived classes can replace a node's expression first
 * through GetExpressionExtended.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;
using System.Runtime.Serialization;

using LinqKit;

using Microsoft.Practices.Prism.Commands;

using MdbHistoryBrowser.Helpers;
using MdbHistoryBrowser.Properties;
using MdbHistoryBrowser.ViewModels.Filters;

namespace MdbHistoryBrowser.ViewModels
{
   [DataContract(Namespace = "http://schemas.example", IsReference = true)]
   public abstract class FilterTreeNodeBase<T> : Solrovan.Practices.Prism.Extender.ICSharpCodeTreeView.SharpTreeNodeWithState
   {
      #region Поля

      /// <summary>
      /// Serialized under the name FieldView; the same constant names the change notification.
      /// </summary>
      private const string _fieldViewProp = "FieldView"; [DataMember(Name = _fieldViewProp)] private string _fieldView;
      /// <summary>
      /// Cache behind RootFieldNode; it is protected, so derived classes can read or assign it.
      /// </summary>
      protected MenuItemSelf<Type> _rootFieldNode;

      internal const string FilterActionProp = "FilterAction";
      private FilterBase<T> _filterAction;

      /// <summary>
      /// Serialized, and it decides FieldCommand's CanExecute through EnabledContextMenuCommand.
      /// </summary>
      [DataMember]
      private bool _enabledContextMenuCommand;

      protected DelegateCommand<MenuItemSelf<Type>> _fieldCommand;
      #endregion

      #region Служебные поля

      /// <summary>
      /// Cached for the type comparisons in FieldCommandHandler's default branch.
      /// </summary>
      private Type _timeSpanType = typeof(TimeSpan);
      private Type _combinerFilterType = typeof(CombinerFilter<T>);
      #endregion

      #region Конструкторы

      /// <summary>
      /// Throws when the filter is null or the field label is null or empty; every node starts
      /// expanded.
      /// </summary>
      protected FilterTreeNodeBase(FilterBase<T> filterAction, string fieldView, bool enabledContextMenuCommand = true)
      {
         if ((_filterAction = filterAction) == null)
            throw new ArgumentNullException("Filter Action can not be a null");

         if (string.IsNullOrEmpty(_fieldView = fieldView))
            throw new ArgumentException("Field View can not be a null or empty");

         _enabledContextMenuCommand = enabledContextMenuCommand;

         IsExpanded = true;
      }

      #endregion

      #region Свойства

      public string FieldView
      {
         get { return _fieldView; }
         set
         {
            if (_fieldView != value)
            {
               _fieldView = value;
               RaisePropertyChanged(_fieldViewProp);
            }
         }
      }

      /// <summary>
      /// Создает структурированное меню (обобщающий объект)
      /// В данном случае должна быть перезагружена для тех полей, которые не существуют в выбранном типе
      /// </summary>
      public virtual MenuItemSelf<Type> RootFieldNode
      {
         get
         {
            // Built on the first read from typeof(T), with the Group entry included, and then
            // cached.
            if (_rootFieldNode == null)
               _rootFieldNode = GetRootMenuItems(typeof(T));

            return _rootFieldNode;
         }
      }

      /// <summary>
      /// Создает структурированное меню (обобщающий объект)
      /// </summary>
      protected MenuItemSelf<Type> GetRootMenuItems(Type t, bool addGroup = true)
      {
         // The root has a null header and no command or parameter; only its children are real
         // entries.
         var root = new MenuItemSelf<Type>(null);
         // With addGroup, the menu starts with a Group entry whose parameter is CombinerFilter<T>,
         // followed by a null separator.
         if (addGroup)
         {
            root.AddChildItem(new MenuItemSelf<Type>(Resources.Group, FieldCommand, typeof(CombinerFilter<T>)));
            root.AddSeparator();
         }

         var props = new System.Collections.Generic.List<PropertyMenuItemSelf<Type>>();
         foreach (var propInfo in t.GetProperties(BindingFlags.Instance | BindingFlags.Public))
         {
            int order = 0;
            var desc = string.Empty;
            DescriptionExtendedAttribute attrE;
            // DescriptionExtendedAttribute supplies both the sort order and the label; a plain
            // DescriptionAttribute, when present, overrides the label but not the order.
            if((attrE = propInfo.GetCustomAttributes(typeof(DescriptionExtendedAttribute), false).SingleOrDefault() as DescriptionExtendedAttribute) != null)
            {
               order = attrE.Order;
               desc = attrE.Description;
            }

            DescriptionAttribute attr;
            if ((attr = propInfo.GetCustomAttributes(typeof(DescriptionAttribute), false).SingleOrDefault() as DescriptionAttribute) != null)
               desc = attr.Description;

            // Properties with no description are logged and left out of the menu.
            if(string.IsNullOrEmpty(desc))
            {
               Solrovan.Sys.DebugLog.DoDbgLog("MdbHistoryBrowser", "GetRootMenuItems", 
                  string.Format("{0}: Description of property can not be a null or empty", "MdbHistoryBrowser"), 
                  Solrovan.Sys.EVT_LOG_TYPE.EVT_LOG_ERROR);
            }
            else
            {
               var item = new PropertyMenuItemSelf<Type>(propInfo.Name, desc, order, FieldCommand, 
                                                         propInfo.PropertyType);
               props.Add(item);
            }
         }

         // Sorted by Order, then by label: for example Host (2), User (0) and Date (0) come out as
         // Date, User, Host.
         foreach (var item in props.OrderBy(o => o.Order).ThenBy(o => o.Header))
            root.AddChildItem(item);
         return root;
      }

      [DataMember(Name = FilterActionProp)]
      public FilterBase<T> FilterAction
      {
         get { return _filterAction; }
         set
         {
            // The same instance returns early. Otherwise the handler moves from the old filter to
            // the new one, so every property change inside the current filter calls
            // UpdateParentState.
            if (_filterAction == value)
               return;

            if (_filterAction != null)
               _filterAction.PropertyChanged -= FilterActionPCH;

            _filterAction = value;
            if (_filterAction != null)
               _filterAction.PropertyChanged += FilterActionPCH;

            RaisePropertyChanged(FilterActionProp);
         }
      }

      private void FilterActionPCH(object sender, PropertyChangedEventArgs e)
      {
         UpdateParentState();
      }

      public bool EnabledContextMenuCommand
      {
         get { return _enabledContextMenuCommand; }
         set
         {
            if (_enabledContextMenuCommand != value)
            {
               _enabledContextMenuCommand = value;
               // Lets bound menus re-query whether picking a field is allowed.
               FieldCommand.RaiseCanExecuteChanged();
            }
         }
      }

      public virtual DelegateCommand<MenuItemSelf<Type>> FieldCommand
      {
         get
         {
            // Created once; CanExecute follows EnabledContextMenuCommand and ignores its argument.
            return _fieldCommand ??
                   (_fieldCommand =
                    new DelegateCommand<MenuItemSelf<Type>>(a => FieldCommandHandler(a),
                                                           p => EnabledContextMenuCommand));
         }
      }

      /// <summary>
      /// Обработчик события по выбору существующего поля из контекстного меню.
      /// </summary>
      protected void FieldCommandHandler(MenuItemSelf<Type> menuItem)
      {
         // The label is updated first, even when a check below returns without changing the
         // filter.
         FieldView = menuItem.Header;

         Type type;
         if ((type = menuItem.Parameter) == null)
            return;

         var typeCode = Type.GetTypeCode(type);
         PropertyMenuItemSelf<Type> propertyItem;
         // Only property entries, or the Group entry whose parameter is the combiner type, go
         // further; other items with a parameter stop here.
         if ((propertyItem = menuItem as PropertyMenuItemSelf<Type>) == null && type != _combinerFilterType)
            return;

         // Null for the Group entry, which filters no single property.
         var propName = propertyItem != null ? propertyItem.PropertyName : null;
         // GetTypeCode gives int, DateTime and string their own codes, and an enum reports its
         // underlying code, so an int-based enum gets an IntFilter. TimeSpan and nullable wrappers
         // report Object and fall to the default branch.
         switch (typeCode)
         {
            case TypeCode.Int32:
               FilterAction = new IntFilter<T>(propName);
               break;
            case TypeCode.DateTime:
               FilterAction = new DateFilter<T>(propName, this);
               break;
            case TypeCode.String:
               FilterAction = new TextFilterBase<T>(propName, true);
               break;
            default:
               // Types that match neither check keep the previous filter.
               if (type == _timeSpanType)
                  FilterAction = new TimeToDateFilter<T>(propName, this);
               else if (type == _combinerFilterType)
                  FilterAction = new CombinerFilter<T>();
               break;
         }

         // Called even when the default branch left the filter unchanged.
         UpdateParentState();
      }
      #endregion

      #region DynamicExpression

      public Expression<Func<T, bool>> GetExpression()
      {
         // Starts the recursive build from this node.
         return GetExpression(this);
      }

      /// <summary>
      /// Возвращает динамическое выражение, созданное на основе заполненных фильтров
      /// </summary>
      protected Expression<Func<T, bool>> GetExpression(FilterTreeNodeBase<T> currentNode)
      {
         FilterBase<T> filterBase;
         // Returns null, meaning no constraint, when the node has no filter or its filter gives no
         // expression. A group's own QueryExpression must be non-null too, or its children are
         // never visited.
         if ((filterBase = currentNode.FilterAction) == null)
            return null;

         Expression<Func<T, bool>> startExpression;
         if ((startExpression = filterBase.QueryExpression) == null)
            return null;

         Expression<Func<T, bool>> resultExpression;
         // A non-null result from the derived hook wins and skips the group logic below.
         if ((resultExpression = GetExpressionExtended(filterBase, startExpression)) != null)
            return resultExpression;

         // DO NOTHING more if current node is not a group filter
         if (!(filterBase is CombinerFilter<T>))
            return startExpression;

         // OR|AND filter logic and update node expression!
         var count = currentNode.Children.Count;
         // A group with no children adds nothing to the query.
         if (count == 0)
            return null;

         // Read once. Values other than And and Or combine nothing, so only the first non-empty
         // child counts.
         var combinerFilterType = ((CombinerFilter<T>)filterBase).SelectedItem.Value;
         var seeded = false;
         // For example, with children c1 (no filter), c2 giving e2 and c3 giving e3 under Or, c1
         // is skipped and the result is e2.Or(e3).
         for (var i = 0; i < count; i++)
         {
            // Every child is cast to FilterTreeNodeBase<T>; a child of any other type makes the
            // cast throw.
            var child = (FilterTreeNodeBase<T>) currentNode.Children[i];
            if (child.FilterAction == null)
               continue;

            Expression<Func<T, bool>> childExpression;
            // Children that give null, including empty subgroups, are skipped.
            if ((childExpression = GetExpression(child)) == null)
               continue;

            // The first non-empty child seeds the result; later children are combined with it.
            if (!seeded)
            {
               // The group's own QueryExpression is dropped here; it only decided whether the
               // children were visited at all.
               startExpression = childExpression;
               seeded = true;
            }
            else
               switch (combinerFilterType)
               {
                  case Filters.CombinerFilterEnum.And:
                     startExpression = startExpression.And(childExpression);
                     break;
                  case Filters.CombinerFilterEnum.Or:
                     startExpression = startExpression.Or(childExpression);
                     break;
               }
         }

         // Every child was either empty or had no filter.
         if (!seeded)
            return null;

         // And or Or can only have been applied when there is more than one child; LinqKit's
         // Expand then expands any invocation expressions left in the combined tree.
         if (count > 1)
            startExpression = startExpression.Expand();
         return startExpression;
      }

      /// <summary>
      /// Hook for derived nodes: return a replacement expression for this node, or null to keep the
      /// default handling.
      /// </summary>
      protected abstract Expression<Func<T, bool>> GetExpressionExtended(FilterBase<T> currentFilterBase, Expression<Func<T, bool>> currentExpression);

      #endregion
   }
}
