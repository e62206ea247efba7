/*
 * Implements ITaskProgress with plain auto-properties, so setting either value does no validation
 * or notification.
 */
using System;

namespace Utils.Async
{
    public class TaskProgress : ITaskProgress
    {
        public int Progress { get; set; }

        public TaskProgressState State { get; set; }        
    }
}
