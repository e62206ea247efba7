/*
 * Windows Forms user control that embeds the notification-sender editor (MainNsControl) as a child
 * window of a host and runs it through the plugin interfaces. SetSite passes the site's UniqueId
 * to the control's settings, and the same UniqueId tags every error logged here. CreateChildWnd
 * then reparents the control, SetWindowPosSize places it, and Shutdown saves settings before it
 * drops the site. Errors are logged, not rethrown, and CreateChildWnd reports a failure by
 * returning false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Solrovan.Plugins;
using Solrovan.ServicePlugins.NotifySender.Controls;
using Solrovan.Unisex;

namespace Solrovan.ServicePlugins.NotifySender
{
  public partial class NotifySender_Plugin : UserControl, IBasePlugin, IWindowPlugin, IWindow, IConfigMember, IConfigPart
   {
      IPluginSite PluginSite;

      public NotifySender_Plugin()
      {
         InitializeComponent();
      }

      #region IPlugin Members

      public void SetSite(IPluginSite site)
      {
         try
         {
            PluginSite = site;
            mainNsControl1.SetSettings(PluginSite.UniqueId);
         }
         catch (Exception ex)
         {
            NsCommon.Error(PluginSite.UniqueId, ex);
         }
      }

      public void Shutdown()
      {
         try
         {
            mainNsControl1.SaveSettings();
         }
         catch (Exception ex)
         {
            NsCommon.Error(PluginSite.UniqueId, ex);
         }
         // Cleared after saving, so the control keeps no reference to the host once it is shut
         // down.
         PluginSite = null;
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
            // Forces the window handle to exist before WindowRelator reparents it into the host's
            // window.
            CreateControl();
            WindowRelator.SetParent(this, parent_window);
         }
         catch (Exception ex)
         {
            NsCommon.Error(PluginSite.UniqueId, ex);
            return false;
         }

         return true;
      }

      public void DestroyWindow()
      {
         this.Dispose();
      }

      public void SetWindowPosSize(int x, int y, int cx, int cy)
      {
         Location = new Point(x, y);
         Size = new Size(cx, cy);
      }

      #endregion

      #region IConfigMember Members

      public void ConfigFinished()
      {
      }

      public bool ProcessConfig(string[] strings)
      {
         return true;
      }

      #endregion
   }
}
