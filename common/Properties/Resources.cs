/*
 * Each property looks up the string stored under its own name. The lookup uses the current UI
 * culture at each read, so a culture change affects later reads. If no culture, including the
 * neutral one, has the key, ResourceManager returns null.
 */
using System.Globalization;
using System.Resources;

namespace Fentetia.Pcee.Common.Properties
{
    /// <summary>
    /// The strings of Resources.resx, in the user's UI culture.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// The base name is the class's full name, so the embedded resources must carry that name
        /// in this assembly.
        /// </summary>
        private static readonly ResourceManager ResourceManager = new ResourceManager(typeof(Resources).FullName, typeof(Resources).Assembly);

        public static string IDS_ERROR_02
        {
            get { return GetString("IDS_ERROR_02"); }
        }

        public static string IDS_ERROR_04
        {
            get { return GetString("IDS_ERROR_04"); }
        }

        public static string IDS_ERROR_VERSION
        {
            get { return GetString("IDS_ERROR_VERSION"); }
        }

        public static string IDS_DAA_TRADEMARK
        {
            get { return GetString("IDS_DAA_TRADEMARK"); }
        }

        public static string IDS_MENU_DEMO
        {
            get { return GetString("IDS_MENU_DEMO"); }
        }

        public static string IDS_MENU_EXIT
        {
            get { return GetString("IDS_MENU_EXIT"); }
        }

        private static string GetString(string name)
        {
            return ResourceManager.GetString(name, CultureInfo.CurrentUICulture);
        }
    }
}
