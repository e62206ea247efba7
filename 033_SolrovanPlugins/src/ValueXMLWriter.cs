using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Solrovan.Events;

namespace Solrovan.Plugins
{
    /// <summary>
    /// "Values → XML file writer" plug-in: owns a DoValueXMLWriter, hands it every SET_VALUE event
    /// that reaches this end point, and lists its items for editing with EditSettingItem.
    /// Config: "SettingItem &lt;line&gt;" (SettingItem.Parse format) adds an item from the
    /// configuration (FromVid, not saved); the user's own items are kept in the plug-in's settings
    /// node "SettingItems".
    /// </summary>
    public class ValueXMLWriter : UserControl, IBasePlugin, IWindowPlugin, IWindow, IConfigMember, IConfigPart, IEventEndPoint
    {
        private IPluginSite PluginSite;
        private IEventServerConnection EventSubscription;
        private IValueContainer settingItemsContainer;
        private DoValueXMLWriter _do;

        private readonly ListView lstItems = new ListView();
        private readonly Button btnAdd = new Button();
        private readonly Button btnEdit = new Button();
        private readonly Button btnRemove = new Button();

        public ValueXMLWriter()
        {
            // Sized before the anchored controls are added, so their anchors keep these margins.
            Size = new Size(506, 305);
            lstItems.View = View.Details;
            lstItems.FullRowSelect = true;
            lstItems.MultiSelect = false;
            lstItems.HideSelection = false;
            lstItems.Columns.Add("Value", 120);
            lstItems.Columns.Add("File", 220);
            lstItems.Columns.Add("Codepage", 70);
            lstItems.Columns.Add("Program", 160);
            lstItems.Columns.Add("Value server", 120);
            lstItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lstItems.Location = new Point(3, 3);
            lstItems.Size = new Size(500, 270);
            lstItems.DoubleClick += (s, e) => EditSelected();

            foreach (var b in new[] { btnAdd, btnEdit, btnRemove })
            {
                b.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                b.Size = new Size(75, 23);
            }
            btnAdd.Text = "Add...";
            btnAdd.Location = new Point(3, 279);
            btnAdd.Click += (s, e) => AddItem();
            btnEdit.Text = "Edit...";
            btnEdit.Location = new Point(84, 279);
            btnEdit.Click += (s, e) => EditSelected();
            btnRemove.Text = "Remove";
            btnRemove.Location = new Point(165, 279);
            btnRemove.Click += (s, e) => RemoveSelected();

            Controls.Add(lstItems);
            Controls.Add(btnAdd);
            Controls.Add(btnEdit);
            Controls.Add(btnRemove);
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
            EventSubscription = EventManager.Connect(this, "PluginThread");
            // Replies to the writer's GET_VALUE come back to this end point by its unique id.
            _do = new DoValueXMLWriter(site.UniqueId, EventSubscription);
        }

        public void Shutdown()
        {
            SaveSettings();
            EventSubscription.Disconnect();
            EventSubscription = null;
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
            UpdateList();
        }

        #region IEventEndPoint

        public string EventEndPointName { get { return PluginSite.UniqueId; } }

        public bool OnAcceptEvent(IEvent evt)
        {
            return true;
        }

        public IEvent OnEvent(IEvent incoming)
        {
            if (incoming.Type != null && incoming.Type.StartsWith("SET_VALUE:"))
                _do.EventSetValue(incoming);
            return null;
        }

        #endregion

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
                Solrovan.Unisex.WindowRelator.SetParent(this, parent_window);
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

        /// <summary>
        /// Only the user's items are written (SaveToContainer skips FromVid ones).
        /// </summary>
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
                var row = new ListViewItem(new[] { item.ValueName, item.FileName, item.Codepage, item.ExecuteApp, item.ValueServerAddress }) { Tag = item };
                if (item.FromVid)
                    row.BackColor = Color.LightGray;
                lstItems.Items.Add(row);
            }
        }

        private SettingItem Selected
        {
            get { return lstItems.SelectedItems.Count == 0 ? null : (SettingItem)lstItems.SelectedItems[0].Tag; }
        }

        private void AddItem()
        {
            using (var dlg = new EditSettingItem(_do.Items.Fixed, null))
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                _do.Add(dlg.Data);
            }
            SaveSettings();
            UpdateList();
        }

        private void EditSelected()
        {
            var item = Selected;
            if (item == null)
                return;
            using (var dlg = new EditSettingItem(_do.Items.Fixed, item))
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                // Replace raises Update, which subscribes the edited value again.
                _do.Items.Replace(item, dlg.Data);
            }
            SaveSettings();
            UpdateList();
        }

        private void RemoveSelected()
        {
            var item = Selected;
            if (item == null)
                return;
            _do.Items.Remove(item);
            SaveSettings();
            UpdateList();
        }
    }
}
