/*
 * Connects the plugin to the external event server and passes each incoming event to the
 * signal-detector and notify-player subscribers. Every ten seconds it also asks three players to
 * send progress notifications. The constructor forwards notify-player data changes to
 * PlayerActionManager, starts the timer, and then connects and subscribes. The subscriber list
 * must therefore exist before ReSubscribeEvents runs. Disposal stops the timer, drops the
 * subscription and connection, and disposes the subscribers.
 */
using System;
using System.Collections.Generic;
using Solrovan;
using Solrovan.Events;
using VisualRadioPlugin.BL.Components.Common;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.PlayerActions;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.SignalDetector;
using VisualRadioPlugin.Utils.EventManagers;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Specific.ExternalListeners
{
	public class ExternalListenerComponent : BaseEventSubscriber, IEventEndPoint
	{
		private readonly IEventServerConnection _eventSubscription;
		private readonly IReadOnlyList<IDjinSubscriber> _djinSubscribers;
		private readonly System.Timers.Timer _playerNotifyTimer;
		public PlayerActionManager PlayerActionExecutor { get; }
		public override string LocalSubscriberName { get; } = nameof(ExternalListenerComponent);
		public const string EVENT_END_POINT_NAME = "VisualRadioPlugin";
		public const string NOTIFY_PLAYER = "NotifyPlayer";
		public const string NOTIFY_BACKGROUND_PLAYER = "NotifyBackgroundPlayer";
		public string EventEndPointName { get; } = EVENT_END_POINT_NAME;

		public ExternalListenerComponent(ILocalEventManager event_manager, ConfigRepository config_repository)
			: base(event_manager)
		{
			var signal_detector_manager = new SignalDetectorDjinSubscriber(event_manager);

			var notify_player = new NotifyPlayerDjinSubscriber(config_repository);

			PlayerActionExecutor = new PlayerActionManager(event_manager, config_repository);

			// Player data changes from the notify subscriber are forwarded to PlayerActionExecutor
			// together with their delay value.
			notify_player.PlayerDataChanged += (sender, args) =>
											   PlayerActionExecutor.OnPlayerDataChanged(args.PlayerState,
																						args.DelaySw);

			// region DJIN_SUBSCRIBERS

			_djinSubscribers = new List<IDjinSubscriber>
			{
				signal_detector_manager,
				notify_player
			};

			// endregion

			#region ASK_GENERATE_NOTIFY_EVENT

			_playerNotifyTimer = new System.Timers.Timer(10000d)
			{
				AutoReset = true
			};
			// Elapsed fires on a thread-pool thread every 10000 ms, repeating because AutoReset is
			// true.
			_playerNotifyTimer.Elapsed += OnXPlayerTimerNotifyTick;
			_playerNotifyTimer.Start();

			#endregion

            _eventSubscription = Solrovan.Events.EventManager.Connect(this, "MAIN_THREAD");
			ReSubscribeEvents();
		}

		public override void OnLocalEvent(ILocalEvent incoming)	{ }
		/// <summary>
		/// Accepts every event, because filtering happens in OnEvent and in each subscriber.
		/// </summary>
		public bool OnAcceptEvent(IEvent evt) => true;

		public IEvent OnEvent(IEvent evt)
		{
			// Events this endpoint sent itself, such as the ASK_NOTIFY requests, are dropped here,
			// so they never reach the subscribers.
			if (evt.Sender == EventEndPointName)
				return null;

			foreach (var subscriber in _djinSubscribers)
				subscriber.OnEvent(evt);

			return null;
		}

		private void ReSubscribeEvents()
		{
			_eventSubscription.UnSubscribe();
			foreach (var subscriber in _djinSubscribers)
				subscriber.Subscribe(_eventSubscription);
		}

		private void OnXPlayerTimerNotifyTick(object sender,
											  EventArgs    e)
		{
			SendProgressNotifyEvent(NOTIFY_PLAYER);
			SendProgressNotifyEvent(NOTIFY_BACKGROUND_PLAYER);
			// A fixed receiver id is asked alongside the two named players.
			SendProgressNotifyEvent("OBJID_XPLAIR1");
		}

		private void SendProgressNotifyEvent(string player)
		{
			var receiver = player;
			// The guard returns without firing for a null or empty receiver, but all three timer
			// calls pass non-empty names.
			if (string.IsNullOrEmpty(receiver))
				return;

			var evt = Solrovan.Events.EventManager.CreateDigiEvent();
			evt.Sender = EventEndPointName;
			evt.Type = "ASK_NOTIFY";
			evt.Receiver = receiver;
			evt.SetValue("NOTIFY_NAME", "PROGRESS");
			// NOTIFY_MS is 20000, which is twice the 10000 ms tick period.
			evt.SetValue("NOTIFY_MS", 20000);
			evt.SetValue("NOTIFY_DIRECT", 1);
			Solrovan.Events.EventManager.FireEvent(evt);
		}

		protected override void Dispose(bool disposing)
		{
			// Base disposal runs first, and the resources below are released only when disposing
			// is true.
			base.Dispose(disposing);
			if (!disposing)
				return;

			// The timer goes first, so no new ticks are scheduled once the connection is being
			// closed.
			_playerNotifyTimer?.Dispose();
			_eventSubscription?.UnSubscribe();
			_eventSubscription?.Disconnect();

			if (_djinSubscribers == null)
				return;

			foreach (var disp in _djinSubscribers)
				disp?.Dispose();
		}
	}
}
