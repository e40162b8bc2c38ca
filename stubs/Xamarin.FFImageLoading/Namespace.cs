// Stand-in for the Xamarin.FFImageLoading package: the app only imports the FFImageLoading namespace.
namespace FFImageLoading
{
    internal static class Marker { }
}
