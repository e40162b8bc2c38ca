// Stand-in for the Splat.Autofac package: the app only imports the Splat.Autofac namespace.
namespace Splat.Autofac
{
    internal static class Marker { }
}
