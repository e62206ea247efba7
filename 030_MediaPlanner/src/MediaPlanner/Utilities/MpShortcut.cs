using System;
using System.Windows.Forms;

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

        /// <summary>
        /// The binding of the type in DefaultShortcut's table; no keys where the table has none.
        /// </summary>
        public MpShortcut(ShortCutType short_cut_type)
            : this(DefaultShortcut.Get(short_cut_type)?.Keys ?? 0, short_cut_type)
        {
        }

        public int Keys { get; set; }

        public ShortCutType ShortCutType { get; }

        /// <summary>The keys under the name the planner's windows use.</summary>
        public int ShortCutCode
        {
            get { return Keys; }
            set { Keys = value; }
        }

        /// <summary>The window or editor the copy is bound to (CreateShortcutEvent sets it).</summary>
        public Guid ShortCutObjectId { get; set; }

        public string Description => DefaultShortcut.GetName(ShortCutType);

        /// <summary>The keys as a menu shows them, e.g. "Ctrl+Delete"; empty without keys.</summary>
        public string ShortCut => Keys == 0 ? string.Empty : new KeysConverter().ConvertToString((Keys)Keys);

        [field: NonSerialized]
        public event EventHandler OnCallEvent;

        /// <summary>Runs the handlers bound to this shortcut, with the shortcut as sender.</summary>
        public void CallEvent()
        {
            OnCallEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>A new shortcut with the same keys and type, without handlers or object id.</summary>
        public MpShortcut CreateCopy()
        {
            return new MpShortcut(Keys, ShortCutType);
        }

        /// <summary>A match for List.Find: true for a shortcut of the same type.</summary>
        public bool ShortcutByType(MpShortcut other)
        {
            return other.ShortCutType == ShortCutType;
        }
    }
}
