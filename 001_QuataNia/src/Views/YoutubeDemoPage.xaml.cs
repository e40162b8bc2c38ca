/*
 * Page for YoutubeDemoPageViewModel that loads its XAML layout, styled by BasePage defaults.
 */
using QuataNia.ViewModels;
using ReactiveUI.XamForms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    public partial class YoutubeDemoPage : BasePage<YoutubeDemoPageViewModel>
    {
        public YoutubeDemoPage()
        {
            InitializeComponent();
        }
    }
}
