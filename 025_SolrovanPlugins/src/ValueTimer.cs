/*
 * A WinForms user control plugin that keeps a list of TimerInfo settings in a DoValueTimer and
 * shows them in a list view. The user can add, edit, copy and delete entries there. The host calls
 * SetSite first, which creates _do and registers the instance in the static AllInstances list. It
 * then calls ProcessConfig for each config line, then ConfigFinished, which loads saved items and
 * starts _do. Shutdown removes the registration. Items are written back to the persisted
 * SettingItems node when the window is destroyed. The static TimersAction sends the
 * "RunValueTimer" and "StopValueTimer" actions to every registered instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using D3API.Generic;
using Solrovan.Actions;
using Solrovan.Unisex;

namespace Solrovan.Plugins
{
	public partial class ValueTimer : UserControl, IBasePlugin, IWindowPlugin, IWindow, IConfigMember, IConfigPart
	{
		/// <summary>
		/// Shared by all instances and guarded by locking the list itself, both when registering
		/// and when dispatching actions.
		/// </summary>
		private static List<ValueTimer> AllInstances = new List<ValueTimer>();
		
		/// <summary>
		/// Action parameter naming the timer to run or stop; it is stored under the key
		/// "ValueTimerName" and loads as an empty string when missing.
		/// </summary>
		public class TimerActionArgs : ICloneable, IVCSerializable, IVCDeserializable
		{
			public string ValueTimerName { get; set; }
			public TimerActionArgs() { }
			private TimerActionArgs(TimerActionArgs src)
			{
				ValueTimerName = src.ValueTimerName;
			}
			public virtual object Clone()
			{
				return new TimerActionArgs(this);
			}
			public void SaveTo(IValueContainer dst, ISerializeOptions options)
			{
				dst.SetValue("ValueTimerName", ValueTimerName);
			}
			public void LoadFrom(IValueContainer src)
			{
			 	ValueTimerName = D3API.Common.ValueContainer.VCLoader.Load(src, "ValueTimerName", "");
			}
		}

		#region IBasePlugin Members

		private IPluginSite PluginSite;
		private IValueContainer settingsContainer;
		private IValueContainer settingItemsContainer;
		/// <summary>
		/// Created in SetSite and set to null in Shutdown; the other members assume it exists.
		/// </summary>
		private DoValueTimer _do;
		private readonly string LogEventID = "VALUE_TIMER";

		public ValueTimer()
		{
			InitializeComponent();
		}

		public void Shutdown()
		{
			lock (AllInstances)
				AllInstances.Remove(this);
			// Once removed under the lock, TimersAction can no longer reach this instance, so _do
			// can be dropped.
			_do.Shutdown();
			_do = null;
			PluginSite = null;
		}

		private void SaveSettings()
		{
			if (settingsContainer == null)
				return;
			// The node is created here when ConfigFinished found no saved one.
			if (settingItemsContainer == null)
				settingItemsContainer = settingsContainer.CreateNode("SettingItems", null);
			_do.Items.SaveToContainer(settingItemsContainer);
		}

		/// <summary>
		/// Rebuilds every row from scratch. Each row's Tag holds the live TimerInfo, while the
		/// displayed text comes from a clone. Rows that came from config lines are greyed. The row
		/// whose ValueName matches focused_item is scrolled into view but not selected.
		/// </summary>
		private void UpdateList(TimerInfo focused_item)
		{
			lstSettings.Items.Clear();
			// The list is cleared before this check, so it is left empty when there is nothing to
			// show.
			if (_do == null || _do.Items == null)
				return;
			lstSettings.BeginUpdate();
			ListViewItem ref_item = null;
			foreach (var fixed_info in _do.Items.Fixed)
			{
				// Clone copies the settings under the timer's own lock, giving a consistent
				// snapshot for the row.
				var info = (TimerInfo) fixed_info.Clone();
				ListViewItem item = lstSettings.Items.Add(info.TimerID);
				item.Tag = fixed_info;
				if (fixed_info.FromVid)
					item.BackColor = System.Drawing.Color.LightGray;
				item.SubItems.Add(info.Description);
				item.SubItems.Add(info.ValueName);
				item.SubItems.Add(info.ValueServerAddress);
				item.SubItems.Add(info.StartPos.ToString("0.00"));
				item.SubItems.Add(info.StopPos.ToString("0.00"));
				item.SubItems.Add(info.Autoreset ? Properties.Resources.On : Properties.Resources.Off);
				item.SubItems.Add(info.IndAddress);
				item.SubItems.Add(info.IndID);
				item.SubItems.Add(info.DuGPIAddress);
				item.SubItems.Add(info.DuGPI_COMName);
				item.SubItems.Add(info.DuGPIBitNum.ToString());
				item.SubItems.Add(info.DuGPIBitVal ? "1" : "0");
				if (focused_item != null && info.ValueName == focused_item.ValueName)
					ref_item = item;
			}
			lstSettings.EndUpdate();
			if (ref_item != null)
				ref_item.EnsureVisible();
		}

		public void SetSite(IPluginSite site)
		{
			PluginSite = site;
			if (site is IPluginSitePersist)
			{
				var psp = (IPluginSitePersist) PluginSite;
				// Without IPluginSitePersist there is no settings node, so SaveSettings and
				// ConfigFinished skip persistence.
				settingsContainer = psp.GetSettingsNode(SettingsScope.ssConfigurationScope);
			}
			_do = new DoValueTimer(site.UniqueId, LogEventID);
			lock (AllInstances)
				AllInstances.Add(this);
		}

		#endregion

		#region IWindowPlugin Members

		public bool CanDestroyWindow()
		{
			return true;
		}

		public bool CreateChildWnd(object parent_window)
		{
			try
			{
				CreateControl();
				WindowRelator.SetParent(this, parent_window);
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		public void SetWindowPosSize(int x, int y, int cx, int cy)
		{
			Location = new System.Drawing.Point(x, y);
			Size = new System.Drawing.Size(cx, cy);
			Invalidate(true);
		}

		public void DestroyWindow()
		{
			SaveSettings();
			this.Dispose();
		}

		#endregion
		#region IConfigMember Members

		public bool ProcessConfig(string[] strings)
		{
			if (strings == null)
				return true;
			try
			{
				// Only lines whose first string starts with "TimerInfo" are used, and the second
				// string is parsed as the settings line. A missing second string throws and
				// returns false.
				if (strings[0].StartsWith("TimerInfo"))
				{
					var ti = new TimerInfo();
					ti.Parse(strings[1]);
					ti.FromVid = true;
					_do.Add(ti);
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		#endregion
		#region IConfigPart Members

		public void ConfigFinished()
		{
			if (settingsContainer != null)
			{
				// FindNode may return null; SaveSettings then creates the node later.
				settingItemsContainer = settingsContainer.FindNode("SettingItems");
				_do.Items.AppendFromContainer(settingItemsContainer);
			}
			// Timers start only after both config lines and saved items are loaded.
			_do.Start();
			UpdateList(null);
		}

		#endregion
		#region Interface

		private void toolStripMenuAdd_Click(object sender, EventArgs e)
		{
			var dlg = new EditTimerInfo(_do.Items.Fixed, null);
			if (dlg.ShowDialog(this) == DialogResult.Cancel)
				return;
			TimerInfo ti = dlg.Data;
			_do.Items.Add(ti);
			UpdateList(ti);
		}

		private void toolStripMenuEdit_Click(object sender, EventArgs e)
		{
			if (lstSettings.FocusedItem == null)
				return;
			var ti = (TimerInfo) lstSettings.FocusedItem.Tag;
			var dlg = new EditTimerInfo(_do.Items.Fixed, ti);
			if (dlg.ShowDialog(this) == DialogResult.Cancel)
				return;
			// The edit is applied to the live object in place, so a running timer keeps its state
			// and position.
			ti.CopyFrom(dlg.Data);
			UpdateList(ti);
		}

		private void toolStripMenuCopy_Click(object sender, EventArgs e)
		{
			if (lstSettings.FocusedItem == null)
				return;
			// The dialog works on a clone, so cancelling leaves the original untouched.
			var ti = ((TimerInfo) lstSettings.FocusedItem.Tag).Clone() as TimerInfo;
			var dlg = new EditTimerInfo(_do.Items.Fixed, ti);
			if (dlg.ShowDialog(this) == DialogResult.Cancel)
				return;
			var new_ti = dlg.Data;
			_do.Items.Add(new_ti);
			UpdateList(new_ti);
		}

		private void toolStripMenuDel_Click(object sender, EventArgs e)
		{
			if (lstSettings.SelectedItems.Count == 0)
				return;
			if (
				MessageBox.Show(Properties.Resources.msg_DeleteSelectedItems,
				                 Properties.Resources.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
				DialogResult.No)
				return;
			// Every selected row is removed, not only the focused one.
			foreach (ListViewItem item in lstSettings.SelectedItems)
				_do.Items.Remove((TimerInfo)item.Tag);
			UpdateList(null);
		}

		private void lstSettings_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			toolStripMenuEdit.Enabled = e.IsSelected;
			toolStripMenuCopy.Enabled = e.IsSelected;
			toolStripMenuDel.Enabled = e.IsSelected;
		}

		private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// When rows exist, the enabled state set by selection events is kept.
			if (lstSettings.Items.Count > 0)
				return;
			toolStripMenuCopy.Enabled = false;
			toolStripMenuEdit.Enabled = false;
			toolStripMenuDel.Enabled = false;
		}

		private void lstSettings_KeyDown(object sender, KeyEventArgs e)
		{
			// Key codes 45 and 46 are Insert and Delete.
			if (e.KeyValue == 45)
				toolStripMenuAdd_Click(sender, new EventArgs());
			if (e.KeyValue == 46)
				toolStripMenuDel_Click(sender, new EventArgs());
		}

		#endregion

		/// <summary>
		/// Every timer with a matching TimerID is affected; when none matches, nothing happens.
		/// </summary>
		private void RunTimerByName(string name, bool run)
		{
			foreach (var ti in _do.Items.Fixed)
				if (ti.TimerID == name)
					if (run)
						ti.Start();
					else
						ti.Stop();
		}

		public static void TimersAction(IAction act, object obj, object param)
		{
			// A parameter of the wrong type is asserted and logged, and no timer is touched.
			var args = param as TimerActionArgs;
			if (args == null)
			{
				DigiException.AssertAndLog("Wrong argumetn type");
				return;
			}
			lock (AllInstances)
				foreach (var vt in AllInstances)
					switch (act.Info.UID)
					{
						case "RunValueTimer":
							vt.RunTimerByName(args.ValueTimerName, true);
							break;
						case "StopValueTimer":
							vt.RunTimerByName(args.ValueTimerName, false);
							break;
					}
		}

		/// <summary>
		/// The action argument is not used; each call returns new, empty arguments.
		/// </summary>
		public static System.ICloneable CreateTimerActionArgs(IAction act)
		{
			return new TimerActionArgs();
		}
	}
}
