/*
 * Combines a choice of history record name with a text test on its value into one predicate over
 * PH_HISTORY. The constructor builds a combo filter on the Name property, fed with the provider's
 * names, and a text filter on the Value property, and wraps each in a tree node. Deserialization
 * reloads the combo's names. QueryExpression starts from the combiner's own expression and joins
 * each non-null child expression with And or Or, as SelectedItem says.
 */
using Solrovan.Practices.Prism.Extender;
using LinqKit;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MdbHistoryBrowser.ViewModels.Filters
{
    [DataContract(Namespace = MdbHistoryBrowserViewModel.Namespace)]
    class NameValueFilter : CombinerFilter<Models.PH_HISTORY>
    {
        [DataMember]
        ComboBoxFilter<Models.PH_HISTORY, string> NameFilter;

        [DataMember]
        public readonly FilterTreeNode NameNode;
        [DataMember]
        TextFilterBase<Models.PH_HISTORY> ValueFilter;
        [DataMember]
        public readonly FilterTreeNode ValueNode;
        public NameValueFilter(Enum mark) : base(CombinerFilterEnum.And, true, mark) 
        {
            // Each name serves as both key and value. ToDictionary throws if the provider lists
            // the same name twice.
            Dictionary<string, string> dit = Models.PH_History_Provider.Names.ToDictionary(o => o);
            NameFilter = new ComboBoxFilter<Models.PH_HISTORY, string>("Name", dit, false, null);
            NameNode = new FilterTreeNode(NameFilter, Properties.Resources.Property, false);
            ValueFilter = new TextFilterBase<Models.PH_HISTORY>("Value", false, null);
            ValueNode = new FilterTreeNode(ValueFilter, Properties.Resources.Value, false);
        }
        [OnDeserialized]
        void OnDeserializedMethod(StreamingContext context)
        {
            // The explicit cast throws if the node holds a different filter type. A null
            // FilterAction passes the cast and ends the method.
            var cbf = (ComboBoxFilter<Models.PH_HISTORY, string>)NameNode.FilterAction;
            if (cbf == null) return;

            var dit = Models.PH_History_Provider.Names.ToDictionary(o => o);
            cbf.Items = dit;
        }
        public override System.Linq.Expressions.Expression<Func<Models.PH_HISTORY, bool>> QueryExpression
        {
            get 
            {
                var queryExpression = base.QueryExpression;
                // A null base expression short-circuits, so the name and value filters add nothing
                // when the combiner itself yields no predicate.
                if (queryExpression == null) return queryExpression;
                var filters = new FilterBase<Models.PH_HISTORY>[] { NameFilter, ValueFilter };
                foreach (var filter in filters)
                {
                    var filterExpression = filter.QueryExpression;
                    if (filterExpression == null) continue;
                    switch (SelectedItem.Value)
                    {
                        case CombinerFilterEnum.And:
                            // LinqKit's And and Or join the two lambdas into one. Example: with
                            // And, a chosen name n and an empty value text, the value filter
                            // returns null and is skipped, giving base.And(n).
                            queryExpression = queryExpression.And(filterExpression);
                            break;
                        case CombinerFilterEnum.Or:
                            queryExpression = queryExpression.Or(filterExpression);
                            break;
                        default:
                            break;
                    }
                }

                return queryExpression;
            }
        }
    }   
}
