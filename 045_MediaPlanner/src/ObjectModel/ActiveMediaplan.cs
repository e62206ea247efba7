using System;
namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Контекст синхронизации
    /// </summary>
    public class ActiveMediaplan
    {
        public ActiveMediaplan() { }
        /// <summary>
        /// Generated once per instance, so each planner session has its own identity.
        /// </summary>
        private Guid id = Guid.NewGuid();
        /// <summary>
        /// Идентификатор
        /// </summary>
        public Guid Id
        {
            get { return id; }
        }
        /// <summary>
        /// Время активации
        /// </summary>
        public DateTime ActiveTime
        {
            // Not stored: every read returns the current clock time, never the activation moment.
            get { return DateTime.Now; }
        }
        /// <summary>
        /// Интервал обновления
        /// </summary>
        public int UpdateTimeOffset { get; set; }
        /// <summary>
        /// Текущий редактор
        /// </summary>
        public string Owner { get; set; }
    }
}
