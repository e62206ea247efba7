/*
 * Opens a plugin configuration dialog owned by a native window handle.
 */
using System;

namespace D23API.ViDiGo
{
    public interface IViDiGoPluginManager
    {
        void ShowConfigDialog(IntPtr owner_window);
    }
}
