/*
 * Holds the text, video address and active or current flags of one key-functions slide; the
 * Reactive attribute makes each setter raise change notifications.
 */
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Xamarin.Forms;
using QuataNia.Services.Interfaces;

namespace QuataNia.Model.ClipOnboarding
{
    public class KeyFunctionsSlide : ReactiveObject
    {
        [Reactive] public string Title { get; set; }
        [Reactive] public string Description { get; set; }

        [Reactive] public string VideoUrl { get; set; }

        [Reactive] public bool IsActive { get; set; }

        [Reactive] public bool IsCurrent { get; set; }
    }
}
