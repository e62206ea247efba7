/*
 * Connects the ProStream integration to the host. The host passes in its site and sends config
 * lines through ProcessConfig. It then calls ConfigFinished, which builds and activates the
 * manager using the site's unique id. This order matters because ConfigFinished reads PluginSite
 * and Shutdown uses PluginManager.
 */
using NetHelpers.Localized;
using Solrovan.Helpers;
using Solrovan.Properties;
using Solrovan.Plugins;

namespace Solrovan
{
	[LocalizedDisplayName("ComponentNameStr", typeof(Resource))]
	[LocalizedDescription("DescriptionStr", typeof(Resource))]
	[LocalizedHelpURI("HelpStr", typeof(Resource))]
	public class ProStreamPlugin : IBasePlugin, IConfigMember, IConfigPart
	{
		#region Members

		/// <summary>
		/// Plugin environment
		/// </summary>
		private IPluginSite PluginSite;

		/// <summary>
		/// Plugin manager
		/// </summary>
		private ProStreamPluginManager PluginManager;

		/// <summary>
		/// Plugin parameters
		/// </summary>
		private ProStreamParams ProStreamParam = new ProStreamParams();

		#endregion

		public ProStreamPlugin()
		{
		}

			#region IBasePlugin implementation

		public void SetSite(IPluginSite environment)
		{
			PluginSite = environment;
		}

		public void Shutdown()
		{
			PluginManager.Deactivate();
			PluginSite = null;
		}

		#endregion

		#region IConfigMember implementation

		public bool ProcessConfig(string[] strings)
		{
			ProStreamParam.LoadParams(strings);
			// Every line is accepted, including ones with unrecognized keys.
			return true;
		}

		#endregion

		#region IConfigPart implementation

		public void ConfigFinished()
		{
			PluginManager = new ProStreamPluginManager(PluginSite.UniqueId, ProStreamParam);
			PluginManager.Activate();
		}

		#endregion
	}
}
