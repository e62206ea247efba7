/*
 * Adds two schedule actions to the item context menus of the media database and the schedule: an
 * add-announce action and an Excel export action, each wrapped in a UI command whose menu text is
 * the action's title. The action list is built on the first request and then cached in a static
 * field, so the export action keeps the user-scope settings node of whichever plugin instance
 * asked first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using D3API.Common.Action;
using D3API.Common.Plugin;
using D3API.Common.UICommand;
using Solrovan;
using Solrovan.Actions;
using Solrovan.AirSchedule;
using Solrovan.Plugins.AnnounceComposerIntegration.Extenders;
using Solrovan.Plugins.AnnounceComposerIntegration.Properties;
using Solrovan.Sys;
using Solrovan.UICommands;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace Solrovan.Plugins.AnnounceComposerIntegration
{
	[Extender("Mdb.ItemContextMenu")]
	[Extender("Schedule.ItemContextMenu")]
	public class AnnounceComposerIntegrationMenu : BasePlugin, IUICommandExtender, IActionExtender
	{
		private const SettingsScope UserSettingsScope = SettingsScope.User;

		private static List<IAction> _actions;

		public IEnumerable<IAction> GetActionsFor(object any_object)
		{
			List<IAction> list = _actions;
			if (list == null)
			{
				list = new List<IAction>();
				list.Add(new OpenAddAnnounceAction());
				list.Add(new OpenComposerXlsExportAction(((IPluginSitePersist)base.Site).GetSettingsNode(UserSettingsScope)));
				_actions = list;
			}
			return list;
		}

		public IUICommand GetUICommandForAction(IAction action)
		{
			if (action is OpenComposerXlsExportAction || action is OpenAddAnnounceAction)
			{
				return new OpenAnnounceComposerIntegrationUiCommand(action, null);
			}
			// Any other action gets no command from this extender.
			return null;
		}
	}
}
