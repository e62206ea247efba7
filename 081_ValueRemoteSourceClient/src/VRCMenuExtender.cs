using System;
using System.Collections.Generic;
using D3API.Common.Plugin;
using Solrovan.Actions;
using Solrovan.Plugins;
using ValueRemoteSource.Client.Helpers;
using ValueRemoteSource.Client.Properties;
using ValueRemoteSource.Client.View;
using ValueRemoteSource.Client.ViewModel;

namespace ValueRemoteSource.Client
{
	/// <summary>
	/// Main menu entry that opens the ValueRemoteSource settings dialog (ConfigurationViewModel),
	/// which talks to the service (016's VRCServicePlugin) at the port kept in the kernel
	/// settings. At most one dialog is open; a second click brings it to the front.
	/// </summary>
	[Extender("MainMenu")]
	public class VRCMenuExtender : BasePlugin, IActionExtender, IAction, IActionDescription
	{
		static ConfigurationViewModel _viewModel;

		public IEnumerable<IAction> GetActionsFor(object target)
		{
			return new IAction[] { this };
		}

		public IActionDescription Info
		{
			get { return this; }
		}

		public string UID
		{
			get { return "VRCMenuExtender.UID"; }
		}

		public string Title
		{
			get { return Resources.MenuVRCConfiguration; }
		}

		public string Description
		{
			get { return string.Empty; }
		}

		public bool CanDo(object target, object arguments)
		{
			return true;
		}

		public void Do(object target, object arguments)
		{
			if (_viewModel == null)
			{
				var persist = (IPluginSitePersist)Site;
				long port = PortNumberGetter.GetPortNumberClient(persist.GetSettingsNode(SettingsScope.Kernel));
				_viewModel = new ConfigurationViewModel(new ConfigurationWindow(), port, persist.GetSettingsNode(SettingsScope.UserMachine));
				_viewModel.ViewCore.Closed += CloseEventHandler;
				_viewModel.Show();
			}
			else
				_viewModel.Focus();
		}

		void CloseEventHandler(object sender, EventArgs ea)
		{
			if (_viewModel == null)
				return;
			_viewModel.ViewCore.Closed -= CloseEventHandler;
			_viewModel = null;
		}

		protected override void OnShutdown()
		{
			if (_viewModel != null)
				_viewModel.CloseWindow(false);

			base.OnShutdown();
		}
	}
}
