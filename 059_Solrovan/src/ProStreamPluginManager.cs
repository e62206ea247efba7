/*
 * Connects the player's events to a metadata output. Activate picks the output from the device
 * type: a push client for Omnia or an HTTP server for Sound4. It then registers with the event
 * manager, may subscribe to command events, and starts a 10-second timer that asks the player for
 * progress notifications. OnEvent turns the first element of each progress notification into
 * artist and title, filtered by media type. It turns command payloads into a suffix on the last
 * element title. Deactivate stops the timer, drops the subscription and disposes the output if it
 * is disposable.
 */
using System;
using Solrovan.Events;
using Solrovan.Sys;
using System.Timers;
using System.Text;

namespace Solrovan
{
	/// <summary>
	/// Event manager
	/// </summary>
	public class ProStreamPluginManager : IEventEndPoint
	{
		#region Members

		private IEventServerConnection EventSubscription;

		#endregion

		#region Properties

		/// <summary>
		/// Plugin id
		/// </summary>
		private string PluginId;

		/// <summary>
		/// Configuration parameters
		/// </summary>
		private ProStreamParams StreamParams;

		/// <summary>
		/// Stream for sending metadata
		/// </summary>
		private DataStream DataStream;

		#endregion

		#region Constants

		private const string EVENT_CMD_DU_CMD_OUT = "DU_CMD_OUT";
		private const string EVENT_ADDRESS_NOTIFY = "NOTIFY";
		private const string EVENT_ADDRESS_DU_MAN = "DU_MAN";

		private const string EVENT_ARG_DU_COM_NAME = "DU_COM_NAME";

		#endregion

		#region Members

		/// <summary>
		/// Compound element title
		/// </summary>
		private string CmdDuElementTitle;

		#endregion

		/// <summary>
		/// Timer for ask notify
		/// </summary>
		private Timer TimerNotify;

		public ProStreamPluginManager(string pluginId, ProStreamParams pars)
		{
			PluginId = pluginId;
			StreamParams = pars;
		}

		public void Activate()
		{
            // A device type outside these two cases leaves DataStream null.
            switch (StreamParams.StreamDeviceType) {
                case ProStreamDeviceType.Omnia:
                    DataStream = new DataStreamClient(StreamParams.IpAddress, StreamParams.Port);
                    break;
                case ProStreamDeviceType.Sound4:
                    DataStream = new ProStreamServer(StreamParams.IpAddress, StreamParams.Port);
                    break;
            }

			EventSubscription = EventManager.Connect(this, "ProStreamPluginManagerThread");

			if (StreamParams.EnableCmd) {
				// Listen for command if NO main and reserve command sources were set
				if (string.IsNullOrEmpty(StreamParams.MainCmdSourceId)) {
					// With no main source set, the subscription is made without a source id
					// argument.
					EventSubscription.Subscribe(EVENT_CMD_DU_CMD_OUT, EVENT_ADDRESS_NOTIFY, EVENT_ADDRESS_DU_MAN);
				}
				else {
					// Listen for command from main command source
					EventSubscription.Subscribe(EVENT_CMD_DU_CMD_OUT, EVENT_ADDRESS_NOTIFY, EVENT_ADDRESS_DU_MAN, StreamParams.MainCmdSourceId);

					// Listen for backup command from reserve command source
					if (!string.IsNullOrEmpty(StreamParams.ReserveCmdSourceId)) {
						// The reserve source is only used when a main source is also set.
						EventSubscription.Subscribe(EVENT_CMD_DU_CMD_OUT, EVENT_ADDRESS_NOTIFY, EVENT_ADDRESS_DU_MAN, StreamParams.ReserveCmdSourceId);
					}
				}
			}

			// Set timer for ask notify (10 seconds)
			TimerNotify = new Timer(10000);
			// Elapsed is raised on a thread-pool thread, not on the caller of Activate.
			TimerNotify.Elapsed += OnTimerNotifyTick;
			TimerNotify.Start();
		}

