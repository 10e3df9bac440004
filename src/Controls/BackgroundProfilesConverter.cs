/*
 * Maps an integer to one of three background image paths for binding. Values above 3 give the
 * large image and values 1 to 3 give the medium one. Zero, negatives and any non-int value all
 * give the small one.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Fentetia.Pcee.Selector.Controls
{
    public class BackgroundProfilesConverter : IValueConverter
    {
        public static BackgroundProfilesConverter Instance = new BackgroundProfilesConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int)
            {
                if((int)value > 3)
                {
                    return "/Resources/Background_Large.png";
                }
                else if((int)value > 0)
                {
                    return "/Resources/Background_Medium.png";
                }
            }

            return "/Resources/Background_Small.png";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This converter works one way only, and converting back throws.
            throw new NotImplementedException();
        }
    }
}
