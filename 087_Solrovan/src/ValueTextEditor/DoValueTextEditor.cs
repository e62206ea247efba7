/*
 * Connects the editor to the event server as one endpoint. It keeps the SettingItem list,
 * subscribes to SET_VALUE:<name> for each item through the list's Update event, and sends
 * GET_VALUE and SET_VALUE requests to the value server. It also tracks whether that server is
 * reachable, using HOST_CONNECTED and HOST_DISCONNECTED for the server's host and any SET_VALUE
 * reply. Changing the address, or becoming connected, reruns UpdateItems, which re-registers every
 * item and, once connected, asks for each value again.
 */
using System;
using D3API.Common;
using Solrovan;
using Solrovan.Events;
using Solrovan.Plugins;
using Solrovan.Sys;

namespace ValueTextEditor {
	public class DoValueTextEditor : IEventEndPoint {
		/// <summary>
		/// Event連絡
		/// </summary>
		private IEventServerConnection EventSubscription;

		//値を受け取るサーバーのアドレス
		private string _ValueServerAddress = null;
		/// <summary>
		/// Module and host parsed from the address; left at its default when no address is set.
		/// </summary>
		public SolrovanModuleId ValueServerAddressMID;
		private bool _ConnectedToValueServer = false;

		public event Action<IEvent> ReceivedSetValue;
		public event Action<bool> Connected;

		/// <summary>
		/// 接続したことを見せる
		/// </summary>
		/// <param name="ConnectedToValueServer"></param>
		private void OnConnected( bool ConnectedToValueServer ) {
			if( Connected != null ) {
				Connected( ConnectedToValueServer );
			}
		}

		//編集する値のリスト
		public volatile D3API.Generic.SettingItemCollection<SettingItem> Items = new D3API.Generic.SettingItemCollection<SettingItem>();
		//イベント発行者ＩＤ
		public string UniqueID = "DoValueTextEditor";
		//logのＩＤ
		string LogEventID = "MAIN";

		//イベントを識別するＩＤ
		public DoValueTextEditor( string uniqueID, string log_event_id ) {
			UniqueID = uniqueID;
			LogEventID = log_event_id;
			//debug log の表示を許可する場合 Register( LogEventID, "登録所属名", true ) とする。
			DebugLog.Register( LogEventID, "Tcp connect plugin", true );
			//EventServerと通信するのは必ず一つ。それ以外ありえない。
			this.EventSubscription = EventManager.Connect( this, "PluginThread" );
			Items.Update += Items_Update;
			// Host events are always subscribed; OnEvent filters them by
			// ValueServerAddressMID.Host.
			this.EventSubscription.Subscribe( "HOST_CONNECTED" );
			this.EventSubscription.Subscribe( "HOST_DISCONNECTED" );
		}

		void Items_Update( D3API.Generic.ISettingItem item ) {
			var value_item = ( (SettingItem) item );
			// With an address, the subscription is limited to that server's module and host;
			// otherwise it is left open.
			if( !string.IsNullOrEmpty( _ValueServerAddress ) ) {
				//VSが指定されているときはそれをアドレスに登録する
				EventSubscription.Subscribe( "SET_VALUE:" + value_item.ValueName, ValueServerAddressMID.Module, null, ValueServerAddressMID.Host );
			} else {
				EventSubscription.Subscribe( "SET_VALUE:" + value_item.ValueName, null, null );
			}
		}

		internal void Shutdown() {
			Stop();
			this.EventSubscription.Disconnect();
			EventSubscription = null;
		}

		internal void Add( SettingItem item ) {
			if( item == null ) {
				return;
			}
			Items.Add( item );
		}

		public string GetValueServerEventAddress() {
			// With no address, requests go to the endpoint named ValueServer.
			if( string.IsNullOrEmpty( _ValueServerAddress ) ) {
				//VSがない指定の時はそれに合わせる
				return "ValueServer";
			} else {
				return ValueServerAddressMID.EventAddress;
			}
		}

		//値を受け取るサーバーのアドレスを取得・設定する
		public string ValueServerAddress {
			get {
				return _ValueServerAddress;
			}

			set {
				// Starting from null, assigning null returns here and leaves the connection state
				// unchanged, while assigning an empty string marks the editor connected.
				if( _ValueServerAddress == value ) {
					return;
				}
				_ValueServerAddress = value;
				if( string.IsNullOrEmpty( _ValueServerAddress ) ) {
					//値サーバーなし
					this.ConnectedToValueServer = true;
					this.ValueServerAddressMID = new SolrovanModuleId();
				} else {
					this.ConnectedToValueServer = false;
					this.ValueServerAddressMID = new SolrovanModuleId( _ValueServerAddress );
				}
				UpdateItems();
			}
		}

