namespace Solrovan.PlanGrid
{
    /// <summary>
    /// Receives a message of the plan grid, e.g. why a plan line could not be loaded.
    /// </summary>
    public delegate void MessageHandler(string message);
}
