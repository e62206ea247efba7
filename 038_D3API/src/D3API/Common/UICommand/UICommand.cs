using Solrovan.UICommands;

namespace D3API.Common.UICommand
{
    /// <summary>
    /// Base of a UI command (the label of an action in a menu) in a group of commands.
    /// </summary>
    public abstract class UICommand : IUICommand
    {
        protected UICommand(string group)
        {
            Group = group;
        }

        public string Group { get; private set; }

        public abstract string GetDisplayNameForActionTarget(object target, object arguments);
    }
}
