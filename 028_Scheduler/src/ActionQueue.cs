/*
 * Runs queued TaskInProgress items one at a time on a dedicated TaskThread. The constructor
 * registers DoTask against an auto-reset event on that thread. QueueTask adds to a locked queue
 * and sets the event, and each wake-up drains the whole queue, passing every item and the thread
 * name to the supplied executor. Stop asks the thread to end; if it does not end within five
 * seconds, it cancels the running task and waits again.
 */
using Solrovan;
using Solrovan.Sys;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Scheduler
{
    class ActionQueue // executes queued tasks one by one in its own worker thread
    {   
        TaskThread WorkerThread;
        AutoResetEvent SignalHandle;
        private Queue<TaskInProgress> Chain = new Queue<TaskInProgress>();
        Action<TaskInProgress, string> TaskExecutor;
        public ActionQueue(string thread_name, Action<TaskInProgress, string> task_executor)
        {
            WorkerThread = new TaskThread(thread_name);
            TaskExecutor = task_executor;
            SignalHandle = WorkerThread.AddEventAction(DoTask);
            WorkerThread.Start();
        }

        public string Name
        {
            get {return WorkerThread.Name; }
        }

        public void QueueTask(TaskInProgress act)
        {
            lock (Chain)
            {
                Chain.Enqueue(act);
                // The event is set while the lock is held, so several enqueues may collapse into
                // one wake-up; DoTask handles this by taking every queued item at once.
                SignalHandle.Set();
            }
        }
        public void Stop()
        {
            if (!WorkerThread.TryStop(TimeSpan.FromSeconds(5)))
            {
                TaskInProgress ct = _currentTask;
                if (ct != null) ct.Cancel();
            }
            WorkerThread.TryStop(TimeSpan.FromSeconds(5));                
        }

        #region My Thread Body
        /// <summary>
        /// Written by the worker around each executor call and read by Stop from another thread, so
        /// Stop can cancel whichever task is running.
        /// </summary>
        TaskInProgress _currentTask = null;
        private void DoTask()
        {
            List<TaskInProgress> actions = new List<TaskInProgress>();
            lock (Chain)
            {
                if (Chain.Count == 0) return;
                // Copies and empties the queue under the lock so new items can be queued while
                // this batch runs outside it; items added meanwhile set the event again and run on
                // the next wake-up.
                actions.InsertRange(0, Chain);
                Chain.Clear();
            }
            foreach (TaskInProgress ta in actions)
            {
                // Checked before each item, so once stop is signalled the rest of this batch is
                // not run.
                if (WorkerThread.IsStopSignaled) 
                    return;
                _currentTask = ta;
                TaskExecutor(ta, Name);
                _currentTask = null;
            }
        }
        #endregion

    }
}
