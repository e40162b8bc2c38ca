/*
 * Code-behind for a ViewCell whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views.Community
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedRewardViewCell : ViewCell
    {
        public FeedRewardViewCell()
        {
            // Builds the XAML-defined views; without this call the cell stays empty.
            InitializeComponent();
        }
    }
}
