/*
 * Compile-time constants for the plugin version and its minimum services core version code.
 */
namespace GooglePlayGames
{
    public class PluginVersion
    {
        public const int VersionInt = 2320;
        public const string VersionString = "0.9.10";
        public const long MinGmsCoreVersionCode = 6111000L;  // versionCode="6111000"
    }
}
