/*
 * Code-behind for a reusable content view whose layout is XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HeaderCard : ContentView
    {
        public HeaderCard()
        {
            // Builds the view's children from its XAML markup; run this before touching them.
            InitializeComponent();
        }
    }
}
