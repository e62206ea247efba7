/*
 * A named computer with its timestamps and the applications registered on it.
 */
using System.Collections.Generic;

namespace Solrovan.ConfigurationManager.Interfaces
{
    public interface IComputer : IModification
    {
        string Name { get; }

        IEnumerable<Application> Applications { get; }
    }
}
