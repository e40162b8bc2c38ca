using System.Reactive.Disposables;
using QuataNia.Localization;
using QuataNia.ViewModels;
using ReactiveUI;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace QuataNia.Views
{
  public partial class BackwardStretchingChallengePage : BasePage<BackwardStretchingChallengePageViewModel>
  {
  }
}
