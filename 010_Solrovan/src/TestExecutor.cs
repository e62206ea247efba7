/*
 * Runs queued test classes on one background thread. Callers enqueue TestClassContainer objects,
 * built either by reflection from objects marked with MSTest attributes or around native test
 * delegates. Start then signals the thread, which drains the shared queue under a lock and runs
 * each method wrapped in the class initialize and cleanup delegates. Initialize, cleanup and
 * methods flagged for the UI thread are sent synchronously to the plugin manager's main thread
 * context, and their exceptions are rethrown on the executor thread. Once the queue is empty,
 * Completed reports whether any method threw.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Reflection;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Solrovan.Sys;
using D3API.Common.Helpers;

namespace Solrovan
{
    /// <summary>
    /// Class for executing all methods of given class containing unit test or native test stored in Test Plugin
    /// </summary>
    public class TestExecutor : IDisposable
    {
        private const string KEY = "TestExecutor";

        private const string CLASS_METHOD_FORMAT = "Class name = {0} Method name = {1}";

        /// <summary>
        /// The true argument makes the Lazy thread-safe, so one executor is built and its thread
        /// started on the first read of Value.
        /// </summary>
        public static readonly Lazy<TestExecutor> Instance = new Lazy<TestExecutor>(true);

        private const string MAIN = "MAIN";

        private Thread _executorThread;

        /// <summary>
        /// An AutoResetEvent keeps a Set until the thread consumes it, so a Start made before the
        /// thread reaches WaitAny is not lost. Several Sets made during one pass collapse into a
        /// single further pass.
        /// </summary>
        private AutoResetEvent _resetEvent;

        private CancellationTokenSource _cts;

        /// <summary>
        /// This queue is shared between callers and the executor thread, and every access to it is
        /// made inside lock(_queue).
        /// </summary>
        private Queue<TestClassContainer> _queue;

        private bool _isDisposed;

        public TestExecutor()
        {
            D23Environment.DebugLogImpl.Register(KEY, KEY, true);

            _resetEvent = new AutoResetEvent(false);
            _cts = new CancellationTokenSource();
            _queue = new Queue<TestClassContainer>();

            // A background thread does not keep the process alive if Dispose is never called.
            _executorThread = new Thread(Execute)
            {
                IsBackground = true,
                Priority = ThreadPriority.BelowNormal,
                Name = "Test Executor Thread"
            };

            _executorThread.Start();
        }

        /// <summary>
        /// Analyze and add all methods in given class make TestClassContainer object
        /// </summary>
        /// <param name="obj">Object</param>
        public void AddTestClass(object obj)
        {
            Type type = obj.GetType();
            // Inherited attributes are not looked at, and an object without TestClassAttribute is
            // ignored without any error.
            TestClassAttribute ca = type.GetCustomAttributes(typeof(TestClassAttribute), false).Cast<TestClassAttribute>().FirstOrDefault();
            if (ca == null)
            {
                return;
            }
            else
            {
                TestClassContainer testClass = new TestClassContainer(type.Name);
                // Only public instance methods are scanned. CreateDelegate to Action throws
                // ArgumentException for a marked method that takes parameters or returns a value.
                foreach (MethodInfo mi in type.GetMethods(BindingFlags.Instance | BindingFlags.Public))
                {
                    Object[] customAttributes = mi.GetCustomAttributes(false);
                    if (customAttributes.Length == 0)
                    {
                        continue;
                    }
                    else
                    {
                        // Initialize is checked first, so a method with several of these
                        // attributes is taken as initialize. If two methods carry the same class
                        // attribute, the later one found replaces the earlier.
                        if (customAttributes.OfType<ClassInitializeAttribute>().FirstOrDefault() != null)
                        {
                            testClass.ClassInitializeMethod = (Action)Delegate.CreateDelegate(typeof(Action), obj, mi);
                        }
                        else if (customAttributes.OfType<ClassCleanupAttribute>().FirstOrDefault() != null)
                        {
                            testClass.ClassCleanupMethod = (Action)Delegate.CreateDelegate(typeof(Action), obj, mi);
                        }
                        else if (customAttributes.OfType<TestMethodAttribute>().FirstOrDefault() != null)
                        {
                            // ReflectedType.FullName becomes Info. The container constructor
                            // leaves IsUseUIThread true, so reflected tests run on the main
                            // thread.
                            TestMethodContainer testMethod = new TestMethodContainer(mi.Name, mi.ReflectedType.FullName);
                            testMethod.TestMethod = (Action)Delegate.CreateDelegate(typeof(Action), obj, mi);
                            testClass.Methods.Enqueue(testMethod);
                        }
                    }
                }

                // Because testClass is typed as TestClassContainer, this resolves to the enqueue
                // overload rather than recursing.
                AddTestClass(testClass);
            }
        }

        /// <summary>
        /// Add TestClassContainer object to execution queue
        /// </summary>
        public void AddTestClass(TestClassContainer testClass)
        {
            lock (_queue)
            {
                _queue.Enqueue(testClass);
            }
        }

        /// <summary>
        /// Add native test method to execution queue encapsulating class initialization/clean up methods + given test method 
        /// in one TestClassContainer object
        /// </summary>
        public void AddNativeTestClass(string name,  string info, bool isUseUIThread, Func<int> testMethod, Action beginTestMethod, Action endTestMethod)
        {
            // A native test passes only when it returns 0. For example, a return of 3 throws
            // "Name=X; Code=3", and a thrown exception is wrapped as the inner exception of
            // "Name=X".
            TestMethodContainer method = new TestMethodContainer(name, info)
            {
                IsUseUIThread = isUseUIThread,
                TestMethod = () =>
                {
                    int retCode;
                    try
                    {
                        retCode = testMethod();
                    }
                    catch (Exception exc)
                    {
                        throw new Exception(string.Format("Name={0}", name), exc);
                    }

                    if (retCode != 0)
                    {
                        throw new Exception(string.Format("Name={0}; Code={1}", name, retCode));
                    }
                    D23Environment.DebugLogImpl.DoDbgLog(MAIN, "Self test ok", name, EVT_LOG_TYPE.EVT_LOG_TYPE_UNMARKED);
                    return;
                }
            };

            // The empty class name makes the log text read "Class name =  Method name = X".
            TestClassContainer testClass = new TestClassContainer(string.Empty)
            {
                ClassInitializeMethod = beginTestMethod,
                ClassCleanupMethod = endTestMethod
            };

            testClass.Methods.Enqueue(method);
            AddTestClass(testClass);
        }

        /// <summary>
        /// Begin test execution
        /// </summary>
        public void Start()
        {
            // Start only signals the thread. Classes added while a pass is running are picked up
            // by that pass if the queue has not yet emptied; otherwise they wait for the next
            // Start.
            _resetEvent.Set();
        }

        /// <summary>
        /// End of test executing callback
        /// </summary>
        public event Action<bool> Completed;

        private void Execute()
        {
            CancellationToken token = _cts.Token;
            // WaitAny returns the lowest signaled index, so cancellation at index 0 wins over a
            // pending Start.
            var waitHandles = new[] { token.WaitHandle, _resetEvent };
            while (!_cts.IsCancellationRequested)
            {
                int index = WaitHandle.WaitAny(waitHandles);
                if (waitHandles[index] == token.WaitHandle)
                {
                    return;
                }

                // Only whether exc is null matters; it holds the last exception of the whole pass.
                Exception exc = null;
                while (true)
                {
                    TestClassContainer nextTestClass;
                    // The lock covers only the dequeue, so callers can add classes while tests
                    // run.
                    lock (_queue)
                    {
                        if (_queue.Count == 0)
                        {
                            break;
                        }

                        nextTestClass = _queue.Dequeue();
                    }

                    // Dequeuing empties the container's Methods, so running the same container
                    // again executes nothing.
                    while (nextTestClass.Methods.Count > 0)
                    {
                        var nextMethod = nextTestClass.Methods.Dequeue();
                        var methodFullName = string.Format(CLASS_METHOD_FORMAT, nextTestClass.Name, nextMethod.Name);
                        D23Environment.DebugLogImpl.DoDbgLog(KEY, "Begin executing test method", methodFullName, EVT_LOG_TYPE.EVT_LOG_TYPE_UNMARKED);

                        try
                        {
                            try
                            {
                                // Initialize and cleanup run around every method, not once per
                                // class; a class with three tests initializes three times.
                                if (nextTestClass.ClassInitializeMethod != null)
                                {
                                    ActionToSendCallBack(nextTestClass.ClassInitializeMethod);
                                }

                                if (nextMethod.IsUseUIThread)
                                {
                                    ActionToSendCallBack(nextMethod.TestMethod);
                                }
                                else
                                {
                                    nextMethod.TestMethod();
                                }
                            }
                            finally
                            {
                                // Cleanup runs even when initialize or the test throws.
                                if (nextTestClass.ClassCleanupMethod != null)
                                {
                                    ActionToSendCallBack(nextTestClass.ClassCleanupMethod);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure is recorded and logged, but the remaining methods and
                            // classes still run.
                            exc = ex;
                            DigiException.AssertAndLog(ex.Message);
                            var expandedException = ExceptionToStringExpander.GetExpandedException(ex);
                            D23Environment.DebugLogImpl.DoDbgLog(KEY, "Exception in test method", expandedException, EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
                        }

                        D23Environment.DebugLogImpl.DoDbgLog(KEY, "End executed test method", methodFullName, EVT_LOG_TYPE.EVT_LOG_TYPE_UNMARKED);
                    }
                }

                if (exc == null)
                {
                    D23Environment.DebugLogImpl.DoDbgLog(MAIN, "All Self test ok", "TestRunner", EVT_LOG_TYPE.EVT_LOG_TYPE_UNMARKED);
                }

                // Completed is raised on the executor thread once per signaled pass, with true
                // even when the queue was empty.
                OnCompleted(exc == null);
            }
        }

        private void OnCompleted(bool result)
        {
            // Copying to a local means a handler removed after the null check cannot cause a null
            // invocation.
            var comleted = Completed;
            comleted?.Invoke(result);
        }

        /// <summary>
        /// Send method to the main thread and execute it synchronously
        /// </summary>
        /// <param name="action"></param>
        private void ActionToSendCallBack(Action action)
        {
            Exception exc = null;
            // The callback catches the exception so it is not raised in the main thread context
            // but carried back through the captured exc.
            var callback = new SendOrPostCallback(o =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    exc = ex;
                }
            });

            // Send blocks the executor thread until the main thread has run the callback, which
            // makes exc readable right after this call.
            SolrovanEnvironment.PluginManagerImpl.MainThreadContext.Send(callback, null);
            if (exc != null)
            {
                throw exc;
            }
        }

        // IDisposable
        public void Dispose()
        {
            // Repeated Dispose calls return here without touching the disposed handles.
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;
            _cts.Cancel();
            // Setting the event as well as cancelling gives WaitAny a signal, and the loop
            // condition then sees the cancellation.
            _resetEvent.Set();

            try
            {
                int millisecondsTimeout = 20 * 1000;
                // Waits at most 20 * 1000 = 20000 ms for the thread to leave Execute. Join reports
                // a timeout by returning false rather than throwing, and disposal continues either
                // way.
                _executorThread.Join(millisecondsTimeout);
            }
            catch (Exception exc)
            {
                var expandedException = ExceptionToStringExpander.GetExpandedException(exc);
                var message = string.Format("Could not close TestExecutor by timeout {0} miliseconds! Exception = {1}", 20 * 1000, expandedException);
                D23Environment.DebugLogImpl.DoDbgLog(KEY, "Dispose", message, EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
            }

            // The handles are disposed only after the Join so that a thread which has exited no
            // longer waits on them.
            _cts.Dispose();
            _resetEvent.Dispose();
        }
    }
}
