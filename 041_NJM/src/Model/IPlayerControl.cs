/*
 * Lists the commands a player accepts: clicking buttons, stopping all or one device, changing
 * layout or page, and moving the slider.
 */
namespace NJM.Model
{
    public interface IPlayerControl
    {
        void RefreshCurrentLayout();
        void ClickButton(string button_id);
        void Stop();
        void StopDev(int dev_index);
        void SetLayout(string layout_id);
        void LoadLayout(ILayout layout);
        void SetPage(string page_id);
        void SetSliderPosition(float pos);
        /// <summary>
        /// These two read and replace the settings object as a whole.
        /// </summary>
        SjmPlayerSettings GetSjmPlayerSettings();
        void SetSjmPlayerSettings(SjmPlayerSettings settings);
    }
}
