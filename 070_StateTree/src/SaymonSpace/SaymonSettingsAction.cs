using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Solrovan;
using Solrovan.Actions;
using Solrovan.Plugins;
using StateTree.Properties;

namespace StateTree.SaymonSpace
{
    /// <summary>
    /// The SAYMON connector's menu entry: the address of the SAYMON server, its auth token, the
    /// object under which the tree's objects are made and the class they are made of, kept in the
    /// extender's plug-in settings node and edited in a property grid. OK is refused while one of
    /// them is empty.
    /// </summary>
    public class SaymonSettingsAction : IAction, IActionDescription
    {
        private readonly IPluginSitePersist persist;

        /// <summary>
        /// Raised when changed settings have been kept.
        /// </summary>
        public event Action OnSaved;

        public SaymonSettingsAction(IPluginSitePersist persist)
        {
            this.persist = persist;
            Load();
        }

        public string RootUrl { get; set; }
        public string AuthToken { get; set; }
        public string ObjectId { get; set; }
        public string NestedObjectClassId { get; set; }

        [Browsable(false)]
        public IActionDescription Info { get { return this; } }

        [Browsable(false)]
        public string UID { get { return "SaymonSettingsAction"; } }

        [Browsable(false)]
        public string Title { get { return Resources.SaymonActionTitle; } }

        [Browsable(false)]
        public string Description { get { return Resources.SaymonActionDescription; } }

        /// <summary>
        /// What is missing, or null when the settings can be used.
        /// </summary>
        public string Check()
        {
            if (string.IsNullOrEmpty(RootUrl))
                return Resources.RootUrlCannotBeEmpty;
            if (string.IsNullOrEmpty(AuthToken))
                return Resources.AuthTokenCannotBeEmpty;
            if (string.IsNullOrEmpty(ObjectId))
                return Resources.ObjectIdCannotBeEmpty;
            if (string.IsNullOrEmpty(NestedObjectClassId))
                return Resources.NestedObjectClassIdCannotBeEmpty;
            return null;
        }

        public bool CanDo(object target, object arguments)
        {
            return true;
        }

        /// <summary>
        /// Shows the settings; OK keeps them, Cancel takes back what was edited.
        /// </summary>
        public void Do(object target, object arguments)
        {
            using (var form = new Form { Text = Title, ClientSize = new Size(400, 300), StartPosition = FormStartPosition.CenterParent })
            {
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 30, FlowDirection = FlowDirection.RightToLeft };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var ok = new Button { Text = "OK" };
                ok.Click += (s, e) =>
                {
                    string error = Check();
                    if (error != null)
                        MessageBox.Show(form, error, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                        form.DialogResult = DialogResult.OK;
                };
                buttons.Controls.AddRange(new Control[] { cancel, ok });
                form.Controls.Add(new PropertyGrid { SelectedObject = this, Dock = DockStyle.Fill });
                form.Controls.Add(buttons);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() != DialogResult.OK)
                {
                    Load();
                    return;
                }
                Save();
                if (OnSaved != null)
                    OnSaved();
            }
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
            RootUrl = node.GetValue("RootUrl") as string;
            AuthToken = node.GetValue("AuthToken") as string;
            ObjectId = node.GetValue("ObjectId") as string;
            NestedObjectClassId = node.GetValue("NestedObjectClassId") as string;
        }

        private void Save()
        {
            var node = Node;
            if (node == null)
                return;
            node.SetValue("RootUrl", RootUrl);
            node.SetValue("AuthToken", AuthToken);
            node.SetValue("ObjectId", ObjectId);
            node.SetValue("NestedObjectClassId", NestedObjectClassId);
        }
    }
}
