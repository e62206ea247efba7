using System;

namespace Solrovan.Sys
{
    /// <summary>
    /// Flags of the category browse dialog (MdbEngine.BrowseForDbCategories).
    /// </summary>
    [Flags]
    public enum BrowseDbFlags
    {
        BrUnknown = 0
    }
}
