using System.Collections.Generic;

namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// The messages a CG reported for the commands it executed.
    /// </summary>
    public delegate void ExecutedResultList(List<string> messages);
}
