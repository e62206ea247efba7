using System.Windows.Controls;

namespace MdbImportFromFileExtender.Views
{
    /// <summary>
    /// Логика взаимодействия для StepOne.xaml
    /// </summary>
    public partial class StepOne : UserControl
    {
        /// <summary>
        /// A view with no logic of its own.
        /// </summary>
        public StepOne()
        {
            InitializeComponent();
        }
    }
}
