using System;
using System.Windows.Forms;

namespace Solrovan.Plugins {
	/// <summary>
	/// 一つの値の編集欄: the item's name, its text and two buttons: Send hands the text to SetText,
	/// Cancel asks CancelText to read the value again. For an html item SetB/SetU/SetI put the
	/// selected text in &lt;b&gt;, &lt;u&gt; or &lt;i&gt; tags.
	/// </summary>
	public class ItemControl : UserControl {
		public event Func<SettingItem, string, bool> SetText;
		public event Func<SettingItem, bool> CancelText;

		private Label lblName;
		private RichTextBox txtValue;
		private Button btnSend;
		private Button btnCancel;

		public ItemControl( SettingItem item ) {
			Item = item;
			InitializeComponent();
			lblName.Text = string.IsNullOrEmpty( item.Name ) ? item.ValueName : item.Name;
			txtValue.Text = item.CurrentText ?? string.Empty;
		}

		public SettingItem Item { get; private set; }

		/// <summary>
		/// Shows a value received from the value server; must run on the UI thread.
		/// </summary>
		public void ValueTextFromEvent( string text ) {
			txtValue.Text = text ?? string.Empty;
		}

		public void SetB() {
			SetTag( "b" );
		}

		public void SetU() {
			SetTag( "u" );
		}

		public void SetI() {
			SetTag( "i" );
		}

		private void SetTag( string tag ) {
			if( Item.Format != SettingItem.EValueTextFormat.html ) {
				return;
			}
			txtValue.SelectedText = string.Format( "<{0}>{1}</{0}>", tag, txtValue.SelectedText );
			txtValue.Focus();
		}

		private void btnSend_Click( object sender, EventArgs e ) {
			if( SetText != null ) {
				SetText( Item, txtValue.Text );
			}
		}

		private void btnCancel_Click( object sender, EventArgs e ) {
			if( CancelText != null ) {
				CancelText( Item );
			}
		}

		private void InitializeComponent() {
			lblName = new Label { Name = "lblName", Dock = DockStyle.Top, Height = 18 };
			txtValue = new RichTextBox { Name = "txtValue", Dock = DockStyle.Fill, DetectUrls = false };
			btnSend = new Button { Name = "btnSend", Text = "Send", Dock = DockStyle.Right };
			btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Dock = DockStyle.Right };
			btnSend.Click += btnSend_Click;
			btnCancel.Click += btnCancel_Click;
			var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
			buttons.Controls.Add( btnSend );
			buttons.Controls.Add( btnCancel );
			Controls.Add( txtValue );
			Controls.Add( buttons );
			Controls.Add( lblName );
			Width = 560;
			Name = "ItemControl";
		}
	}
}
