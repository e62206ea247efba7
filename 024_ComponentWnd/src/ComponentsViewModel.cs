/*
 * Builds the list of plugin components shown in the dialog and opens that dialog modally over a
 * native parent window. ShowForm creates the view model, hands it to the form, sets the native
 * owner handle and blocks until the dialog closes. The constructor reads the keyboard state once,
 * so holding Ctrl and Shift while it runs lists every component, even those not browsable.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Solrovan.Plugins;

namespace ComponentWnd
{
    public class ComponentsViewModel
    {
        private List<PlugCompListItem> _Components;

        private bool _hasEditPermission;

        public System.Collections.Generic.List<PlugCompListItem> Components => _Components;
        public bool HasEditPermission => _hasEditPermission;
        public string TakeEffectUserHint => HasEditPermission ? Resource.Txt_TakeEffect : Resource.Txt_NoPermission;

        public ComponentsViewModel( IEnumerable<IPlugComponent> data , bool modify_perm)
        {
            _hasEditPermission = modify_perm;

            // Either Ctrl key together with either Shift key must be down at construction time.
            var ctrlshiftPressed = ( Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl) )
                                   && ( Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) );

            _Components = new List<PlugCompListItem>();
            foreach ( IPlugComponent item in data )
            {
                var item_view = new PlugCompListItem(item, _hasEditPermission);
                if ( ctrlshiftPressed || item_view.IsBrowsable )
                    _Components.Add(item_view);
            }
        }

        public static void ShowForm( IEnumerable<IPlugComponent> data , bool modify_perm , System.IntPtr parentWnd )
        {
            var wnd = new ComponentForm(new ComponentsViewModel(data, modify_perm))
                      { WindowStartupLocation = WindowStartupLocation.CenterOwner };

            var interopHelper = new System.Windows.Interop.WindowInteropHelper(wnd);
            // Assigning the native handle as owner lets CenterOwner position the dialog over a
            // non-WPF parent.
            interopHelper.Owner = parentWnd;
            wnd.ShowDialog();
        }
    }
}
