using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Solrovan.Unisex
{
    public static class WindowRelator
    {
        [DllImport("user32.dll")]
        private static extern IntPtr SetParent(IntPtr child, IntPtr new_parent);

        /// <summary>
        /// Puts a plug-in's control into the window the host gives: a Control, or a window handle
        /// (IntPtr or a number).
        /// </summary>
        public static void SetParent(Control child, object parent_window)
        {
            var parent = parent_window as Control;
            if (parent == null)
            {
                var handle = parent_window is IntPtr ? (IntPtr)parent_window : new IntPtr(Convert.ToInt64(parent_window));
                parent = Control.FromHandle(handle);
                if (parent == null)
                {
                    SetParent(child.Handle, handle);
                    return;
                }
            }
            child.Parent = parent;
        }
    }
}
