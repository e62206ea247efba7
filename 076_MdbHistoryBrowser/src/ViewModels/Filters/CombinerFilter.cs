/*
 * Supplies the seed predicate for joining child filters: And yields an always-true lambda and Or
 * an always-false one, so predicates later joined with the same operator decide the result alone.
 * No menu selection and any value other than And or Or both yield null.
 */
using Solrovan.Practices.Prism.Extender;
using LinqKit;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace MdbHistoryBrowser.ViewModels.Filters
{
    [DataContract(Namespace = Constants.Namespace, Name = "CombinerFilterOf{0}")]
    public class CombinerFilter<T>: FilterBase<CombinerFilterEnum?, T>
    {
        public CombinerFilter(CombinerFilterEnum selItem = CombinerFilterEnum.And, bool canDelete = true, Enum mark = null) :base(selItem, string.Empty, canDelete, mark)
        {

        }

        /// <summary>
        /// This filter offers no optional menu items, so optional selections are ignored.
        /// </summary>
        protected override void OptionalHandler(MenuItemSelf<CombinerFilterEnum?> param)
        {
            return;
        }
        
        public override Expression<Func<T, bool>> QueryExpression
        {
            get
            {
                Expression<Func<T, bool>> reVal = null;
                if (null == SelectedItem)               //Выбранный элемент не может быть null
                    return reVal;
                switch (SelectedItem.Value)
                {
                    case CombinerFilterEnum.And:
                        reVal = (PredicateBuilder.True<T>());
                        break;
                    case CombinerFilterEnum.Or:
                        reVal = (PredicateBuilder.False<T>());
                        break;
                }
                return reVal;
            }
        }
    }
}
