using System.Collections.ObjectModel;
using CommonUtils.ModelProviders;
using Newtonsoft.Json;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions;

namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Conditions
{
    /// <summary>
    /// A condition on the element the player starts (any element, first or last of its block):
    /// block and element media types and user attributes ("key=value"), each checked where set.
    /// Of the fulfilled conditions of a group only those of the highest priority run their
    /// sequences.
    /// </summary>
    public class ExternalConditionConfig : BaseNamedModel
    {
        [JsonProperty]
        public ExternalConditionType Type { get; set; }

        [JsonProperty]
        public string Group { get; set; } = string.Empty;

        [JsonProperty]
        public int Priority { get; set; }

        [JsonProperty]
        public BlockMediaType? BlockMediaType { get; set; }

        [JsonProperty]
        public string BlockAttribute { get; set; }

        [JsonProperty]
        public MediaType? ElementMediaType { get; set; }

        [JsonProperty]
        public string ElementAttribute { get; set; }

        [JsonProperty]
        public ObservableCollection<ActionSequenceConfig> SequenceConfigs { get; set; } = new ObservableCollection<ActionSequenceConfig>();
    }
}
