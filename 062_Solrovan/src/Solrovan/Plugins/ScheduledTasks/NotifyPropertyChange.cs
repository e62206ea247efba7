/*
 * Base class that raises PropertyChanging before and PropertyChanged after a property setter
 * stores a new value.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Solrovan.Plugins.ScheduledTasks
{
    public class NotifyPropertyChange : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region Implementation of INotifyPropertyChanged

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters pass no argument.
        /// </summary>
        protected void NotifyPropertyChanging([CallerMemberName] string property = "")
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(property));
        }

        protected void NotifyPropertyChanged([CallerMemberName] string property = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        #endregion
    }
}
