using System.Collections.ObjectModel;
using System.Windows.Input;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Common
{
    /// <summary>
    /// View model contract for a dialog that lists models. ObservableCollection raises change
    /// notifications for bound views, and the add and delete actions are exposed as ICommand.
    /// </summary>
    public interface IModelCollectionViewModel<TModel>
    {
        TModel SelectedItem { get; set; }
        ObservableCollection<TModel> Items { get; }


        ICommand AddItemClickCommand { get; }
        ICommand DeleteItemClickCommand { get; }
    }
}
