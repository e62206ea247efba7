using System;
using System.Threading;
using D3API.Generic;
using Solrovan.Events;
using Solrovan.Sys;

namespace Solrovan.Plugins
{
	/// <summary>
	/// The timers of one ValueTimer window: steps the running ones on a thread of its own, sends
	/// every change of a timer to its value server as SET_VALUE:&lt;ValueName&gt; (State, StartPos,
	/// Position), and starts or stops timers on indicator (DU_IND_ON/DU_IND_OFF) and GPI (DU_GPI)
	/// events.
	/// </summary>
	class DoValueTimer : IEventEndPoint
	{
		private const int STEP_INTERVAL_MS = 100;

		public volatile SettingItemCollection<TimerInfo> Items = new SettingItemCollection<TimerInfo>();
		public string UniqueID;
		private string LogEventID;
		private IEventServerConnection EventSubscription;
		private ManualResetEvent eventStop;
		private Thread thrStep;

		public DoValueTimer(string uniqueID, string log_event_id)
		{
			UniqueID = uniqueID;
			LogEventID = log_event_id;
			DebugLog.Register(LogEventID, "Value timer plugin", true);
			EventSubscription = EventManager.Connect(this, "PluginThread");
			Items.Update += UpdateItem;
		}

		internal void Add(TimerInfo item)
		{
			if (item == null)
				return;
			Items.Add(item);
		}

		/// <summary>
		/// Joins an added timer to the value server and subscribes to its indicator and GPI
		/// events, from its configured address when there is one.
		/// </summary>
		private void UpdateItem(ISettingItem item)
		{
			var ti = (TimerInfo) item;
			ti.SendToValueServer = SendToValueServer;
			if (!string.IsNullOrEmpty(ti.IndID))
			{
				EventSubscription.Subscribe("DU_IND_ON", null, ti.IndAddressMID.Module, ti.IndAddressMID.Host);
				EventSubscription.Subscribe("DU_IND_OFF", null, ti.IndAddressMID.Module, ti.IndAddressMID.Host);
			}
			if (!string.IsNullOrEmpty(ti.DuGPI_COMName))
				EventSubscription.Subscribe("DU_GPI", null, ti.DuGPIAddressMID.Module, ti.DuGPIAddressMID.Host);
		}

		private void SendToValueServer(TimerInfo ti)
		{
			IEvent evt = EventManager.CreateDigiEvent();
			evt.Type = "SET_VALUE:" + ti.ValueName;
			evt.Receiver = ti.GetValueServerEventAddress();
			evt.Sender = UniqueID;
			evt.SetValue("State", ti.State.ToString());
			evt.SetValue("StartPos", ti.StartPos);
			evt.SetValue("Position", ti.Position);
			if (!EventManager.FireEvent(evt))
				DebugLog.DoDbgLog(LogEventID, UniqueID, "Failed to send event " + evt.Type + ".", EVT_LOG_TYPE.LOG_WARNING);
		}

		internal void Start()
		{
			eventStop = new ManualResetEvent(false);
			thrStep = new Thread(() =>
			{
				while (!eventStop.WaitOne(STEP_INTERVAL_MS))
					foreach (var ti in Items.Fixed)
						ti.Step();
			}) { IsBackground = true, Name = "ValueTimer " + UniqueID };
			thrStep.Start();
		}

		internal void Shutdown()
		{
			if (eventStop != null)
			{
				eventStop.Set();
				thrStep.Join(5000);
				eventStop = null;
			}
			EventSubscription.Disconnect();
			EventSubscription = null;
		}

		#region IEventEndPoint

		public string EventEndPointName
		{
			get { return UniqueID; }
		}

		public bool OnAcceptEvent(IEvent evt)
		{
			return true;
		}

		/// <summary>
		/// A timer with an indicator or GPI address takes those events only from that module.
		/// </summary>
		public IEvent OnEvent(IEvent incoming)
		{
			if (incoming == null || incoming.Type == null)
				return null;
			string sender = new EvtAddress(incoming.Sender).Module;
			if (incoming.Type == "DU_IND_ON" || incoming.Type == "DU_IND_OFF")
			{
				var ind_id = (string) incoming.GetValue("IND_ID");
				foreach (var ti in Items.Fixed)
					if (!ti.IndAddressMID.IsValid || ti.IndAddressMID.Module == sender)
						ti.ProcessInd(ind_id, incoming.Type == "DU_IND_ON");
			}
			else if (incoming.Type == "DU_GPI")
			{
				string device = Convert.ToString(incoming.GetValue("DU_COM_NAME"));
				long new_val = Convert.ToInt64(incoming.GetValue("NEW_VAL"));
				long old_val = Convert.ToInt64(incoming.GetValue("OLD_VAL"));
				foreach (var ti in Items.Fixed)
					if (!ti.DuGPIAddressMID.IsValid || ti.DuGPIAddressMID.Module == sender)
						ti.ProcessGpi(device, old_val, new_val);
			}
			return null;
		}

		#endregion
	}
}
