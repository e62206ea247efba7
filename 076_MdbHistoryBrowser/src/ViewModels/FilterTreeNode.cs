/*
 * Builds one node of a filter tree over PH_HISTORY records: a menu of fields to filter on, the
 * filter for the picked field, and the query predicate for that filter. RootFieldNode lazily
 * builds the menu with GetRootFieldNodeExtended, and every entry it adds runs FieldCommand.
 * FieldCommand swaps FilterAction, FieldView and Children to match the picked entry, refreshes the
 * parent, and hands cases it does not handle to the base FieldCommandHandler.
 * GetExpressionExtended reads the filter's Mark and wraps the filter's own expression in a
 * subquery over PH_HISTORY rows that share the record's GroupID, built under a lock on the
 * provider's entity connection.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Solrovan;
using Solrovan.Helpers;
using ICSharpCode.TreeView;
using MdbHistoryBrowser.Models;
using Microsoft.Practices.Prism.Commands;
using MdbHistoryBrowser.ViewModels.Filters;

namespace MdbHistoryBrowser.ViewModels
{
    /// <summary>
    /// IsReference = true makes the data contract serializer keep object identity, so a node
    /// reached by more than one path is written once and restored as the same instance.
    /// </summary>
    [DataContract(Namespace = "http://vendor.example", IsReference = true)]
    class FilterTreeNode : FilterTreeNodeBase<PH_HISTORY>
    {
        /// <summary>
        /// enabledContextMenuCommand is stored by the base and later read as the canExecute
        /// condition of FieldCommand.
        /// </summary>
        public FilterTreeNode(FilterBase<PH_HISTORY> filterBase, string fieldView, bool enabledContextMenuCommand = true)
            : base(filterBase, fieldView, enabledContextMenuCommand)
        {
        }

        /// <summary>
        /// root node
        /// </summary>
        /// <param name="enabledContextMenuCommand"></param>
        public FilterTreeNode(bool enabledContextMenuCommand = true)
            : this(new CombinerFilter<PH_HISTORY>(CombinerFilterEnum.And), Properties.Resources.Group, enabledContextMenuCommand)
        {
        }

        /// <summary>
        /// The menu is built once per node, with the Group entry included, and cached; later calls
        /// return the same menu even if the provider's attribute list has since changed.
        /// </summary>
        public override MenuItemSelf<Type> RootFieldNode
        {
            get
            {
                if (ReferenceEquals(_rootFieldNode, null))
                {
                    _rootFieldNode = GetRootFieldNodeExtended(true);
                }
                return _rootFieldNode;
            }
        }

        /// <summary>
        /// Starts from the base menu of IPH_HISTORY's properties (addGroup is passed straight
        /// through) and appends two submenus: one entry per FilteredProperties value, and one entry
        /// per provider attribute name plus a single integer entry.
        /// </summary>
        internal MenuItemSelf<Type> GetRootFieldNodeExtended(bool addGroup)
        {
            var rootFieldNode = GetRootMenuItems(typeof(IPH_HISTORY), addGroup);
            var parentPropertiesNode = new MenuItemSelf<Type>(Properties.Resources.Properties);
            var rootFieldNodeProperties = typeof(FilteredProperties);
            // Enum.GetValues yields the values in order of their underlying numbers, and the
            // separator goes in just before NameValue; if NameValue were the third value, the menu
            // would show two items, a separator, then NameValue and the rest.
            foreach (var prop in Enum.GetValues(rootFieldNodeProperties))
            {
                // The item keeps the enum value so FieldCommand can switch on EnumValue to pick
                // the filter kind.
                var node = new EnumMenuItemSelf<Type, FilteredProperties>(((Enum)prop).GetDescription(), (FilteredProperties)prop, FieldCommand, rootFieldNodeProperties);
                if ((FilteredProperties)prop == FilteredProperties.NameValue)
                {
                    parentPropertiesNode.AddSeparator();
                }
                parentPropertiesNode.AddChildItem(node);
            }
            rootFieldNode.AddChildItem(parentPropertiesNode);
            var parentAtributesNode = new MenuItemSelf<Type>(Properties.Resources.Attributes);
            var rootFieldNodeAttributes = typeof(FilteredAttributes);
            // Each attribute name becomes its own String entry whose header is that name;
            // FieldCommand copies the header into ExtendedParams, and GetExpressionExtended uses
            // it to find the ATTRIBS row by Name.
            foreach (var attr in PH_History_Provider.Attributes)
            {
                parentAtributesNode.AddChildItem(new EnumMenuItemSelf<Type, FilteredAttributes>(attr, FilteredAttributes.String, FieldCommand, rootFieldNodeAttributes));
            }
            parentAtributesNode.AddSeparator();
            // The single Integer entry is labelled by the enum's description rather than an
            // attribute name.
            parentAtributesNode.AddChildItem(new EnumMenuItemSelf<Type, FilteredAttributes>(FilteredAttributes.Integer.GetDescription(), FilteredAttributes.Integer, FieldCommand, rootFieldNodeAttributes));
            rootFieldNode.AddChildItem(parentAtributesNode);
            return rootFieldNode;
        }
        #region FieldCommand
        /// <summary>
        /// Created once and reused; each run replaces this node's filter with one that fits the
        /// picked menu item.
        /// </summary>
        public override DelegateCommand<MenuItemSelf<Type>> FieldCommand
        {
            get
            {
                if (ReferenceEquals(_fieldCommand, null))
                {
                    _fieldCommand = new DelegateCommand<MenuItemSelf<Type>>(
                        a =>
                        {
                            var headerPropertyType = a.Parameter;
                            // An item with no Parameter type is ignored, leaving label, children
                            // and filter as they were.
                            if (ReferenceEquals(headerPropertyType, null))
                                return;

                            // Only the property-item branch reads typeCode, e.g. a byte property
                            // gives TypeCode.Byte.
                            var typeCode = Type.GetTypeCode(headerPropertyType);
                            FieldView = a.Header; //label
                            // Cleared before the new filter is chosen, so picking NameValue twice
                            // does not leave four editor nodes.
                            Children.Clear(); //textboxes
                            // Set where the base handler must run; it is called only after the
                            // finally block has refreshed the parent.
                            var useFieldCommandHandler = false;
                            try
                            {
                                #region MenuItemSelf<Type, FilteredProperties>
                                switch (a)
                                {
                                    case EnumMenuItemSelf<Type, FilteredProperties> typedMenuItem:
                                        var prop = typedMenuItem.EnumValue;
                                        switch (prop)
                                        {
                                            case FilteredProperties.Type:
                                                FilterAction = new ComboBoxFilter<PH_HISTORY, MediaType>("Value", typedMenuItem.EnumValue);
                                                break;
                                            case FilteredProperties.NameValue:
                                                // The name-value filter exposes separate name and
                                                // value editors, and both are shown as children of
                                                // this node.
                                                var fb = new NameValueFilter(typedMenuItem.EnumValue);
                                                FilterAction = fb;
                                                Children.Add(fb.NameNode);
                                                Children.Add(fb.ValueNode);
                                                break;
                                            default:
                                                FilterAction = new TextFilterBase<PH_HISTORY>("Value", true, typedMenuItem.EnumValue);
                                                break;
                                        }
                                        break;
                                    #endregion
                                    #region MenuItemSelf<Type, FilteredAttributes>
                                    case EnumMenuItemSelf<Type, FilteredAttributes> typedMenuItem:
                                        var attr = typedMenuItem.EnumValue;
                                        switch (attr)
                                        {
                                            case FilteredAttributes.String:
                                                // ExtendedParams holds the attribute name from the
                                                // menu header; GetExpressionExtended casts it back
                                                // to string to look up the attribute.
                                                FilterAction = new TextFilterWithData<PH_HISTORY>("Name", a.Header, true, typedMenuItem.EnumValue)
                                                { ExtendedParams = typedMenuItem.Header };
                                                break;
                                            case FilteredAttributes.Integer:
                                                // Integer attributes filter the row's nullable
                                                // AttrVal_ID column directly.
                                                FilterAction = new NullableIntFilter<PH_HISTORY>("AttrVal_ID", typedMenuItem.EnumValue);
                                                break;
                                            default:
                                                // Thrown after the label and children have already
                                                // changed; the finally block still refreshes the
                                                // parent, and the base handler is skipped.
                                                throw new NotSupportedException();
                                        }
                                        break;
                                    #endregion
                                    #region PropertyMenuItemSelf
                                    case PropertyMenuItemSelf<Type> typedMenuItem:
                                        switch (typeCode)
                                        {
                                            case TypeCode.Byte:
                                                switch (typedMenuItem.PropertyName)
                                                {
                                                    // OP_Code is the only byte property with its own
                                                    // filter; any other byte property throws.
                                                    case nameof(PH_HISTORY.OP_Code):
                                                        FilterAction = new ComboboxFilter4Action();
                                                        break;
                                                    default:
                                                        throw new NotImplementedException();
                                                }
                                                break;
                                            case TypeCode.String:
                                                switch (typedMenuItem.PropertyName)
                                                {
                                                    // UserName and HostName get text filters; every
                                                    // other string property is left to the base handler.
                                                    case nameof(PH_HISTORY.UserName):
                                                    case nameof(PH_HISTORY.HostName):
                                                        FilterAction = new TextFilterWithData<PH_HISTORY>(typedMenuItem.PropertyName, typedMenuItem.PropertyName, true);
                                                        break;
                                                    default:
                                                        useFieldCommandHandler = true;
                                                        break;
                                                }
                                                break;
                                            default:
                                                useFieldCommandHandler = true;
                                                break;
                                        }
                                        break;
                                        #endregion
                                    default:
                                        // The Group entry: the base handler makes its combiner filter.
                                        useFieldCommandHandler = true;
                                        break;
                                }
                            }
                            finally
                            {
                                // Runs even when a case throws, because FieldView and Children
                                // were already changed above.
                                UpdateParentState();
                            }
                            // Kept outside the try so the base handler sees the parent already
                            // updated.
                            if (useFieldCommandHandler)
                                FieldCommandHandler(a);
                        }, p => EnabledContextMenuCommand);
                }
                return _fieldCommand;
            } 
        }
        #endregion
        #region GetExpressionExtended
        /// <summary>
        /// Returns null when the filter has no Mark or a Mark of another type; otherwise it returns
        /// a predicate that holds for a record when some PH_HISTORY row in the same GroupID meets
        /// the filter's condition.
        /// </summary>
        protected override Expression<Func<PH_HISTORY, bool>> GetExpressionExtended(FilterBase<PH_HISTORY> currentFilterBase, Expression<Func<PH_HISTORY, bool>> currentExpression)
        {
            var expression = default(Expression<Func<PH_HISTORY, bool>>);
            if (ReferenceEquals(currentFilterBase.Mark, null))
                return expression;

            // The returned lambdas capture phEntities; their subqueries run only when the outer
            // predicate is evaluated, after this lock has been released.
            lock (PH_History_Provider._entityConnection)
            {
                var phEntities = PH_History_Provider.KeyEntities;
                switch (currentFilterBase.Mark)
                {
                    #region FilteredProperties
                    case FilteredProperties _:
                        switch ((FilteredProperties)currentFilterBase.Mark)
                        {
                            case FilteredProperties.NameValue:
                                // The name-value filter's own expression already tests both name
                                // and value, so it is applied to every row of the group unchanged.
                                return o => phEntities.PH_HISTORY.Where(child => child.GroupID == o.GroupID).Any(currentExpression);
                            default:
                                // The enum name becomes the row name to match, e.g. Mark
                                // FilteredProperties.Type gives rows whose Name is "Type".
                                var propName = currentFilterBase.Mark.ToString();
                                return o => phEntities.PH_HISTORY.Where(a => a.GroupID == o.GroupID).Where(a => a.Name == propName).Any(currentExpression);
                        }
                    #endregion
                    case FilteredAttributes _:
                        switch ((FilteredAttributes)currentFilterBase.Mark)
                        {
                            #region FilteredAttributes.String
                            case FilteredAttributes.String:
                                // The filter's expression was built over PH_HISTORY, so its call
                                // is moved onto the matching member of a new ATTRIB_VALS
                                // parameter.
                                var attribValParameter = Expression.Parameter(typeof(ATTRIB_VALS), "o");
                                Expression memberExpression = Expression.Property(attribValParameter, currentFilterBase.PropertyName);
                                // IgnoreCase upper-cases the value, so the rebuilt call upper-cases the member too.
                                if (((TextFilterBase<PH_HISTORY>)currentFilterBase).IgnoreCase)
                                    memberExpression = Expression.Call(memberExpression, typeof(string).GetMethod("ToUpper", Type.EmptyTypes));

                                var expr = currentExpression.Body;
                                // A negated call such as Not(m.Contains(x)) is rebuilt with the
                                // same method and arguments on the new member, and then negated
                                // again.
                                if (expr is UnaryExpression)
                                {
                                    var methodCallExpression = (MethodCallExpression)((UnaryExpression)expr).Operand;
                                    expr = Expression.Call(memberExpression, methodCallExpression.Method, methodCallExpression.Arguments);
                                    expr = Expression.Not(expr);
                                }
                                else
                                {
                                    if (expr is MethodCallExpression)
                                    {
                                        var methodCallExpression = (MethodCallExpression)expr;
                                        expr = Expression.Call(memberExpression, methodCallExpression.Method, methodCallExpression.Arguments);
                                    }
                                }

                                var currentVis = Expression.Lambda<Func<ATTRIB_VALS, bool>>(expr, attribValParameter);
                                var tnfb = (TextFilterBase<PH_HISTORY>)currentFilterBase;
                                var attribName = (string)tnfb.ExtendedParams;
                                // Joins the named attribute to its values on id = attr_id, keeps
                                // the ATTRIB_VALS side, filters it with the rebuilt predicate, and
                                // projects the value ids.
                                var attrValIDs = phEntities.ATTRIBS.Where(o => o.Name == attribName).Join(phEntities.ATTRIB_VALS, oSel => oSel.id, iSel => iSel.attr_id, (i, o) => o).Where(currentVis).Select(o => o.id);
                                // HasValue is checked before .Value so rows without an attribute
                                // value drop out instead of failing the comparison.
                                return o => phEntities.PH_HISTORY.Where(a => a.GroupID == o.GroupID).Where(a => a.AttrVal_ID.HasValue).Any(a1 => attrValIDs.Contains(a1.AttrVal_ID.Value));
                            #endregion
                            case FilteredAttributes.Integer:
                                // The integer filter already targets AttrVal_ID, so its expression
                                // is applied directly to the group's rows.
                                return o => phEntities.PH_HISTORY.Where(a => a.GroupID == o.GroupID).Any(currentExpression);
                            default:
                                throw new NotImplementedException();
                        }
                    default:
                        return expression;
                }
            }
        }
        #endregion

    }
}
