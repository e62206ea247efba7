using System;
using System.Collections.Generic;
using System.Drawing;

namespace Solrovan.Plugins
{
    /// <summary>
    /// A plug-in component as the host's component list shows it.
    /// </summary>
    public interface IPlugComponent
    {
        bool Enabled { get; set; }
        PlugStatus Status { get; }
        string StatusDescription { get; }
        string HelpURL { get; }
        Image DisplayImage { get; }
        string Title { get; }
        string Description { get; }
        string Group { get; }
        IEnumerable<Type> DependsFrom { get; }
        BrowsableType Browsable { get; }
        string AssemblyLocation { get; }
    }
}
