using System;
using System.Linq;
using Solrovan.Actions;

namespace Solrovan.Plugins
{
    /// <summary>
    /// The host's side of one plug-in: named host properties, the plug-in's unique id, and host
    /// methods called by name.
    /// </summary>
    public interface IPluginSite
    {
        object this[string index] { get; set; }
        string UniqueId { get; }
        void OnCreatePlugin(IBasePlugin plug);
        void OnShutdownPlugin();
        object Do(string method, params object[] args);
    }

    /// <summary>
    /// Binds a class to a named extension point; a class may carry several.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class Extender : System.Attribute
    {
        private string _ExtensionPointName;
        public Extender(string extention_point_name)
        {
            _ExtensionPointName = extention_point_name;
        }

        public string ExtensionPointName
        {
            get { return _ExtensionPointName; }
        }
    }

    public static class IExtenderSetExtension
    {
        /// <summary>
        /// Gets an action from any available ActionExtender or null
        /// </summary>
        public static IAction GetActionById(this IExtenderSet ext_set, string action_id, object target_object = null)
        {
            foreach (var ext in ext_set.OfType<IActionExtender>())
            {
                foreach (var action in ext.GetActionsFor(target_object))
                {
                    if(action.Info.UID == action_id) return action;
                }
            }
            return null;
        }
    }
}
