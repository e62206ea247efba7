/*
 * Adds a read-only state description to objects that raise property change events.
 */
using System.ComponentModel;

namespace NJM.Model
{
    public interface IRemoteObject: INotifyPropertyChanged
    {
        string StateDescription { get; }
    }
}
