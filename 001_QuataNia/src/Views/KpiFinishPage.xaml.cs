/*
 * Code-behind for a XAML page whose base class is typed with KpiFinishPageViewModel; it only loads
 * its markup.
 */
using System.Reactive;
using QuataNia.ViewModels;
using ReactiveUI;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
 
namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KpiFinishPage : BasePage<KpiFinishPageViewModel>
    {
        public KpiFinishPage()
        {
            // Builds the XAML-declared controls; named elements are null until this runs.
            InitializeComponent();
        }
 
    }
}
