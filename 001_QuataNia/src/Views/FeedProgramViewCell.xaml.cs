/*
 * Xamarin.Forms list cell whose layout comes from its companion XAML.
 */
using Xamarin.Forms;

namespace QuataNia.Views
{
    public partial class FeedProgramViewCell : ViewCell
    {
        public FeedProgramViewCell()
        {
            // Loads the XAML-defined content; without this call the cell shows nothing.
            InitializeComponent();
        }
    }
}
