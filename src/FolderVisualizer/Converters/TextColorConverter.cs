/*
 * Picks black or white text over a bar from three bound doubles: the bar height, the parent margin
 * and the bar's own margin. When the binding does not supply exactly three set values, it returns
 * IndicatorColorConverter.GreenBrush instead.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace FolderVisualizer.Converters
{
    public class TextColorConverter : IMultiValueConverter
    {
        public static Brush LightBrush = new SolidColorBrush(new System.Windows.Media.Color { A = 0xFF, R = 0xFF, G = 0xFF, B = 0xFF });
        public static Brush DarkBrush = new SolidColorBrush(new System.Windows.Media.Color { A = 0xFF, R = 0x00, G = 0x00, B = 0x00 });

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values.Length != 3)
            {
                return IndicatorColorConverter.GreenBrush;
            }
            if (values.Contains(DependencyProperty.UnsetValue))
            {
                return IndicatorColorConverter.GreenBrush;
            }
            // These casts assume all three values are boxed doubles; any other type throws here.
            var heightValue  = (double)values[0];
            var parentMargin = (double)values[1];
            var myMargin     = (double)values[2];

            if (myMargin == 0)
            {
                return DarkBrush;
            }
            // Equal values would make the divisor below zero, so they return dark first.
            if (parentMargin == heightValue)
            {
                return DarkBrush;
            }

            // Example: myMargin 90, parentMargin 110, heightValue 10 gives 90 / 100 * 100 = 90,
            // which is above 87, so the text is light.
            var relativeText = myMargin / (parentMargin - heightValue) * 100;

            if (relativeText > 87)
            {
                return LightBrush;                                
            }

            return DarkBrush;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
