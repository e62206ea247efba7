/*
 * Integer comparison filter offering LessThan, Equal and GreaterThan against IntValue, plus an
 * optional Not. The constant comes from a virtual method so that subclasses can match its type to
 * the filtered member, because Expression's comparison builders need both operands to have
 * matching types.
 */
using Solrovan.Practices.Prism.Extender;
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace MdbHistoryBrowser.ViewModels.Filters
{
    /// <summary>
    /// Фильтр целых чисел. Для значений не принадлежащих множеству допустимых (IntFilterEnum), выбрасывается исключение.
    /// </summary>
    [DataContract(Namespace = Constants.Namespace, Name = "IntFilterOf{0}")]
    public class IntFilter<T>: FilterBase<IntFilterEnum?, T>
    {
        private const string _intValueProp = "IntValue";
        [DataMember(Name = _intValueProp)]
        private int _intValue;

        /// <summary>
        /// Starts with Equal selected and Not as the only optional item.
        /// </summary>
        public IntFilter(string propName, System.Enum mark = null)
            :base(IntFilterEnum.Equal, propName, new IntFilterEnum?[] { IntFilterEnum.Not }, mark:mark)
        {
           
        }

        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // Rebuilds the menu tree from the restored selection, using the same Not option the
            // constructor passes.
            _rootNode = GetRootNode(SelectedItem, new IntFilterEnum?[] { IntFilterEnum.Not }, new IntFilterEnum?[] { IntFilterEnum.Not });
        }


        protected override void OptionalHandler(MenuItemSelf<IntFilterEnum?> param)
        {
            if (null == param || false == param.Parameter.HasValue)
                return;
            switch (param.Parameter.Value)
            {
                case IntFilterEnum.Not:
                    Not = param.IsChecked;
                    break;
                default:
                    // Any optional item other than Not throws.
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Значение для отбора данных
        /// </summary>
        public int IntValue
        {
            get { return _intValue; }
            set
            {
                this.SetProperty(ref _intValue, value, _intValueProp);
            }
        }

        protected virtual ConstantExpression GetContantExpression()
        {
            // Typed as int, so the member must be int; otherwise the Expression comparison
            // builders throw InvalidOperationException.
            return Expression.Constant(IntValue, typeof(int));
        }
        /// <summary>
        /// Предоставляет выражение для изменения выборки
        /// </summary>
        public override Expression<Func<T, bool>> QueryExpression
        {
            get
            {
                // With no selection there is no filter, and null is returned.
                if (null == SelectedItem)
                    return null;
                var constExp = GetContantExpression();
                BinaryExpression bExpr = null;
                switch (SelectedItem.Value)
                {
                    case IntFilterEnum.LessThan:
                        bExpr = Expression.LessThan(MemberExp, constExp);
                        break;
                    case IntFilterEnum.Equal:
                        bExpr = Expression.Equal(MemberExp, constExp);
                        break;
                    case IntFilterEnum.GreaterThan:
                        bExpr = Expression.GreaterThan(MemberExp, constExp);
                        break;
                    default:
                        // Any other selection throws.
                        throw new NotImplementedException();
                }
                // For example, IntValue 5 with GreaterThan and Not gives x => !(x.Member > 5).
                return Expression.Lambda<Func<T, bool>>(Not == false ? bExpr : Expression.Not(bExpr), ParameterExp);
            }
        }
    }
}
