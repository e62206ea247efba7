using Solrovan.Sys;
using System.Text;

namespace Solrovan
{
	/// <summary>
	/// Client for sending metadata to ProStream.
	/// </summary>
	public class DataStreamClient : DataStream
	{
		/// <summary>
		/// Opens a fresh TCP connection for each metadata change and closes it after the send.
		/// </summary>
		private ProStreamClient proStreamClient;

		public DataStreamClient(string host, int port)
		{
			proStreamClient = new ProStreamClient(host, port);
		}

		public override void UpdateMetadata(string artist, string title)
		{
			// Do not send data if new data is the same as old one
			if (Title == title && Artist == artist) {
				return;
			}

			// The stored values are updated before connecting, so a failed send is not retried for
			// the same artist and title.
			base.UpdateMetadata(artist, title);

			// Check connection with ProStream
			if (!proStreamClient.Connect()) {
				DebugLog.DoDbgLog("ProStreamPlugin", "SendMetadataToProStream", "Could not connected with ProStream", EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
				return;
			}

			// Create metadata
			StringBuilder metadata = GetMetadata();
			byte[] bytes = Encoding.UTF8.GetBytes(metadata.ToString());

			// Send metadata
			if (!proStreamClient.SendData(bytes)) {
				DebugLog.DoDbgLog("ProStreamPlugin", "SendMetadataToProStream", "SendData return false", EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
			}

			proStreamClient.Disconnect();
		}
	}
}
