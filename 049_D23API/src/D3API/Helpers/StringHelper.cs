/*
 * Expands placeholders of the form %name% or %name:format% by calling getter with the name and the
 * format, which is empty when no colon is present; %% yields a single percent sign and text
 * outside placeholders is copied as is.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace D3API.Helpers
{
    public static class StringHelper
    {
			public static string Replace(string source, Func<string, string, string> getter)
			{
					// The character class excludes percent signs, so each match ends at the next
					// percent sign.
					Regex regex = new Regex(@"%[^%]*?%");
					StringBuilder sb = new StringBuilder();
					int index = 0;
					foreach (Match m in regex.Matches(source))
					{
							sb.Append(source.Substring(index, m.Index - index));
							if (m.Length - 2 == 0)
							{	/* Словили двойной процент %% */
									sb.Append("%");
							}
							else
							{
									string condition, format;
									int colon = m.Value.IndexOf(':');
									string result;
									if (colon == -1)
									{
											condition = source.Substring(m.Index + 1, m.Length - 2);
											result = getter(condition, "");
									}
									else
									{
											// colon is relative to the match, so colon - 1 is
											// the name length after skipping the leading percent
											// sign.
											condition = source.Substring(m.Index + 1, colon - 1);
											// Example: for "%x:N2%", Length is 6 and colon is 2,
											// so the format is Substring(3, 2), which is "N2".
											format = m.Value.Substring(colon + 1, m.Length - colon - 2);
											result = getter(condition, format);
									}
									sb.Append(result);
							}
							index = m.Index + m.Length;
					}
					// Copies the text after the last match, including a lone unmatched percent
					// sign.
					sb.Append(source.Substring(index, source.Length - index));
					return sb.ToString();
			}
		
    }
}
