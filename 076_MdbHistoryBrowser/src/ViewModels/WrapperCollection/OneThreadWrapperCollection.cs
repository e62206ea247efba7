/*
 * Loads the pages of a paged collection on a single background task, so that reading the provider
 * does not run on the calling thread. LoadPage runs on the caller, skips pages already in
 * CacheData, and pushes a new page onto a locked stack, then signals an AutoResetEvent.
 * LoadPageAction, the only worker, wakes on that signal and empties the stack. For each page it
 * works out the page's keys, calls ItemsProvider.GetData, and posts UpdateData to GuiScheduler.
 * Dispose cancels the token, wakes the worker so it can leave its loops, waits for it to end, and
 * then releases the token source, task and event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WrapperCollection;
using D3API.Common.Helpers;
using Solrovan.Sys;

namespace MdbHistoryBrowser.ViewModels.WrapperCollection
{
    internal class OneThreadWrapperCollection<TKey,T> : ASyncWrapperCollection<TKey,T>, IDisposable
    {
        private readonly Task _pageLoadThread;
        private readonly Stack<Page<TKey,T>> _pageStack = new Stack<Page<TKey,T>>();
        private readonly AutoResetEvent _resetEvent = new AutoResetEvent(false);
        private readonly CancellationTokenSource _cancelTokenSource;
        private bool _isDisposed;

        public OneThreadWrapperCollection(IItemsProvider<TKey,T> provider, int pageSize, int cacheCapicity) : base(provider, pageSize, cacheCapicity)
        {
            // A capacity of 1 or less throws here, before the worker task is started;
            // MainWindowViewModel passes 50 and 5.
            if (cacheCapicity < 2)
            {
                throw new ArgumentException("Cache Capicity can not be less then 2");
            }
            // The same token is given to StartNew, so the worker never starts if the source is
            // cancelled before the task is scheduled.
            _cancelTokenSource = new CancellationTokenSource();
            // Поток выполнения, вычитывания задач из Stack-а _pageStack
            _pageLoadThread = Task.Factory.StartNew(LoadPageAction, _cancelTokenSource.Token);
        }
        
        protected override void LoadPage(int pageIndex)
        {
            // After Dispose nothing is pushed, because no worker is left to empty the stack.
            if (_isDisposed)
            {
                return;
            }
            // Если страница уже находится в кэше выходим из метода
            Page<TKey, T> page;
            // Only cache misses are queued; a hit returns without signalling the worker.
            if (CacheData.TryGet(pageIndex, out page))
            {
                return;
            }

            // Создаем страницу
            Page<TKey, T> pageIsLoading = CreatePage(pageIndex);

            // Поток выполнения, загрузки страницы формирует задания на загрузку
            // В блоке синхронизации формируется очередь выполнения задач
            lock (_pageStack)
            {
                // A stack, not a queue, so the page asked for most recently is loaded first, ahead
                // of older requests that may have scrolled out of view.
                _pageStack.Push(pageIsLoading);
            }

            // Посылается сигнал для обработки задания
            try
            {
                // Several Set calls made before the worker waits merge into a single wake-up,
                // which is why the worker empties the whole stack each time it wakes.
                _resetEvent.Set();
            }
            catch (ObjectDisposedException exception)
            {
                string expandedException = ExceptionToStringExpander.GetExpandedException(exception);
                string logString = string.Format("{0} LoadPage ResetEvent.Set() Exception: {1}", "MdbHistoryBrowser",
                                                 expandedException);
                DebugLog.DoDbgLog("MdbHistoryBrowser", "LoadPage", logString,
                                  EVT_LOG_TYPE.EVT_MSG_PROC_FAILED);

                // Set throws here once the event has been disposed; the object then disposes
                // itself unless that has already happened.
                if (!_isDisposed)
                {
                    Dispose();
                }
            }

        }

        private void LoadPageAction()
        {
            CancellationToken cancellationToken = _cancelTokenSource.Token;
            while (!_cancelTokenSource.IsCancellationRequested)
            {
                // Ожидание сигнала запуска заданий
                _resetEvent.WaitOne();
                // The inner loop drains every queued page, and the break below sends the worker
                // back to WaitOne.
                while (!_cancelTokenSource.IsCancellationRequested)
                {
                    

                    // В блоке синхронизации выбирается элемент из Stack
                    Page<TKey, T> currentPage;
                    lock (_pageStack)
                    {
                        if (!_pageStack.Any())
                        {
                            break;
                        }
                        currentPage = _pageStack.Pop();
                    }

                    // На случай если реализован метод отмены загрузки страницы
                    if(currentPage == null || currentPage.Cts.IsCancellationRequested){ continue; }
                    //Определяем ключи которые в данной странице нужны 
                    int pageId = currentPage.PageIndex;
                    // Example: with PageSize 50 and pageId 3, the keys are Index2Key items 150 to
                    // 199; the last page may yield fewer than 50 keys.
                    TKey[] keys = Index2Key.Skip(pageId * PageSize).Take(PageSize).ToArray();
                    // Запрос данных от поставщика данных
                    currentPage.IsLoading = true;

                    T[] pageData;
                    try
                    {
                        // On failure the page is logged and its IsLoading flag is cleared, and the
                        // worker moves on to the next page instead of ending.
                        pageData = ItemsProvider.GetData(keys);
                    }
                    catch (Exception exception)
                    {
                        string expandedException = ExceptionToStringExpander.GetExpandedException(exception);
                        string logString = string.Format("{0} LoadPageAction GetData Exception: {1}", "MdbHistoryBrowser",
                                                         expandedException);
                        DebugLog.DoDbgLog("MdbHistoryBrowser", "LoadPageAction", logString,
                                          EVT_LOG_TYPE.EVT_MSG_PROC_FAILED);
                        currentPage.IsLoading = false;
                        continue;
                    }
                    if (pageData != null)
                    {
                        // В основном потоке страница заполняется данных.
                        Task task = new Task(() => currentPage.UpdateData(pageData));
                        // UpdateData runs on GuiScheduler, so page contents change on the UI
                        // thread; the worker does not wait for it and pops the next page.
                        task.Start(GuiScheduler);
                    }
                }
            }
        }
        private const string _finalizeMsg = "OneThreadWrapperCollection was not disposed!";
        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }
            // The flag is set first so that from here on LoadPage returns early.
            _isDisposed = true;
            // Cancel comes before Set, so the woken worker sees the request and leaves both loops.
            // If the worker is inside GetData, the Wait below blocks until that call returns.
            _cancelTokenSource.Cancel();
            
            //На случай, если поток еще выполнится
            _resetEvent.Set();
            try
            {
                _pageLoadThread.Wait();
            }
            catch (AggregateException exception)
            {
                string expandedException = ExceptionToStringExpander.GetExpandedException(exception);
                string logString = string.Format("{0} PageLoadThread Wait Exception: {1}", "MdbHistoryBrowser",
                                                 expandedException);
                DebugLog.DoDbgLog("MdbHistoryBrowser", "Dispose", logString,
                                  EVT_LOG_TYPE.EVT_MSG_PROC_FAILED);
            }
            
            // These are released only after the worker has ended, so it can no longer touch them.
            _cancelTokenSource.Dispose();
            _pageLoadThread.Dispose();
            _resetEvent.Dispose();

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Деструктор
        /// </summary>
        ~OneThreadWrapperCollection()
        {
            // This runs only when Dispose was never called, because Dispose suppresses
            // finalization; the warning is logged in both cases.
            if (!_isDisposed)
            {
                Dispose();
            }
            DebugLog.DoDbgLog("MdbHistoryBrowser", "Finalize", _finalizeMsg ,EVT_LOG_TYPE.EVT_LOG_W);
        }
    }
}
