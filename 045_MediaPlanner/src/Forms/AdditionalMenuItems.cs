namespace MediaPlanner.Forms
{
    /// <summary>
    /// The grid menu items of the advertising schedule that are not shortcuts; MenuItemsAvailableState
    /// lists them beside the shortcut types.
    /// </summary>
    public enum AdditionalMenuItems
    {
        OpenMediaplan,
        SelectMediaplan,
        SpotProperties,
        PositionCap,
        PasteSpot,
        CopySpots
    }
}
