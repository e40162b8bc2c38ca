/*
 * Code-behind for a view that dims whatever is behind it with a translucent black background and
 * fades itself in or out when its IsOpened bindable property changes. FadeTime sets that fade's
 * length in milliseconds (default 1000) and is read again on each change, while VideoSource is
 * only stored for two-way binding.
 */
using System;
using System.Collections.Generic;
using QuataNia.Controls;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClipSettingsPopup
    {
        public int FadeTime
        {
            get { return (int)GetValue(FadeTimeProperty); }
            set { SetValue(FadeTimeProperty, value); }
        }

        public bool IsOpened
        {
            get { return (bool)GetValue(IsOpenedProperty); }
            set { SetValue(IsOpenedProperty, value); }
        }

        public string VideoSource
        {
            get { return (string)GetValue(VideoSourceProperty); }
            set { SetValue(VideoSourceProperty, value); }
        }

        public static readonly BindableProperty IsOpenedProperty = BindableProperty.Create(nameof(IsOpened), typeof(bool), typeof(ClipSettingsPopup), false, BindingMode.OneWay, propertyChanged: IsOpenedPropertyChanged);
        public static readonly BindableProperty FadeTimeProperty = BindableProperty.Create(nameof(FadeTime), typeof(int), typeof(ClipSettingsPopup), 1000, BindingMode.TwoWay, null);
        public static readonly BindableProperty VideoSourceProperty = BindableProperty.Create(nameof(VideoSource), typeof(string), typeof(ClipSettingsPopup), null, BindingMode.TwoWay, null);

        /// <summary>
        /// Reads the current IsOpened rather than newValue: true fades opacity to 1 and false fades
        /// it to 0, awaited over FadeTime.
        /// </summary>
        private static async void IsOpenedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as ClipSettingsPopup;
            if (control.IsOpened)
            {
                // With the default FadeTime of 1000, the cast yields a one-second fade.
                await control.FadeTo(1, (uint)control.FadeTime);
            }
            else
            {
                await control.FadeTo(0, (uint)control.FadeTime);
            }
        }

        public ClipSettingsPopup()
        {
            // Zero hue, saturation and lightness give black, and alpha 0.7 lets 30% of the content
            // behind show through.
            BackgroundColor = Color.FromHsla(0, 0, 0, 0.7);
            try
            {
                InitializeComponent();
                // A one-element list gives the loading indicator a single progress colour.
                RainbowLoading.ProgressColors = new List<Xamarin.Forms.Color>() { Color.FromHex("#049caf") };
            }
            catch (Exception)
            {

            }
        }
    }
}
