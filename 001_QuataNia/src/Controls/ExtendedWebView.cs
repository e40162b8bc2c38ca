using System;
using System.Reactive;
using System.Windows.Input;
using ReactiveUI;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// A web view whose renderer asks OnSuccessCommand about every link it loads (true: the app
    /// has handled it) and reports the page's full-screen requests through the full-screen
    /// commands. GoBackCommand is what the page's back action runs when the view cannot go back.
    /// </summary>
    public class ExtendedWebView : WebView
    {
        public static readonly BindableProperty OnSuccessCommandProperty =
            BindableProperty.Create(nameof(OnSuccessCommand), typeof(Func<string, bool>), typeof(ExtendedWebView), null, BindingMode.OneWay);

        public static readonly BindableProperty GoBackCommandProperty =
            BindableProperty.Create(nameof(GoBackCommand), typeof(ICommand), typeof(ExtendedWebView), null, BindingMode.OneWay);

        public static readonly BindableProperty EnterFullScreenCommandProperty =
            BindableProperty.Create(nameof(EnterFullScreenCommand), typeof(ReactiveCommand<View, Unit>), typeof(ExtendedWebView), null, BindingMode.OneWay);

        public static readonly BindableProperty ExitFullScreenCommandProperty =
            BindableProperty.Create(nameof(ExitFullScreenCommand), typeof(ReactiveCommand<Unit, Unit>), typeof(ExtendedWebView), null, BindingMode.OneWay);

        public Func<string, bool> OnSuccessCommand
        {
            get => (Func<string, bool>)GetValue(OnSuccessCommandProperty);
            set => SetValue(OnSuccessCommandProperty, value);
        }

        public ICommand GoBackCommand
        {
            get => (ICommand)GetValue(GoBackCommandProperty);
            set => SetValue(GoBackCommandProperty, value);
        }

        public ReactiveCommand<View, Unit> EnterFullScreenCommand
        {
            get => (ReactiveCommand<View, Unit>)GetValue(EnterFullScreenCommandProperty);
            set => SetValue(EnterFullScreenCommandProperty, value);
        }

        public ReactiveCommand<Unit, Unit> ExitFullScreenCommand
        {
            get => (ReactiveCommand<Unit, Unit>)GetValue(ExitFullScreenCommandProperty);
            set => SetValue(ExitFullScreenCommandProperty, value);
        }
    }
}
