using System.Collections.Generic;
using VisualRadioPlugin.BL.Models.Configs;

namespace VisualRadioPlugin.BL.Components.Specific.Mixers.Events
{
    /// <summary>
    /// Fills a title input's text fields (in order) and shows it on an overlay channel; with
    /// OverlayIn false the texts are only set.
    /// </summary>
    public class PlayLowerThirdParams : BaseMixerEventParams
    {
        public int VideoSourceId { get; }

        public int? Overlay { get; }

        public IReadOnlyList<string> Texts { get; }

        public bool OverlayIn { get; }

        public PlayLowerThirdParams(MixerConfig mixer_config, int video_source_id, int? overlay, IReadOnlyList<string> texts, bool overlay_in)
            : base(mixer_config)
        {
            VideoSourceId = video_source_id;
            Overlay = overlay;
            Texts = texts;
            OverlayIn = overlay_in;
        }
    }
}
