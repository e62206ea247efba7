/*
 * Removes a fixed number of leading lines from an imported item's body. The number depends on the
 * source name. SetSite stores the site and Shutdown clears it. Process returns a new item with the
 * lines cut off, or the original item when no rule matches.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Solrovan.DbImport;
using System.ComponentModel;

namespace Solrovan.Plugins
{
	[Browsable(false)]
	[Extender("DbImportPOP3Preprocessors")]
	[Extender("DbImportFilePreprocessors")]
	public class DbImportPreprocessor : IDbImportPreprocessor, IBasePlugin
	{
		private IPluginSite PluginSite;
		public void SetSite(IPluginSite site)
		{
			this.PluginSite = site;
		}
		public void Shutdown()
		{
			this.PluginSite = null;
		}

		public DbImportItem Process(DbImportItem src, string source_name)
		{
			int nbLinesAfterDpa = 0;
			// Prefix checks ignore case, but the COM_ comparisons need an exact, case-sensitive
			// match. The first matching branch decides the count.
			if (source_name.StartsWith("DPA", StringComparison.CurrentCultureIgnoreCase))
				nbLinesAfterDpa = 1;
			else if (source_name.StartsWith("Prensa-Latina", StringComparison.CurrentCultureIgnoreCase) || source_name.StartsWith("Prensa_Latina", StringComparison.CurrentCultureIgnoreCase))
				nbLinesAfterDpa = 6;
			else if (source_name.StartsWith("IF_", StringComparison.CurrentCultureIgnoreCase) || source_name.StartsWith("IF-", StringComparison.CurrentCultureIgnoreCase))
				nbLinesAfterDpa = 1;
			else if (source_name.StartsWith("Ria", StringComparison.CurrentCultureIgnoreCase))
				nbLinesAfterDpa = 1;
			else if (source_name.StartsWith("AFP", StringComparison.CurrentCultureIgnoreCase) || source_name.CompareTo("COM_4") == 0 || source_name.CompareTo("COM_5") == 0)
				nbLinesAfterDpa = 2;
			else if (source_name.CompareTo("COM_3") == 0)
				nbLinesAfterDpa = 1;

			if (nbLinesAfterDpa > 0)
			{
				// Edits go to a new item built from src, so src itself is returned only when no
				// lines are cut.
				var new_src = new DbImportItem(src);

				// Trimming first means leading blank lines are not counted as lines to remove.
				new_src.Body = new_src.Body.TrimStart();
				// With a count of 2, "A\nB\nC" becomes "C". Once no newline is left, the remaining
				// text stays as it is.
				for (var i = 0; i < nbLinesAfterDpa; i++)
				{
					var pos = new_src.Body.IndexOf('\n');
					if (pos >= 0) new_src.Body = new_src.Body.Remove(0, pos + 1);
				}

				return new_src;
			}

			return src;
		}
	}
}
