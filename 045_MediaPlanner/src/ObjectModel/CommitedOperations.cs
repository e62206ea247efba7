namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Values run from 0 to 3 in order.
    /// </summary>
    public enum CommitedOperations {
        FirstOperation = 0,
        SecondOperation = 1,
        ThirdOperation = 2,
        FourthOperation = 3,

        /// <summary>
        /// Switching the tab of the advertising schedule, the first operation.
        /// </summary>
        TabSwitch = FirstOperation
    }
}
