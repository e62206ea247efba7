/*
 * Holds the active scene configuration and raises a change notification for SceneConfig only when
 * the assigned value differs by Equals.
 */
using CommonUtils;
using VisualRadioPlugin.BL.Models.Configs;

namespace VisualRadioPlugin.BL.Components.Common
{
    public class ConfigComponent : BaseNotifier
    {
        private SceneConfig _sceneConfig;

        public SceneConfig SceneConfig
        {
            get => _sceneConfig;
            set
            {
                if (Equals(value, _sceneConfig))
                {
                    return;
                }

                _sceneConfig = value;
                OnPropertyChanged(nameof(SceneConfig));
            }
        }
    }
}