		public void Deactivate()
		{
			// Needs Activate to have run first, because TimerNotify and EventSubscription are used
			// without a null check.
			TimerNotify.Stop();
			EventSubscription.Disconnect();
			EventSubscription = null;

            if (DataStream != null) {
                // Among the outputs, only ProStreamServer implements IDisposable, so the client
                // output is simply dropped.
                var dataStream = DataStream as IDisposable;
                if (dataStream != null) {
                    dataStream.Dispose();
                }
            }
		}

		#region Events

		private void OnTimerNotifyTick(object source, ElapsedEventArgs e)
		{
			SendAskNotify();
		}

		private void SendAskNotify()
		{
			IEvent evt = EventManager.CreateDigiEvent();
			evt.Sender = EventEndPointName;
			evt.Type = "ASK_NOTIFY";
			evt.Receiver = StreamParams.PlayerId;
			evt.SetValue("NOTIFY_NAME", "PROGRESS");
			evt.SetValue("NOTIFY_MS", 20000);
			evt.SetValue("NOTIFY_DIRECT", 1);

            EventManager.FireEvent(evt);
		}

		#endregion

		#region IEventEndPoint implementation

		public string EventEndPointName { get { return PluginId; } }

		public bool OnAcceptEvent(IEvent evt)
		{
			return true;
		}

		public IEvent OnEvent(IEvent evt)
		{
			// Skips events this manager sent itself, such as its own ASK_NOTIFY.
			if (evt.Sender == EventEndPointName) {
				return null;
			}

			// Request to send metadata
			if (evt.Type == EVENT_CMD_DU_CMD_OUT) {

					byte[] bytes = (byte[])evt.GetValue("DU_CMD");
					bool validStreamingPlayer = true;

					// Check is command sent to player that is streaming
					if (!string.IsNullOrEmpty(StreamParams.CmdDestinationId)) {
						string playerName = (string)evt.GetValue(EVENT_ARG_DU_COM_NAME);
						validStreamingPlayer = StreamParams.CmdDestinationId == playerName;
					}

					// Valid command
					if (validStreamingPlayer && bytes != null && bytes.Length != 0) {
						string previusElementTitle = CmdDuElementTitle;
						// Sends a title made of the last element title, "%" and the command
						// decoded with Encoding.Default. For example, "Song" plus bytes for "X"
						// gives "Song%X", and with no element yet the result is "%X". The stored
						// title is restored afterwards, so repeated commands do not stack
						// suffixes. Artist is sent empty.
						CmdDuElementTitle = CmdDuElementTitle + "%" + Encoding.Default.GetString(bytes);
						DataStream.UpdateMetadata("",  CmdDuElementTitle);
						CmdDuElementTitle = previusElementTitle;
					}
			}

			// Request to send metadata
			if (evt.Sender == StreamParams.PlayerId) {

				// Get progress
				IValueContainer progress = evt.FindNode("PROGRESS");
				if (progress == null) {
					return null;
				}

				// Get count of elements from progress
				int count = Convert.ToInt32(progress.GetValue("ELEMS"));
				// A missing ELEMS value converts to 0 and ends processing here.
				if (count == 0) {
					return null;
				}

				// Get first element
				IValueContainer elem = progress.FindNode("ELEM_0");
				if (elem == null) {
					return null;
				}

				// Missing NAME or ARTIST values become empty strings.
				string title = Convert.ToString(elem.GetValue("NAME"));
				string artist = Convert.ToString(elem.GetValue("ARTIST"));
				MediaType mediaType = (MediaType)Convert.ToInt32(elem.GetValue("ELEM_TYPE"));

				// Check is type of intresting
				if (!StreamParams.MediaTypes.Contains(mediaType)) {
					// With no metadata_elems configured, the list is empty and every element is
					// dropped here.
					return null;
				}
					
				// Send metadata
				CmdDuElementTitle = title;
				// DataStreamClient skips the send when both artist and title are unchanged.
				DataStream.UpdateMetadata(artist, title);
			}

			// Returns null on every path.
			return null;
		}

		#endregion
	}
}
