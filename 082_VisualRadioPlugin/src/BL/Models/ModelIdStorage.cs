using System.Collections.Generic;

namespace VisualRadioPlugin.BL.Models
{
    /// <summary>
    /// The last id given to a model of each type, kept in the plug-in config so that ids stay
    /// unique across saves.
    /// </summary>
    public class ModelIdStorage
    {
        public Dictionary<string, int> LastIds { get; set; } = new Dictionary<string, int>();
    }
}
