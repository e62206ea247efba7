/*
 * Control subclasses that return no automation peer, so no UI Automation peer is created for these
 * grids and combo boxes. The file also holds a one-way converter for column numbers.
 */
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;

namespace MdbImportFromFileExtender.Views
{
    public class SafeDataGrid : DataGrid
    {
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return null;
        }

    }
    public class SafeDataGridTextColumn : DataGridTextColumn
    {
    }

    public class SafeDataGridTemplateColumn : DataGridTemplateColumn
    {
    }

    public class SafeComboBox : ComboBox
    {
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return null;
        }
    }

    public class ColumnIndexConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return null;
            if (!(value is int)) return null;
            // Turns a zero-based int into a one-based label, so 0 shows as 1 and 4 as 5. Null or
            // any non-int value gives null.
            return ((int)value) + 1;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back is not supported, so the converter fits only one-way bindings.
            throw new System.NotSupportedException();
        }
    }
}
