/*
 * Splits a string on commas and spaces into non-empty pieces, yielding nothing for a null string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PodCasts.Publish.Utils
{
  public static class StringExtensions
  {
    public static IEnumerable<string> SplitByComma(this string s)
    {
      return s?.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries) ?? Enumerable.Empty<string>();
    }
  }
}
