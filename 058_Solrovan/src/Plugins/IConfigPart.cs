namespace Solrovan.Plugins
{
    /// <summary>
    /// Told when all config lines of the plug-in were given.
    /// </summary>
    public interface IConfigPart
    {
        void ConfigFinished();
    }
}
