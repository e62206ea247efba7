using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CommonUtils
{
    /// <summary>
    /// Base of the view models and settings models: change notification, the property name taken
    /// from the caller when none is given.
    /// </summary>
    public abstract class BaseNotifier : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string property_name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property_name));
        }
    }
}
