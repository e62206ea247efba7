using Solrovan.ManCamSystem.Objects.Driver;

namespace Solrovan.ManCamSystem.CameraControl.Presets
{
    /// <summary>
    /// Finds a camera by its id (null when none has it).
    /// </summary>
    public interface ICameraSearch
    {
        ICamera FindCamera(string id);
    }
}
