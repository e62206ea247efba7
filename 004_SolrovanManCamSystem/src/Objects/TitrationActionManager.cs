/*
 * Keeps the list of named titration actions and persists it under an actionsList node. That node
 * holds an ActionsCount value and one child node per action, named action_0, action_1 and so on.
 * TitrationAction's own Load and Save read and write each child.
 */
using System;
using System.Collections.Generic;

namespace Solrovan.ManCamSystem.Objects
{
    public class TitrationActionManager
    {
        public TitrationActionManager()
        {

        }

        public List<TitrationAction> Actions
        {
            get { return titrationActions; }
            set { titrationActions = value; }
        }

        List<TitrationAction> titrationActions = new List<TitrationAction>();

        string rootNodeName = "actionsList";
        string actionNodeName = "action";

        public void AddAction(TitrationAction action)
        {
            titrationActions.Add(action);
        }

        /// <summary>
        /// TitrationAction does not override Equals, so this removes only the given instance, not
        /// another action with the same fields.
        /// </summary>
        public void RemoveAction(TitrationAction action)
        {
            titrationActions.Remove(action);
        }

        /// <summary>
        /// Builds a new list on each read, in the same order as Actions; names may repeat.
        /// </summary>
        public List<string> ActionNames
        {
            get
            {
                List<string> names = new List<string>();
                foreach (TitrationAction item in titrationActions)
                {
                    names.Add(item.Name);
                }
                return names;
            }
        }

        /// <summary>
        /// Appends to the existing list. If the actionsList node is missing, nothing is loaded.
        /// </summary>
        public void Load(IValueContainer container)
        {
            if (container == null)
            {
                return;
            }
            IValueContainer actionParentContainer = container.FindNode(rootNodeName);
            if (actionParentContainer == null)
            {
                return;
            }
            int actionCount = System.Convert.ToInt32(actionParentContainer.GetValue("ActionsCount"));
            for (int i = 0; i < actionCount; i++)
            {
                string label = string.Format("{0}_{1}", actionNodeName, i);
                TitrationAction action = new TitrationAction();
                // If action_i cannot be found and FindNode yields null, TitrationAction.Load
                // returns at once, but an empty action is still added. The list therefore grows by
                // exactly ActionsCount.
                action.Load(actionParentContainer.FindNode(label));
                titrationActions.Add(action);
            }
        }

        public void Save(IValueContainer container)
        {
            if (container == null)
            {
                return;
            }
            // Creates the actionsList node on each save; if creation returns null, nothing is
            // written.
            IValueContainer actionParentContainer = container.CreateNode(rootNodeName, "");
            if (actionParentContainer == null)
            {
                return;
            }
            actionParentContainer.SetValue("ActionsCount", titrationActions.Count);
            for (int i = 0; i < titrationActions.Count; i++)
            {
                string label = string.Format("{0}_{1}", actionNodeName, i);
                TitrationAction action = titrationActions[i];
                IValueContainer actionContainer = actionParentContainer.CreateNode(label, "");
                action.Save(actionContainer);
            }
        }
    }

}
