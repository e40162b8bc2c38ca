/*
 * Constructor for the user profile page. It only loads the XAML-defined layout. The colours and
 * activation handling come from BasePage's parameterless constructor, which runs before it.
 */
using QuataNia.Controls;
using QuataNia.Services.Impl.Firebase;
using QuataNia.Transformations;
using QuataNia.Validations;
using QuataNia.ViewModels;
using QuataNia.Views.Blog;
using QuataNia.Views.Clips;
using ReactiveUI;
using ReactiveUI.Validation.Extensions;
using ReactiveUI.XamForms;
using System.Net.Http;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.ExceptionServices;
using ReactiveUI.Validation.Contexts;
using Splat;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserProfilePage : BasePage<UserProfilePageViewModel>
    {
        public UserProfilePage()
        {
            InitializeComponent();
        }
    }
}
