using System;

namespace Solrovan
{
    /// <summary>
    /// A named requirement. On a settings class [Requirement("Sort", "No")] turns off category
    /// sorting in TunableGrid; on an action's Do method [Requirement("Thread", "Main")] makes the
    /// scheduler run the action on the main thread.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
    public class Requirement : System.Attribute
    {
        public Requirement(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }
    }
}
