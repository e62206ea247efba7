/*
 * Combines identity, playback control and remote state with the player's layouts, current page,
 * playing buttons, slider, PFL and air devices.
 */
using System.Collections.Generic;

namespace NJM.Model
{
    public interface IPlayer : INamedUnique, IPlayerControl, IRemoteObject
    {
        IEnumerable<ILayoutInfo> Data { get; }
        ILayout CurrentLayout { get; set; }
        string CurrentPageId { get; set; }
        IPlayingState PlayingButtons { get; set; }
        float SliderPosition { get; set; }
        bool NeedToRefresh { get; set; }
        bool IsPFL { get; set; }
        IEnumerable<AirDeviceInfo> AirDevices { get; set; }
        string PFLDevice { get; set; }
        /// <summary>
        /// Takes the editor-mode flag as a plain argument.
        /// </summary>
        void SetNjmEditorMode(bool mode);
    }
}
