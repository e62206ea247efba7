using MatrixConfigurator.Properties;
using Solrovan.Helpers;
using System;
using System.ComponentModel;

namespace MatrixConfigurator.Model
{
    public interface IVirtualLine
    {
        string MatrixId { get; set; }
        string Name { get; set; }
        /// <summary>
        /// Read-only; the implementing line derives it rather than taking it from callers.
        /// </summary>
        string SuffixIn { get; }
        string SuffixOut { get; }
        bool Cue { get; set; }
    }

    public enum InputType
    {
        /// <summary>
        /// Each member carries a fixed short label and a localized label taken from the named
        /// resource key.
        /// </summary>
        [Description("in")]
        [LocalizedDescription(nameof(Resources.In), typeof(Resources))]
        Input,

        [Description("out")]
        [LocalizedDescription(nameof(Resources.Out), typeof(Resources))]
        Output
    }

    public enum VirtualLineType
    {
        Single,

        Group
    }
}
