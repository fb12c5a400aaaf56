/*
 * Maps a bool to reversed visibility for WPF bindings: true collapses the element, false shows it.
 * Converting back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ZwAppAuthManagedWnd
{
    public class RevBoolToVisiblityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The cast throws if the bound value is null or not a bool.
            Boolean flag = (Boolean)value;

            return flag ? Visibility.Collapsed : Visibility.Visible;
        }



        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
