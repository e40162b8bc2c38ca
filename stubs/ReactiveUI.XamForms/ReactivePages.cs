// Stand-in for the ReactiveUI.XamForms package: Xamarin.Forms pages that are ReactiveUI views (IViewFor<T>) whose
// ViewModel is a bindable property kept in step with the BindingContext (so the XAML bindings see it, and a change of
// it is announced as ViewModel to WhenAnyValue chains), activated on Appearing and deactivated on
// Disappearing (ReactiveUI's own CanActivateViewFetcher runs WhenActivated from ICanActivate).
using System;
using System.Reactive;
using System.Reactive.Linq;
using Xamarin.Forms;

namespace ReactiveUI.XamForms
{
    public class ReactiveContentPage<TViewModel> : ContentPage, IViewFor<TViewModel>, ICanActivate where TViewModel : class
    {
        public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(nameof(ViewModel), typeof(TViewModel),
            typeof(ReactiveContentPage<TViewModel>), propertyChanged: (page, _, viewModel) => ((Page)page).BindingContext = viewModel);

        public TViewModel ViewModel { get => (TViewModel)GetValue(ViewModelProperty); set => SetValue(ViewModelProperty, value); }
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (TViewModel)value; }
        public IObservable<Unit> Activated => PageActivation.Appearing(this);
        public IObservable<Unit> Deactivated => PageActivation.Disappearing(this);

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            ViewModel = BindingContext as TViewModel;
        }
    }

    public class ReactiveTabbedPage<TViewModel> : TabbedPage, IViewFor<TViewModel>, ICanActivate where TViewModel : class
    {
        public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(nameof(ViewModel), typeof(TViewModel),
            typeof(ReactiveTabbedPage<TViewModel>), propertyChanged: (page, _, viewModel) => ((Page)page).BindingContext = viewModel);

        public TViewModel ViewModel { get => (TViewModel)GetValue(ViewModelProperty); set => SetValue(ViewModelProperty, value); }
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (TViewModel)value; }
        public IObservable<Unit> Activated => PageActivation.Appearing(this);
        public IObservable<Unit> Deactivated => PageActivation.Disappearing(this);

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            ViewModel = BindingContext as TViewModel;
        }
    }

    internal static class PageActivation
    {
        public static IObservable<Unit> Appearing(Page page) =>
            Observable.FromEventPattern(h => page.Appearing += h, h => page.Appearing -= h).Select(_ => Unit.Default);

        public static IObservable<Unit> Disappearing(Page page) =>
            Observable.FromEventPattern(h => page.Disappearing += h, h => page.Disappearing -= h).Select(_ => Unit.Default);
    }
}
