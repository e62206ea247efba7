using System;

namespace Solrovan.Base
{
    /// <summary>
    /// A set of named values that expressions and templates read by name; ParametersChange tells
    /// that the set of names changed.
    /// </summary>
    public interface IVariablesContext
    {
        event EventHandler ParametersChange;
        object GetValue(string name);
    }
}
