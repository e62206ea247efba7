using System.Collections.Generic;

namespace Solrovan.Actions
{
    /// <summary>
    /// An extender that offers actions for a target object.
    /// </summary>
    public interface IActionExtender
    {
        IEnumerable<IAction> GetActionsFor(object target);
    }
}
