/*
 * Offers one shared export-category action to the "ScheduledTasks" extender point, with the
 * action's title and description read from a resource set. GetActionsFor ignores its argument. It
 * creates the static ExportCategoryAction on the first call and then returns a new one-element
 * list holding that same instance on every call. The action accepts any target. Its Do forwards to
 * DoProgressive with null as the third argument.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Resources;
using System.Text;
using ComponentWnd;
using D3API.Common.Plugin;
using D3API.Generic;
using D3API.Generic.GenericTask;
using Solrovan.Actions;
using Solrovan.Data;
using Solrovan.GenericCmn;
using Solrovan.Helpers;
using ImportFormatReader;
using Mdb.Canals.Plugins;
using Mdb.ADO;
using MDd.Canals.CSource;
using MdbTasks;
using NetHelpers;
using ServerModels.Models;
using TaskProgress;
using US = Update.Strings;
using Er = Solrovan.Messages.Errors;
using D3API.Common.Extensions;
using System.ComponentModel;
using Solrovan.Sys;
using Solrovan.Plugins;
using CommonHandlers;
using System.Collections;
using CommonForms;
using Solrovan.Esm.Core;
using D3API.Common.Helpers;
using CommonForms.TaskProgress;
using NetHelpers.Localized;
using Mdb.TaskProgress;

using Solrovan;
using Solrovan.Integration.Controller;

namespace Solrovan.Extenders
{
  [Extender("ScheduledTasks")]
  [NetHelpers.Localized.LocalizedDisplayName("Title", typeof(ExportCategoryAction), "Cmn.Resources.ExportCategoryExtender")]
  [Solrovan.Helpers.LocalizedDescription("Description", typeof(ExportCategoryAction), "Cmn.Resources.ExportCategoryExtender")]
    public class ExportCategoryActionExteder : BasePlugin, IActionExtender
  {

#region GetActionFor

    /// <summary>
    /// Set on the first GetActionsFor call and reused afterwards, so every extender instance hands
    /// out the same action object.
    /// </summary>
    static IAction SingletoneAction = null;

    /// <summary>
    /// The list is rebuilt on each call, but its single element is always the shared action.
    /// </summary>
    public IEnumerable<IAction> GetActionsFor(object any_object)
    {
      List<IAction> actions = null;
      actions = new List<IAction>();
      if (SingletoneAction == null)
          SingletoneAction = new ExportCategoryAction();
      actions.Add(SingletoneAction);
      GC.KeepAlive(this);
      return actions;
    }

#endregion
  }


    internal partial class ExportCategoryAction : IProgressiveAction, IActionDescription
    {
        static string _UID = "ExportCategory";
        #region translations

        /// <summary>
        /// Static initializers run in textual order, so this field must stay above _Title and
        /// _Description, which read from it.
        /// </summary>
        static ResourceManager resources = new ResourceManager("Cmn.Resources.ExportCategoryExtender", typeof(ExportCategoryAction).Assembly);

        static string _Title = resources.GetString("Title");
        static string _Description = resources.GetString("Description");
        #endregion
        #region IProgressiveAction Members
        public IActionDescription Info => this;
        /// <summary>
        /// No check is made: any target and arguments, null included, are accepted.
        /// </summary>
        public bool CanDo(object target, object arguments)
        {
            return true;
        }

    public void Do(object target, object arguments)
    {
        // Plain Do is the progressive path with null passed as the third argument.
        DoProgressive(target, arguments, null);
    }

    public string UID
    {
        get
        {
            return _UID;
        }
            // The identifier is fixed to "ExportCategory"; any assignment throws.
            set
            {
                throw new DigiException("Do not set UID for actions");
            }
    }
        public String Title => _Title;
    public string Description
    {
        get
        {
            return _Description;
        }
    }

#endregion
}

}
