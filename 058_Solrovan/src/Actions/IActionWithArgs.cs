using System;

namespace Solrovan.Actions
{
    /// <summary>
    /// An action that takes an arguments object: it creates a new one with default values, which
    /// the user edits and the caller passes to Do.
    /// </summary>
    public interface IActionWithArgs
    {
        ICloneable CreateArgObject();
    }
}
