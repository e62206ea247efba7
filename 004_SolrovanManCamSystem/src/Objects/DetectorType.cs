namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// What a signal detector listens to; stored as its number.
    /// </summary>
    public enum DetectorType
    {
        Microphone = 0,
        Player
    }
}
