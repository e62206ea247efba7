using System.ComponentModel;
using Solrovan.Actions;

namespace TaskProgress
{
    /// <summary>
    /// Progress of one task that a list of tasks can show and follow.
    /// </summary>
    public interface ITaskProgress : IProgressCallback, INotifyPropertyChanged
    {
    }
}
