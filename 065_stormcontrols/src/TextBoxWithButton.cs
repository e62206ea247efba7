/*
 * User control whose text box and trailing "..." button are built by InitializeComponent.
 */
using System.Windows.Forms;

namespace storm.controls
{
    public partial class TextBoxWithButton : UserControl
    {
        public TextBoxWithButton()
        {
            InitializeComponent();
        }
    }
}
