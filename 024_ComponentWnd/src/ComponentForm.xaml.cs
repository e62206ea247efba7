/*
 * A dialog window that, when built with a view model, binds it as its data context once loaded.
 */
using System.Windows;

namespace ComponentWnd
{
    public partial class ComponentForm : Window
    {
        public ComponentForm( )
        {
            InitializeComponent();
        }

        internal ComponentForm( ComponentsViewModel vm ) : this()
        {
            this.Loaded += (s, ea) => { DataContext = vm; };
        }
    }
}
