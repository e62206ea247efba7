using System.Collections.ObjectModel;
using CommonUtils.ModelProviders;
using Newtonsoft.Json;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Conditions;

namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions
{
    /// <summary>
    /// A named sequence of simple actions. Under an external condition it also says when it runs
    /// against the triggering element (at its begin or end, offset in seconds or percents of its
    /// length) and whether an overdue element still runs it.
    /// </summary>
    public class ActionSequenceConfig : BaseNamedModel
    {
        [JsonProperty]
        public ObservableCollection<SimpleActionConfig> SimpleActions { get; set; } = new ObservableCollection<SimpleActionConfig>();

        [JsonProperty]
        public bool ShowOnMainScreen { get; set; }

        [JsonProperty]
        public ExecuteType ExecuteType { get; set; }

        [JsonProperty]
        public OffsetType OffsetType { get; set; }

        [JsonProperty]
        public int Offset { get; set; }

        [JsonProperty]
        public EarlyCompletionType EarlyCompletionType { get; set; }

        public void ManualFirePropertyChanged(string property_name)
        {
            OnPropertyChanged(property_name);
        }
    }
}
