namespace Xamarin.Forms
{
    /// <summary>
    /// Base of the VisualElement wrappers; it holds the element that the derived wrappers attach to.
    /// </summary>
    public class RxVisualElementEvents
    {
        private readonly VisualElement _data;
        public RxVisualElementEvents(VisualElement data)
        {
            _data = data;
        }

    }
}
