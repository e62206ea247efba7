// Stand-in for Prism 4's Microsoft.Practices.Prism.ViewModel.PropertySupport: the property name
// named by a lambda such as () => Name.
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Microsoft.Practices.Prism.ViewModel
{
    public static class PropertySupport
    {
        public static string ExtractPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
                throw new ArgumentNullException("propertyExpression");

            var member = propertyExpression.Body as MemberExpression;
            if (member == null || !(member.Member is PropertyInfo))
                throw new ArgumentException("The expression is not a property access", "propertyExpression");

            return member.Member.Name;
        }
    }
}
