// Stand-in for the Android side of the CardsView (PanCardView) package: the call MainActivity makes
// to keep the renderer from being linked away. No cards view is used by the app's code.
namespace PanCardView.Droid
{
    public static class CardsViewRenderer
    {
        public static void Preserve()
        {
        }
    }
}
