/*
 * Two WPF multi-value converters pick a brush from three bound doubles: a current value, a maximum
 * and an actual width. BWTextColorConverter picks light text when the width exceeds the current
 * value and dark text otherwise. IndicatorColorConverter turns red once the width passes 90
 * percent of the remaining range. Both fall back to a default brush when the count of values is
 * wrong or a binding has not produced a value yet, and neither supports converting back.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace FolderVisualizer.Converters
{
    public class BWTextColorConverter:IMultiValueConverter
    {
        #region Implementation of IMultiValueConverter

        /// <summary>
        /// Shared static brushes, so every binding reuses the same instances.
        /// </summary>
        public static Brush LightBrush = new SolidColorBrush(new Color
        {
                                                                A = 255,
                                                                R = 239,
                                                                G = 239,
                                                                B = 239
        });
        public static Brush DarkBrush = new SolidColorBrush(new Color
        {
                                                               A = 255,
                                                               R = 60,
                                                               G = 68,
                                                               B = 71
        });
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            //Value order Current, maximum, ActualWidth
            if (values.Length != 3)
            {
                //Return default value
                return LightBrush;
            }
            // UnsetValue appears while a source property is not yet available; casting it to
            // double would throw.
            if (values.Contains(DependencyProperty.UnsetValue))
            {
                //Return default value
                return LightBrush;
            }
            // Each value must be a boxed double; a boxed int or other type makes the unboxing cast
            // throw InvalidCastException.
            var actualValue = (double)(values[0]);
            var max = (double)(values[1]);
            var actualWidth = (double)(values[2]);

            // A tie counts as not wider; for example, width 50 and value 50 gives the dark brush.
            return actualWidth > actualValue ? LightBrush : DarkBrush;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
    public class IndicatorColorConverter:IMultiValueConverter
    {
        #region Implementation of IMultiValueConverter

        public static Brush GreenBrush = new SolidColorBrush(new Color
                                                                 {
                                                                     A = 255,
                                                                     R = 116,
                                                                     G = 231,
                                                                     B = 92
                                                                 });
        public static Brush RedBrush = new SolidColorBrush(new Color
                                                                 {
                                                                     A = 255,
                                                                     R = 231,
                                                                     G = 92,
                                                                     B = 87
                                                                 });

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            //Value order Current, maximum, ActualWidth
            if (values.Length != 3)
            {
                //Return default value
                return GreenBrush;
            }
            if (values.Contains(DependencyProperty.UnsetValue))
            {
                //Return default value
                return GreenBrush;
            }
            var actualValue = (double)(values[0]);
            var max = (double)(values[1]);
            var actualWidth = (double)(values[2]);


            // A zero width short-circuits to green before any ratio is computed.
            if (actualWidth == 0)
            {
                return GreenBrush;
            }

            // Guards the division below: with max equal to the current value, the remaining range
            // is zero.
            if (max == actualValue)
            {
                return GreenBrush;
            }


            // Width as a percentage of max minus current; for example, width 45, max 100, current
            // 50 gives 90 and green, while width 46 gives 92 and red. A current value above max
            // makes it negative, which stays green.
            var percentage = actualWidth / (max-actualValue)*100;
            return percentage <= 90 ? GreenBrush : RedBrush;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
