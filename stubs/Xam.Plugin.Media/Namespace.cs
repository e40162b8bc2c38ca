// Stand-in for the Xam.Plugin.Media package: the app only imports the Plugin.Media.Abstractions namespace.
namespace Plugin.Media.Abstractions
{
    internal static class Marker { }
}
