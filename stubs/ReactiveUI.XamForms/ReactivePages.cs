// Stand-in for the ReactiveUI.XamForms package: Xamarin.Forms pages that are ReactiveUI views (IViewFor<T>) whose
// ViewModel is the BindingContext (so the XAML bindings see it), activated on Appearing and deactivated on
// Disappearing (ReactiveUI's own CanActivateViewFetcher runs WhenActivated from ICanActivate).
using System;
using System.Reactive;
using System.Reactive.Linq;
using Xamarin.Forms;

namespace ReactiveUI.XamForms
{
    public class ReactiveContentPage<TViewModel> : ContentPage, IViewFor<TViewModel>, ICanActivate where TViewModel : class
    {
        public TViewModel ViewModel { get => BindingContext as TViewModel; set => BindingContext = value; }
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (TViewModel)value; }
        public IObservable<Unit> Activated => PageActivation.Appearing(this);
        public IObservable<Unit> Deactivated => PageActivation.Disappearing(this);
    }

    public class ReactiveTabbedPage<TViewModel> : TabbedPage, IViewFor<TViewModel>, ICanActivate where TViewModel : class
    {
        public TViewModel ViewModel { get => BindingContext as TViewModel; set => BindingContext = value; }
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (TViewModel)value; }
        public IObservable<Unit> Activated => PageActivation.Appearing(this);
        public IObservable<Unit> Deactivated => PageActivation.Disappearing(this);
    }

    internal static class PageActivation
    {
        public static IObservable<Unit> Appearing(Page page) =>
            Observable.FromEventPattern(h => page.Appearing += h, h => page.Appearing -= h).Select(_ => Unit.Default);

        public static IObservable<Unit> Disappearing(Page page) =>
            Observable.FromEventPattern(h => page.Disappearing += h, h => page.Disappearing -= h).Select(_ => Unit.Default);
    }
}
