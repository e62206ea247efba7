using System;
using System.Drawing;
using System.Windows.Forms;
using Solrovan.Events;
using Solrovan.Plugins;
using Solrovan.Unisex;

namespace Solrovan.ServicePlugins.NotifyMonitor
{
	/// <summary>
	/// Notify Monitor plug-in: a window with the NotifyMonitor control that is handed every
	/// notification on the event bus. Its presets are kept in SYSTEM\NotifyMonitorSettings.xml
	/// (MonitorCommon), read at SetSite and written at Shutdown.
	/// </summary>
	public class NotifyMonitor_Plugin : UserControl, IBasePlugin, IWindowPlugin, IWindow, IConfigMember, IConfigPart, IEventEndPoint
	{
		IPluginSite PluginSite;
		IEventServerConnection EventSubscription;
		readonly Controls.NotifyMonitor Monitor;

		public NotifyMonitor_Plugin()
		{
			Monitor = new Controls.NotifyMonitor { Dock = DockStyle.Fill, Name = "notifyMonitor1" };
			Size = Monitor.Size;
			Controls.Add(Monitor);
		}

		#region IPlugin Members

		public void SetSite(IPluginSite site)
		{
			PluginSite = site;
			try
			{
				Monitor.SetSettings(PluginSite.UniqueId, MonitorCommon.LoadSettings(PluginSite.UniqueId));
			}
			catch (Exception ex)
			{
				MonitorCommon.Error(PluginSite.UniqueId, ex);
			}
			EventSubscription = EventManager.Connect(this, "NotifyMonitor");
			// Every event of every sender to every receiver.
			EventSubscription.Subscribe(null, null, null);
		}

		public void Shutdown()
		{
			EventSubscription.Disconnect();
			EventSubscription = null;
			try
			{
				// The unsaved edits are kept as the temporary preset.
				Monitor.SaveSettings(true);
			}
			catch (Exception ex)
			{
				MonitorCommon.Error(PluginSite.UniqueId, ex);
			}
			PluginSite = null;
		}

		#endregion

		#region IEventEndPoint Members

		public string EventEndPointName { get { return PluginSite.UniqueId; } }

		public bool OnAcceptEvent(IEvent evt)
		{
			return true;
		}

		public IEvent OnEvent(IEvent incoming)
		{
			Monitor.AddNotify(incoming);
			return null;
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
			catch (Exception ex)
			{
				MonitorCommon.Error(PluginSite.UniqueId, ex);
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
