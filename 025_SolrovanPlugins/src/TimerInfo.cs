/*
 * Holds the settings and run state of one timer whose Position moves from StartPos toward StopPos
 * at one unit per second of wall-clock time, and reports changes through two callbacks. Start,
 * Step, Stop and Reset form a small state machine, each guarded by lock(this). The owner must call
 * Step repeatedly to advance the position. Reaching StopPos stops the timer, and with Autoreset it
 * is then reset. Setters of State, Position, StartPos and StopPos raise a shared Changed flag,
 * which DoNotify consumes so that a notification goes out only after a change or when forced.
 * ToString and Parse map the settings to and from a fifteen-field semicolon-separated line.
 */
using System;
using System.Globalization;
using D3API.Common;
using D3API.Generic;

namespace Solrovan.Plugins
{
	public class TimerInfo : ISettingItem
	{
		/// <summary>
		/// Rebuilt by the ValueServerAddress setter; a null or empty address gives a
		/// default-constructed id.
		/// </summary>
		public SolrovanModuleId ValueServerAddressMID;
		private string _ValueServerAddress;
		public SolrovanModuleId IndAddressMID;
		private string _IndAddress;
		public SolrovanModuleId DuGPIAddressMID;
		private string _DuGPIAddress;
		public Action<TimerInfo> SendToValueServer;
		public Action<TimerInfo> SendNotify;
		private ETimerState _State;
		private float _StartPos;
		private float _StopPos;
		private float _Position;
		/// <summary>
		/// Set by the four value setters when a value actually differs; cleared by DoNotify.
		/// </summary>
		private bool Changed;
		/// <summary>
		/// The moment at which the timer would have been at StartPos; Step measures elapsed time
		/// from it.
		/// </summary>
		private DateTime StartTime = DateTime.MinValue;

		public string GetValueServerEventAddress()
		{
			// With no address configured, the fixed name "ValueServer" is used instead of the
			// default id's event address.
			if (string.IsNullOrEmpty(_ValueServerAddress))
				return "ValueServer";
			return ValueServerAddressMID.EventAddress;
		}

		public string TimerID { get; set; }

		public string ValueName { get; set; }

		public string ValueServerAddress
		{
			get { return _ValueServerAddress; }
			set
			{
				if (_ValueServerAddress == value)
					return;
				_ValueServerAddress = value;
				if (string.IsNullOrEmpty(_ValueServerAddress))
					ValueServerAddressMID = new SolrovanModuleId();
				else
					ValueServerAddressMID = new SolrovanModuleId(_ValueServerAddress);
			}
		}

		public string IndAddress
		{
			get { return _IndAddress; }
			set
			{
				if (_IndAddress == value)
					return;
				_IndAddress = value;
				if (string.IsNullOrEmpty(_IndAddress))
					IndAddressMID = new SolrovanModuleId();
				else
					IndAddressMID = new SolrovanModuleId(_IndAddress);
			}
		}

		public string DuGPIAddress
		{
			get { return _DuGPIAddress; }
			set
			{
				if (_DuGPIAddress == value)
					return;
				_DuGPIAddress = value;
				if (string.IsNullOrEmpty(_DuGPIAddress))
					DuGPIAddressMID = new SolrovanModuleId();
				else
					DuGPIAddressMID = new SolrovanModuleId(_DuGPIAddress);
			}
		}

		public string Description { get; set; }

		public bool Autoreset { get; set; }

		public string IndID { get; set; }

		public string DuGPI_COMName { get; set; }

		public int DuGPIBitNum { get; set; }

		public bool DuGPIBitVal { get; set; }

		public bool StopTimerByPassive { get; set; }

		public static DateTime GetCurrentTime()
		{
			return DateTime.Now;
		}

		private void DoNotify(bool force = false)
		{
			// The flag is read and cleared before notifying, so each batch of changes is reported
			// once; force reports even when nothing changed.
			bool old_changed = Changed || force;
			Changed = false;
			if (old_changed)
				OnSendNotify();
		}

