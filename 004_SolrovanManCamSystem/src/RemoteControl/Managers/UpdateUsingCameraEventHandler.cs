using Solrovan.ManCamSystem.Objects;

namespace Solrovan.ManCamSystem.RemoteControl.Managers
{
    /// <summary>
    /// The camera state came from the scene manager; has_changed tells a new active scene.
    /// </summary>
    public delegate void UpdateUsingCameraEventHandler(UsingCamera camera, bool has_changed);
}
