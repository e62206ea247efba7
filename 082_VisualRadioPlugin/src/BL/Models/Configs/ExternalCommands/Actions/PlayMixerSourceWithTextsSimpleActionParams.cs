using System.Collections.Generic;

namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions
{
    /// <summary>
    /// Fills a mixer title input (by name) with texts (player aliases replaced) and shows it on
    /// an overlay channel.
    /// </summary>
    public class PlayMixerSourceWithTextsSimpleActionParams : BaseSimpleActionParams, IMixerBaseAction
    {
        public int MixerId { get; set; }

        public string MixerSourceName { get; set; }

        public int? Overlay { get; set; }

        public List<string> Texts { get; set; } = new List<string>();
    }
}
