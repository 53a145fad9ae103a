/*
 * Initialize has an empty body, so calling it does nothing.
 */
namespace Support
{
    internal class Startup
    {
        internal static void Initialize()
        {
        }
    }
}
