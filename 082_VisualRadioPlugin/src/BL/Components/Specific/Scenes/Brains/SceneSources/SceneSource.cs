/*
 * Pairs one scene source's settings with the video source config it uses, and keeps an event
 * manager that subclasses reach through the protected field.
 */
using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.Utils.EventManagers;

namespace VisualRadioPlugin.BL.Components.Specific.Scenes.Brains.SceneSources
{
    public class SceneSource
    {
        protected readonly ILocalEventManager EventManager;
        public SceneSourceConfig SceneSourceConfig { get; }
        public VideoSourceConfig VideoSourceConfig { get; }

        public SceneSource(ILocalEventManager event_manager, SceneSourceConfig scene_source_config, VideoSourceConfig video_source_config)
        {
            EventManager = event_manager;
            SceneSourceConfig = scene_source_config;
            VideoSourceConfig = video_source_config;
        }
    }
}
