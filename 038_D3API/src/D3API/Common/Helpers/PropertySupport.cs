using System;
using System.Linq.Expressions;

namespace D3API.Common.Helpers
{
    public static class PropertySupport
    {
        /// <summary>
        /// The name of the member that the lambda reads: "Volume" for () => Volume.
        /// </summary>
        public static string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
                throw new ArgumentNullException("propertyExpression");

            var member = propertyExpression.Body as MemberExpression;
            if (member == null)
                throw new ArgumentException("The expression does not read a member", "propertyExpression");

            return member.Member.Name;
        }
    }
}
