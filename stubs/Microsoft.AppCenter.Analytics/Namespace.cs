// Stand-in for the Microsoft.AppCenter.Analytics package: the app only imports the Microsoft.AppCenter.Analytics namespace.
namespace Microsoft.AppCenter.Analytics
{
    internal static class Marker { }
}
