/*
 * Declares a source that returns text for a given field name.
 */
namespace Solrovan.Sys
{
	public interface ImTextSource
	{
		string GetText(string filed_name);
	}
}
