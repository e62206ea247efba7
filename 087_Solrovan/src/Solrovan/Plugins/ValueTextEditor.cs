/*
 * Shows a list of editable value items and passes their edits to and from a value server through a
 * DoValueTextEditor. SetSite must run first, because it creates that object, and ProcessConfig,
 * ConfigFinished and the click handlers all use it. ProcessConfig supplies the server address and
 * the config-file items. ConfigFinished appends the user's saved items, starts it and builds one
 * ItemControl per item, and DestroyWindow saves the items back. Incoming values and connection
 * changes arrive through its events and are moved onto the UI thread before any control is
 * touched.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Solrovan.Events;

namespace Solrovan.Plugins {
	/// <summary>
	/// ValueServerの値を編集するためのプラグイン
	/// </summary>
	public partial class ValueTextEditor : UserControl, IBasePlugin, IWindowPlugin, IWindow, IConfigMember, IConfigPart {
		private IPluginSite PluginSite;
		private IValueContainer settingsContainer;
		private IValueContainer settingItemsContainer;
		private string LogEventID = "VALUE_TEXT_EDITOR";
		private global::ValueTextEditor.DoValueTextEditor _do;
		/// <summary>
		/// Last ItemControl entered; the B/U/I handlers act on it, and Clear resets it to null.
		/// </summary>
		private ItemControl focused_control;
		private IContainer components;

		/// <summary>
		/// 
		/// </summary>
		public ValueTextEditor() {
			InitializeComponent();
		}

		public void SetSite( IPluginSite site ) {
			PluginSite = site;
			// Without a persisting site, settingsContainer stays null, so ConfigFinished and
			// SaveSettings skip saved items.
			if( PluginSite is IPluginSitePersist ) {
				var persist = (IPluginSitePersist) PluginSite;
				//ユーザーごとに設定を分けて保存する
				settingsContainer = persist.GetSettingsNode( SettingsScope.User );
			}
			_do = new global::ValueTextEditor.DoValueTextEditor( site.UniqueId, LogEventID );
			_do.ReceivedSetValue += _do_ReceivedSetValue;
			_do.Connected += _do_Connected;
			Clear();
		}

		/// <summary>
		/// This can be raised off the UI thread, so the label and panel update runs through Invoke
		/// when needed; disabling listPanel blocks edits while the server is unreachable.
		/// </summary>
		private void _do_Connected( bool connected ) {
			var loginProcess = new MethodInvoker( () => {
				if( connected ) {
					lblInfo.ForeColor = Color.Black;
					lblInfo.Text = Properties.Resources.msg_ConnectionEstablished;
				} else {
					lblInfo.ForeColor = Color.Red;
					lblInfo.Text = Properties.Resources.msg_ConnectionNotEstablished;
				}
				listPanel.Enabled = connected;
			} );
			if( this.InvokeRequired == true ) {
				this.Invoke( loginProcess );
			} else {
				loginProcess.Invoke();
			}
		}
		
		private void _do_ReceivedSetValue( IEvent evt ) {
			if( evt == null ) {
				return;
			}
			//evt.Type = SET_VALUE:value_name
			string valueID = evt.Type.Split( new char[] { ':' } )[1];
			object format = evt.GetValue( "format" );
			// An event without a format resets the item to plain with null text.
			if( format == null ) {
				ResetValueFromEvent( valueID, SettingItem.EValueTextFormat.plain, null );
				return;
			}
			// Enum.Parse throws for any name other than plain or html.
			SettingItem.EValueTextFormat sformat = (SettingItem.EValueTextFormat) Enum.Parse( typeof( SettingItem.EValueTextFormat ), (string) format );
			string value = (string) evt.GetValue( "value" );
			ResetValueFromEvent( valueID, sformat, value );
		}

		private void ResetValueFromEvent( string valueID, SettingItem.EValueTextFormat format, string text_value ) {
			// The break below means only the first item with that ValueName is updated; every
			// control bound to that same item instance gets the text.
			foreach( var item in _do.Items.Fixed ) {
				if( item.ValueName == valueID ) {
					foreach( ItemControl ctrl in listPanel.Controls ) {
						if( ctrl.Item == item ) {
							item.Format = format;
							item.CurrentText = text_value;
							// Marshalled to the UI thread once the window exists; before that
							// (values read right after ConfigFinished) the text is set directly.
							var showValue = new MethodInvoker( () => {
								ctrl.ValueTextFromEvent( item.CurrentText );
							} );
							if( this.InvokeRequired ) {
								this.Invoke( showValue );
							} else {
								showValue.Invoke();
							}
						}
					}
					break;
				}
			}
		}

		public void Shutdown() {
			_do.Shutdown();
			_do = null;
			PluginSite = null;
		}

		/// <summary>
		/// Writes _do.Items under a SettingItems node and creates that node when ConfigFinished
		/// found none; nothing is saved without a persisting site.
		/// </summary>
		private void SaveSettings() {
			if( settingsContainer == null ) {
				return;
			}
			if( settingItemsContainer == null ) {
				settingItemsContainer = settingsContainer.CreateNode( "SettingItems", null );
			}
			_do.Items.SaveToContainer( settingItemsContainer );
		}

		/// <summary>
		/// Rebuilds every control from scratch and sends one GET_VALUE per item, so each control's
		/// text arrives later through _do_ReceivedSetValue. Config-file items, marked FromVid, are
		/// shaded gray.
		/// </summary>
		private void UpdateList( SettingItem focused_item ) {
			Clear();
			if( _do == null || _do.Items == null ) return;
			foreach( var item in _do.Items ) {
				ItemControl lvitem = new ItemControl( item );
				lvitem.Height = 120;
				lvitem.SetText += lvitem_SetText;
				lvitem.CancelText += lvitem_ReadText;
				lvitem.Enter += lvitem_Enter;
				if( item.FromVid ) {
					lvitem.BackColor = Color.LightGray;
				}
				_do.SendRead( item );
				listPanel.Controls.Add( lvitem );
			}
		}
		private void Clear() {
			tlsHtmlB.Enabled = false;
			tlsHtmlU.Enabled = false;
			tlsHtmlI.Enabled = false;
			listPanel.Controls.Clear();
			focused_control = null;
		}

		/// <summary>
		/// The B/U/I buttons act on the item last entered, and only an html item takes them.
		/// </summary>
		private void lvitem_Enter( object sender, EventArgs e ) {
			focused_control = (ItemControl) sender;
			bool html = focused_control.Item.Format == SettingItem.EValueTextFormat.html;
			tlsHtmlB.Enabled = html;
			tlsHtmlU.Enabled = html;
			tlsHtmlI.Enabled = html;
		}

		private bool lvitem_ReadText( SettingItem item ) {
			return _do.SendRead( item );
		}

		/// <summary>
		/// The text is stored on the item first because SendWrite reads CurrentText; the result
		/// tells whether the event could be fired.
		/// </summary>
		private bool lvitem_SetText( SettingItem item, string value ) {
			item.CurrentText = value;
			return _do.SendWrite( item );
		}

		public bool CanDestroyWindow() {
			return true;
		}
		
		public bool CreateChildWnd( object parent_window ) {
			try {
				//※Creating child window before parent is visible doesn't work if the control is a RichTextBox!
				this.CreateControl();
				Solrovan.Unisex.WindowRelator.SetParent( this, parent_window );
			} catch( Exception ) {
				return false;
			}
			return true;
		}
		
		public void SetWindowPosSize( int x, int y, int cx, int cy ) {
			this.Location = new Point( x, y );
			this.Size = new Size( cx, cy );
			this.Invalidate( true );
		}
		
		public void DestroyWindow() {
			SaveSettings();
			this.Dispose();
		}
		
		public bool ProcessConfig( string[] strings ) {
			if( strings == null ) {
				return true;
			}
			try {
				// strings holds a key and a value: {"ValueServerAddress", " host "} sets the
				// trimmed address, which re-registers every item. A missing second entry lands in
				// the catch and returns false.
				if( strings[0].StartsWith( "ValueServerAddress" ) ) {
					_do.ValueServerAddress = strings[1].Trim();
				}
				if( strings[0].StartsWith( "SettingItem" ) ) {
					SettingItem item = new SettingItem();
					// SettingItem.Parse swallows its own errors, so a malformed line still adds an
					// item.
					item.Parse( strings[1] );
					item.FromVid = true;
					_do.Add( item );
				}
			} catch {
				return false;
			}
			return true;
		}

		public void ConfigFinished() {
			if( settingsContainer != null ) {
				// Saved user items are appended after the config-file items; Start follows, and
				// then UpdateList requests each value.
				settingItemsContainer = settingsContainer.FindNode( "SettingItems" );
				_do.Items.AppendFromContainer( settingItemsContainer );
			}
			_do.Start();
			UpdateList( null );
		}

		private void tlsSetting_Click( object sender, EventArgs e ) {
			frmSetting frm = new frmSetting( _do );
			frm.ValueServerAddress = _do.ValueServerAddress;
			// Cancel leaves the address and the list unchanged.
			if( DialogResult.Cancel == frm.ShowDialog() ) {
				return;
			}
			_do.ValueServerAddress = frm.ValueServerAddress;
			UpdateList( null );
		}

		private void tlsHtmlB_Click( object sender, EventArgs e ) {
			if( focused_control == null ) {
				return;
			}
			focused_control.SetB();
		}

		private void tlsHtmlU_Click( object sender, EventArgs e ) {
			if( focused_control == null ) {
				return;
			}
			focused_control.SetU();
		}

		private void tlsHtmlI_Click( object sender, EventArgs e ) {
			if( focused_control == null ) {
				return;
			}
			focused_control.SetI();
		}
	}
}
