// Stand-in for the Microsoft.AppCenter.Crashes package: the app only imports the Microsoft.AppCenter.Crashes namespace.
namespace Microsoft.AppCenter.Crashes
{
    internal static class Marker { }
}
