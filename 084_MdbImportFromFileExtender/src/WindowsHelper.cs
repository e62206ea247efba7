/*
 * Window helpers shared by the plugin and its views. It holds the host's native window handle and
 * the open import window as static state, makes WPF windows owned by that handle, and finds a WPF
 * ancestor of a given type.
 */
using MdbImportFromFileExtender.Views;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace MdbImportFromFileExtender
{
    public static class WindowsHelper
    {
        [DllImport("user32.dll")]
        private static extern int SetWindowLong(HandleRef hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        public static extern System.IntPtr GetActiveWindow();

        public static System.IntPtr AppMainWindowIntPtr
        {
            get;
            set;
        }

        public static void SetMainAppWindowAsOwnerFor(Window wnd)
        {
            // Zero means no host window is known, and the window is then left without a native
            // owner. Do calls this before ShowDialog.
            if(AppMainWindowIntPtr.ToInt32() != 0)
            {
                WindowInteropHelper wndh = new WindowInteropHelper(wnd);
                
                wndh.Owner = AppMainWindowIntPtr;
            }
        }

        public static MdbImportWindow currentMdbImportWindow;

        /// <summary>
        /// The search starts from the child's parent, so the child itself is never returned. It
        /// climbs one level per recursive call and returns null at the root.
        /// </summary>
        public static T TryFindParent<T>(DependencyObject child) where T : DependencyObject
        {
            // Get parent item
            DependencyObject parentObject = GetParentObject(child);

            // We've reached the end of the tree
            if (parentObject == null) return null;

            // Check if the parent matches the type we're looking for
            var parent = parentObject as T;
            if (parent != null)
            {
                return parent;
            }
            else
            {
                // Use recursion to proceed with next level
                return TryFindParent<T>(parentObject);
            }
        }

        /// <summary>
        /// The logical parent is preferred. A ContentElement uses its content parent, else its
        /// FrameworkContentElement parent. A FrameworkElement uses Parent. Anything else, or a
        /// FrameworkElement without a logical parent, falls back to VisualTreeHelper.
        /// </summary>
        static public DependencyObject GetParentObject(DependencyObject child)
        {
            if (child == null) return null;
            ContentElement contentElement = child as ContentElement;

            if (contentElement != null)
            {
                DependencyObject parent = ContentOperations.GetParent(contentElement);
                if (parent != null) return parent;

                FrameworkContentElement fce = contentElement as FrameworkContentElement;
                return fce != null ? fce.Parent : null;
            }

            FrameworkElement frameworkElement = child as FrameworkElement;
            if (frameworkElement != null)
            {
                DependencyObject parent = frameworkElement.Parent;
                if (parent != null) return parent;
            }

            return VisualTreeHelper.GetParent(child);
        }
    }
}
