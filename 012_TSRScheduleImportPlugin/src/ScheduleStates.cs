namespace TSRScheduleImportPlugin
{
    /// <summary>
    /// State of the day in the schedule that is imported into: no commercial block to import into,
    /// ready for the import, or already holding TSR spots.
    /// </summary>
    public enum ScheduleStates
    {
        D2_Absent,
        D2_Ready,
        D2_Already,
    }
}
