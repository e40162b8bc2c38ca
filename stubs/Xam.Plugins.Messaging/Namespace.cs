// Stand-in for the Xam.Plugins.Messaging package: the app only imports the Plugin.Messaging namespace.
namespace Plugin.Messaging
{
    internal static class Marker { }
}
