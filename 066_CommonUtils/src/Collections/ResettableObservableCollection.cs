using System.Collections.ObjectModel;

namespace CommonUtils.Collections
{
    /// <summary>
    /// An ObservableCollection that a view model empties and refills on each reload (077's
    /// browser lists).
    /// </summary>
    public class ResettableObservableCollection<T> : ObservableCollection<T>
    {
    }
}
