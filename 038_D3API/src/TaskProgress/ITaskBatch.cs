using System.Collections.Generic;
using System.Collections.Specialized;

namespace TaskProgress
{
    /// <summary>
    /// A batch of tasks whose progress a list shows and follows (044's TaskBatchImpl).
    /// </summary>
    public interface ITaskBatch : IList<ITaskProgress>, INotifyCollectionChanged
    {
    }
}
