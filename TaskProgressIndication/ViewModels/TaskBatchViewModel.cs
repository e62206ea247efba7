using System.ComponentModel;
using TaskProgressIndication.Model;

namespace TaskProgressIndication.ViewModels
{
    /// <summary>
    /// The tasks whose progress a progress window shows.
    /// </summary>
    public class TaskBatchViewModel
    {
        public BindingList<TaskProgressItem> Items { get; } = new BindingList<TaskProgressItem>();

        public void Add(TaskProgressItem item)
        {
            Items.Add(item);
        }
    }
}
