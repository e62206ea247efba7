using MediaPlanner.DataAccess;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Событие которое рассылают все страницы
    /// </summary>
    public enum UiEvents
    {
        /// <summary>
        /// Events broadcast to all pages.
        /// </summary>
        UpdateConflicts,
        UpdatePhonogramsConflicts,
        UpdateCost,
        UpdateTitle,
        UpdateStep,
        UpdateMaximum
    }
}
