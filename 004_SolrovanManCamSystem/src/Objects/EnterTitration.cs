namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// Asks for a caption action to be played with the given text.
    /// </summary>
    public delegate void EnterTitration(string actionName, string actionText);
}
