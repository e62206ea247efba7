using System;
using System.Drawing;
using System.Windows.Forms;
using Solrovan.Unisex;

namespace Solrovan.Plugins
{
    /// <summary>
    /// "Player InfoSource" plug-in: owns a DoPlayerInfoSource, which publishes what the configured
    /// players play (info, queue with schedule data, progress) to the value server, and lists its
    /// items. The window is the control the engine opens schedules through.
    /// Config: "SettingItem &lt;line&gt;" (SettingItem.Parse format) adds an item from the
    /// configuration (FromVid, not saved); saved items are kept in the settings node "SettingItems".
    /// </summary>
    public class PlayerInfoSource : UserControl, IBasePlugin, IWindowPlugin, IWindow, IConfigMember, IConfigPart
    {
        private IPluginSite PluginSite;
        private IValueContainer settingItemsContainer;
        private DoPlayerInfoSource _do;
        private string LogEventID = "PLAYER_INFO_SOURCE";

        private readonly ListView lstItems = new ListView();

        public PlayerInfoSource()
        {
            Size = new Size(506, 305);
            lstItems.View = View.Details;
            lstItems.FullRowSelect = true;
            lstItems.Columns.Add("Player", 120);
            lstItems.Columns.Add("Value", 120);
            lstItems.Columns.Add("Schedule", 120);
            lstItems.Columns.Add("Value server", 120);
            lstItems.Dock = DockStyle.Fill;
            Controls.Add(lstItems);
        }

        public void SetSite(IPluginSite site)
        {
            PluginSite = site;
            var persist = site as IPluginSitePersist;
            if (persist != null)
            {
                var settings = persist.GetSettingsNode(SettingsScope.Plugin);
                settingItemsContainer = settings.FindNode("SettingItems") ?? settings.CreateNode("SettingItems", null);
            }
            _do = new DoPlayerInfoSource(site.UniqueId, LogEventID, this);
        }

        public void Shutdown()
        {
            SaveSettings();
            _do.Shutdown();
            _do = null;
            PluginSite = null;
        }

        public bool ProcessConfig(string[] strings)
        {
            if (strings == null || strings.Length != 2 || strings[0] != "SettingItem")
                return false;
            var item = new SettingItem();
            item.Parse(strings[1]);
            item.FromVid = true;
            _do.Add(item);
            return true;
        }

        public void ConfigFinished()
        {
            _do.Items.AppendFromContainer(settingItemsContainer);
            _do.Start();
            UpdateList();
        }

        private void SaveSettings()
        {
            if (settingItemsContainer != null && _do != null)
                _do.Items.SaveToContainer(settingItemsContainer);
        }

        private void UpdateList()
        {
            lstItems.Items.Clear();
            foreach (var item in _do.Items.Fixed)
            {
                var row = new ListViewItem(new[] { item.PlayerAddress, item.ValueName, item.Schedule, item.ValueServerAddress }) { Tag = item };
                if (item.FromVid)
                    row.BackColor = Color.LightGray;
                lstItems.Items.Add(row);
            }
        }

        #region IWindowPlugin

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
            Location = new Point(x, y);
            Size = new Size(cx, cy);
        }

        public void DestroyWindow()
        {
            Dispose();
        }

        #endregion
    }
}
