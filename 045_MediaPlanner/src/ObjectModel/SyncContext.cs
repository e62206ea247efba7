/*
 * Keeps this client registered as the active editor of a media plan and polls for sync events on a
 * Windows Forms timer. The constructor sets the owner label and interval, starts the timer and
 * registers once right away. Each tick refreshes the active state and then reads events. Dispose
 * stops the timer and clears the active state.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.Net;
namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Контекст синхронизации
    /// </summary>
    public class SyncContext
    {
        /// <summary>
        /// Событие обновления контекста
        /// </summary>
        public event UpdateContext OnUpdateContext;
        /// <summary>
        /// Событие появления событий синхронизации
        /// </summary>
        public event SyncEventsAppear OnSyncEventsAppear;
        /// <summary>
        /// Медиаплан
        /// </summary>
        public ActiveMediaplan ActiveMediaplan
        {
            get { return activeMediaplan; }
        }

        private string owner = string.Empty;

        private MediaPlannerControl component;
        private Timer updateTimer;
        private ActiveMediaplan activeMediaplan = new ActiveMediaplan();

        /// <summary>
        /// Инициализирует экземпляр класса для указанного компонента управления
        /// </summary>
        /// <param name="control">Компонент управления</param>
        public SyncContext(MediaPlannerControl control)
        {
            component = control;
            // The user may be null, in which case the owner label is the computer description
            // alone.
            User user = component.GetCurrentUser();
            var computerDescription = string.Format("{0}:{1}", Properties.Resources.Str_Computer, Dns.GetHostName());
            activeMediaplan.Owner = user != null
                ? string.Format("{0} ({1})", user.Login, computerDescription)
                : computerDescription;

            activeMediaplan.UpdateTimeOffset = 60;
            updateTimer = new Timer();
            // The offset is in seconds and the timer interval is in milliseconds, so 60 becomes
            // 60000.
            updateTimer.Interval = activeMediaplan.UpdateTimeOffset * 1000;
            updateTimer.Tick += new System.EventHandler(TimeTick);
            updateTimer.Start();
            // Registers the active state immediately instead of waiting for the first tick.
            UpdateContext();
        }

        void TimeTick(object sender, System.EventArgs e)
        {
            UpdateContext();
            ReadSyncEvents();
        }

        private void UpdateContext()
        {
            component.DataAccessor.UpdateActiveState(activeMediaplan);
            if (OnUpdateContext != null) OnUpdateContext();
        }

        /// <summary>
        /// Добавить событие синхронизации
        /// </summary>
        /// <param name="evt">Событие синхронизации</param>
        public void AddSyncEvent(SyncEvent evt)
        {
            component.DataAccessor.GenerateSyncEvent(activeMediaplan, evt);
        }

        private void ReadSyncEvents()
        {
            List<SyncEvent> eventsList = component.DataAccessor.GetSyncEvents(activeMediaplan);
            // An empty list returns early, so handlers are not raised and the appear flag is not
            // reset.
            if (eventsList.Count == 0) return;
            if (OnSyncEventsAppear != null) OnSyncEventsAppear(eventsList);
            // Runs only after the handlers have received the list.
            component.DataAccessor.ResetSyncEventsAppear(activeMediaplan);
        }
        /// <summary>
        /// Освобождает ресурсы контекста
        /// </summary>
        public void Dispose()
        {
            // Stopping the timer first keeps a later tick from registering the state again after
            // ResetActiveState clears it.
            updateTimer.Stop();
            updateTimer.Dispose();
            component.DataAccessor.ResetActiveState(activeMediaplan);
        }
    }
}
