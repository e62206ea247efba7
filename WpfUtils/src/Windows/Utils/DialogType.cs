namespace WpfUtils.Windows.Utils
{
    /// <summary>
    /// Buttons of a dialog window.
    /// </summary>
    public enum DialogType
    {
        Ok,
        OkCancel
    }
}
