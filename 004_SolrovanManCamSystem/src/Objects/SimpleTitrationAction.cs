/*
 * Holds one device command: an id, a name, a target device id, a command string and an ordered
 * list of key-value parameters. Load and Save mirror each other over a value container. They
 * handle the scalar values plus a ParamsCount and one child node per parameter, named param_0,
 * param_1 and so on. Clone copies all of this into a new instance.
 */
using System;
using System.Collections.Generic;

namespace Solrovan.ManCamSystem.Objects
{
    public class SimpleTitrationAction : ICloneable
    {
        public SimpleTitrationAction()
        {
        }

        public SimpleTitrationAction(string id)
        {
            actionId = id;
        }

        string actionId = string.Empty;
        public string Id
        {
            get { return actionId; }
            set { actionId = value; }
        }

        string name = string.Empty;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        string deviceId = string.Empty;
        public string DeviceId
        {
            get { return deviceId; }
            set { deviceId = value; }
        }

        string cmd = string.Empty;
        public string Cmd
        {
            get { return cmd; }
            set { cmd = value; }
        }

        /// <summary>
        /// Keys are not required to be unique; a list of pairs keeps both the order and any
        /// duplicates.
        /// </summary>
        List<KeyValuePair<string, string>> actionParams = new List<KeyValuePair<string, string>>();
        public List<KeyValuePair<string, string>> Params
        {
            get { return actionParams; }
            set { actionParams = value; }
        }

        string paramNodeName = "param";

        /// <summary>
        /// Overwrites the scalar fields but appends to Params without clearing it, so loading into
        /// an instance that already has parameters keeps the old ones in front. A ParamsCount that
        /// reads as null converts to 0, and no parameters are loaded.
        /// </summary>
        public void Load(IValueContainer container)
        {
            if (container == null)
            {
                return;
            }
            actionId = System.Convert.ToString(container.GetValue("Id"));
            name = System.Convert.ToString(container.GetValue("Name"));
            deviceId = System.Convert.ToString(container.GetValue("DeviceId"));
            cmd = System.Convert.ToString(container.GetValue("Cmd"));
            int paramsCount = System.Convert.ToInt32(container.GetValue("ParamsCount"));
            for (int i = 0; i < paramsCount; i++)
            {
                IValueContainer paramContainer = container.FindNode(string.Format("{0}_{1}", paramNodeName, i));
                // A missing param_i node is skipped, so the loaded list can be shorter than
                // ParamsCount and later parameters move down to lower positions.
                if (paramContainer != null)
                {
                    string key = System.Convert.ToString(paramContainer.GetValue(string.Format("Key")));
                    string value = System.Convert.ToString(paramContainer.GetValue(string.Format("Value")));
                    actionParams.Add(new KeyValuePair<string, string>(key, value));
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
            container.SetValue("Name", name);
            container.SetValue("DeviceId", deviceId);
            container.SetValue("Cmd", cmd);
            container.SetValue("ParamsCount", actionParams.Count);
            for (int i = 0; i < actionParams.Count; i++)
            {
                KeyValuePair<string, string> param = actionParams[i];
                // Creates a param_i node whose index matches the list position, so Load restores
                // the same order.
                IValueContainer paramContainer = container.CreateNode(string.Format("{0}_{1}", paramNodeName, i), "");
                paramContainer.SetValue("Key", param.Key);
                paramContainer.SetValue("Value", param.Value);
            }
        }

        public object Clone()
        {
            SimpleTitrationAction action = new SimpleTitrationAction(actionId);
            action.Name = Name;
            action.DeviceId = DeviceId;
            action.Cmd = Cmd;
            // Each pair is a struct of strings, so the clone's list is independent of this one
            // even though the string values are shared.
            action.Params.AddRange(actionParams);
            return action;
        }
    }
}
