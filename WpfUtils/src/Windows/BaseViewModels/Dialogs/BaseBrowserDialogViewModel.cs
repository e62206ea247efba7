namespace WpfUtils.Windows.BaseViewModels.Dialogs
{
    /// <summary>
    /// A browsing dialog: a list that the view model fills and edits through its own commands;
    /// the window closes with its own close button.
    /// </summary>
    public abstract class BaseBrowserDialogViewModel : BaseWindowViewModel
    {
    }
}
