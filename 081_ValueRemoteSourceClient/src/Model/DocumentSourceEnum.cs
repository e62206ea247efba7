/*
 * Where a data source document comes from; FileSystem alone has a localized description.
 */
using Solrovan.Helpers;
using ValueRemoteSource.Client.Properties;

namespace ValueRemoteSource.Client.Model
{
	public enum DocumentSourceEnum
	{
		Web,
		[LocalizedDescription("FileSystem", typeof(Resources))]
		FileSystem,

		// The spellings the service (016) uses
		URL = Web,
		File = FileSystem
	}
}
