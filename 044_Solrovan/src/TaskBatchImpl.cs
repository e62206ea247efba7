/*
 * A task batch is a ThreadSafeObservableCollection of task progress entries and adds no members of
 * its own.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using D3API.Generic;
using D3API.Common.Generic;
using Solrovan.Helpers;
using TaskProgress;
using Solrovan.Sys;
using System.Xml.Serialization;
using System.Data.Common;
using D3API.Common.Plugin;
using Solrovan.Actions;

internal class TaskBatchImpl : ThreadSafeObservableCollection<TaskProgress.ITaskProgress>, TaskProgress.ITaskBatch
{
}
