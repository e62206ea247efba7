/*
 * Kind of a property tree node; every kind except Root carries a localized description from the
 * resources.
 */
using Solrovan.Helpers;
using ValueRemoteSource.Client.Properties;

namespace ValueRemoteSource.Client.Model
{
	public enum NodeTypeEnum
	{
		Root,
		[LocalizedDescription("DataSource", typeof(Resources))]
		DataSource,
		[LocalizedDescription("Variable", typeof(Resources))]
		Variable,
		[LocalizedDescription("Selector", typeof(Resources))]
		Selector
	}
}
