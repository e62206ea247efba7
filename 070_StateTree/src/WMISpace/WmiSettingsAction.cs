using System;
using System.ComponentModel;
using System.Windows.Forms;
using Solrovan;
using Solrovan.Actions;
using Solrovan.Plugins;
using StateTree.Properties;

namespace StateTree.WMISpace
{
    /// <summary>
    /// The "WMI settings" menu entry: the settings of the WMI export (kept in the extender's
    /// plug-in settings node), edited in a property grid, and the export's error state, which the
    /// WMI subscribers set.
    /// </summary>
    public class WmiSettingsAction : IAction, IWmiSettings, IWmiError
    {
        private readonly IPluginSitePersist persist;

        public WmiSettingsAction(IPluginSitePersist persist)
        {
            this.persist = persist;
            Info = new WmiActionDescription("WmiSettingsAction", Resources.WmiActionTitle, Resources.WmiActionDescription);
            Load();
        }

        [Browsable(false)]
        public IActionDescription Info { get; private set; }

        public string RootDynamic { get; set; } = "Dynamic";
        public bool UseStaticRoot { get; set; }
        public string RootStatic { get; set; } = "Static";

        /// <summary>
        /// Days that log rows are kept under the static root.
        /// </summary>
        public int StaticStorageTime { get; set; } = 7;

        public bool IsActive { get; set; }

        [Browsable(false)]
        public bool Error { get; set; }

        [Browsable(false)]
        public WmiErrorType WmiErrorType { get; set; }

        public bool CanDo(object target, object arguments)
        {
            return true;
        }

        /// <summary>
        /// Shows the settings; OK keeps them.
        /// </summary>
        public void Do(object target, object arguments)
        {
            using (var form = new Form { Text = Info.Title, Width = 400, Height = 300, StartPosition = FormStartPosition.CenterParent })
            {
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(new PropertyGrid { SelectedObject = this, Dock = DockStyle.Fill });
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                if (form.ShowDialog() == DialogResult.OK)
                    Save();
            }
        }

        /// <summary>
        /// Keeps the settings when the extender shuts down.
        /// </summary>
        public void Close()
        {
            Save();
        }

        private IValueContainer Node
        {
            get { return persist == null ? null : persist.GetSettingsNode(SettingsScope.Plugin); }
        }

        private void Load()
        {
            var node = Node;
            if (node == null)
                return;
            RootDynamic = node.GetValue("RootDynamic") as string ?? RootDynamic;
            RootStatic = node.GetValue("RootStatic") as string ?? RootStatic;
            UseStaticRoot = Convert.ToBoolean(node.GetValue("UseStaticRoot") ?? UseStaticRoot);
            StaticStorageTime = Convert.ToInt32(node.GetValue("StaticStorageTime") ?? StaticStorageTime);
            IsActive = Convert.ToBoolean(node.GetValue("IsActive") ?? IsActive);
        }

        private void Save()
        {
            var node = Node;
            if (node == null)
                return;
            node.SetValue("RootDynamic", RootDynamic);
            node.SetValue("RootStatic", RootStatic);
            node.SetValue("UseStaticRoot", UseStaticRoot);
            node.SetValue("StaticStorageTime", StaticStorageTime);
            node.SetValue("IsActive", IsActive);
        }
    }
}
