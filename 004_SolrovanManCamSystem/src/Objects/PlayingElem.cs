namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// What a player plays now.
    /// </summary>
    public enum PlayingElem
    {
        None,
        Audio,
        Video
    }
}
