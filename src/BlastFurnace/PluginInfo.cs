/*
 * Holds constant identifier, name and version strings for the plugin, kept as compile-time
 * constants.
 */
namespace BlastFurnace
{
    public static class PluginInfo
    {
        public const string PLUGIN_GUID = "BetterBlastFurnaces";

        public const string PLUGIN_NAME = "BetterBlastFurnaces";

        public const string PLUGIN_VERSION = "1.0.0";
    }
}
