/*
 * Accessors for the planner control, grid view, selected plan, current network and schedule, a
 * horizontal cell by row, the content checker and a plan's lock state.
 */
using SourceGrid.Cells;

namespace MediaPlanner.ObjectModel
{
	public interface IAdvertisingScheduleEditor
    {
        MediaPlannerControl GetMediaPlannerControl();
        AdvertisingGridView GetAdvertisingGridView();
        MediaPlan GetSelectedMediaPlan();
        Network GetCurrentNetwork();
        Schedule GetCurrentSchedule();
        ICell GetHorizontalCell(int row);
        GridCells.AdvertisingGridContentChecker GetContentChecker();
        bool IsObjectLocked(int mediaplanId);
	}
}
