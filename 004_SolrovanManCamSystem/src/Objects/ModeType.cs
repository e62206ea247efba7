namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// Camera switching mode; Automatic is the name the scene manager reads for Auto.
    /// </summary>
    public enum ModeType
    {
        Auto,
        Automatic = Auto,
        Manual
    }
}
