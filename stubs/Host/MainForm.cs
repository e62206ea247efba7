// Stand-in for the native host's main window: menus of the extension points' actions and a
// tab for each window plug-in and each settings page; a text file import through the media
// database import's preprocessors; a media item's properties dialog.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Solrovan.Actions;
using Solrovan.DbImport;
using Solrovan.Plugins;

namespace Host
{
    public class MainForm : Form
    {
        private readonly PluginHost _host;
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };

        public MainForm(PluginHost host)
        {
            _host = host;
            Text = "Program host";
            Width = 1024;
            Height = 700;
            var menu = new MenuStrip();
            foreach (var point in host.Menus)
            {
                var item = new ToolStripMenuItem(point.Key);
                foreach (var action in point.Value)
                    item.DropDownItems.Add(new ToolStripMenuItem(action.Info.Title ?? action.Info.UID, null, (s, e) => Run(action)) { ToolTipText = action.Info.Description });
                menu.Items.Add(item);
            }
            var import = new ToolStripMenuItem("DB import");
            foreach (var point in host.ExtenderSets.Where(p => p.Value.OfType<IDbImportPreprocessor>().Any()).Select(p => p.Key))
                import.DropDownItems.Add(new ToolStripMenuItem(point + "...", null, (s, e) => ImportFile(point)));
            if (import.DropDownItems.Count > 0)
                menu.Items.Add(import);
            if (host.ExtenderSets.ContainsKey("ElemProperties") || host.ExtenderSets.ContainsKey("MediaElemFields"))
                menu.Items.Add(new ToolStripMenuItem("Media item", null, new ToolStripMenuItem("Properties...", null, (s, e) => ShowItem())));
            MainMenuStrip = menu;
            Controls.Add(_tabs);
            Controls.Add(menu);
            Load += (s, e) => ShowWindows();
        }

        private void ShowWindows()
        {
            foreach (var site in _host.Plugins.ToList())
            {
                var window = site.Plugin as IWindow;
                if (window == null)
                    continue;
                var page = new TabPage(site.UniqueId);
                _tabs.TabPages.Add(page);
                if (!window.CreateChildWnd(page))
                {
                    page.Text += " (failed)";
                    continue;
                }
                window.SetWindowPosSize(0, 0, page.ClientSize.Width, page.ClientSize.Height);
                page.Resize += (s, e) => window.SetWindowPosSize(0, 0, page.ClientSize.Width, page.ClientSize.Height);
            }
            foreach (var host_page in _host.Pages)
                ShowPage(host_page);
            foreach (var error in _host.Errors)
                Console.Error.WriteLine(error);
        }

        /// <summary>
        /// A settings page on a tab, filled from its object; Apply writes it back.
        /// </summary>
        private void ShowPage(HostPropertyPage host_page)
        {
            var page = host_page.Page;
            var tab = new TabPage(page.PageName ?? host_page.Id);
            var area = new Panel { Dock = DockStyle.Fill };
            var apply = new Button { Text = "Apply", Dock = DockStyle.Bottom };
            tab.Controls.Add(area);
            tab.Controls.Add(apply);
            _tabs.TabPages.Add(tab);
            if (!page.CreateChildWnd(area))
            {
                tab.Text += " (failed)";
                return;
            }
            page.SetWindowPosSize(0, 0, area.ClientSize.Width, area.ClientSize.Height);
            area.Resize += (s, e) => page.SetWindowPosSize(0, 0, area.ClientSize.Width, area.ClientSize.Height);
            page.ObjectToGui(host_page.Object);
            apply.Click += (s, e) =>
            {
                if (!host_page.Apply())
                    MessageBox.Show(this, "The page did not take its values.", tab.Text);
            };
        }

        private void Run(IAction action)
        {
            try
            {
                // An action that needs a target (e.g. a media item id) gets the one the user types.
                object target = null;
                if (!action.CanDo(null, null))
                {
                    target = HostInputBox.Ask(this, action.Info.Title, "Target (e.g. a media item id; a block: <folder> <yyyy-MM-dd> <h:mm:ss>):", "");
                    if (target == null)
                        return;
                    target = HostScheduleTarget.Parse((string)target) ?? target;
                    if (!action.CanDo(target, null))
                    {
                        MessageBox.Show(this, "The action can't be run on '" + target + "'.", action.Info.Title);
                        return;
                    }
                }
                action.Do(target, null);
                (target as IDisposable)?.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.GetBaseException().Message, action.Info.Title);
            }
        }

        /// <summary>
        /// The properties dialog of the media item whose id the user types.
        /// </summary>
        private void ShowItem()
        {
            var id = HostInputBox.Ask(this, "Media item", "Media item id:", "");
            uint db_id;
            if (id == null)
                return;
            if (!uint.TryParse(id, out db_id) || _host.MdbEngine.MdbGetById(db_id) == null)
                MessageBox.Show(this, "No media item '" + id + "'.", "Media item");
            else
                _host.MdbEngine.EditDbItem((int)Handle, (int)db_id);
        }

        /// <summary>
        /// Imports a text file as the host's file import would, up to storing it: the item goes
        /// through the point's preprocessors and the text to store is shown.
        /// </summary>
        private void ImportFile(string point)
        {
            using (var dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                var source = HostInputBox.Ask(this, point, "Source name:", Path.GetFileNameWithoutExtension(dialog.FileName));
                if (source == null)
                    return;
                var item = new DbImportItem
                {
                    Sender = "", Receiver = "", Name = Path.GetFileName(dialog.FileName), Subject = "",
                    Body = File.ReadAllText(dialog.FileName), AgencyName = source, AgencyCategory = "",
                    AgencyService = "", AgencyPriority = "", AgencyTag = "", Field1 = "", Field2 = "",
                    Field3 = "", Field4 = "", Field5 = "", Field6 = "", Date = File.GetLastWriteTime(dialog.FileName)
                };
                try
                {
                    item = _host.Preprocess(point, item, source);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.GetBaseException().Message, point);
                    return;
                }
                using (var view = new Form { Text = item.Name, Width = 600, Height = 400 })
                {
                    view.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = item.Body });
                    view.ShowDialog(this);
                }
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            foreach (var window in _host.Plugins.Select(p => p.Plugin).OfType<IWindowPlugin>())
            {
                if (!window.CanDestroyWindow())
                {
                    e.Cancel = true;
                    return;
                }
            }
            foreach (var window in _host.Plugins.Select(p => p.Plugin).OfType<IWindow>())
                window.DestroyWindow();
            foreach (var host_page in _host.Pages)
                host_page.Page.DestroyWindow();
            base.OnFormClosing(e);
        }
    }
}
