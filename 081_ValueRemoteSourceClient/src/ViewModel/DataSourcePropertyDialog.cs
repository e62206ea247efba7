using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Solrovan.Practices.Prism.Extender.View;
using ValueRemoteSource.Client.Model;
using ValueRemoteSource.Client.Properties;

namespace ValueRemoteSource.Client.ViewModel
{
	/// <summary>
	/// Dialog for one data source: document source and path, document type, encoding, polling
	/// period and the value server's address.
	/// </summary>
	public class DataSourcePropertyDialog : DialogPropertyTreeNode<DataSourcePropertyTreeNode>, IDataSourcePropertyTreeNode
	{
		public DataSourcePropertyDialog(IDialogWindow view, DataSourcePropertyTreeNode treeNode, Solrovan.IValueContainer rootConfigurationNode)
			: base(view, treeNode, rootConfigurationNode)
		{
		}

		public Dictionary<DocumentSourceEnum, string> DocumentSources
		{
			get { return new Dictionary<DocumentSourceEnum, string> { { DocumentSourceEnum.Web, "Web" }, { DocumentSourceEnum.FileSystem, Resources.FileSystem } }; }
		}

		public Dictionary<DocumentTypeEnum, string> DocumentTypes
		{
			get { return new Dictionary<DocumentTypeEnum, string> { { DocumentTypeEnum.XML, "XML" }, { DocumentTypeEnum.PlainText, Resources.PlainText } }; }
		}

		public Dictionary<EncodingEnum, string> Encodings
		{
			get
			{
				return new Dictionary<EncodingEnum, string> { { EncodingEnum.Default, "Default" }, { EncodingEnum.Win1251, "Windows-1251" },
					{ EncodingEnum.Win1252, "Windows-1252" }, { EncodingEnum.UTF8, "UTF-8" }, { EncodingEnum.UTF16, "UTF-16" } };
			}
		}

		public DocumentSourceEnum SelectedDocumentSource
		{
			get { return TypedTreeNode.SelectedDocumentSource; }
			set { TypedTreeNode.SelectedDocumentSource = value; }
		}

		public DocumentTypeEnum SelectedDocumentType
		{
			get { return TypedTreeNode.SelectedDocumentType; }
			set { TypedTreeNode.SelectedDocumentType = value; }
		}

		public EncodingEnum SelectedEncoding
		{
			get { return TypedTreeNode.SelectedEncoding; }
			set { TypedTreeNode.SelectedEncoding = value; }
		}

		/// <summary>
		/// Seconds; the service polls no more often than once a second.
		/// </summary>
		[Range(1, int.MaxValue)]
		public int FrequencyRequest
		{
			get { return TypedTreeNode.FrequencyRequest; }
			set
			{
				int frequency = TypedTreeNode.FrequencyRequest;
				if (SetPropertyAndValidate(ref frequency, value, () => FrequencyRequest))
					TypedTreeNode.FrequencyRequest = frequency;
				OkCommand.RaiseCanExecuteChanged();
			}
		}

		[Required(ErrorMessageResourceType = typeof(Resources), ErrorMessageResourceName = "RequiredField")]
		public string Module
		{
			get { return TypedTreeNode.Module; }
			set
			{
				string module = TypedTreeNode.Module;
				if (SetPropertyAndValidate(ref module, value, () => Module))
					TypedTreeNode.Module = module;
				OkCommand.RaiseCanExecuteChanged();
			}
		}

		public string Host
		{
			get { return TypedTreeNode.Host; }
			set { TypedTreeNode.Host = value; }
		}

		/// <summary>
		/// The URL or file path.
		/// </summary>
		[Required(ErrorMessageResourceType = typeof(Resources), ErrorMessageResourceName = "RequiredField")]
		public override string Value
		{
			get { return base.Value; }
			set { base.Value = value; }
		}
	}
}
