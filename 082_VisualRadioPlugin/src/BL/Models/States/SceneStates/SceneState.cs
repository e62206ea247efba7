using System.Collections.Generic;
using System.Linq;
using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.BL.Models.States.DetectorStates;

namespace VisualRadioPlugin.BL.Models.States.SceneStates
{
    /// <summary>
    /// The running state of the active scene: the source on air, the modes, the default
    /// transition, and the state of each of its detectors by detector id.
    /// </summary>
    public class SceneState
    {
        public SceneFullConfig SceneConfig { get; }

        public IReadOnlyDictionary<int, DetectorState> DetectorStates { get; }

        public int? ActiveSourceId { get; set; }

        public bool AutoMode { get; set; }

        public bool ShowGraphicsMode { get; set; }

        public bool ShowLowerThirdMode { get; set; }

        public bool EmergencyMode { get; set; }

        public bool PodCastEnabled { get; set; }

        public bool StreamEnabled { get; set; }

        public bool RecordEnabled { get; set; }

        public SourceTransitionConfig DefaultSourceTransition { get; set; }

        public SceneState(SceneFullConfig config)
        {
            SceneConfig = config;
            DetectorStates = config.DetectorConfigs.ToDictionary(x => x.Id, x => new DetectorState(x));
        }
    }
}
