/*
 * Holds a SQL condition fragment with its Dapper parameters and joins two such conditions with And
 * or Or. The text sits in a StringBuilder that callers can replace through Apply or reset through
 * Clear. CombineFilter edits the base filter's builder and parameter bag in place and returns that
 * same instance, so the result shows on the object passed in.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Dapper;
using MdbHistoryBrowser.ViewModels.Filters;

namespace MdbHistoryBrowser.Models
{
   [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
   public class PhHistoryFilter
   {
      /// <summary>
      /// A filter counts as empty by its text alone; parameters left in DynamicParameters are not
      /// checked.
      /// </summary>
      public bool IsEmpty => StringBuilder.Length == 0;
      public DynamicParameters DynamicParameters { get; private set; } = new DynamicParameters();
      public StringBuilder StringBuilder { get; private set; } = new StringBuilder();

      /// <summary>
      /// The SQL is appended followed by a line break, and each SqlParameter gives only its name
      /// and value to the Dapper bag.
      /// </summary>
      public PhHistoryFilter(string sql, IEnumerable<SqlParameter> parameters)
      {
         StringBuilder.AppendLine(sql);

         foreach (var p in parameters)
            DynamicParameters.Add(p.ParameterName, p.Value);
      }

      /// <summary>
      /// Replaces both references instead of copying, so later edits to the passed objects show
      /// through this filter.
      /// </summary>
      public void Apply(StringBuilder string_builder, DynamicParameters dynamic_parameters)
      {
         StringBuilder = string_builder;
         DynamicParameters = dynamic_parameters;
      }

      public void Clear()
      {
         Apply(new StringBuilder(), new DynamicParameters());
      }

      /// <summary>
      /// Each access builds a new instance, so no two callers share one empty filter.
      /// </summary>
      public static PhHistoryFilter Empty => new PhHistoryFilter();

      private PhHistoryFilter()
      { }
   }

   public static class PhHistoryFilterExtensions
   {
      public static PhHistoryFilter CombineFilter(this PhHistoryFilter base_filter, PhHistoryFilter filter, CombinerFilterEnum filter_type)
      {
         switch (filter_type)
         {
            case CombinerFilterEnum.And:
            case CombinerFilterEnum.Or:
               // With no base text, the incoming filter object itself is returned, not a copy.
               if (base_filter == null || base_filter.IsEmpty)
                  return filter;

               var isContain = false;

               // The "G" format gives the member name, so the SQL keyword is "And" or "Or".
               var param = filter_type.ToString("G");
               var param_length = param.Length;

               var sb = base_filter.StringBuilder;

               // Tests whether the base filter text already ends with the combiner word ("And"
               // or "Or", compared ignoring case). If it does, the filter is appended without
               // repeating the operator.
               if (sb.Length >= param_length)
                  isContain = sb.ToString(sb.Length - param_length, param_length).EndsWith(param, StringComparison.OrdinalIgnoreCase);

               if (isContain)
                  base_filter.StringBuilder.Append($" ({filter.StringBuilder})");
               else
               {
                  // Example: base "A = @a", filter "B = @b" and And give "(A = @a) And (B = @b)";
                  // the parentheses stop an Or inside either side from binding across the new
                  // operator.
                  base_filter.StringBuilder.Insert(0, "(");
                  base_filter.StringBuilder.Append($") {param} ({filter.StringBuilder})");
               }

               base_filter.DynamicParameters.AddDynamicParams(filter.DynamicParameters);
               return base_filter;
            default:
               // Any combiner value other than And or Or is rejected.
               throw new ArgumentOutOfRangeException(nameof(filter_type), filter_type, null);
         }
      }
   }
}
