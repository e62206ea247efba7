/*
 * Editable data source settings: document source, type, encoding, request frequency, module and
 * host.
 */
using ValueRemoteSource.Client.Model;

namespace ValueRemoteSource.Client.ViewModel
{
	interface IDataSourcePropertyTreeNode
	{
		DocumentSourceEnum SelectedDocumentSource { get; set; }
		DocumentTypeEnum SelectedDocumentType { get; set; }
		EncodingEnum SelectedEncoding { get; set; }
		int FrequencyRequest { get; set; }
		string Module { get; set; }
		string Host { get; set; }
	}
}
