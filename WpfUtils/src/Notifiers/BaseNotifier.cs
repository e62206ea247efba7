using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace WpfUtils.Notifiers
{
    /// <summary>
    /// Base of the view models: change notification for bindings.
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
