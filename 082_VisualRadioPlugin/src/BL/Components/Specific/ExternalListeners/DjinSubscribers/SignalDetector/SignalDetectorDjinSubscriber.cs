/*
 * Listens for status events from the signal detector manager plugin and republishes them locally
 * as an ExternalDetectorsStateChangedEvent. The event carries a dictionary of channel ids and
 * their status values. Subscribe registers the status event on the shared connection. OnEvent then
 * filters incoming events by sender and type before the channels are parsed.
 */
using System;
using System.Linq;
using CommonUtils.Annotations;
using Solrovan;
using Solrovan.Events;
using VisualRadioPlugin.BL.Components.Specific.Detectors.Events;
using VisualRadioPlugin.Utils.EventManagers;

namespace VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.SignalDetector
{
	public class SignalDetectorDjinSubscriber : IDjinSubscriber, IDisposable
	{
		private const    string                    SIGNAL_DETECTOR_MANAGER_PLUGIN = "SignalDetectorManagerPlugin";
		private const    string                    STATUS_EVENT_NAME              = "status";
		private const    string                    SENDER_NAME                    = "SignalDetectorManagerPlugin";
		public string  Sender { get; } = SENDER_NAME;
		private readonly ILocalEventManager _eventManager;

		public SignalDetectorDjinSubscriber([NotNull] ILocalEventManager event_manager)
		{
			_eventManager = event_manager ?? throw new ArgumentNullException(nameof(event_manager));
		}

		public void OnEvent(IEvent evt)
		{
			// The sender check comes first, so status events from any other sender are ignored.
			if (evt.Sender != SIGNAL_DETECTOR_MANAGER_PLUGIN)
				return;

			if (evt.Type == STATUS_EVENT_NAME)
				OnSignalDetectorChannelStatusEvent(evt);
			
		}

		public void Subscribe(IEventServerConnection connection)
		{
			connection.Subscribe(STATUS_EVENT_NAME,
								 null,
								 SIGNAL_DETECTOR_MANAGER_PLUGIN,
								 SIGNAL_DETECTOR_MANAGER_PLUGIN);
		}

		private void OnSignalDetectorChannelStatusEvent(IEvent evt)
		{
			var channels = new System.Collections.Generic.Dictionary<string, bool>();
			foreach (IValueContainer channel in evt.OfType<IValueContainer>().Where(x=>x.ContainerName=="channel"))
			{
				// A missing id value leaves id null, and that channel is skipped below.
				var id = channel.Values.OfType<IValue>().FirstOrDefault(x=>x.Name=="id")?.Value.ToString();
				// A missing status value converts to false, because Convert.ToBoolean(null)
				// returns false.
				var status = Convert.ToBoolean(channel.Values.OfType<IValue>().FirstOrDefault(x => x.Name == STATUS_EVENT_NAME)?.Value);
				// Add throws if the same channel id appears twice in one event.
				if(!string.IsNullOrEmpty(id))channels.Add(id,status);
			}

			// The event is still fired when no channels were parsed, carrying an empty dictionary.
			_eventManager.FireEvent(new ExternalDetectorsStateChangedEvent(this, channels));
		}

		public void Dispose() {}
	}
}
