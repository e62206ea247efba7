// Stand-in for the native host's media item properties dialog: a tab for each "ElemProperties"
// page, created for the dialog and given the item, and a tab of the item's values from the
// "MediaElemFields" providers. OK checks and takes each page's values, then the providers save.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Solrovan;
using Solrovan.ExtProperty;
using Solrovan.Plugins;

namespace Host
{
    public static class HostItemProperties
    {
        /// <summary>
        /// True when the user confirms the item; with no pages and no fields there is nothing to
        /// show and the item is taken as it is.
        /// </summary>
        public static bool Show(PluginHost host, IWin32Window owner, IMediaElem elem)
        {
            IExtenderSet fields_set;
            host.ExtenderSets.TryGetValue("MediaElemFields", out fields_set);
            var providers = fields_set?.OfType<IExtPropertyProvider>().ToList() ?? new List<IExtPropertyProvider>();
            if (!host.ExtenderSets.ContainsKey("ElemProperties") && providers.Count == 0)
                return true;
            var set = host.DefineExtensionPoint("ElemProperties", typeof(IPropertyWnd)).CreateExtenders("ElemProperties");
            var pages = set.OfType<IPropertyWnd>().ToList();
            using (var form = new Form { Text = elem.Name + " (" + elem.DbId + ")", Width = 640, Height = 480, StartPosition = FormStartPosition.CenterParent })
            {
                var tabs = new TabControl { Dock = DockStyle.Fill };
                var ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
                form.Controls.Add(tabs);
                form.Controls.Add(ok);
                ok.Click += (s, e) =>
                {
                    if (pages.All(p => p.ValidateObject(elem)))
                        form.DialogResult = DialogResult.OK;
                };
                // The pages are created inside the dialog: its and the tab control's handles come first.
                _ = form.Handle;
                _ = tabs.Handle;
                foreach (var page in pages.ToList())
                {
                    var tab = new TabPage(page.PageName ?? page.PageId);
                    tabs.TabPages.Add(tab);
                    // The native dialog gave its pages a window handle. A page that can't be
                    // created (e.g. WPF under Mono) stays an empty tab.
                    bool created;
                    try
                    {
                        created = page.CreateChildWnd((int)tab.Handle);
                    }
                    catch (Exception ex)
                    {
                        host.Errors.Add($"ElemProperties: {page.GetType().FullName}: {ex.GetBaseException().Message}");
                        created = false;
                    }
                    if (!created)
                    {
                        tab.Text += " (failed)";
                        pages.Remove(page);
                        continue;
                    }
                    page.SetWindowPosSize(0, 0, tab.ClientSize.Width, tab.ClientSize.Height);
                    page.ObjectToGui(elem);
                }
                var values = new ListView { View = View.Details, Dock = DockStyle.Fill, Name = "fields" };
                values.Columns.Add("Field", 200);
                values.Columns.Add("Value", 400);
                foreach (var provider in providers)
                {
                    provider.Load(elem);
                    foreach (var info in provider.Properties)
                        values.Items.Add(new ListViewItem(new[] { info.UserName ?? info.UID, System.Convert.ToString(provider.GetProperty(elem, info)) }));
                }
                var fields = new TabPage("Fields");
                fields.Controls.Add(values);
                tabs.TabPages.Add(fields);

                bool done = form.ShowDialog(owner) == DialogResult.OK && pages.All(p => p.GuiToObject(elem));
                if (done)
                    foreach (var provider in providers)
                        provider.SaveExternal(elem);
                foreach (var page in pages)
                    page.DestroyWindow();
                set.Shutdown();
                return done;
            }
        }
    }
}
