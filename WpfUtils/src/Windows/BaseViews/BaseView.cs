using System;
using System.Windows.Controls;

namespace WpfUtils.Windows.BaseViews
{
    /// <summary>
    /// Content of a dialog window that the dialog manager shows: the window's icon, and whether
    /// Enter presses the dialog's OK button.
    /// </summary>
    public class BaseView : UserControl
    {
        public BaseView(Uri icon_uri)
        {
            IconUri = icon_uri;
        }

        public Uri IconUri { get; }

        public bool CanFireOkCommandOnEnterKey { get; set; } = true;
    }
}
