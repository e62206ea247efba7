using System;

namespace MediaPlanner.Utilities
{
    /// <summary>
    /// A key binding of the spot grid: the keys (a System.Windows.Forms.Keys combination as an
    /// int) and the command they run.
    /// </summary>
    [Serializable]
    public class MpShortcut
    {
        public MpShortcut(int keys, ShortCutType short_cut_type)
        {
            Keys = keys;
            ShortCutType = short_cut_type;
        }

        public int Keys { get; }

        public ShortCutType ShortCutType { get; }
    }
}
