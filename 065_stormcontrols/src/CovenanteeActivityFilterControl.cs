/*
 * Creates the filter panel; InitializeComponent builds its date pickers, labels and buttons.
 */
using System.Windows.Forms;

namespace storm.controls
{
    public partial class CovenanteeActivityFilterControl : UserControl
    {
        public CovenanteeActivityFilterControl()
        {
            InitializeComponent();
        }
    }
}