		/// <summary>
		/// 値を登録するサーバーに接続しているかどうかを返す。
		/// このプロパティを使うことで接続に付随する事象を受け取る。
		/// </summary>
		public bool ConnectedToValueServer {
			get {
				return _ConnectedToValueServer;
			}

			set {
				if( _ConnectedToValueServer != value ) {
					_ConnectedToValueServer = value;
					if( value ) {
						//接続したタイミングで更新する
						UpdateItems();
					}
				}
				// Listeners are notified on every assignment, even when the value did not change.
				OnConnected( ConnectedToValueServer );
			}
		}

		private void UpdateItems() {
			foreach( var item in Items.Fixed ) {
				Items.UpdateItem( item );
				if( this.ConnectedToValueServer ) {
					//値サーバーと接続したら取得する
					SendRead( item as SettingItem );
				}
			}
		}

		/// <summary>
		/// イベント送信者の名称
		/// </summary>
		public string EventEndPointName {
			get {
				return UniqueID;
			}
		}

		/// <summary>
		/// イベント処理前に実行する。
		/// </summary>
		/// <param name="evt"></param>
		/// <returns>trueで処理実施。</returns>
		public bool OnAcceptEvent( IEvent evt ) {
			return true;
		}

		/// <summary>
		/// 受け取ったイベントを処理する。
		/// </summary>
		/// <param name="incoming">受け取ったイベント。</param>
		/// <returns>常にnull。</returns>
		public IEvent OnEvent( IEvent incoming ) {
			if( incoming == null ) {
				return null;
			}

			// A SET_VALUE reply is taken as proof that the server is reachable.
			if( incoming.Type.StartsWith( "SET_VALUE" ) ) {
				if( ReceivedSetValue != null ) {
					ReceivedSetValue( incoming );
				}
				this.ConnectedToValueServer = true;
			}

			if( incoming.Type.StartsWith( "HOST_CONNECTED" ) ) {
				// Only the host of the configured server counts; events for other hosts are
				// ignored.
				if( (string) incoming.GetValue( "HOST_NAME" ) == this.ValueServerAddressMID.Host ) {
					this.ConnectedToValueServer = true;
				}
			}
			if( incoming.Type.StartsWith( "HOST_DISCONNECTED" ) ) {
				if( (string) incoming.GetValue( "HOST_NAME" ) == this.ValueServerAddressMID.Host ) {
					this.ConnectedToValueServer = false;
				}
			}
			return null;
		}

		public bool SendWrite( SettingItem item ) {
			//イベントを作成する。
			var evt = EventManager.CreateDigiEvent();
			evt.Type = string.Format( "SET_VALUE:{0}", item.ValueName );
			evt.Receiver = GetValueServerEventAddress();
			evt.Sender = UniqueID;
			// A null text is sent as an empty string, and the format as its enum name, plain or
			// html.
			evt.SetValue( "value", item.CurrentText == null ? string.Empty : item.CurrentText );
			evt.SetValue( "format", item.Format.ToString() );
			bool eventFired = EventManager.FireEvent( evt );
			// A failed send is logged and reported to the editor as false.
			if( !eventFired ) {
				DebugLog.DoDbgLog( "MAIN", UniqueID, "Failed to send event SET_VALUE. User name = \"" + item.Name + "\".", EVT_LOG_TYPE.GENERAL_ERROR );
				return false;
			}
			return true;
		}

		/// <summary>
		/// Asks for the current value; the answer comes back as a SET_VALUE event through OnEvent.
		/// </summary>
		public bool SendRead( SettingItem item ) {
			var evt = EventManager.CreateDigiEvent();
			evt.Type = string.Format( "GET_VALUE:{0}", item.ValueName );
			evt.Receiver = GetValueServerEventAddress();
			evt.Sender = UniqueID;
			bool eventFired = EventManager.FireEvent( evt );
			if( !eventFired ) {
				DebugLog.DoDbgLog( "MAIN", UniqueID, "Failed to send event GET_VALUE. User name = \"" + item.Name + "\".", EVT_LOG_TYPE.GENERAL_ERROR );
				return false;
			}
			return true;
		}

		#region 動作処理

		internal void Start() {
		}
		private void Stop() {
		}
		#endregion
	}
}
