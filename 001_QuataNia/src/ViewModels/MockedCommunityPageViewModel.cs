/*
 * Declares the mocked community page's view model with an empty constructor and no members of its
 * own, so all of its behaviour comes from BaseViewModel.
 */
using ReactiveUI;
using System.Reactive;
using QuataNia.Services.Http;
using QuataNia.Models;
using QuataNia.Common.Helpers.Contants;
using QuataNia.Bluetooth;
using System.Reactive.Threading.Tasks;
using System.Reactive.Linq;
using ReactiveUI.Fody.Helpers;
using QuataNia.Common.Helpers;
using QuataNia.Models.Newsfeed;
using QuataNia.Models.Newsfeed.Interfaces;
using Xamarin.Forms;
using QuataNia.Services.Interactions;
using System.Reactive.Disposables;
using QuataNia.Services;
using Syncfusion.SfChart.XForms;

namespace QuataNia.ViewModels
{
    public class MockedCommunityPageViewModel : BaseViewModel
    {
        public MockedCommunityPageViewModel()
        {
        }
    }
}
