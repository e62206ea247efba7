using System.Collections.Generic;

namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// A set of built-in shortcuts.
    /// </summary>
    public interface IDefaultShortcut
    {
        List<MCSShortcut> Shortcuts { get; }
    }
}
