/*
 * A dialog that lists, in a drop-down, every action that the action extenders of the given set
 * return. Each action is wrapped so the combo box can bind Id to its UID and show Title;
 * GetSelectedAction returns the wrapped action, or null when nothing is selected.
 */
using D3API;
using Solrovan;
using Solrovan.Actions;
using Solrovan.Plugins;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ScheduleHandler
{
  public partial class BlockHandlersSelector : Form
  {
    public BlockHandlersSelector(IExtenderSet extenders)
    {
      InitializeComponent();
      List<ActionWrapper> actions = new List<ActionWrapper>();
      var hndlExtenders = extenders.OfType<IActionExtender>();

      foreach (IActionExtender actExt in hndlExtenders)
      {
        List<IAction> acts = actExt.GetActionsFor(null).ToList();
        foreach (IAction act in acts)
          actions.Add(new ActionWrapper(act));
      }
      HandlersComboBox.DataSource = actions;
      HandlersComboBox.ValueMember = "Id";
      HandlersComboBox.DisplayMember = "Title";

    }
    public IAction GetSelectedAction()
    {
      ActionWrapper actWrapper = (ActionWrapper)HandlersComboBox.SelectedItem;
      if (actWrapper != null)
        return actWrapper.Action;
      return null;
    }
    /// <summary>
    /// Exposes an action's UID and title as named properties, which the combo box binding needs.
    /// </summary>
    public class ActionWrapper
    {
      IAction action;
      public ActionWrapper(IAction action)
      {
        this.action = action;
      }
      public string Id
      {
        get { return action.Info.UID; }
      }
      public string Title
      {
        get { return action.Info.Title; }
      }
      public IAction Action
      {
        get { return action; }
      }
    }
  }
}
