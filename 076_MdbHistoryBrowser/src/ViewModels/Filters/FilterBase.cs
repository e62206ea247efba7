/*
 * Supplies the shared base for query filters whose mode is picked from a menu of enum values.
 * FilterBase<T> keeps the filtered property name, the Not flag, the delete permission and a mark.
 * It also lazily builds one lambda parameter and one property access that subclasses reuse in
 * their QueryExpression. FilterBase<T, U> builds a menu with one item per value of the nullable
 * enum T. Clicking an item runs DelegateCommandHandler, which sends optional items to the
 * subclass's OptionalHandler and otherwise sets SelectedItem. SelectedItem and Not report changes
 * under the ViewCondition name, and ViewCondition turns them into display text.
 */
using Solrovan.Helpers;
using Solrovan.Practices.Prism.Extender;
using Microsoft.Practices.Prism.Commands;
using MdbHistoryBrowser.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Linq.Expressions;

namespace MdbHistoryBrowser.ViewModels.Filters
{
    [DataContract(Namespace = MdbHistoryBrowserViewModel.Namespace)]
    public abstract class FilterBase<T, U> : FilterBase<U>
    {
        /// <summary>
        /// Set by the third constructor, by RootNode on first read, or by a subclass after
        /// deserialization. It is not a data member, so it is not serialized.
        /// </summary>
        protected MenuItemSelf<T> _rootNode;

        [DataMember]
        protected T _selectedItem;
        

        protected DelegateCommand<MenuItemSelf<T>> _delegateCommand;

        /// <summary>
        /// Leaves _rootNode null, so RootNode later builds a menu with no optional items and no
        /// separators.
        /// </summary>
        protected FilterBase(T defaultSelectedItem, string propName, bool canDelete = true, Enum mark = null) : base(propName, canDelete, mark) 
        {
            _selectedItem = defaultSelectedItem;
        }
        /// <summary>
        /// Passes the same array as separators, so a separator follows every optional item.
        /// </summary>
        protected FilterBase(T defaultSelectedItem, string propName, T[] optionals, bool canDelete = true, Enum mark = null) : this(defaultSelectedItem, propName, optionals, optionals, canDelete, mark)
        {
        }
        protected FilterBase(T defaultSelectedItem, string propName, T[] optionals, T[] separators, bool canDelete = true, Enum mark = null) : this(defaultSelectedItem, propName, canDelete, mark)
        {
            // DelegateCommand is virtual and GetRootNode reads it here, during base construction.
            // A subclass override therefore runs before the subclass constructor body has set its
            // own fields.
            _rootNode = GetRootNode(defaultSelectedItem, optionals, separators);
        }

        public MenuItemSelf<T> RootNode
        {
            get 
            {
                if (_rootNode == null)
                    _rootNode = GetRootNode(SelectedItem, null, null);
                return _rootNode;
            }
	        
        }
        protected MenuItemSelf<T> GetRootNode(T defaultItem, T[] optionals, T[] separators)
        {
            var menu = new MenuItemSelf<T>();
            // T must be a nullable enum: Nullable.GetUnderlyingType returns null for any other T,
            // and Enum.GetValues then throws. Items are added in the enum's declared order.
            foreach (T item in Enum.GetValues(Nullable.GetUnderlyingType(typeof(T))))
            {
                if (item is Enum castedItem)
                {
                    var itemDescription = castedItem.GetDescription();

                    bool isOptionalItem = false;
                    if (optionals != null)
                    {
                        // An item is optional when it appears in optionals. Such items are routed
                        // to OptionalHandler instead of changing SelectedItem.
                        isOptionalItem = optionals.Any(o => o.Equals(castedItem));
                    }

                    bool isDefaultItem = false;
                    if (defaultItem != null)
                    {
                        isDefaultItem = EqualityComparer<T>.Default.Equals(item, defaultItem);
                    }

                    var menuItem = new MenuItemSelf<T>(itemDescription, DelegateCommand, item, true, isDefaultItem, isOptionalItem);
                    menu.AddChildItem(menuItem);
                    // A separator goes right after each item listed in separators.
                    if (separators != null && separators.Any(o => o.Equals(castedItem))) menu.AddSeparator();
                }
            }
            return menu;
        }
        public T SelectedItem
        {
            get 
            {
                return _selectedItem;
            }
            set 
            {
                SetProperty(ref _selectedItem, value, _viewConditionProperty);
            }
        }
        public virtual DelegateCommand<MenuItemSelf<T>> DelegateCommand
        {
            get
            {
                if (_delegateCommand == null)
                {
                    _delegateCommand = new DelegateCommand<MenuItemSelf<T>>((MenuItemSelf<T> o) =>
                    {
                        DelegateCommandHandler(o);
                    });
                }
                return _delegateCommand;
            }
        }

        /// <summary>
        /// Example: unchecking the checked mode item sets SelectedItem to default(T), which is null
        /// for a nullable enum. The subclasses' QueryExpression then returns null and the filter
        /// stops applying.
        /// </summary>
        protected void DelegateCommandHandler(MenuItemSelf<T> param)
        {
            if (param == null) return;

            if (param.IsOptional) { OptionalHandler(param); return; }

            var value = param.IsChecked ? param.Parameter : default(T);
            SelectedItem = value;
        }

        protected abstract void OptionalHandler(MenuItemSelf<T> param);

        public override string ViewCondition
        {
            get 
            {
                // Example: with Not set, the text is the literal prefix, a space and the mode's
                // description; without Not it starts with a single space. A null SelectedItem
                // shows the NotSelected resource instead of a description.
                return string.Format("{0} {1}"
                    , Not ? "Не" : string.Empty
                    , SelectedItem is Enum val ? val.GetDescription()
                    : Resources.NotSelected
                    );
            }
        }
    }

    [DataContract(Namespace = MdbHistoryBrowserViewModel.Namespace, Name = "FilterBaseOf{0}")]
    public abstract class FilterBase<T>: ObservableObject
    {
        [DataMember]
        public readonly string PropertyName;
        [DataMember]
        public readonly Enum Mark;
        protected const string _viewConditionProperty = "ViewCondition";

        ParameterExpression _parameterExp;
        MemberExpression _memberExp;

        protected FilterBase(string propName, bool canDelete, Enum mark = null) 
        {
            PropertyName = propName;
            CanDelete = canDelete;
            Mark = mark;
        }

        [DataMember]
        public bool CanDelete { get; private set; }
        bool _not;
        [DataMember]
        public bool Not
        {
            get
            {
                return _not;
            }
            set
            {
                SetProperty(ref _not, value, _viewConditionProperty);
            }
        }
        

        /// <summary>
        /// One parameter instance is kept because Expression.Lambda requires the parameter used in
        /// the body to be the same object as the one it declares. MemberExp and the subclasses'
        /// lambdas all share it.
        /// </summary>
        protected ParameterExpression ParameterExp
        {
            get 
            {
                if (_parameterExp == null)
                {
                    _parameterExp = Expression.Parameter(typeof(T), "o");
                }
                return _parameterExp;
            }
            
        }

        protected MemberExpression MemberExp
        {
            get
            {
                if (_memberExp == null)
                {
                    // Throws ArgumentException when T has no property called PropertyName. Neither
                    // cached expression is a data member, so both are rebuilt on first use after
                    // deserialization.
                    _memberExp = Expression.Property(ParameterExp, PropertyName);
                }
                return _memberExp;
            }
            
        }

        public abstract Expression<Func<T, bool>> QueryExpression
        {
            get;
        }

        public abstract string ViewCondition { get;}
    }
}
