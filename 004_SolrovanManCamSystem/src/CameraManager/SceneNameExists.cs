using Solrovan.ManCamSystem.Objects;

namespace Solrovan.ManCamSystem.CameraManager
{
    /// <summary>
    /// Asks whether another scene already has the edited scene's name.
    /// </summary>
    public delegate bool SceneNameExists(ISceneItem sceneItem);
}
