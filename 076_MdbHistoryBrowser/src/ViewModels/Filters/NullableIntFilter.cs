/*
 * Same integer filter, but the constant is typed int? so the comparisons build against nullable
 * int members.
 */
using Solrovan.Practices.Prism.Extender;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace MdbHistoryBrowser.ViewModels.Filters
{
    [DataContract(Namespace = Constants.Namespace, Name = "NullableIntFilterOf{0}")]
    public class NullableIntFilter<T>: IntFilter<T>
    {
        public NullableIntFilter(string propName, System.Enum mark = null)
            : base(propName, mark)
        {
        }
        protected override ConstantExpression GetContantExpression()
        {
            return Expression.Constant(IntValue, typeof(int?));
        }
    }
}