		public void Start()
		{
			lock (this)
			{
				if (_State == ETimerState.ETS_STARTED)
					return;
				// From reset the timer begins at StartPos; from stopped it keeps its current
				// position and resumes.
				if (_State == ETimerState.ETS_RESET)
					Position = _StartPos;
				State = ETimerState.ETS_STARTED;
				// Back-dating by the distance already travelled lets Step continue from the
				// current position. Example: StartPos 10, StopPos 0, stopped at Position 7 gives
				// StartTime = now - 3 s, so the next Step computes 10 - 3 = 7 and counts on down.
				StartTime = GetCurrentTime() - TimeSpan.FromSeconds(Math.Abs(_Position - _StartPos));
				DoNotify(true);
				// A timer with equal start and stop positions finishes at once.
				if (StopPos == _StartPos)
					Stop();
			}
		}

		public bool IsUptimer
		{
			get { return StopPos > _StartPos; }
		}

		public void Step()
		{
			lock (this)
			{
				if (_State != ETimerState.ETS_STARTED)
					return;
				DateTime now = GetCurrentTime();
				// Elapsed seconds since the back-dated StartTime, with millisecond precision.
				float delta = Convert.ToSingle((now - StartTime).TotalMilliseconds)/1000f;
				float posit;
				if (IsUptimer)
				{
					posit = StartPos + delta;
					// Clamping makes the position equal StopPos exactly, which the stop check
					// below relies on. Example: start 0, stop 5, 5.3 s elapsed gives 5, and the
					// timer stops.
					if (posit > StopPos)
						posit = StopPos;
				}
				else
				{
					posit = StartPos - delta;
					if (posit < StopPos)
						posit = StopPos;
				}
				Position = posit;
				DoNotify();
				if (posit == StopPos)
					Stop();
			}
		}

		public void Stop()
		{
			lock (this)
			{
				if (State != ETimerState.ETS_STARTED)
					return;
				State = ETimerState.ETS_STOPPED;
				DoNotify(true);
				// A finished timer with Autoreset returns to StartPos in ETS_RESET, sending a
				// second notification.
				if (Autoreset)
					Reset();
			}
		}

		public void Reset()
		{
			lock (this)
			{
				// Reset applies in any state, including a running timer.
				State = ETimerState.ETS_RESET;
				Position = _StartPos;
				DoNotify(true);
			}
		}

		internal void ProcessInd(string name, bool on)
		{
			lock (this)
			{
				// Only the indicator named IndID drives this timer.
				if (IndID != name)
					return;
				if (on)
					Start();
				else if (StopTimerByPassive)
					Stop();
			}
		}

		internal void ProcessGpi(string device, long old_val, long new_val)
		{
			if (new_val == old_val)
				return;
			lock (this)
			{
				if (DuGPI_COMName != device)
					return;
				// DuGPIBitNum counts from 1. Example: bit 3, old 0b000, new 0b100 gives shift 2,
				// oldBit false, newBit true; with DuGPIBitVal true the timer starts.
				int shift = DuGPIBitNum - 1;
				bool oldBit = (old_val >> shift & 1L) != 0;
				bool newBit = (new_val >> shift & 1L) != 0;
				if (newBit != oldBit)
				{
					// Reaching the configured level starts the timer; leaving it stops the timer
					// only when StopTimerByPassive is set.
					if (newBit == DuGPIBitVal)
						Start();
					else if (StopTimerByPassive)
						Stop();
				}
			}
		}

		public ETimerState State
		{
			get { return _State; }
			set
			{
				if (_State != value)
					Changed = true;
				_State = value;
			}
		}

		public float Position
		{
			get { return _Position; }
			set
			{
				if (_Position != value)
					Changed = true;
				_Position = value;
			}
		}

		public float StartPos
		{
			get { return _StartPos; }
			set
			{
				if (_StartPos != value)
					Changed = true;
				_StartPos = value;
			}
		}

		public float StopPos
		{
			get { return _StopPos; }
			set
			{
				if (_StopPos != value)
					Changed = true;
				_StopPos = value;
			}
		}

		public bool FromVid { get; set; }

