/*
 * A dedicated worker thread that waits on a stop event plus any number of registered auto-reset
 * events, and runs the action tied to whichever event fires. AddEventAction may be called before
 * or after Start, because the handle array is rebuilt under the TaskEvents lock on every loop
 * pass. The same lock guards the timeout and the exit and idle actions. TryStop sets the stop
 * event and joins with a timeout, and IsStopSignaled lets running actions poll for it.
 */
using Solrovan;
using Solrovan.Sys;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Scheduler
{
    class TaskThread
    {         
        private string _Name;
        private Thread ThreadObj;
        private ManualResetEvent _StopEvent= new ManualResetEvent(false);
        /// <summary>
        /// Milliseconds passed to WaitAny; -1 waits forever, so IdleAction only runs once a finite
        /// timeout is set.
        /// </summary>
        private int _WaitTimeout = -1;
        private List<EvtAct> TaskEvents = new List<EvtAct>();
        private Action _ExitAction, _IdleAction;

        public ManualResetEvent StopEvent
        {
            get { return _StopEvent;}
        }
        public int WaitTimeout
        {
            get { return _WaitTimeout; }
            set { 
                lock(TaskEvents)
                    _WaitTimeout = value;
            }
        }

        public Action ExitAction
        {
            get { return _ExitAction; }
            set { 
                lock(TaskEvents)
                _ExitAction = value;
            }
        }

        public Action IdleAction
        {
            get { return _IdleAction; }
            set { 
                lock(TaskEvents)
                _IdleAction = value;
            }
        }

        public string Name
        {
            get { return _Name; }
        }
        public TaskThread(string name)
        {
            DebugLog.Register("Task thread", "Task thread", true);
            _Name = name;
            ThreadObj = new Thread(ThreadBody);
            // Copies the creating thread's cultures so formatting and resource lookup on the
            // worker match the creator's.
            ThreadObj.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            ThreadObj.CurrentCulture = Thread.CurrentThread.CurrentCulture;
        }

        public void Start()
        {
            if (!ThreadObj.IsAlive)
            {
                ThreadObj.Start();
            }
        }

        class EvtAct
        {
            public WaitHandle Evt;
            public Action Act;
            public EvtAct(WaitHandle wh, Action act)
            {
                Evt = wh;
                Act = act;
            }
        }
        /// <summary>
        /// Returns the event to Set; each Set wakes the worker once to run action. Registration
        /// order fixes the action's position in the wait array.
        /// </summary>
        public AutoResetEvent AddEventAction(Action action)
        {
            lock (TaskEvents)
            {
                AutoResetEvent nevt = new AutoResetEvent(false);
                TaskEvents.Add(new EvtAct(nevt, action));
                return nevt;
            }
        }

        private void ThreadBody()
        {
            DebugLog.DoDbgLog("Task thread", "Managed thread started", String.Format("ID={0}", Thread.CurrentThread.ManagedThreadId));
            ThreadAction();
            DebugLog.DoDbgLog("Task thread", "Managed thread ended", String.Format("ID={0}", Thread.CurrentThread.ManagedThreadId));
        }

        private void ThreadAction()
        {
            while (true)
            {

                WaitHandle[] waitHandles = null;
                int tmout = -1;
                lock (TaskEvents)
                {
                    // The stop event takes slot 0. WaitAny returns the lowest signalled index, so
                    // stop wins over action events that are signalled at the same moment.
                    waitHandles = new WaitHandle[TaskEvents.Count + 1];
                    waitHandles[0] = StopEvent;
                    int i = 1;
                    foreach (EvtAct evta in TaskEvents)
                        waitHandles.SetValue(evta.Evt, i++);
                    tmout = _WaitTimeout;
                }
                int res = WaitHandle.WaitAny(waitHandles, tmout);
                if (res == 0)
                {
                    // The exit action runs on the worker thread just before the thread ends.
                    if (_ExitAction != null) _ExitAction();
                    return;
                }
                else if (res == WaitHandle.WaitTimeout)
                {
                    if (_IdleAction != null) _IdleAction();
                }
                else try
                    {
                        // res - 1 maps back to TaskEvents because slot 0 is the stop event. An
                        // exception from the action is logged and the loop continues.
                        TaskEvents[res - 1].Act();                        
                    }
                    catch (Exception ex)
                    {
                        DebugLog.DoDbgLog("Task thread", "Managed thread action exception", 
                            String.Format("ID={0}, Action{1}, Exception:{2}", 
                            Thread.CurrentThread.ManagedThreadId, 
                            TaskEvents[res - 1].Act.GetType().ToString(), ex.ToString()));
                    }
            }
        }

        public Boolean TryStop(TimeSpan wait)
        {
            // Returns true at once when the thread is not alive. Otherwise it sets the stop event,
            // which stays set, and waits up to the given time, logging and returning false if the
            // thread has not ended by then.
            if (!ThreadObj.IsAlive) return true;
            StopEvent.Set();
            if (!ThreadObj.Join(wait))
            {
                DigiException.AssertAndLog(String.Format("Can't stop thread {0}. Long wait.", ThreadObj.ManagedThreadId), null);
                return false;
            }
            return true;
        }
        public Boolean IsStopSignaled
        {
            // A zero-timeout wait checks the manual-reset stop event without blocking or resetting
            // it.
            get { return StopEvent.WaitOne(0); }
        }
    }
}
