using System;
using System.Linq;
using System.Windows.Forms;
using Solrovan.ManCamSystem.Objects;
using Solrovan.Plugins;
using Solrovan.Sys;
using Solrovan.Unisex;

namespace Solrovan.ManCamSystem.CaptionManager
{
    /// <summary>
    /// The captions plug-in: runs the caption manager (bus end point "CaptionManagerPlugin") over
    /// its caption settings, kept in the host, once the config is read, and shows the sequence
    /// rules for editing beside the caption actions, which are dragged from there onto a rule. Config lines "device &lt;device name&gt; &lt;module name&gt;" name the CG
    /// driver module that plays the actions of each device.
    /// </summary>
    public class CaptionManagerPlugin : UserControl, IBasePlugin, IWindowPlugin, IConfigMember, IConfigPart
    {
        private IPluginSite PluginSite;
        private CaptionSettings Settings = new CaptionSettings();
        private CaptionManager CaptionMan;

        public CaptionManagerPlugin()
        {
            CaptionMan = new CaptionManager(Settings);
        }

        public void SetSite(IPluginSite environment)
        {
            PluginSite = environment;

            Settings.SetSitePersist((IPluginSitePersist)environment);
            Settings.Load();

            var actions = new ListView { Name = "ActionsListView", Dock = DockStyle.Right, Width = 330, View = View.Details, FullRowSelect = true };
            actions.Columns.Add("Caption action", 110);
            actions.Columns.Add("Device", 80);
            actions.Columns.Add("Text", 130);
            foreach (var action in Settings.ActionManager.Actions)
            {
                var text = string.Join("; ", action.SimpleActions.SelectMany(a => a.Params).Select(p => p.Key + "=" + p.Value));
                actions.Items.Add(new ListViewItem(new[] { action.Name, action.DeviceName, text }) { Tag = action });
            }
            actions.ItemDrag += (s, e) => actions.DoDragDrop(((ListViewItem)e.Item).Tag, DragDropEffects.Move);

            Controls.Add(new SequenceSettingsDlg(Settings) { Dock = DockStyle.Fill });
            Controls.Add(actions);
        }

        public void Shutdown()
        {
            Settings.Save();
            CaptionMan.Deactivate();
            PluginSite = null;
        }

        public bool CreateChildWnd(object parent_window)
        {
            try
            {
                WindowRelator.SetParent(this, parent_window);
            }
            catch (Exception exception)
            {
                DebugLog.DoDbgLog("CaptionManagerPlugin", "MSG", string.Format("Component initialization error: {0}\n{1}", exception.Message, exception.StackTrace), EVT_LOG_TYPE.EVT_LOG_ERROR);
                return false;
            }
            return true;
        }

        public void SetWindowPosSize(int x, int y, int cx, int cy)
        {
            SetBounds(x, y, cx, cy);
        }

        public bool CanDestroyWindow()
        {
            return true;
        }

        public void DestroyWindow()
        {
            Dispose();
        }

        public bool ProcessConfig(string[] strings)
        {
            if (strings[0].ToLower() == "device")
            {
                Settings.DevicesMap[strings[1]] = strings[2];
            }
            return true;
        }

        public void ConfigFinished()
        {
            CaptionMan.Activate();
        }
    }
}
