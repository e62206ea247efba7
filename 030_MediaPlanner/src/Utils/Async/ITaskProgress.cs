/*
 * Declares a settable progress contract that pairs a numeric progress value with a lifecycle
 * state.
 */
using System;

namespace Utils.Async
{
    public interface ITaskProgress
    {
        int Progress { get; set; }

        TaskProgressState State { get; set; }        
    }
}
