/*
 * Format of a data source document; only PlainText has a localized description.
 */
using Solrovan.Helpers;
using ValueRemoteSource.Client.Properties;

namespace ValueRemoteSource.Client.Model
{
	public enum DocumentTypeEnum
	{
		XML,
		[LocalizedDescription("PlainText", typeof(Resources))]
		PlainText,

		// The spelling the service (016) uses
		Text = PlainText
	}
}
