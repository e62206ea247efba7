using System;
using Solrovan;

namespace D3API.Common.BlockHandler
{
    /// <summary>
    /// A block handler as set for a block: the action (by id), the arguments it runs with, the
    /// user's name for it and whether it is on. Saved as values ActionID, UserName, ActionTitle,
    /// Description, Enabled and the arguments in the child node "Argument".
    /// </summary>
    public class ActionWithArgument : ICloneable
    {
        public string ActionID { get; set; }
        public string UserName { get; set; }
        public string ActionTitle { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public object ActionArgument { get; set; }

        /// <summary>
        /// The arguments are cloned too.
        /// </summary>
        public object Clone()
        {
            var copy = (ActionWithArgument)MemberwiseClone();
            copy.ActionArgument = (ActionArgument as ICloneable)?.Clone() ?? ActionArgument;
            return copy;
        }

        public void Save(IValueContainer node)
        {
            node.SetValue("ActionID", ActionID);
            node.SetValue("UserName", UserName);
            node.SetValue("ActionTitle", ActionTitle);
            node.SetValue("Description", Description);
            node.SetValue("Enabled", Enabled);
            (ActionArgument as IVCSerializable)?.SaveTo(node.CreateNode("Argument", ""), null);
        }

        /// <summary>
        /// The handler that create makes for the saved action id, with the saved values; null when
        /// create knows no such action.
        /// </summary>
        public static ActionWithArgument Load(IValueContainer node, Func<string, ActionWithArgument> create)
        {
            var action = create(Convert.ToString(node.GetValue("ActionID")));
            if (action == null)
                return null;
            action.UserName = Convert.ToString(node.GetValue("UserName") ?? action.UserName);
            action.Enabled = Convert.ToBoolean(node.GetValue("Enabled") ?? action.Enabled);
            var argument = node.FindNode("Argument");
            if (argument != null)
                (action.ActionArgument as IVCDeserializable)?.LoadFrom(argument);
            return action;
        }
    }
}
