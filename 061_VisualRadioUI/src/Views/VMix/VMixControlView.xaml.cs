namespace VisualRadio.UI.Views.VMix
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for VMixControlView.xaml
    /// </summary>
    public partial class VMixControlView : UserControl
    {
        public VMixControlView()
        {
            this.InitializeComponent();
        }
    }
}
