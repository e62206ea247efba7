namespace VisualRadioPlugin.ViewModels.Dialogs
{
    /// <summary>
    /// Whether an editor dialog adds a new model or edits an existing one.
    /// </summary>
    public enum EditorDialogMode
    {
        Add,
        Edit
    }
}
