/*
 * Holds a snapshot of a Vmix scene brain's modes, active source and default transition, so it can
 * be applied again to this scene or another one.
 */
using VisualRadioPlugin.BL.Models.Configs;

namespace VisualRadioPlugin.BL.Components.Specific.Scenes.Brains
{
    public class VmixBrainTransientSceneState
    {
        public int SceneId { get; set; }
        public int? ActiveSourceId { get; set; }
        public bool EmergencyMode { get; set; }
        public bool AutoMode { get; set; }
        public bool ShowGraphicsMode { get; set; }
        public bool ShowLowerThirdMode { get; set; }
        public bool PodCastMode { get; set; }
        public SourceTransitionConfig DefaultSourceTransition { get; set; }
    }
}
