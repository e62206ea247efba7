/*
 * Creates, tracks and removes ValueXPlayer instances keyed by their configuration UID, and
 * persists their configurations in the plugin-instance settings node. On creation it hooks
 * application shutdown to saving, then rebuilds players from saved nodes whose names begin with
 * the node prefix. One shared timer invokes the renew handler of every registered player, and each
 * new player is also renewed once immediately. The player list is guarded by locking on itself.
 * Saving empties the list, disconnects and disposes the players, and writes each configuration to
 * its own numbered node. Player state changes are passed on through ObjectChanged.
 */
using D3API.Common.Plugin;
using Solrovan;
using Solrovan.Plugins;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Solrovan.Common;
using Solrovan.Helpers;
using Solrovan.Serialization;
using NetHelpers.Localized;
using System.Linq;
using System.Timers;
using NetHelpers;

namespace ValueXPlayer.Plugins
{
#pragma warning disable
	[Extender("FactoryFarm")]
	[DependsFrom(typeof(PlayerInfoSource))]
	[Browsable(true)]
	[NetHelpers.Localized.LocalizedDisplayName("Title", typeof(Properties.Resources))]
	[Solrovan.Helpers.LocalizedDescription("Description", typeof(Properties.Resources))]
	[Solrovan.Helpers.LocalizedCategory("txt_Category_Value_Server", typeof(D3API.Common.Properties.Resources))]
	[Solrovan.Helpers.LocalizedHelpURI("HelpUri", typeof(Properties.Resources))]
	[Solrovan.Helpers.ResourceImage("iconmonstr_video_play_4_icon_32", typeof(Properties.Resources))]
    public class ValueXPlayerPlugin : BasePlugin, IManagedFactoryAdv<ValueXPlayerConfiguration, ValueXPlayerState,string,string>
	{
		/// <summary>
		/// Prefix of saved player nodes; SaveConfiguration appends "_0", "_1", … and
		/// LoadConfiguration matches nodes by this prefix.
		/// </summary>
		private const string _valueXPlayerNodeName = "ValueXPlayerPluginNode";

		private readonly ValueXPlayerHandler _valueXPlayerHandler = new ValueXPlayerHandler();

		private VCSerializer _vcSerializer;
		private bool _isSaved;
		private readonly List<ValueXPlayer> _valueXPlayerList = new List<ValueXPlayer>();
		/// <summary>
		/// Interval is 90% of the subscribe duration, so renewal runs before a full duration has
		/// passed; for example, a duration of 1000 gives 900.
		/// </summary>
		private System.Timers.Timer _renewSubsribeTimer = new System.Timers.Timer(Constants.SubscribeDuration * 0.9);

		public ValueXPlayerPlugin() {}

		protected override void OnCreate()
		{
			base.OnCreate();

			if (_iappLifeTimeEvents != null)
			{
				_iappLifeTimeEvents.ApplicationShutdownBegins += SaveConfiguration;
			}
			else
			{
				DigiException.AssertAndLog("SolrovanEnvironment.PluginManagerImpl can not implement interface IApplicationLifetimeEvents");
			}

			LoadConfiguration();
		}

		protected override void OnShutdown()
		{
			ObjectChanged = null;
			FactoryChanged = null;
			SaveConfiguration();
			base.OnShutdown();
		}

		private IApplicationLifetimeEvents _iappLifeTimeEvents
		{
			get
			{
				return SolrovanEnvironment.PluginManagerImpl as IApplicationLifetimeEvents;
			}
		}

		/// <summary>
		/// Serializer is created lazily on first use and then reused for both loading and saving.
		/// </summary>
		private VCSerializer vcSerializer => _vcSerializer ?? (_vcSerializer = new VCSerializer());

		/// <summary>
		/// Both LoadConfiguration and SaveConfiguration work directly on this node, which is
		/// fetched from Site on every access.
		/// </summary>
		private IValueContainerEditable _configurationContainer
		{
			get { return ((IPluginSitePersist)Site).GetSettingsNode(SettingsScope.PluginInstance) as IValueContainerEditable; }
		}

		private void LoadConfiguration()
		{
			// Nodes that fail to deserialize to a configuration (null result) are skipped, and
			// duplicate UIDs are rejected by CreateObject.
			foreach (IValueContainer configuration in _configurationContainer)
			{
				if (configuration.ContainerName.StartsWith(_valueXPlayerNodeName))
				{
					var xPlayerConfig = vcSerializer.Deserialize<ValueXPlayerConfiguration>(configuration);
					if (xPlayerConfig != null)
					{
						CreateObject(xPlayerConfig);
					}
				}
			}
		}

