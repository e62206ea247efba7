/*
 * Filters history rows by action kind. Updated and deleted both require OP_Code 0 and differ only
 * in whether the row carries the Name "Deleted" with Value "1". Attrs_changed matches rows whose
 * group contains both an OP_Code 3 row and an OP_Code 4 row, and every other action compares
 * OP_Code with the enum's numeric value. Not negates the chosen predicate, and Expand inlines the
 * LinqKit combinations.
 */
using Solrovan.Practices.Prism.Extender;
using LinqKit;
using MdbHistoryBrowser.Models;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace MdbHistoryBrowser.ViewModels.Filters
{
    [DataContract(Namespace = Constants.Namespace)]
    class ComboboxFilter4Action: ComboBoxFilter<PH_HISTORY, PH_HISTORY_ACTION>
    {
        public ComboboxFilter4Action()
            : base(nameof(PH_HISTORY.OP_Code))
        {
           
        }

        /// <summary>
        /// Выражение для формирования выборки удалений
        /// </summary>
        private Expression<Func<PH_HISTORY, bool>> _deletedExpression
        {
            get
            {
                return o => o.Name == "Deleted" && o.Value == "1";
            }
        }
        

        public override Expression<Func<PH_HISTORY, bool>> QueryExpression
        {
            get
            {
                Expression<Func<PH_HISTORY, bool>> reVal = null;
                switch (SelectedValue)
                {
                    case PH_HISTORY_ACTION.ph_updated:
                        reVal = o => o.OP_Code == 0;
                        var deletedExpr = _deletedExpression;
                        // Negates the body of the deletion expression and reuses its own
                        // parameters so the lambda stays valid; LinqKit's And then joins it to the
                        // OP_Code test.
                        reVal = reVal.And(Expression.Lambda<Func<PH_HISTORY, bool>>(Expression.Not(deletedExpr.Body), deletedExpr.Parameters));
                        break;
                    case PH_HISTORY_ACTION.ph_deleted:
                        reVal = o => o.OP_Code == 0;
                        reVal = reVal.And(_deletedExpression);
                        break;
                    case PH_HISTORY_ACTION.attrs_changed:
                        #region RegisterChangeExpression
                        // Each subquery reaches back to the whole table and correlates on the
                        // outer row's GroupID, so a row matches when its group holds both codes.
                        var phEntities = PH_History_Provider.KeyEntities;
                        Expression<Func<PH_HISTORY, bool>> firstExpr = l => phEntities.PH_HISTORY
                                                                                .Where(c => c.GroupID == l.GroupID)
                                                                                .Any(o => o.OP_Code == 3);
                        Expression<Func<PH_HISTORY, bool>> secondExpr = r => phEntities.PH_HISTORY
                                                                                .Where(c => c.GroupID == r.GroupID)
                                                                                .Any(o => o.OP_Code == 4);

                        reVal = firstExpr.And(secondExpr);
                        #endregion RegisterChangeExpression
                        break;

                    default:
                        // For example, an action whose numeric value is 2 yields o.OP_Code == 2.
                        reVal = o => o.OP_Code == (byte)SelectedValue;
                        break;

                }
                if (Not)
                    reVal = Expression.Lambda<Func<PH_HISTORY, bool>>(Expression.Not(reVal.Body), reVal.Parameters);
                // Expand replaces the Invoke calls made by LinqKit's And with inline expressions,
                // which a LINQ provider can translate.
                return reVal.Expand();
            }
            
        }
    }
}
