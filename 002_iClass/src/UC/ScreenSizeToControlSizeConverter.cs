using System;
using System.Windows;
using System.Windows.Data;

namespace iClass.UC
{
   public class ScreenSizeToControlSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a boxed double converts; for example, 1920.0 gives 480.0. Other types,
            // including int, return UnsetValue so the binding uses its fallback.
            if (value is double)
            {
                // Calculate the control size based on screen size (25% of the screen width)
                double screenWidth = (double)value;
                double controlWidth = screenWidth * 0.25;
                return controlWidth;
            }
            // Return the default value if the conversion fails
            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// One-way only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
