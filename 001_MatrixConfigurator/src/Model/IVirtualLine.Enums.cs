/*
 * Enums giving a virtual line's direction, with fixed and resource-based labels, and whether the
 * line is single or a group.
 */
using MatrixConfigurator.Properties;
using Solrovan.Helpers;
using System;
using System.ComponentModel;

namespace MatrixConfigurator.Model
{
    public enum InputType
    {
        /// <summary>
        /// Each member pairs a fixed short label with the name of a Resources entry.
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
