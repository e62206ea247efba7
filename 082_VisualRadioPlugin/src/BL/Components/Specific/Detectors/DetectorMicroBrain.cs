using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.BL.Models.States.SceneStates;

namespace VisualRadioPlugin.BL.Components.Specific.Detectors
{
    /// <summary>
    /// One detector of the active scene: what the signal detector reports for it becomes the
    /// detector's state in the scene state, which the automatic source choice reads.
    /// </summary>
    public class DetectorMicroBrain
    {
        private readonly SceneState _sceneState;

        public DetectorConfig Config { get; }

        public SceneFullConfig SceneConfig { get; }

        public DetectorMicroBrain(DetectorConfig config, SceneFullConfig scene_config, SceneState scene_state)
        {
            Config = config;
            SceneConfig = scene_config;
            _sceneState = scene_state;
        }

        public bool ExternalDeviceIsActive
        {
            get => _sceneState.DetectorStates.TryGetValue(Config.Id, out var state) && state.IsActive;
            set
            {
                if (_sceneState.DetectorStates.TryGetValue(Config.Id, out var state))
                    state.IsActive = value;
            }
        }
    }
}
