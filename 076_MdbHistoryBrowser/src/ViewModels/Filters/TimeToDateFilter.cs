/*
 * Filters a date-time property by its time of day, comparing it with one bound or with a range
 * built from FromTime and ToTime. The menu offers DataFilterEnum modes with After as the default
 * and Not as the only optional toggle, followed by a separator. Choosing a mode also reassigns
 * this filter to its parent tree node, so the parent picks up the new condition. The menu is
 * rebuilt after deserialization, while the time bounds are serialized under their property names.
 */
using Solrovan.Practices.Prism.Extender;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace MdbHistoryBrowser.ViewModels.Filters
{
    [DataContract(Namespace = MdbHistoryBrowserViewModel.Namespace, Name = "TimeToDateFilterOf{0}")]
    public class TimeToDateFilter<T> : FilterBase<DataFilterEnum?, T>
    {
        const string _fromTimeProp = "FromTime";
        const string _toTimeProp = "ToTime";
        [DataMember(Name = _fromTimeProp)]
        TimeSpan _fromTime = TimeSpan.MinValue;
        [DataMember(Name = _toTimeProp)]
        TimeSpan _toTime = TimeSpan.MaxValue;

        FilterTreeNodeBase<T> _parent;

        public TimeToDateFilter(string propName, FilterTreeNodeBase<T> parent) : base(DataFilterEnum.After, propName, new DataFilterEnum?[] { DataFilterEnum.Not }, true, null)
        {
            // The parent node is required; a null parent throws ArgumentNullException.
            if ((_parent = parent) == null) throw new ArgumentNullException();
        }
        [OnDeserialized]
        void OnDeserializedMethod(StreamingContext context)
        {
            // Rebuilds the menu with Not as both the optional item and the separator. This matches
            // the layout the constructor gets by passing one array for both.
            _rootNode = GetRootNode(SelectedItem, new DataFilterEnum?[] { DataFilterEnum.Not }, new DataFilterEnum?[] { DataFilterEnum.Not });
        }

        public TimeSpan FromTime
        {
            get 
            {
                return _fromTime;
            }
            set 
            {
                SetProperty(ref _fromTime, value, _fromTimeProp);
            }
        }

        public TimeSpan ToTime
        {
            get 
            {
                return _toTime;
            }
            set 
            {
                SetProperty(ref _toTime, value, _toTimeProp);
            }
        }
        protected override void OptionalHandler(MenuItemSelf<DataFilterEnum?> param)
        {
            if (param == null || param.Parameter == null) return;
            switch (param.Parameter.Value)
            {
                case DataFilterEnum.Not:
                    Not = param.IsChecked;
                    break;
                default:
                    // Not is the only optional item in this menu, so any other value throws.
                    throw new ArgumentException();
            }
        }
        public override DelegateCommand<MenuItemSelf<DataFilterEnum?>> DelegateCommand
        {
            get 
            {
                if (_delegateCommand == null) 
                {
                    _delegateCommand = new DelegateCommand<MenuItemSelf<DataFilterEnum?>>(o =>
                    {
                        DelegateCommandHandler(o);
                        // Optional clicks only toggle Not and leave the parent alone.
                        if (o.IsOptional) return;
                        _parent.FilterAction = null;
                        // Assigning null first means the second assignment sets a value different
                        // from the one held. A setter that ignores equal values therefore still
                        // runs.
                        _parent.FilterAction = this;
                    });
                }
	            return _delegateCommand;
            }
        }

        public override Expression<Func<T, bool>> QueryExpression
        {
            get
            {
                if (!SelectedItem.HasValue) return null;
                // The property named by PropertyName must expose TimeOfDay, such as a DateTime;
                // the date part is ignored.
                var timeProperty = Expression.Property(MemberExp, "TimeOfDay");
                var constant = Expression.Constant(ToTime);
                BinaryExpression be = null;
                switch (SelectedItem.Value)
                {
                    case DataFilterEnum.Before:
                        // Before and After use strict comparisons with a single bound.
                        be = Expression.LessThan(timeProperty, constant);
                        break;
                    case DataFilterEnum.After:
                        be = Expression.GreaterThan(timeProperty, constant);
                        break;
                    case DataFilterEnum.Between:
                        var f = Expression.GreaterThanOrEqual(timeProperty, Expression.Constant(FromTime));
                        var s = Expression.LessThanOrEqual(timeProperty, Expression.Constant(ToTime));
                        // Between is inclusive at both ends. Example: FromTime 08:00 and ToTime
                        // 17:00 match a record at exactly 17:00:00 but not one at 17:00:01.
                        be = Expression.AndAlso(f, s);
                        break;
                    default:
                        // Any mode without a case here, such as the optional Not value, throws.
                        throw new NotImplementedException();
                }
                Expression body;
                if (!Not)
                {
                    body = be;
                }
                else
                {
                    // Not negates the whole comparison, so Not with Between matches times outside
                    // the range.
                    body = Expression.Not(be);
                }

                return Expression.Lambda<Func<T, bool>>(body, ParameterExp);
            }
        }
    }
}
