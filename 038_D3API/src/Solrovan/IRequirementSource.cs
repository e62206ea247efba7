using System.Collections.Generic;

namespace Solrovan
{
    /// <summary>
    /// An action that states its requirements at run time; the scheduler reads it when the action's
    /// Do method has no Requirement attribute.
    /// </summary>
    public interface IRequirementSource
    {
        IEnumerable<Requirement> Requirements { get; }
    }
}
