/*
 * Tracks the play queue of a remote player through event messages and mirrors it to a receiver
 * variable. ValueXPlayer receives NOTIFY events. It turns the params node into mode and playing
 * flags, and turns the progress node into a chain of XPlayerItemEvent items that it compares with
 * the chain it already holds. When the chain changes, it asks ValueXPlayerHandler to match the
 * items against blocks of today's schedule and append the elements that follow, then sends the
 * queue as SET_VALUE events. ValueXPlayerHandler runs all schedule access through the main-thread
 * SynchronizationContext, and the Schedule class supplies a marker for a schedule that could not
 * be opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Solrovan;
using Solrovan.Events;
using Solrovan.AirSchedule;
using System.IO;
using Solrovan.Common;
using D3API.Common;
using D3API.Common.ValueContainer;
using System.Timers;
using Timer = System.Timers.Timer;
using D3API;
using System.Threading;

namespace ValueXPlayer.Plugins
{
	/// <summary>
	/// One queue entry, built either from an incoming progress container (ID, block file name,
	/// positions, name, artist, type) or from a schedule element and its block. Equality against a
	/// container compares only ID and block file name, and IsFound becomes true once both MediaElem
	/// and ScheduleBlock are set.
	/// </summary>
	public class XPlayerItemEvent : IEquatable<IValueContainer>
	{
		const string _nodeName = "XPlayerItemEvent";
		const string _idProperty = "ID";
		public uint ID;
		const string _blockFileNameProperty = "BLK_FILE_NAME";
		const string _blockFileNameToSave = "FileName";
		public string BlockFileName;
		string _shortBlockFileName;
		public IMediaElem MediaElem;
		const string _nameProperty = "Name";
		public string Name;
		const string _artistProperty = "Artist";
		public string Artist;
		const string _mediaTypeFromEvent = "ELEM_TYPE";
		const string _mediaTypeToSave = "Type";
		public uint MediaType;
		const string _fonoInfo = "FONO_INFO";
		const string _fonoStringInfo = "FONO_STRING_INFO";
		public IScheduleBlock ScheduleBlock;
		const string _statusProperty = "Status";
		public XPlayerItemState Status;
		const string _progressStateProperty = "State";
		const string _startPositionProperty = "SIZE_S10";
		const string _startPositionPropertyForProgress = "StartPos";
		public Single StartPosition;
		/// <summary>
		/// Set by the Position setter whenever the value changes; SendEventWithProgressToAll reads
		/// it and clears it.
		/// </summary>
		public bool ProgressIsChanged;
		const string _positionProperty = "POS_S10";
		const string _positionPropertyForProgress = "Position";
		Single _position;



		public XPlayerItemEvent(IValueContainer src)
		{
			// If the container fails ValidateValueContainer, every field keeps its default and
			// nothing is thrown. Name and artist are read here with upper-cased keys, while
			// SaveAsScheduleItem writes them with the mixed-case keys.
			if (ValidateValueContainer(src))
			{
				ValueContainerLamdaHelper.TryGetValue(src, ref ID, _idProperty);
				ValueContainerLamdaHelper.TryGetValue(src, ref BlockFileName, _blockFileNameProperty);
				CalculateProgressPosition(src);
				ValueContainerLamdaHelper.TryGetValue(src, ref Name, _nameProperty.ToUpper());
				ValueContainerLamdaHelper.TryGetValue(src, ref Artist, _artistProperty.ToUpper());
				ValueContainerLamdaHelper.TryGetValue(src, ref MediaType, _mediaTypeFromEvent);
			};
		}

		public XPlayerItemEvent(IMediaElem mediaElem, IScheduleBlock scheduleBlock)
		{
			ID = mediaElem.IdInScheduleBlock;
			BlockFileName = scheduleBlock.FileName;
			// Both positions start at the markup playtime in seconds, e.g. Playtime 4410000 at
			// SamplingFrequency 44100 gives 100. Equal values keep ProgressState at Stopped until
			// progress arrives.
			StartPosition = Position = (Single)mediaElem.CurrentMarkup.Playtime / (Single)mediaElem.CurrentMarkup.SamplingFrequency;
			MediaElem = mediaElem;
			ScheduleBlock = scheduleBlock;
		}

		/// <summary>
		/// Returns the file name without directory or extension, upper-cased so that block names
		/// compare regardless of case; a null or empty result is returned unchanged.
		/// </summary>
		public static string ExtractShortBlockFileName(string fullPath)
		{
			string name = Path.GetFileNameWithoutExtension(fullPath);
			if (!string.IsNullOrEmpty(name))
			{
				name = name.ToUpper();
			};
			return name;
		}

		public string ShortBlockFileName
		{
			get
			{
				// An empty value does not count as cached, so the name is recomputed on each read
				// until BlockFileName yields a non-empty name.
				if (string.IsNullOrEmpty(_shortBlockFileName))
				{
					_shortBlockFileName = ExtractShortBlockFileName(BlockFileName);
				};
				return _shortBlockFileName;
			}
		}

		public bool IsFound
		{
			get { return null != this.MediaElem && null != this.ScheduleBlock; }
		}

		public ETimerState ProgressState
		{
			get
			{
				// Reports Running while the remaining time differs from the total; e.g.
				// StartPosition 120 and Position 90 give Running.
				if (StartPosition != Position)
				{
					return ETimerState.Running;
				};
				return ETimerState.Stopped;
			}
		}

		public Single Position
		{
			get
			{
				return _position;
			}
			set
			{
				// Only a real change raises ProgressIsChanged, so repeated identical progress
				// reports do not resend progress.
				if (_position != value)
				{
					_position = value;
					ProgressIsChanged = true;
				};
			}
		}

		/// <summary>
		/// Both values arrive in tenths of a second. SIZE_S10 sets the total and resets Position to
		/// it, then POS_S10 turns Position into the remaining time, e.g. SIZE_S10 1200 and POS_S10
		/// 300 give StartPosition 120 and Position 90. A missing key leaves that value unchanged.
		/// </summary>
		public void CalculateProgressPosition(IValueContainer valueContainer)
		{
			uint resultSetS10 = 0;
			if (ValueContainerLamdaHelper.TryGetValue(valueContainer, ref resultSetS10, _startPositionProperty))
			{
				Position = StartPosition = (Single)resultSetS10 / 10F;
			};
			uint resultPosS10 = 0;
			if (ValueContainerLamdaHelper.TryGetValue(valueContainer, ref resultPosS10, _positionProperty))
			{
				Position = (StartPosition - ((Single)resultPosS10 / 10F));
			};
		}

		/// <summary> Return True if state has changed </summary>
		/// <param name="container"></param>
		/// <returns></returns>
		public bool TryStateChanged(IValueContainer container)
		{
			bool result = false;
			// Positions are refreshed first so the status reflects this container: remaining time
			// equal to the total counts as Finished, anything else as Playing. The method returns
			// false when the status is unchanged, so OnEventProgressHandler resends the schedule
			// only on transitions.
			this.CalculateProgressPosition(container);
			XPlayerItemState newStatus = (StartPosition == Position) ? XPlayerItemState.Finished : XPlayerItemState.Playing;
			if (Status != newStatus)
			{
				Status = newStatus;
				result = true;
			};
			return result;
		}

		public IEvent ProgressEvent
		{
			get
			{
				// Builds a new event on every read; SendEventWithProgress readdresses it and
				// disposes it after firing.
				IEvent resultEvent = EventManager.CreateDigiEvent();
				ValueContainerLamdaHelper.SetValue(resultEvent, _positionPropertyForProgress, Position);
				ValueContainerLamdaHelper.SetValue(resultEvent, _startPositionPropertyForProgress, StartPosition);
				ValueContainerLamdaHelper.SetValue(resultEvent, _progressStateProperty, ProgressState.ToString());
				return resultEvent;
			}
		}

		/// <summary>
		/// Zero positions with the Paused state, used to blank each progress slot when the sender
		/// host disconnects.
		/// </summary>
		public static IEvent GetEmptyProgressEvent()
		{
			IEvent resultEvent = EventManager.CreateDigiEvent();
			ValueContainerLamdaHelper.SetValue(resultEvent, _positionPropertyForProgress, 0.0F);
			ValueContainerLamdaHelper.SetValue(resultEvent, _startPositionPropertyForProgress, 0.0F);
			ValueContainerLamdaHelper.SetValue(resultEvent, _progressStateProperty, ETimerState.Paused.ToString());
			return resultEvent;
		}

		static bool ValidateValueContainer(IValueContainer src)
		{
			// Accepts the item's own node name, or any name starting with Constants.ElemProperty,
			// which is the prefix SendEventWithSchedule gives its element nodes.
			return (null != src && (src.ContainerName == _nodeName || src.ContainerName.StartsWith(Constants.ElemProperty)));
		}

		/// <summary>
		/// A missing ID or BLK_FILE_NAME loads as 0 or an empty string, so an item holding those
		/// values matches a container that lacks the keys.
		/// </summary>
		public bool Equals(IValueContainer other)
		{
			bool result = false;
			if (!ValidateValueContainer(other))
			{
				return result;
			};
			if (this.ID == other.Load(_idProperty, (uint)0) && this.BlockFileName == other.Load(_blockFileNameProperty, string.Empty))
			{
				result = true;
			};
			return result;
		}

		/// <summary>
		/// Options built once and shared by both SaveTo calls: calculated fields and the block file
		/// name are saved, while the gain list, RMT and children are left out.
		/// </summary>
		static ISerializeOptions _serializeOptions = GetSerializeOptions();

		public static ISerializeOptions GetSerializeOptions()
		{
			return new ScheduleSerializeOptions()
			{
				PElemSaveSubjectText = true,
				PElemSaveCalculatedFields = true,
				SaveBlockCalculatedFields = true,
				BlkSaveFileName = true,
				SaveGainlist = false,
				SaveRMT = false,
				SaveChildren = false
			};
		}

		/// <summary>
		/// Writes Status, an Elem node and, when ScheduleBlock is set, a Block node under the given
		/// node. A matched item serializes its schedule element; an unmatched item writes only the
		/// type, artist and name from the progress data under FONO_INFO. MediaElem and
		/// ScheduleBlock must implement IVCSerializable, or the casts throw InvalidCastException.
		/// </summary>
		public void SaveAsScheduleItem(IValueContainer currentNode)
		{
			if (null == currentNode)
			{
				throw new ArgumentNullException("currentNode argument of method SaveAsScheduleItem cannot be a null");
			};
			ValueContainerLamdaHelper.SetValue(currentNode, _statusProperty, Status.ToString());
			IValueContainer nodeElem = currentNode.CreateNode("Elem", string.Empty);
			if (null != MediaElem)
			{
				IVCSerializable volBlock = (IVCSerializable)MediaElem;
				volBlock.SaveTo(nodeElem, _serializeOptions);
			} else
			{
				IValueContainer fonoInfoNode = nodeElem.CreateNode(_fonoInfo, string.Empty);
				ValueContainerLamdaHelper.SetValue(fonoInfoNode, _mediaTypeToSave, MediaType);
				IValueContainer fonoStringInfo = fonoInfoNode.CreateNode(_fonoStringInfo, string.Empty);
				ValueContainerLamdaHelper.SetValue(fonoStringInfo, _artistProperty, Artist);
				ValueContainerLamdaHelper.SetValue(fonoStringInfo, _nameProperty, Name);
			}
			if (null != ScheduleBlock)
			{
				IValueContainer nodeBlock = currentNode.CreateNode("Block", string.Empty);
				IVCSerializable volBlock = (IVCSerializable)ScheduleBlock;
				volBlock.SaveTo(nodeBlock, _serializeOptions);
			}
		}
	}

	/// <summary>
	/// Event endpoint for one configured player. PlayerChain holds at most RequireElementCount
	/// items in queue order: first the items the player reported, then the elements appended from
	/// the schedule. XPlayerState is changed in place and passed to XPlayerStateChanged subscribers
	/// after each update.
	/// </summary>
	public class ValueXPlayer : IEventEndPoint, IDisposable
	{
		public readonly ValueXPlayerConfiguration _valueXPlayerConfiguration;
		public readonly List<XPlayerItemEvent> PlayerChain;
		public readonly IEventServerConnection _eventServerConnection;

		public readonly ValueXPlayerState XPlayerState = new ValueXPlayerState();

		public event Action<string, ValueXPlayerState> XPlayerStateChanged;
		/// <summary>
		/// Set, replaced and disposed by ValueXPlayerHandler callbacks on the main-thread context;
		/// it may hold the Schedule.BadSchedule marker.
		/// </summary>
		public ISchedule Schedule;

		readonly ValueXPlayerHandler _valueXPlayerHandler;

		/// <summary>
		/// Built on the first renew tick and reused on later ticks.
		/// </summary>
		IEvent[] _renewSubscribeEvents;

		const string _modeProperty = "MODE";
		const string _playingProperty = "PLAYING";
		const string _hostNameProperty = "HOST_NAME";
		const string _hostDisconnectedProperty = "HOST_DISCONNECTED";

		/// <summary>
		/// Connects with this object as the event target on a named notification thread, then
		/// subscribes to NOTIFY events from the configured sender and host, and to
		/// HOST_DISCONNECTED events.
		/// </summary>
		public ValueXPlayer(ValueXPlayerConfiguration configuration, ValueXPlayerHandler handler)
		{
			if (null == (_valueXPlayerConfiguration = configuration))
			{
				throw new ArgumentNullException("ValueXPlayerConfiguration can not be a null");
			};
			PlayerChain = new List<XPlayerItemEvent>(_valueXPlayerConfiguration.RequireElementCount);
			_eventServerConnection = EventManager.Connect(target: this, notification_thread_name: "ValueXPlayerThread");
			_eventServerConnection.Subscribe(
				Constants.NotifyProperty,
				Constants.NotifyProperty,
				_valueXPlayerConfiguration.EventSender,
				_valueXPlayerConfiguration.EventSenderHost
			);
			_eventServerConnection.Subscribe(
				type: _hostDisconnectedProperty
			);
			if (null == (_valueXPlayerHandler = handler))
			{
				throw new ArgumentNullException("ValueXPlayerHandler can not be a null");
			};
		}

		void RaiseXPlayerStateChanged()
		{
			if (null != XPlayerStateChanged)
			{
				XPlayerStateChanged(_valueXPlayerConfiguration.UID, XPlayerState);
			};
		}

		public string EventEndPointName
		{
			get { return _valueXPlayerConfiguration.EndpointName; }
		}

		public string EventSender
		{
			get { return _valueXPlayerConfiguration.EventSender; }
		}

		/// <summary>
		/// Timer handler that requests both notification streams again. Each tick marks the player
		/// as disconnected before sending ASK_NOTIFY, so the state stays NoConnection unless a
		/// NOTIFY reply arrives and OnEventParamHandler sets a mode again.
		/// </summary>
		public void RenewSubsribeHadler(object sender, ElapsedEventArgs e)
		{
			if (_renewSubscribeEvents == null)
			{
				// Index 0 asks for the params stream and index 1 for the progress stream.
				_renewSubscribeEvents = new IEvent[2];
				string[] properties = { Constants.ParamsProperty, Constants.ProgressProperty };
				for (int i = 0; i < _renewSubscribeEvents.Length; i++)
				{
					IEvent item = EventManager.CreateDigiEvent();
					item.Type = "ASK_NOTIFY";
					item.Receiver = _valueXPlayerConfiguration.EventSenderFullAddress;
					item.Sender = this.EventEndPointName;
					item.SetValue("NOTIFY_NAME", properties[i]);
					item.SetValue("NOTIFY_MS", Constants.SubscribeDuration);
					item.SetValue("NOTIFY_DIRECT", (uint)1);
					_renewSubscribeEvents[i] = item;
				}
			}

			// We're donno states when service in pending.
			if (!ValueXPlayerState.UnknownState.Equals(this.XPlayerState))
			{
				this.SetStateAsNoConnection();
			};

			foreach (IEvent item in _renewSubscribeEvents)
			{
				EventManager.FireEvent(item);
			}
		}

		void SetStateAsNoConnection()
		{
			XPlayerState.IsPlaying = false;
			XPlayerState.XPlayerMode = XPlayerMode.NoConnection;
			RaiseXPlayerStateChanged();
		}

		/// <summary>
		/// Accepts every incoming event; OnEvent does the filtering.
		/// </summary>
		public bool OnAcceptEvent(IEvent evt)
		{
			return true;
		}

		/// <summary>
		/// Dispatches incoming events and returns null in every case. A disconnect of the
		/// configured sender host clears the receiver's queue and progress slots and reports
		/// NoConnection. Only NOTIFY events go further: a params node updates mode and playing, and
		/// a progress node updates the chain.
		/// </summary>
		public IEvent OnEvent(IEvent incoming)
		{
			IEvent resultEvent = null;
			// Once Dispose has run, events still delivered on the notification thread are ignored.
			if (_disposed)
			{
				return resultEvent;
			}
			if (incoming.Type.Equals(_hostDisconnectedProperty, StringComparison.CurrentCultureIgnoreCase))
			{
				string hostName = null;
				if (ValueContainerLamdaHelper.TryGetValue(incoming, ref hostName, _hostNameProperty))
				{
					if (string.Equals(hostName, _valueXPlayerConfiguration.EventSenderHost, StringComparison.CurrentCultureIgnoreCase))
					{
						this.SendEventWithEmptySchedule();
						this.SetStateAsNoConnection();
					};
				};
			};
			if (!incoming.Type.Equals(Constants.NotifyProperty, StringComparison.CurrentCultureIgnoreCase))
			{
				return resultEvent;
			};
			IValueContainer valueContainer = null;
			if (null != (valueContainer = incoming.FindNode(Constants.ParamsProperty)))
			{
				resultEvent = this.OnEventParamHandler(valueContainer);
			} else if (null != (valueContainer = incoming.FindNode(Constants.ProgressProperty)))
			{
				resultEvent = this.OnEventProgressHandler(valueContainer);
			} else
			{
				// XPlayer periodically sending subscribe notify with empty content as ACK
				resultEvent = this.OnEventParamHandler(null);
			};
			return resultEvent;
		}

		/// <summary>
		/// A null node counts as not playing. A null node or a missing key yields mode 0, which is
		/// applied only if XPlayerMode defines 0, and an undefined value keeps the previous mode.
		/// Subscribers are notified every time, even when nothing changed.
		/// </summary>
		IEvent OnEventParamHandler(IValueContainer paramsNode)
		{
			uint playing = 0;
			if (null != paramsNode)
			{
				paramsNode.TryGetValue(ref playing, _playingProperty);
			};
			XPlayerState.IsPlaying = playing == 1;

			uint xPlayerMode = 0;
			if (null != paramsNode)
			{
				paramsNode.TryGetValue(ref xPlayerMode, _modeProperty);
			};
			if (Enum.IsDefined(typeof(XPlayerMode), (int)xPlayerMode))
			{
				XPlayerState.XPlayerMode = (XPlayerMode)((int)xPlayerMode);
			};
			RaiseXPlayerStateChanged();
			return null;
		}

		IEvent OnEventProgressHandler(IValueContainer progressNode)
		{
			// Only the first RequireElementCount children are considered; the rest of the report
			// is ignored.
			List<IValueContainer> incomingItems = progressNode.Cast<IValueContainer>().Take(_valueXPlayerConfiguration.RequireElementCount).ToList();
			bool stateChanged = false;
			// The chain can be longer than the report because FindBlockInSchedule appends schedule
			// elements, so a non-empty report only has to match a prefix, while an empty report
			// matches only an empty chain. E.g. with a count of 3, a chain of 3 and a report of 2
			// whose IDs and block names match the first two entries counts as unchanged.
			bool progressItemsEquals = incomingItems.Count > 0 ? (PlayerChain.Count >= incomingItems.Count) : (PlayerChain.Count == 0);
			if (progressItemsEquals)
			{
				for (int i = 0; i < incomingItems.Count; i++)
				{
					if (!PlayerChain[i].Equals(incomingItems[i]))
					{
						progressItemsEquals = false;
						break;
					};
					// Progress is applied to each matching entry as it is checked, so entries
					// before a mismatch are updated even though the chain is then rebuilt.
					if (PlayerChain[i].TryStateChanged(incomingItems[i]))
					{
						stateChanged = true;
					};
				}
			};
			if (!progressItemsEquals)
			{
				// Rebuilds the chain from the report, then matches the items against the schedule
				// and fills it up to RequireElementCount before the queue is sent.
				PlayerChain.Clear();
				foreach (var valueItem in incomingItems)
				{
					PlayerChain.Add(new XPlayerItemEvent(valueItem));
				}
				if (PlayerChain.Count > 0)
				{
					_valueXPlayerHandler.FindBlockInSchedule(this);
				};
				this.SendEventWithSchedule();
			}
			else if (stateChanged)
			{
				this.SendEventWithSchedule();
			};

            // After a rebuild, progress goes out for every entry; otherwise only for entries whose
            // Position changed.
            SendEventWithProgressToAll(PlayerChain, progressItemsEquals);
            return null;
		}

		IEvent _emptyEvent;

		IEvent EmptyEvent
		{
			get
			{
				if (null == _emptyEvent)
				{
					_emptyEvent = this.GetEmptyEvent();
				};
				return _emptyEvent;
			}
		}

		/// <summary>
		/// Creates a new queue event on each call, addressed to the receiver variable's queue;
		/// callers fill it and dispose it.
		/// </summary>
		IEvent GetEmptyEvent()
		{
			IEvent item = EventManager.CreateDigiEvent();
			item.Type = string.Format("SET_VALUE:{0}.queue", this._valueXPlayerConfiguration.RecieverVariable);
			item.Receiver = _valueXPlayerConfiguration.RecieverFullAddress;
			item.Sender = EventEndPointName;
			return item;
		}

		/// <summary>
		/// Sends the whole chain as one queue event, with one element node per entry numbered from
		/// 0 in chain order.
		/// </summary>
		void SendEventWithSchedule()
		{
			IEvent item = GetEmptyEvent();
			for (int i = 0; i < PlayerChain.Count; i++)
			{
				IValueContainer currentElementNode = item.CreateNode(string.Format("{0}_{1}", Constants.ElemProperty, i), string.Empty);
				PlayerChain[i].SaveAsScheduleItem(currentElementNode);
			}

			bool success = EventManager.FireEvent(item);
			if (!success)
			{
				DigiException.AssertAndLog("ValueXPlayer: Failed to send event with schedule!");
			}

			// The event is disposed after firing whether or not sending succeeded; a failure is
			// only logged.
			var disposable = item as IDisposable;
			if (null != disposable)
				disposable.Dispose();
		}

		/// <summary>
		/// Readdresses the message to the progress slot for the given index and disposes it after
		/// firing, so a message cannot be reused; null is ignored.
		/// </summary>
		void SendEventWithProgress(IEvent msg, int index)
		{
			if (null == msg)
			{
				return;
			}
			msg.Type = string.Format("SET_VALUE:{0}.progress.{1}", this._valueXPlayerConfiguration.RecieverVariable, index);
			msg.Receiver = _valueXPlayerConfiguration.RecieverFullAddress;
			msg.Sender = EventEndPointName;
			bool success = EventManager.FireEvent(msg);
			if (!success)
			{
				DigiException.AssertAndLog("ValueXPlayer: Failed to send event with progress!");
			}

			var disposable = msg as IDisposable;
			if (null != disposable)
			{
				disposable.Dispose();
			};
		}

		/// <summary>
		/// The index counts every entry, including skipped ones, so each progress slot stays
		/// aligned with the entry's place in the queue. Sending clears the entry's change flag.
		/// </summary>
		void SendEventWithProgressToAll(IList<XPlayerItemEvent> progressNodeList, bool checkStateChanged)
		{
			int i = 0;
			foreach (var itemEvent in progressNodeList)
			{
				if (itemEvent.ProgressIsChanged || !checkStateChanged)
				{
					this.SendEventWithProgress(msg: itemEvent.ProgressEvent, index: i);
					itemEvent.ProgressIsChanged = false;
				};
				i++;
			}
		}

		/// <summary>
		/// Blanks the receiver: a zeroed Paused progress goes to each of the RequireElementCount
		/// slots, then a queue event with that many empty element nodes is sent.
		/// </summary>
		void SendEventWithEmptySchedule()
		{
			IEvent item = this.GetEmptyEvent();
			for (int i = 0; i < _valueXPlayerConfiguration.RequireElementCount; i++)
			{
				IValueContainer currentElementNode = item.CreateNode(string.Format("{0}_{1}", Constants.ElemProperty, i), string.Empty);
				IEvent emptyProgressEvent = XPlayerItemEvent.GetEmptyProgressEvent();
				SendEventWithProgress(emptyProgressEvent, i);
			}

			bool success = EventManager.FireEvent(item);
			if (!success)
			{
				DigiException.AssertAndLog("ValueXPlayer: Failed to send IEvent with empty schedule");
			}

			var disposable = item as IDisposable;
            if (null != disposable)
            {
				disposable.Dispose();
            }
		}

		/// <summary>
		/// _disposed is read by OnEvent and by the schedule search to stop work; DisposeAsync
		/// chooses Post instead of Send for disposing the schedule and defaults to true.
		/// </summary>
		internal bool _disposed = false;
		internal bool DisposeAsync = true;

		/// <summary>
		/// The flag is set first so that concurrent events and searches stop early. Handlers are
		/// cleared so no state change is raised afterwards, and the schedule is disposed on the
		/// main-thread context, queued rather than awaited unless DisposeAsync is false.
		/// </summary>
		public void Dispose()
		{
			if (!_disposed)
			{
				_disposed = true;
				if (_eventServerConnection.Connected)
				{
					_eventServerConnection.Disconnect();
				};
				XPlayerStateChanged = null;
				_valueXPlayerHandler.DisposeShedule(this, DisposeAsync);
				GC.SuppressFinalize(this);
			};
		}

		~ValueXPlayer()
		{
			if (!_disposed)
				Dispose();
		}
	}

	/// <summary>
	/// Runs each schedule operation for a player on the SynchronizationContext taken from the
	/// plugin manager's main thread at construction. Callbacks are created lazily and cached, and
	/// each one receives the ValueXPlayer as its state object.
	/// </summary>
	public class ValueXPlayerHandler
	{
		readonly SynchronizationContext _synchronizationContext;

		public ValueXPlayerHandler()
		{
			_synchronizationContext = SolrovanEnvironment.PluginManagerImpl.MainThreadContext;
		}

		/// <summary>
		/// Send blocks until the schedule is disposed; Post queues the disposal and returns at
		/// once.
		/// </summary>
		public void DisposeShedule(ValueXPlayer xPlayer, bool callAsync = false)
		{
			if (!callAsync)
			{
				_synchronizationContext.Send(DisposeScheduleCallBack, xPlayer);
			}
			else
			{
				_synchronizationContext.Post(DisposeScheduleCallBack, xPlayer);
			}
		}

		SendOrPostCallback _disposeScheduleCallBack;

		SendOrPostCallback DisposeScheduleCallBack
		{
			get
			{
				if (null == _disposeScheduleCallBack)
				{
					_disposeScheduleCallBack = (delegate (object state)
					{
						ValueXPlayer xPlayer = (ValueXPlayer)(state);
						// Exceptions from disposal are logged; Schedule stays set only if Dispose
						// itself throws.
						try
						{
							if (null != xPlayer.Schedule)
							{
								xPlayer.Schedule.Dispose();
								xPlayer.Schedule = null;
							}
						}
						catch (Exception e)
						{
							DigiException.AssertAndLog("Exception when calling dispose for schedule", e);
						}
					});
				};
				return _disposeScheduleCallBack;
			}
		}

		public void GetScheduleByCurrentDate(ValueXPlayer xPlayer)
		{
			// do not call async because ValueXPlayer recieve NULL schedule
			_synchronizationContext.Send(GetScheduleByCurrentDateCallBack, xPlayer);
		}

		SendOrPostCallback getScheduleByCurrentDateCallBack;

		SendOrPostCallback GetScheduleByCurrentDateCallBack
		{
			get
			{
				if (getScheduleByCurrentDateCallBack == null)
				{
					getScheduleByCurrentDateCallBack = (delegate (object state)
					{
						ValueXPlayer xPlayer = (ValueXPlayer)(state);
						ValueXPlayerConfiguration config = xPlayer._valueXPlayerConfiguration;

						// An empty ScheduleName selects the default schedule; otherwise the folder
						// whose name matches regardless of case is used, and SingleOrDefault
						// throws if more than one matches. Today's schedule is opened, and with no
						// folder Schedule becomes the BadSchedule marker, which stops later
						// searches.
						IScheduleFolder scheduleFolder;
						if (String.IsNullOrEmpty(config.ScheduleName))
						{
							// If schedule folder is empty will be used main content folder.
							scheduleFolder = ScheduleManager.GetDefaultSchedule();
						}
						else
						{
							scheduleFolder = ScheduleManager.GetScheduleFolders(false)
								.SingleOrDefault(o => o.Name.Equals(config.ScheduleName, StringComparison.CurrentCultureIgnoreCase));
						}
						if (null != scheduleFolder)
						{
							xPlayer.Schedule = scheduleFolder.OpenSchedule(DateTime.Today);
						}
						else
						{
							xPlayer.Schedule = Schedule.BadSchedule;
							DigiException.AssertAndLog(string.Format("Cannot find IScheduleFolder for current date with name: {0}", xPlayer._valueXPlayerConfiguration.ScheduleName));
						};
					});
				};
				return getScheduleByCurrentDateCallBack;
			}
		}

		/// <summary>
		/// Matches chain items to schedule elements, then extends the chain. Unmatched items are
		/// paired with elements by upper-cased block file name and by ID within a cloned block;
		/// once all are matched, the following elements of that block and of later blocks are
		/// appended until RequireElementCount is reached. E.g. with a count of 3 and one reported
		/// item with ID 5 in block A, the elements of A before ID 5 are passed over, ID 5 is
		/// matched, and the next two non-ENDBLOCK elements are appended.
		/// </summary>
		void FindBlocksInScheduleCallBack(object state)
		{
			ValueXPlayer xPlayer = (ValueXPlayer)(state);
			ISchedule schedule;
			// A missing schedule is loaded, and one dated before today is disposed and replaced,
			// so a search that runs after midnight uses the new day's schedule.
			if (xPlayer.Schedule == null)
			{
				GetScheduleByCurrentDateCallBack(xPlayer);
			}
			else if (xPlayer.Schedule.Date < DateTime.Today)
			{
				DisposeScheduleCallBack(xPlayer);
				GetScheduleByCurrentDateCallBack(xPlayer);
			};

			// BadSchedule members throw NotImplementedException, so the marker is compared by
			// reference before Blocks is read.
			if (!object.ReferenceEquals((schedule = xPlayer.Schedule), Schedule.BadSchedule))
			{
				int maxIDs = xPlayer._valueXPlayerConfiguration.RequireElementCount;
				foreach (IScheduleBlock blockInList in schedule.Blocks)
				{
					// Disposing the player stops the search between blocks and between elements.
					if (xPlayer._disposed)
					{
						return;
					};
					List<XPlayerItemEvent> list = null;
					// When every item is already matched, list stays null and the block is used
					// only to append elements.
					if (xPlayer.PlayerChain.Any(o => !o.IsFound))
					{
						string shortBlockFileName = XPlayerItemEvent.ExtractShortBlockFileName(blockInList.FileName);
						list = xPlayer.PlayerChain.Where(o => !o.IsFound && shortBlockFileName.Equals(o.ShortBlockFileName)).ToList();
						if (!list.Any())
						{
							continue;
						}
					};

					// The work is done on a clone, so the chain holds its own copy of the block
					// rather than the schedule's instance.
					IScheduleBlock cloneBlock = (IScheduleBlock)blockInList.Clone();
					foreach (IMediaElem oneMedia in cloneBlock.Elements)
					{
						if (xPlayer._disposed)
						{
							return;
						};
						XPlayerItemEvent findedItem = null;
						// Append mode: stops at the configured count and passes over elements
						// whose Cmd carries the ENDBLOCK flag.
						if (null == list || list.All(o => o.IsFound))
						{
							if (xPlayer.PlayerChain.Count >= maxIDs)
							{
								break;
							} else if ((oneMedia.Cmd & TypeCmd.ENDBLOCK) == TypeCmd.EMPTY)
							{
								findedItem = new XPlayerItemEvent(oneMedia, cloneBlock);
								xPlayer.PlayerChain.Add(findedItem);
							}

						}
						else
						{
							// SingleOrDefault throws if two unmatched items in this block share an
							// ID.
							findedItem = list.SingleOrDefault(o => o.ID == oneMedia.IdInScheduleBlock);
							if (null != findedItem)
							{
								findedItem.MediaElem = oneMedia;
								findedItem.ScheduleBlock = cloneBlock;
							};
						};
					};
					// The search stops once the chain reaches exactly the configured count and every item is matched.
					if (xPlayer.PlayerChain.Count == maxIDs && xPlayer.PlayerChain.All(o => o.IsFound))
					{
						// get all need elements. Do not search again.
						return;
					};
				};
			};
		}

		/// <summary>
		/// Does nothing for the BadSchedule marker; otherwise blocks the caller until the search
		/// has run on the main-thread context.
		/// </summary>
		public void FindBlockInSchedule(ValueXPlayer xPlayer)
		{
			if (xPlayer.Schedule == Schedule.BadSchedule)
			{
				return;
			};
			// Locking on the player serialises lookups for the same player.
			lock (xPlayer)
			{
				_synchronizationContext.Send(FindBlocksInScheduleCallBack, xPlayer);
			};
		}
	}

	/// <summary>
	/// ISchedule implementation used as the BadSchedule marker: one lazily created shared instance
	/// whose ISchedule members all throw NotImplementedException. The protected constructor keeps
	/// code outside the type and its subclasses from creating instances.
	/// </summary>
	class Schedule : ISchedule
	{
		protected Schedule() { }

		static Schedule _badSchedule;

		public static Schedule BadSchedule
		{
			get
			{
				if (_badSchedule == null)
				{
					_badSchedule = new Schedule();
				}
				return _badSchedule;
			}
		}

		#region ISchedule Members

		public DateTime Date
		{
			get { throw new NotImplementedException(); }
		}

		public String Path
		{
			get { throw new NotImplementedException(); }
		}

		public uint DbId
		{
			get { throw new NotImplementedException(); }
		}

		public uint MainScheduleId
		{
			get { throw new NotImplementedException(); }
		}

		public bool ReadOnly
		{
			get { throw new NotImplementedException(); }
		}

		public string GetAsXML()
		{
			throw new NotImplementedException();
		}

		public string GetAsXMLSimple()
		{
			throw new NotImplementedException();
		}

		public bool SetByXML(string xml)
		{
			throw new NotImplementedException();
		}

		public string GetAsJSON()
		{
			throw new NotImplementedException();
		}

		public bool SetByJSON(string str)
		{
			throw new NotImplementedException();
		}

		public bool SaveAsTXT(string path)
		{
			throw new NotImplementedException();
		}

		public void UpdateTimeValues(bool ignore_wrong_state)
		{
			throw new NotImplementedException();
		}

		public System.Collections.IEnumerable Blocks
		{
			get { throw new NotImplementedException(); }
		}

		public bool DeleteBlock(uint global_id, FileEditInfo editInfo)
		{
			throw new NotImplementedException();
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Left empty so that DisposeScheduleCallBack can dispose the marker without error.
		/// </summary>
		public void Dispose()
		{ }

		#endregion

		#region ISchedule Members


		public IScheduleBlock FindBlock(uint? find_after, TimeSpan time_in_day, BlockType? type, EBlockBehaviour? behaviour)
		{
			throw new NotImplementedException();
		}

		#endregion
	}	
}
