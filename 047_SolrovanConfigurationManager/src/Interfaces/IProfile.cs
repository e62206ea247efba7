using System.Collections.Generic;

namespace Solrovan.ConfigurationManager.Interfaces
{
    /// <summary>
    /// Within an application a profile is identified by Name, ignoring case.
    /// </summary>
    public interface IProfile : IModification
    {
        /// <summary>
        /// Например Default, Last, Old, 1120_01
        /// </summary>
        string Name { get; }

        IEnumerable<IComponent> Components { get; }
    }
}
