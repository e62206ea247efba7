namespace MediaPlanner.Forms
{
    /// <summary>
    /// What the cell under a grid menu allows: adding to an empty cell, reading, writing one spot,
    /// or writing the spots of a block.
    /// </summary>
    public enum MenuItemsAvailableState
    {
        Addition,
        MultWrite,
        Read,
        Write
    }
}
