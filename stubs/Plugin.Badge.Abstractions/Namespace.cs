// Stand-in for the Xam.Plugin.Badge package, its Plugin.Badge.Abstractions assembly (the Android renderer part is
// stubs/Xam.Plugin.Badge): the app only imports the Plugin.Badge.Abstractions namespace.
namespace Plugin.Badge.Abstractions
{
    internal static class Marker { }
}
