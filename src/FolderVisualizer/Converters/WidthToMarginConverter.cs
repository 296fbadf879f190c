/*
 * Turns an overall width and a wished width into a Thickness whose left side shifts an element
 * right. The bottom is always -2.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace FolderVisualizer.Converters
{
    public class WidthToMarginConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var overallwidth = (double)values[0];
            var wish         = (double)values[1];
            var result       = new Thickness(0,0, 0, -2);

            // A zero wish keeps Left at 0.
            if (wish == 0)
            {
                return result;
            }

            // Example: overallwidth 200 and wish 50 give Left 200 - 50 + 10 = 160.
            result.Left = overallwidth - wish + 10; // 10 is the original width of 'old' indicator (before color feature)

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
