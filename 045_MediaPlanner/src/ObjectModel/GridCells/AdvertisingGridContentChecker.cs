/*
 * Checks the advertising grid for spots whose audio files are missing, on a separate
 * lowest-priority thread. StartCheck stops any running check and starts CheckGrid, which rebuilds
 * the shared set of conflicting spot IDs and then raises OnCheckConflictDone. The UI reads that
 * set through ConflictExists while the worker writes it, which is why it is a thread-safe list.
 * Dispose stops the worker in the same way StartCheck does.
 */
using System.Threading;
using MediaPlanner.ObjectModel;
using D3API.Common.Generic;
using System.IO;
using System;
using System.Diagnostics;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel.GridCells
{
    /// <summary>
    /// Проверка грида выхода роликов на конфликты 
    /// </summary>
    public class AdvertisingGridContentChecker : IDisposable
    {
        /// <summary>
        /// The most recently started worker; each StartCheck replaces it.
        /// </summary>
        private System.Threading.Thread checkThread;
        private IAdvertisingScheduleEditor scheduleEditor;

        /// <summary>
        /// DDB_ID values of spots found to be in conflict, written by the worker thread and read by
        /// callers on other threads.
        /// </summary>
        private ThreadSafeList<int?> conflictSpots = new ThreadSafeList<int?>();

        /// <summary>
        /// Событие - возникает после окончания проверки грида на конфликты
        /// </summary>
        public event CheckConflictDone OnCheckConflictDone;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="editor">Текущий редактор расписания</param>
        public AdvertisingGridContentChecker(IAdvertisingScheduleEditor editor)
        {
            scheduleEditor = editor;
        }

        /// <summary>
        /// Создает новый поток проверки
        /// </summary>
        /// <param name="thread">Вызываемый метод</param>
        private void CreateThread(ThreadStart thread)
        {
            // The worker runs CheckGrid at the lowest priority so the scan yields to the UI
            // thread.
            checkThread = new Thread(thread);
            checkThread.Priority = ThreadPriority.Lowest;
            checkThread.Name = "AdvertisingGridContentCheckerThread";
            checkThread.Start();
        }

        /// <summary>
        /// Запуск проверки
        /// </summary>
        public void StartCheck()
        {
            // Stopping the previous run first means two scans never clear and fill conflictSpots
            // at the same time.
            Abort();
            CreateThread(CheckGrid);
        }

        /// <summary>
        /// Reports whether a spot ID was flagged by the last completed or running scan; a null ID
        /// is never a conflict.
        /// </summary>
        public bool ConflictExists(int? ddbId)
        {
            if (!ddbId.HasValue)
                return false;
            return conflictSpots.Contains(ddbId.Value);
        }

        /// <summary>
        /// Empties the conflict set without stopping a running scan, which may add IDs again
        /// afterwards.
        /// </summary>
        public void ResetConflicts()
        {
            conflictSpots.Clear();
        }

        /// <summary>
        /// Returns true when any inner item is an ExternalPhonogram, other than a TextPhonogram,
        /// that has no text and whose trimmed file name is not an existing file; a null file name
        /// becomes an empty string, which File.Exists reports as missing.
        /// </summary>
        private bool ContainsSpotError(Phonogram phonogram)
        {
            int frequence = (int)scheduleEditor.GetMediaPlannerControl().CallbackTable.GetDefaultFrequency();
            IEnumerator<IPhonogramItem> enumerator = phonogram.InnerPhonograms.Items.GetEnumerator();
            while (enumerator.MoveNext())
            {
                IPhonogramItem item = enumerator.Current;
                if (item is ExternalPhonogram)
                {
                    ExternalPhonogram exphon = (ExternalPhonogram)item;
                    if ((exphon != null) && String.IsNullOrEmpty(exphon.Text) && !(exphon is TextPhonogram))
                    {
                        string file_name = exphon.FileName != null ? exphon.FileName.Trim() : String.Empty;
                        if (!File.Exists(file_name))
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Метод проверки
        /// </summary>
        private void CheckGrid()
        {
            try
            {
                AdvertisingGridView gridView = scheduleEditor.GetAdvertisingGridView();
                // The set is rebuilt from scratch on each run, so spots fixed since the last scan
                // drop out.
                conflictSpots.Clear();

                // Only band 0 is scanned; each row's block in that band is checked.
                int bandIndex = 0;
                for (int rowIndex = 0; rowIndex < gridView.RowsCount; rowIndex++)
                {
                    GridBlock block = gridView.GetBlock(bandIndex, rowIndex);
                    if (block == null)
                        continue;

                    foreach (ReferenceSet<Phonogram>.ReferenceItem refer in block.Phonograms)
                    {
                        if (refer == null || refer.Value == null)
                            continue;

                        // The current schedule is fetched from the editor for each spot.
                        Schedule s = scheduleEditor.GetCurrentSchedule();

                        // A spot is skipped unless it belongs to the current schedule or its media
                        // plan contains that schedule.
                        if (refer.Value.CurrentSchedule != s && !refer.Value.MediaPlan.ScheduleExists(s.Id))
                            continue;

                        // The Contains check keeps each DDB_ID in the set once, even if the same
                        // spot appears in several blocks.
                        if (ContainsSpotError(refer.Value) && !conflictSpots.Contains(refer.Value.DDB_ID))
                            conflictSpots.Add(refer.Value.DDB_ID);
                    }
                }

                // The event is raised on the worker thread, and only when the whole scan finished
                // without an exception.
                if (OnCheckConflictDone != null)
                    OnCheckConflictDone.Invoke();
            }
            catch (Exception ex)
            {
                // Any exception ends the scan quietly; the set keeps whatever was added so far and
                // the event is not raised.
                Debug.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Прерывает поток проверки
        /// </summary>
        private void Abort()
        {
            // A thread still alive is aborted, whatever its current state.
            if (checkThread != null && checkThread.IsAlive)
                checkThread.Abort();
        }

        /// <summary>
        /// Stops a running check.
        /// </summary>
        public void Dispose()
        {
            Abort();
        }
    }
}
