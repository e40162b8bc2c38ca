/*
 * Declares the two possible results of a tutorial popup action: confirmed or cancelled.
 */
using QuataNia.Services.Interfaces;
using QuataNia.Views.Usage;
using ReactiveUI;
using Rg.Plugins.Popup.Services;
using Sextant;
using Splat;
using System.Reactive;
using Xamarin.Forms;

namespace QuataNia.ViewModels
{
    public enum TutorialPopupActionType
    {
        Confirmed,
        Cancelled
    }
}
