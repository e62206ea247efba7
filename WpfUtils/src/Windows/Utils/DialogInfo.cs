using System;
using WpfUtils.Windows.BaseViews;

namespace WpfUtils.Windows.Utils
{
    /// <summary>
    /// How a view model's dialog is shown: its buttons, the view that shows it, whether the window
    /// can be resized and whether its position and size are kept between showings.
    /// </summary>
    public class DialogInfo
    {
        public DialogInfo(DialogType dialog_type, Func<BaseView> view_factory, bool resizable, bool save_position)
        {
            DialogType = dialog_type;
            ViewFactory = view_factory;
            Resizable = resizable;
            SavePosition = save_position;
        }

        public DialogType DialogType { get; }

        public Func<BaseView> ViewFactory { get; }

        public bool Resizable { get; }

        public bool SavePosition { get; }
    }
}
