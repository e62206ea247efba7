/*
 * Turns a plugin status into an element's visibility, with the converter parameter choosing which
 * status should show the element.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Solrovan.Plugins;

namespace ComponentWnd.Converters
{
    [ValueConversion (typeof (PlugStatus), typeof (Visibility))]
    public class PlugStatusToVisibility : IValueConverter
    {
        public object Convert (object value , Type targetType , object parameter , CultureInfo culture)
        {
            var status = (PlugStatus)value;
            
            // The parameter is matched case-insensitively; for example "Enable" shows the element
            // only for NotEnabled, so an enable button appears only while the plugin is off.
            switch ( parameter. ToString().ToLower())
            {
            case "enable" : return status == PlugStatus.NotEnabled ? Visibility.Visible : Visibility.Collapsed;
            case "disable": return status == PlugStatus.Enabled    ? Visibility.Visible : Visibility.Collapsed;
            case "nolic"  : return status == PlugStatus.NoLicence  ? Visibility.Visible : Visibility.Collapsed;
            }
            // Any other parameter leaves the element visible regardless of status.
            return Visibility.Visible ;
        }

        public object ConvertBack (object value , Type targetType , object parameter , CultureInfo culture)
        { throw new NotSupportedException ( ); }
    }
}
