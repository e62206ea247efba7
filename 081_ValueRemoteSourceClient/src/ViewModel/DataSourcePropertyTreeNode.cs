using System.Runtime.Serialization;
using Solrovan.Events;
using ValueRemoteSource.Client.Model;

namespace ValueRemoteSource.Client.ViewModel
{
	/// <summary>
	/// Data source node: where its document comes from (Value is the URL or file path), how it is
	/// parsed and read, how often it is polled (seconds) and the event address of the value
	/// server its variables are sent to.
	/// </summary>
	[DataContract(Namespace = "solrovan.ru/valueremotesource")]
	public class DataSourcePropertyTreeNode : PropertyTreeNode, IDataSourcePropertyTreeNode
	{
		#region Members

		[DataMember]
		private DocumentSourceEnum _selectedDocumentSource = DocumentSourceEnum.FileSystem;
		[DataMember]
		private DocumentTypeEnum _selectedDocumentType = DocumentTypeEnum.XML;
		[DataMember]
		private EncodingEnum _selectedEncoding = EncodingEnum.UTF8;
		[DataMember]
		private int _frequencyRequest = 10;
		[DataMember]
		private EvtAddress _eventAddress = new EvtAddress("", "");

		#endregion

		#region Constructors

		public DataSourcePropertyTreeNode(PropertyTreeNode parent)
			: this("DataSource", parent)
		{
		}

		public DataSourcePropertyTreeNode(string name, PropertyTreeNode parent, string value = null)
			: base(name, NodeTypeEnum.DataSource, null, value, parent)
		{
		}

		#endregion

		#region Properties

		public DocumentSourceEnum SelectedDocumentSource
		{
			get { return _selectedDocumentSource; }
			set { SetProperty(ref _selectedDocumentSource, value, () => SelectedDocumentSource); }
		}

		public DocumentTypeEnum SelectedDocumentType
		{
			get { return _selectedDocumentType; }
			set { SetProperty(ref _selectedDocumentType, value, () => SelectedDocumentType); }
		}

		public EncodingEnum SelectedEncoding
		{
			get { return _selectedEncoding; }
			set { SetProperty(ref _selectedEncoding, value, () => SelectedEncoding); }
		}

		public int FrequencyRequest
		{
			get { return _frequencyRequest; }
			set { SetProperty(ref _frequencyRequest, value, () => FrequencyRequest); }
		}

		/// <summary>
		/// A new address object on each change, so a clone edited in a dialog does not change the
		/// original's.
		/// </summary>
		public string Module
		{
			get { return _eventAddress.Module; }
			set
			{
				if (Module == (value ?? ""))
					return;
				_eventAddress = new EvtAddress(Host, value);
				RaisePropertyChanged(() => Module);
			}
		}

		public string Host
		{
			get { return _eventAddress.Host; }
			set
			{
				if (Host == (value ?? ""))
					return;
				_eventAddress = new EvtAddress(value, Module);
				RaisePropertyChanged(() => Host);
			}
		}

		/// <summary>
		/// Where the variables' SET_VALUE events go: "Module" or "/Host.Module".
		/// </summary>
		public EvtAddress EventAddress
		{
			get { return _eventAddress; }
		}

		#endregion

		#region PropertyTreeNode

		public override void SetValue(PropertyTreeNode settedObj)
		{
			base.SetValue(settedObj);
			var node = settedObj as DataSourcePropertyTreeNode;
			if (node != null)
			{
				SelectedDocumentSource = node.SelectedDocumentSource;
				SelectedDocumentType = node.SelectedDocumentType;
				SelectedEncoding = node.SelectedEncoding;
				FrequencyRequest = node.FrequencyRequest;
				Module = node.Module;
				Host = node.Host;
			}
		}

		#endregion
	}
}
