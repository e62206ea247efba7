using System.Windows.Controls;
using System.Windows.Data;

namespace WpfUtils.Windows.BaseViews.Dialogs
{
    /// <summary>
    /// View of StringEditDialogViewModel: its label and a text field bound to its value.
    /// </summary>
    public class StringEditDialogView : BaseView
    {
        public StringEditDialogView() : base(null)
        {
            var label = new TextBlock();
            label.SetBinding(TextBlock.TextProperty, new Binding("Label"));
            var text = new TextBox { MinWidth = 250 };
            text.SetBinding(TextBox.TextProperty, new Binding("Value") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            var panel = new StackPanel();
            panel.Children.Add(label);
            panel.Children.Add(text);
            Content = panel;
        }
    }
}
