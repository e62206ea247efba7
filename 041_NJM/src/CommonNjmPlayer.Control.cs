namespace NJM
{
    using NJM.Model;

    /// <summary>
    /// The player's commands. This type is the state of a player as it is sent between the
    /// player and its consoles; the commands act on the player itself, so here they change
    /// nothing, except the SJM settings, which this copy keeps.
    /// </summary>
    public partial class CommonNjmPlayer
    {
        private SjmPlayerSettings _sjmPlayerSettings;

        public void RefreshCurrentLayout()
        {
        }

        public void ClickButton(string button_id)
        {
        }

        public void Stop()
        {
        }

        public void StopDev(int dev_index)
        {
        }

        public void SetLayout(string layout_id)
        {
        }

        public void LoadLayout(ILayout layout)
        {
        }

        public void SetPage(string page_id)
        {
        }

        public void SetSliderPosition(float pos)
        {
        }

        public SjmPlayerSettings GetSjmPlayerSettings()
        {
            return _sjmPlayerSettings;
        }

        public void SetSjmPlayerSettings(SjmPlayerSettings settings)
        {
            _sjmPlayerSettings = settings;
        }
    }
}
