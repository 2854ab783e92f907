/*
 * Passes a web address to gFiles.LaunchFile, with 0 and false.
 */
namespace BaseCode6
{
    internal sealed class gUtils
    {
        internal static void OpenWebSite(string webAddress)
        {
            gFiles.LaunchFile(webAddress, 0, false);
        }
    }
}
