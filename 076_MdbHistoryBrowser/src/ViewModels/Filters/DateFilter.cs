/*
 * Date comparison filter supporting Before, After and an inclusive Between, with an optional Not.
 * It keeps a reference to its parent tree node, and a main (non-optional) menu choice replaces the
 * parent's FilterAction with this filter. The date setters ignore equal values and skip storing
 * DateTime.MinValue but still raise change notifications.
 */
using Solrovan.Practices.Prism.Extender;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace MdbHistoryBrowser.ViewModels.Filters
{
    [DataContract(Namespace = Constants.Namespace, Name = "DateFilterOf{0}")]
    public class DateFilter<T>: FilterBase<DataFilterEnum?, T>
    {
        /// <summary>
        /// Serialized so that the link to the parent survives a save and restore.
        /// </summary>
        [DataMember]
        FilterTreeNodeBase<T> _parent;
        private const string _dateTimeProp = "DateTimeValue";
        private const string _toDateTimeProp = "ToDateTimeValue"; 
        [DataMember(Name = _dateTimeProp)]
        private DateTime _dateTimeValue = DateTime.Now;     //DataMember требуется http://stackoverflow.com/a/12132839
        [DataMember(Name = _toDateTimeProp)]
        private DateTime _toDateTimeValue = DateTime.Now;   //DataMember требуется http://stackoverflow.com/a/12132839
        
        /// <summary>
        /// Starts with After selected and Not as the only option; a parent is required because menu
        /// commands write back to it.
        /// </summary>
        public DateFilter(string propName, FilterTreeNodeBase<T> parent): base(DataFilterEnum.After, propName, new DataFilterEnum?[] { DataFilterEnum.Not } )
        {
            if (null == (this._parent = parent))
                throw new ArgumentNullException();
        }

        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // Rebuilds the menu tree from the restored selection, using the same Not option the
            // constructor passes.
            _rootNode = GetRootNode(SelectedItem, new DataFilterEnum?[] { DataFilterEnum.Not }, new DataFilterEnum?[] { DataFilterEnum.Not });
        }

        protected override void OptionalHandler(MenuItemSelf<DataFilterEnum?> param)
        {
            if (null == param || false == param.Parameter.HasValue)
                return;
            switch (param.Parameter.Value)
            {
                case DataFilterEnum.Not:
                    Not = param.IsChecked;
                    break;
                default:
                    // Any optional item other than Not throws.
                    throw new ArgumentException();
            }
        }
        public override DelegateCommand<MenuItemSelf<DataFilterEnum?>> DelegateCommand
        {
            get
            {
                // The command is created once and then cached.
                if (null == _delegateCommand)
                    _delegateCommand = new DelegateCommand<MenuItemSelf<DataFilterEnum?>>((o) =>
                        {
                            // Applies the menu selection first, so SelectedItem and Not are
                            // current before the parent is updated.
                            DelegateCommandHandler(o);
                            if (o.IsOptional)  //если это был экстра пункт меню то это все
                                return;
                            //Так как здесь происходит выбор исходных параметров фильтра, то фильтр заданный
                            //на нижнем уровне уже не актуален
                            _parent.FilterAction = null;        //тюнинг из-за сериализации - все равно дочерний фильтр пропадет поскольку мы им только что сами рулили
                            _parent.FilterAction = this;        //Замена самого себя родительскому узлу
                        });
                    return _delegateCommand;
            }
        }

        public DateTime DateTimeValue
        {
            get
            {
                return _dateTimeValue;
            }
            set
            {
                if (_dateTimeValue == value) //из-за колбеков, в которых невозможно обновить сам вьюмодел (StackOverflowException)
                    return;
                // A MinValue is not stored, but the notification is still raised so a bound view
                // reads back the kept date.
                if (DateTime.MinValue != value) //после десериализации _wrapData.StartDate - по какой-то причине, имеет дату 01.01.0001 ((
                    _dateTimeValue = value;
                RaisePropertyChanged(_dateTimeProp);
            }
        }

        public DateTime ToDateTimeValue
        {
            get
            {
                return _toDateTimeValue;
            }
            set
            {
                if (_toDateTimeValue == value) //из-за колбеков, в которых невозможно обновить сам вьюмодел (StackOverflowException)
                    return;
                if (value != DateTime.MinValue) //после десериализации _wrapData.StartDate - по какой-то причине, имеет дату 01.01.0001 ((
                    _toDateTimeValue = value;
                RaisePropertyChanged(_toDateTimeProp);
            }
        }

        /// <summary>
        /// Предоставляет выражение для изменения выборки
        /// </summary>
        public override Expression<Func<T,bool>> QueryExpression
        {
            get
            {
                if (null == SelectedItem)               //Выбранный элемент не может быть null
                    return null;
                // DateTimeValue is the only bound for Before and After and the lower bound for
                // Between.
                var constExp = Expression.Constant(DateTimeValue);
                BinaryExpression bExpr = null;
                switch (SelectedItem.Value)
                {
                    case DataFilterEnum.Before:
                        bExpr = Expression.LessThan(MemberExp, constExp);
                        break;
                    case DataFilterEnum.After:
                        bExpr = Expression.GreaterThan(MemberExp, constExp);
                        break;
                    case DataFilterEnum.Between:
                        // Between includes both ends, so a value equal to either date passes,
                        // while Before and After are strict comparisons.
                        var lowerBound = Expression.GreaterThanOrEqual(MemberExp, constExp);
                        var upperBound = Expression.LessThanOrEqual(MemberExp, Expression.Constant(ToDateTimeValue));
                        bExpr = Expression.AndAlso(lowerBound, upperBound);
                        break;
                    default:
                        throw new NotImplementedException();
                }
                // Not wraps the whole comparison, so Not with Between matches values outside the
                // range.
                return Expression.Lambda<Func<T, bool>>(Not == false ? bExpr : Expression.Not(bExpr), ParameterExp);
            }
        }
    }
}
