/*
 * Shows a dark, semi-transparent overlay that fades in when the two-way bindable IsOpened becomes
 * true and fades out when it becomes false.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Controls
{
    public partial class LoadingProgressPopup : ContentView
    {
        public static readonly BindableProperty IsOpenedProperty = BindableProperty.Create("IsOpened", typeof(bool), typeof(LoadingProgressPopup), false, BindingMode.TwoWay, propertyChanged: IsOpenedPropertyChanged);

        /// <summary>
        /// The handler runs only when the value actually changes. It reads the new state through
        /// IsOpened and awaits a FadeTo toward opacity 1 or 0.
        /// </summary>
        private async static void IsOpenedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var loadingProgressPopup = bindable as LoadingProgressPopup;
            if (loadingProgressPopup.IsOpened)
                await loadingProgressPopup.FadeTo(1);
            else
                await loadingProgressPopup.FadeTo(0);
        }

        public bool IsOpened
        {
            get { return (bool)GetValue(IsOpenedProperty); }
            set { SetValue(IsOpenedProperty, value); }
        }

        public LoadingProgressPopup()
        {
            // This is black at 70% alpha. It is set before InitializeComponent, so any background
            // given in the XAML replaces it.
            BackgroundColor = Color.FromHsla(0, 0, 0, 0.7);
            InitializeComponent();
        }
    }
}