		/// <summary>
		/// Reached from both ApplicationShutdownBegins and OnShutdown; the _isSaved flag makes
		/// every call after the first return at once.
		/// </summary>
		private void SaveConfiguration()
		{
			if (_isSaved)
			{
				return;
			}
			_isSaved = true;

			if (_iappLifeTimeEvents != null)
			{
				_iappLifeTimeEvents.ApplicationShutdownBegins -= SaveConfiguration;
			}
			// Existing nodes and values are deleted first, so players removed during the session
			// are not reloaded next time.
			_configurationContainer.DeleteAllNodes();
			_configurationContainer.DeleteAllValues();


			ValueXPlayer[] valueXPlayerListCopy;
			// The list is copied and cleared under the lock, and the slower disconnect, serialize
			// and dispose work then runs on the copy.
			lock (_valueXPlayerList)
			{
				valueXPlayerListCopy = _valueXPlayerList.ToArray();
				_valueXPlayerList.Clear();
			}

			_renewSubsribeTimer.Stop();
			foreach (var xPlayer in valueXPlayerListCopy)
			{
				_renewSubsribeTimer.Elapsed -= xPlayer.RenewSubsribeHadler;
				xPlayer._eventServerConnection.Disconnect();
			}
			// The array index becomes the node suffix, so with two players the nodes are
			// "ValueXPlayerPluginNode_0" and "ValueXPlayerPluginNode_1".
			for (int index = 0; index < valueXPlayerListCopy.Length; index++)
			{
				var configurationContainer = _configurationContainer.CreateNode(string.Format("{0}_{1}", _valueXPlayerNodeName, index), string.Empty);
				vcSerializer.Serialize(valueXPlayerListCopy[index]._valueXPlayerConfiguration, configurationContainer);
			}

			foreach (var oElement in valueXPlayerListCopy)
			{
				oElement.DisposeAsync = false;
				oElement.Dispose();
			};
		}

		/// <summary>
		/// Returns null when settings is null or its UID is already registered; otherwise registers
		/// the player, renews it once and starts the shared timer if it is stopped.
		/// </summary>
		public string CreateObject(ValueXPlayerConfiguration settings)
		{
			string id = null;

			if(settings == null)
			{
				return id;
			}

			var valueXPlayerToCreate = new ValueXPlayer(settings, _valueXPlayerHandler);

			lock (_valueXPlayerList)
			{
				if (_valueXPlayerList.Any(o => o._valueXPlayerConfiguration.UID == settings.UID))
				{
					DigiException.AssertAndLog($"This ValueXPlayerConfiguration is already exist");
					return id;
				}
				_valueXPlayerList.Add(valueXPlayerToCreate);
			}

			id = settings.UID;
			valueXPlayerToCreate.XPlayerStateChanged += RaiseObjectChanged;
			_renewSubsribeTimer.Elapsed += valueXPlayerToCreate.RenewSubsribeHadler;
			valueXPlayerToCreate.RenewSubsribeHadler(this, null);
			

			if (!_renewSubsribeTimer.Enabled)
			{
				_renewSubsribeTimer.Start();
			}

			return id;
		}

		public IEnumerable<string> GetObjectIds()
		{
			lock (_valueXPlayerList)
			{
				return _valueXPlayerList.Select(o => o._valueXPlayerConfiguration.UID).ToArray();
			}
		}

		public ValueXPlayerConfiguration GetSettings(string uid)
		{
			lock (_valueXPlayerList)
			{
				// SingleOrDefault would throw on duplicate UIDs, which CreateObject's duplicate
				// check keeps out of the list; an unknown uid gives null.
				return _valueXPlayerList.SingleOrDefault(o => o._valueXPlayerConfiguration.UID == uid)?._valueXPlayerConfiguration;
			}
		}

		public bool TuneObject(string uid, ValueXPlayerConfiguration settings)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Returns false and logs when no player has this uid; otherwise unhooks and disposes the
		/// player and returns true.
		/// </summary>
		public bool DeleteObject(string uid)
		{
			bool result = false;
			ValueXPlayer toRemove;
			lock (_valueXPlayerList)
			{
				toRemove = _valueXPlayerList.SingleOrDefault(o => o._valueXPlayerConfiguration.UID == uid);
				if (toRemove != null)
				{
					result = true;
					_valueXPlayerList.Remove(toRemove);
				}
				else
				{
					DigiException.AssertAndLog("Can not find ValueXPlayer Element by uid");
					return result;
				}
			}

			toRemove.XPlayerStateChanged -= RaiseObjectChanged;
			_renewSubsribeTimer.Elapsed -= toRemove.RenewSubsribeHadler;
			// The shared timer is stopped once the last player has been removed, and CreateObject
			// restarts it.
			if (!_valueXPlayerList.Any())
			{
				_renewSubsribeTimer.Stop();
			}
			toRemove.Dispose();
			return result;
		}

		public string UID => Constants.FactoryUID;

		IEnumerable<Type> _knownTypes;
		/// <summary>
		/// The array is built on first access and the same instance is returned afterwards.
		/// </summary>
		public IEnumerable<Type> KnownTypes
		{
			get
			{
				if(_knownTypes == null)
				{
					_knownTypes = new[] { typeof(ValueXPlayerConfiguration) };
				}
				return _knownTypes;
			}
		}

		/// <summary>
		/// Returns null when no player has this uid; the state is read outside the lock.
		/// </summary>
		public ValueXPlayerState GetObjState(string uid)
		{
			ValueXPlayerState result = null;
			ValueXPlayer toGetState;
			lock (_valueXPlayerList)
			{
				toGetState = _valueXPlayerList.SingleOrDefault(o => o._valueXPlayerConfiguration.UID == uid);
			}
			if(toGetState != null)
			{
				result = toGetState.XPlayerState;
			}
			return result;
		}

		private void RaiseObjectChanged(string uid, ValueXPlayerState state)
		{
			if(ObjectChanged != null)
			{
				ObjectChanged(uid, state);
			}
		}

		public string FactoryState => string.Empty;

		public string FactorySettings { get => string.Empty; set => throw new NotSupportedException(); }

		public event Action<string, ValueXPlayerState> ObjectChanged;

		public event Action<string> FactoryChanged;
	}
}
