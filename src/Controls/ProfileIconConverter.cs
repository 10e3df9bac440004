/*
 * Turns a profile icon index into a pack URI of a PNG. The index picks the image name and the
 * instance's State supplies the suffix. The four static instances fix State to the selected,
 * unselected and hover variants so XAML can bind one per visual state. Indexes 0, 1 and 2 map to
 * the movie, music and game images, and any other index yields null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Fentetia.Pcee.Selector.Controls
{
    public class ProfileIconConverter : IValueConverter
    {
        public static ProfileIconConverter Unselected = new ProfileIconConverter() { State = "_Unselected" };
        public static ProfileIconConverter UnselectedHover = new ProfileIconConverter() { State = "_Unselected_Hover" };
        public static ProfileIconConverter Selected = new ProfileIconConverter() { State = "_Selected" };
        public static ProfileIconConverter SelectedHover = new ProfileIconConverter() { State = "_Selected_Hover" };

        public string State { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value converts to 0 and so gives the movie image. A value that cannot be
            // converted throws.
            int indexOfProfileIcon = System.Convert.ToInt32(value);
            string template;
            switch(indexOfProfileIcon)
            {
                case 0:
                    template = "/pcee4;component/Resources/Profiles/Movie{0}.png";
                    break;
                case 1:
                    template = "/pcee4;component/Resources/Profiles/Music{0}.png";
                    break;
                case 2:
                        template = "/pcee4;component/Resources/Profiles/Game{0}.png";
                        break;
                default:
                    return null;
            }
            // Example: index 1 with the Selected instance gives the Music image path ending in
            // _Selected.png.
            return String.Format(CultureInfo.InvariantCulture, template, this.State);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
