namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// An item with an id and a display name: a scene, detector, device or preset in the lists.
    /// </summary>
    public interface ICustomItem
    {
        string Id { get; set; }

        string Name { get; set; }
    }
}
