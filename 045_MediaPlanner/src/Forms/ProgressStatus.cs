namespace MediaPlanner.Forms
{
    public enum ProgressStatus
    {
        NotStarted,
        Completed
    }
}
