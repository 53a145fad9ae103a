/*
 * Gives typed access to named strings and one image from the assembly's embedded resources. Each
 * property asks the shared ResourceManager on every read, using the current Culture. Only the
 * manager itself is kept between calls.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace EvvaVia.Properties
{
    /// <summary>
    /// The program's own messages and images, read from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // Created on first use and reused by every later lookup.
                    resourceMan = new ResourceManager("EvvaVia.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// When null, lookups use the current UI culture, as ResourceManager does when it is given
        /// no culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        private static string GetString(string name)
        {
            // Returns null when the name is not found among the resources.
            return ResourceManager.GetString(name, Culture);
        }

        /// <summary>
        /// A missing entry gives null, and an object of another type makes the cast throw.
        /// </summary>
        internal static Bitmap exit1 => (Bitmap)ResourceManager.GetObject("exit1", Culture);

        internal static string exportprocesscompleted => GetString("exportprocesscompleted");

        internal static string exportexit => GetString("exportexit");

        internal static string emptyloginid => GetString("emptyloginid");

        internal static string emptypassword => GetString("emptypassword");

        internal static string invalidloginid => GetString("invalidloginid");

        internal static string connected => GetString("connected");

        internal static string notconnected => GetString("notconnected");

        internal static string connectfailed1 => GetString("connectfailed1");

        internal static string connectfailed2 => GetString("connectfailed2");

        internal static string emptyoffice365version => GetString("emptyoffice365version");

        internal static string info => GetString("info");
    }
}
