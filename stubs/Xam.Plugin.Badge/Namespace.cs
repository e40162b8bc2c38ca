// Stand-in for the Xam.Plugin.Badge package: the app only imports the Plugin.Badge.Abstractions namespace.
namespace Plugin.Badge.Abstractions
{
    internal static class Marker { }
}
