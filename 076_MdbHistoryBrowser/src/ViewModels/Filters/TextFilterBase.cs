/*
 * Filters a string property by calling a string method named after the selected TextFilterEnum
 * value, optionally upper-casing both sides and negating the result. The menu offers Equals as the
 * default mode, with Not and IgnoreCase as optional toggles and a separator after IgnoreCase.
 * OptionalHandler maps those toggles onto the Not and IgnoreCase flags. The menu is rebuilt after
 * deserialization because it is not serialized.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using Solrovan.Practices.Prism.Extender;
using Microsoft.Practices.Prism.Commands;
using System.Runtime.Serialization;

namespace MdbHistoryBrowser.ViewModels.Filters
{
    [DataContract(Namespace = MdbHistoryBrowserViewModel.Namespace, Name = "TextFilterBaseOf{0}")]
    public class TextFilterBase<T> : FilterBase<TextFilterEnum?, T>
    {
        const string _ignoreCaseProp = "IgnoreCase";
        [DataMember(Name = _ignoreCaseProp)]
        bool _ignoreCase;
        const string _stringValueProp = "StringValue";
        [DataMember(Name = _stringValueProp)]
        string _stringValue = null;
        /// <summary>
        /// Not and IgnoreCase are optional items, so checking them sets flags instead of the mode.
        /// Only IgnoreCase is followed by a separator.
        /// </summary>
        public TextFilterBase(string propName, bool canDelete = true, Enum mark = null) : base(TextFilterEnum.Equals, propName, new TextFilterEnum?[] { TextFilterEnum.Not, TextFilterEnum.IgnoreCase }
                    , new TextFilterEnum?[] { TextFilterEnum.IgnoreCase }, canDelete, mark)
        {
        }
        [OnDeserialized]
        void OnDeserializedMethod(StreamingContext context)
        {
            // Uses the same optional and separator arrays as the constructor, so a deserialized
            // filter gets the same menu layout.
            _rootNode = GetRootNode(SelectedItem, new TextFilterEnum?[] { TextFilterEnum.Not, TextFilterEnum.IgnoreCase }, new TextFilterEnum?[] { TextFilterEnum.IgnoreCase });
        }

        [DataMember]
        public IConvertible ExtendedParams { get; set; }


        protected override void OptionalHandler(MenuItemSelf<TextFilterEnum?> param)
        {
            if (param == null || param.Parameter == null) return;
            switch (param.Parameter.Value)
            {
                case TextFilterEnum.Not:
                    Not = param.IsChecked;
                    break;
                case TextFilterEnum.IgnoreCase:
                    IgnoreCase = param.IsChecked;
                    break;
                default:
                    // Only the two optional values listed in the constructor are expected here;
                    // any other value throws.
                    throw new ArgumentException();
            }
        }
        public bool IgnoreCase
        {
            get
            {
                return _ignoreCase;
            }
            set
            {
                SetProperty(ref _ignoreCase, value, _ignoreCaseProp);
            }
        }
        public string StringValue
        {
            get
            {
                return _stringValue;
            }
            set
            {
                SetProperty(ref _stringValue, value, _stringValueProp);
            }

        }

        public override Expression<Func<T, bool>> QueryExpression
        {
            get
            {
                // A null or empty text means no condition, and a combiner skips a null expression.
                if (string.IsNullOrEmpty(StringValue)) return null;
                if (!SelectedItem.HasValue || string.IsNullOrEmpty(StringValue)) return null;
                // The enum value's name must match a public string instance method taking one
                // string, such as Equals. Otherwise GetMethod returns null and building the call
                // throws.
                MethodInfo func = typeof(string).GetMethod(SelectedItem.Value.ToString(), new Type[] { typeof(string) });
                // IgnoreCase compares the upper-cased forms of both sides.
                Expression target = IgnoreCase ? (Expression)Expression.Call(MemberExp, typeof(string).GetMethod("ToUpper", Type.EmptyTypes)) : MemberExp;
                // Example: mode Equals, IgnoreCase on and StringValue "ab" give o =>
                // o.P.ToUpper().Equals("AB"), where P is the property named by PropertyName. With
                // Not on, the call is wrapped in a logical not.
                var body = Expression.Call(target, func, Expression.Constant(IgnoreCase ? StringValue.ToUpper() : StringValue));
                Expression condition;
                if (!Not)
                {
                    condition = body;
                }
                else
                {
                    condition = Expression.Not(body);
                }
                return Expression.Lambda<Func<T, bool>>(condition, ParameterExp);
            }
        }
    }
}