		public override string ToString()
		{
			// Only settings are written; State and Position are not. Field 5 is always empty and
			// Parse skips it. Floats use the invariant culture so the line reads back the same in
			// any locale.
			return
				string.Format("{0};{1};{2};\"{3}\";{4};{5};{6};{7};{8};{9};{10};{11};{12};{13};{14}",
				              TimerID, ValueName, ValueServerAddress, Description, Autoreset, "",
				              StartPos.ToString(CultureInfo.InvariantCulture),
				              StopPos.ToString(CultureInfo.InvariantCulture),
				              IndAddress, IndID, DuGPIAddress, DuGPI_COMName, DuGPIBitNum, DuGPIBitVal,
				              StopTimerByPassive);
		}

		public void Parse(string value)
		{
			if (string.IsNullOrEmpty(value))
				return;
			// A bad field, such as a non-numeric start position, throws and is swallowed: fields
			// before it keep their new values and later ones keep their old.
			try
			{
				string[] spl = value.Split(';');
				// Short lines are padded with nulls so missing trailing fields take the defaults
				// below.
				if (spl.Length < 15)
					Array.Resize(ref spl, 15);
				TimerID = string.IsNullOrEmpty(spl[0]) ? null : spl[0];
				ValueName = string.IsNullOrEmpty(spl[1]) ? null : spl[1];
				ValueServerAddress = string.IsNullOrEmpty(spl[2]) ? null : spl[2];
				Description = string.IsNullOrEmpty(spl[3]) ? null : spl[3].Replace("\"", "");
				Autoreset = !string.IsNullOrEmpty(spl[4]) && bool.Parse(spl[4]);
				StartPos = string.IsNullOrEmpty(spl[6])
					           ? 0
					           : float.Parse(spl[6], CultureInfo.InvariantCulture);
				StopPos = string.IsNullOrEmpty(spl[7])
					          ? 0
					          : float.Parse(spl[7], CultureInfo.InvariantCulture);
				IndAddress = string.IsNullOrEmpty(spl[8]) ? null : spl[8];
				IndID = string.IsNullOrEmpty(spl[9]) ? null : spl[9];
				DuGPIAddress = string.IsNullOrEmpty(spl[10]) ? null : spl[10];
				DuGPI_COMName = string.IsNullOrEmpty(spl[11]) ? null : spl[11];
				DuGPIBitNum = string.IsNullOrEmpty(spl[12]) ? 0 : int.Parse(spl[12], CultureInfo.InvariantCulture);
				DuGPIBitVal = !string.IsNullOrEmpty(spl[13]) && bool.Parse(spl[13]);
				// Unlike the other flags, StopTimerByPassive defaults to true when its field is
				// absent.
				StopTimerByPassive = string.IsNullOrEmpty(spl[14]) || bool.Parse(spl[14]);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Copies settings only; state, position, callbacks and FromVid stay as they were. A source
		/// that is not a TimerInfo throws on the cast. Of the copied fields, only StartPos and
		/// StopPos raise Changed, so only those trigger the notification after the lock.
		/// </summary>
		public void CopyFrom(ISettingItem source)
		{
			lock (this)
			{
				var src = (TimerInfo) source;
				TimerID = src.TimerID;
				ValueName = src.ValueName;
				ValueServerAddress = src.ValueServerAddress;
				Description = src.Description;
				Autoreset = src.Autoreset;
				StartPos = src.StartPos;
				StopPos = src.StopPos;
				IndAddress = src.IndAddress;
				IndID = src.IndID;
				DuGPIAddress = src.DuGPIAddress;
				DuGPI_COMName = src.DuGPI_COMName;
				DuGPIBitNum = src.DuGPIBitNum;
				DuGPIBitVal = src.DuGPIBitVal;
				StopTimerByPassive = src.StopTimerByPassive;
			}
			DoNotify(false);
		}

		public ISettingItem Clone()
		{
			lock (this)
			{
				// The clone has no callbacks attached, so its CopyFrom notifies no one.
				var ti = new TimerInfo();
				ti.CopyFrom(this);
				return ti;
			}
		}

		private void OnSendNotify()
		{
			// A timer without ValueName never notifies anyone; otherwise the value server is told
			// first, then SendNotify.
			if (string.IsNullOrEmpty(ValueName))
				return;
			if (SendToValueServer != null)
				SendToValueServer(this);
			if (SendNotify != null)
				SendNotify(this);
		}
	}
}
