using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Solrovan.Plugins.Properties;

namespace Solrovan.Plugins {
	/// <summary>
	/// 設定画面: the value server address and the list of edited values. Values are added and
	/// deleted in the dialog's list; OK applies the changes to the editor's items.
	/// </summary>
	public class frmSetting : Form {
		private global::ValueTextEditor.DoValueTextEditor _do;
		private TextBox txtValueServerAddress;
		private ListView lstItems;
		private TextBox txtName;
		private TextBox txtValueName;
		private ComboBox cmbFormat;
		private Button btnAdd;
		private Button btnDelete;
		private Button btnOK;
		private Button btnCancel;

		public frmSetting( global::ValueTextEditor.DoValueTextEditor do_editor ) {
			_do = do_editor;
			InitializeComponent();
			cmbFormat.Items.AddRange( Enum.GetNames( typeof( SettingItem.EValueTextFormat ) ) );
			cmbFormat.SelectedIndex = 0;
			foreach( var item in _do.Items.Fixed ) {
				AddToList( item );
			}
		}

		public string ValueServerAddress {
			get {
				string text = txtValueServerAddress.Text.Trim();
				return text.Length == 0 ? null : text;
			}
			set {
				txtValueServerAddress.Text = value;
			}
		}

		private IEnumerable<SettingItem> ListedItems {
			get {
				return lstItems.Items.Cast<ListViewItem>().Select( n => (SettingItem) n.Tag );
			}
		}

		private void AddToList( SettingItem item ) {
			var lvi = lstItems.Items.Add( item.Name );
			lvi.SubItems.Add( item.ValueName );
			lvi.SubItems.Add( item.Format.ToString() );
			lvi.Tag = item;
		}

		private void btnAdd_Click( object sender, EventArgs e ) {
			var item = new SettingItem {
				Name = txtName.Text.Trim(),
				ValueName = txtValueName.Text.Trim(),
				Format = (SettingItem.EValueTextFormat) Enum.Parse( typeof( SettingItem.EValueTextFormat ), cmbFormat.Text ),
			};
			if( item.Name.Length == 0 || item.ValueName.Length == 0 ) {
				MessageBox.Show( Resources.msg_ParamsIsNotSet, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}
			if( ListedItems.Any( n => n.ValueName == item.ValueName ) ) {
				MessageBox.Show( Resources.msg_ValueNameIsUsed, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}
			AddToList( item );
			txtName.Text = txtValueName.Text = string.Empty;
		}

		private void btnDelete_Click( object sender, EventArgs e ) {
			if( lstItems.SelectedItems.Count == 0 ) {
				return;
			}
			if( MessageBox.Show( Resources.msg_DeleteSelectedItems, Resources.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No ) {
				return;
			}
			foreach( ListViewItem lvi in lstItems.SelectedItems ) {
				lstItems.Items.Remove( lvi );
			}
		}

		/// <summary>
		/// 削除された値を外し、追加された値を加える。
		/// </summary>
		private void btnOK_Click( object sender, EventArgs e ) {
			var listed = ListedItems.ToList();
			foreach( var item in _do.Items.Fixed ) {
				if( !listed.Contains( item ) ) {
					_do.Items.Remove( item );
				}
			}
			foreach( var item in listed ) {
				if( !_do.Items.Contains( item ) ) {
					_do.Add( item );
				}
			}
		}

		private void InitializeComponent() {
			txtValueServerAddress = new TextBox { Dock = DockStyle.Fill };
			lstItems = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
			lstItems.Columns.Add( "Name", 150 );
			lstItems.Columns.Add( "Value name", 150 );
			lstItems.Columns.Add( "Format", 70 );
			txtName = new TextBox { Name = "txtName", Width = 130 };
			txtValueName = new TextBox { Name = "txtValueName", Width = 130 };
			cmbFormat = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 70 };
			btnAdd = new Button { Name = "btnAdd", Text = "Add" };
			btnDelete = new Button { Text = "Delete" };
			btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK };
			btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			btnAdd.Click += btnAdd_Click;
			btnDelete.Click += btnDelete_Click;
			btnOK.Click += btnOK_Click;

			var address = new TableLayoutPanel { Dock = DockStyle.Top, Height = 28, ColumnCount = 2 };
			address.ColumnStyles.Add( new ColumnStyle( SizeType.AutoSize ) );
			address.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100F ) );
			address.Controls.Add( new Label { Text = "Value server address", AutoSize = true, Anchor = AnchorStyles.Left } );
			address.Controls.Add( txtValueServerAddress );
			var edit = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
			edit.Controls.AddRange( new Control[] { new Label { Text = "Name", AutoSize = true }, txtName,
				new Label { Text = "Value name", AutoSize = true }, txtValueName, cmbFormat, btnAdd, btnDelete } );
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35, FlowDirection = FlowDirection.RightToLeft };
			buttons.Controls.Add( btnCancel );
			buttons.Controls.Add( btnOK );

			Controls.Add( lstItems );
			Controls.Add( address );
			Controls.Add( edit );
			Controls.Add( buttons );
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size( 640, 360 );
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			Text = "Setting";
		}
	}
}
