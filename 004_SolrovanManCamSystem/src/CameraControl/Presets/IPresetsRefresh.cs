using System;

namespace Solrovan.ManCamSystem.CameraControl.Presets
{
    /// <summary>
    /// Tells when the preset list was read again from the camera control.
    /// </summary>
    public interface IPresetsRefresh
    {
        event Action OnPresetsRefresh;
    }
}
