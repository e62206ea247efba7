/*
 * Public fields holding ids, name and owner of a locked media plan.
 */
namespace MediaPlanner.ObjectModel
{
    public class LockedMediaplan
    {
        public int Id;
        public int ScheduleId;

        public string Name;
        public string Owner;
    }
}
