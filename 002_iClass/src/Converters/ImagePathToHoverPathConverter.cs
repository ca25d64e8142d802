/*
 * Converts an image path to its hover variant by replacing every ".png" with "-white.png", so
 * "icons/home.png" becomes "icons/home-white.png"; non-string values pass through unchanged, and
 * converting back throws.
 */
using System;
using System.Windows.Data;

namespace iClass.Converters
{
    public class ImagePathToHoverPathConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string path)
            {
                return path.Replace(".png", "-white.png");
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
