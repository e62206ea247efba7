/*
 * Equality filter that compares a named member with a value picked from a value-to-caption
 * dictionary. When no dictionary is supplied and U is an enum, the items are built on first read
 * from the enum's descriptions, ordered by caption. The query builds a lambda over MemberExp and
 * ParameterExp from the base class, turning an enum value into its integer text before comparing,
 * and wraps it in Not when that flag is set.
 */
using Solrovan.Helpers;
using Solrovan.Practices.Prism.Extender;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace MdbHistoryBrowser.ViewModels.Filters
{
    [DataContract(Namespace = Constants.Namespace, Name = "ComboBoxFilterOf{0}{1}")]
    public class ComboBoxFilter<T, U> : ComboBoxFilterBase<T>
    {
        private const string _selectedValueProp = "SelectedValue";

        [DataMember(Name = _selectedValueProp)]
        private U _selectedValue;
        private Dictionary<U, string> _items;

        public ComboBoxFilter(string propName, Dictionary<U, string> items, bool canDelete, Enum mark = null)
            : base(propName, canDelete, mark)
        {
            _items = items;
        }

        /// <summary>
        /// Without a supplied dictionary the items can only come from U's values, so any U that is
        /// not an enum is rejected here.
        /// </summary>
        public ComboBoxFilter(string propName, Enum mark = null)
            :base(propName, true, mark)
        {
            if (false == typeof(U).IsEnum)
                throw new ArgumentException("U must be enum type");
        }

        public U SelectedValue
        {
            get
            {
                return _selectedValue; 
            }
            set
            {
                this.SetProperty(ref _selectedValue, value, _selectedValueProp);
            }
        }

        public Dictionary<U, string> Items
        {
            get
            {
                if (null != _items) 
                    return _items;
                _items = new Dictionary<U, string>();
                // A non-enum U with no supplied items leaves the list empty and cached.
                if (false == typeof(U).IsEnum)
                    return _items;
                // Distinct drops enum members that share a value, which would otherwise make
                // ToDictionary throw on a duplicate key.
                foreach (var pair in Enum.GetValues(typeof(U)).Cast<U>().Distinct()
                            .ToDictionary(o => o, o => EnumDescription.GetDescription((Enum)Enum.ToObject(typeof(U), o)))
                            .OrderBy(o => o.Value).ToArray())
                {
                    _items[pair.Key] = pair.Value; 
                }
                return _items;
            }
            set
            {
                this.SetProperty(ref _items, value, ()=>Items);
            }
        }

        public override Expression<Func<T, bool>> QueryExpression
        {
            get
            {
                if (null == SelectedItem)
                    return null;
                object val = SelectedValue;
                if (typeof(U).IsEnum)
                    val = ((int)Enum.ToObject(typeof(U), SelectedValue)).ToString();
                var constExp = Expression.Constant(val);
                BinaryExpression bExpr = null;
                switch (SelectedItem.Value)
                {
                    case ComboBoxFilterEnum.Equal:
                        bExpr = Expression.Equal(MemberExp, constExp);
                        break;
                    default:
                        // Only Equal is handled, and any other selection throws.
                        throw new NotImplementedException();
                }
                return Expression.Lambda<Func<T, bool>>(Not == false ? bExpr : Expression.Not(bExpr), ParameterExp);
            }
        }
    }
}
