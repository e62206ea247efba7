/*
 * Base for the view models, raising PropertyChanged by property name for WPF bindings.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MdbImportFromFileExtender.ViewModels
{
    public class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Json.NET leaves this out when it serializes a derived view model.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string DisplayName { get; set; }

        protected void OnPropertyChanged(string p)
        {
            // Copying the handler first avoids calling null if the last listener unsubscribes
            // between the check and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(p));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void Dispose() { }
    }
}
