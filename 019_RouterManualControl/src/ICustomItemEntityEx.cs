namespace RouterManualControl
{
    /// <summary>
    /// A list of stored values with the location they belong to.
    /// </summary>
    public interface ICustomItemEntityEx : ICustomItemEntity
    {
        ICommonValueLocation Location { get; set; }
    }
}
