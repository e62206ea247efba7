using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;

namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions
{
    public static class ExternalActionConfigExtension
    {
        /// <summary>
        /// Copies what an external action's editor edits: id, name, main screen flag, and copies of
        /// the simple actions (their parameters as JSON), so that the two sequences share no action.
        /// </summary>
        public static ActionSequenceConfig UpdateFrom(ActionSequenceConfig dst, ActionSequenceConfig src)
        {
            dst.Id = src.Id;
            dst.Name = src.Name;
            dst.ShowOnMainScreen = src.ShowOnMainScreen;
            dst.SimpleActions = new ObservableCollection<SimpleActionConfig>(src.SimpleActions.Select(x => new SimpleActionConfig
            {
                Id = x.Id,
                Type = x.Type,
                ActionParamsJson = x.ActionParams == null ? x.ActionParamsJson : JsonConvert.SerializeObject(x.ActionParams)
            }));
            return dst;
        }
    }
}
