/*
 * Groups several SimpleTitrationAction steps under one named action tied to a device name. Load
 * and Save nest the steps as child nodes simpleAction_0, simpleAction_1 and so on beneath the
 * action's own values, and hand each step to its own Load and Save. Clone copies every step
 * deeply. PopFromEvent builds an unnamed action from the simple_action nodes of an incoming event.
 */
using System;
using System.Collections.Generic;

using Solrovan.Events;
using Solrovan.AirSchedule;

namespace Solrovan.ManCamSystem.Objects
{
    public class TitrationAction : ICloneable
    {
        public TitrationAction()
        {
        }

        public TitrationAction(string id)
        {
            actionId = id;
        }

        string actionId = string.Empty;
        public string Id
        {
            get { return actionId; }
            set { actionId = value; }
        }

        public string Name = string.Empty;
        public string DeviceName = string.Empty;
        public List<SimpleTitrationAction> SimpleActions = new List<SimpleTitrationAction>();

        string simpleActionNodeName = "simpleAction";


        /// <summary>
        /// Appends loaded steps to SimpleActions without clearing it. A missing simpleAction_i node
        /// is skipped, so the number of steps can come out below SimpleActionsCount.
        /// </summary>
        public void Load(IValueContainer container)
        {
            if (container == null)
            {
                return;
            }
            actionId = System.Convert.ToString(container.GetValue("Id"));
            this.Name = System.Convert.ToString(container.GetValue("Name"));
            this.DeviceName = System.Convert.ToString(container.GetValue("DeviceName"));
            int simpleActionsCount = System.Convert.ToInt32(container.GetValue("SimpleActionsCount"));
            for (int i = 0; i < simpleActionsCount; i++)
            {
                SimpleTitrationAction action = new SimpleTitrationAction();
                IValueContainer actionContainer = container.FindNode(string.Format("{0}_{1}", simpleActionNodeName, i));
                if (actionContainer != null)
                {
                    action.Load(actionContainer);
                    SimpleActions.Add(action);
                }
            }
        }

        public void Save(IValueContainer container)
        {
            if (container == null)
            {
                return;
            }
            container.SetValue("Id", actionId);
            container.SetValue("Name", this.Name);
            container.SetValue("DeviceName", this.DeviceName);
            // The count is written before the child nodes, so Load knows how many simpleAction_i
            // names to look for.
            container.SetValue("SimpleActionsCount", SimpleActions.Count);
            for (int i = 0; i < SimpleActions.Count; i++)
            {
                IValueContainer sActionContainer = container.CreateNode(string.Format("{0}_{1}", simpleActionNodeName, i), "");
                SimpleActions[i].Save(sActionContainer);
            }
        }

        public object Clone()
        {
            TitrationAction action = new TitrationAction(actionId);
            action.Name = this.Name;
            action.DeviceName = this.DeviceName;
            foreach (SimpleTitrationAction item in this.SimpleActions)
            {
                // Each step is cloned, so editing a step in the copy leaves this action's steps
                // untouched.
                action.SimpleActions.Add((SimpleTitrationAction)item.Clone());
            }
            return action;
        }
        
        /// <summary>
        /// Returns an action whose Id, Name and DeviceName stay empty; only the steps are filled
        /// in. Each simple_action child of the event becomes one step, in event order. The cmd
        /// value becomes the command and ctrl_id becomes the device id; other children are skipped.
        /// </summary>
        public static TitrationAction PopFromEvent(IEvent evt)
        {
            TitrationAction action = new TitrationAction();
            foreach (IValueContainer item in evt)
            {
                if (item.ContainerName != "simple_action")
                {
                    continue;
                }
                //<simple_action> </simple_action>
                SimpleTitrationAction newAction = new SimpleTitrationAction();
                foreach (IValue value in item.Values)
                {
                    if (value.Name == "cmd")
                    {
                        newAction.Cmd = Convert.ToString(value.Value);
                    }
                    if (value.Name == "ctrl_id")
                    {
                        // The device id is trimmed, while the command is kept exactly as written.
                        newAction.DeviceId = Convert.ToString(value.Value).Trim();
                    }
                }
                foreach (IValueContainer action_param in item)
                {
                    //<param></param>
                    if (action_param.ContainerName != "param")
                    {
                        continue;
                    }
                    string key = string.Empty;
                    string value = string.Empty;
                    // If a param node has several id or value entries, the last one wins. A
                    // missing entry leaves an empty string, so a param node with neither entry
                    // still adds an empty pair.
                    foreach (IValue p_value in action_param.Values)
                    {
                        if (p_value.Name == "id")
                            key = System.Convert.ToString(p_value.Value);
                        // The value is trimmed but the key is not, so a key with surrounding
                        // spaces is stored unchanged.
                        if (p_value.Name == "value")
                            value = System.Convert.ToString(p_value.Value).Trim();
                    }
                    newAction.Params.Add(new KeyValuePair<string, string>(key, value));
                }
                action.SimpleActions.Add(newAction);
            }
            return action;
        }
    }
}
