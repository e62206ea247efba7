using Newtonsoft.Json;

namespace VisualRadioPlugin.BL.Models.Configs
{
    /// <summary>
    /// A scene's three configured transitions and which one the scene takes as its default when
    /// it is loaded.
    /// </summary>
    public class SceneTransitionConfig
    {
        public SceneSourceTransitionAction SceneLoadAction { get; set; }

        public SourceTransitionConfig Transition1 { get; set; } = new SourceTransitionConfig();

        public SourceTransitionConfig Transition2 { get; set; } = new SourceTransitionConfig();

        public SourceTransitionConfig Transition3 { get; set; } = new SourceTransitionConfig();
    }
}
