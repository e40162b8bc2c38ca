/*
 * Supplies the bindable state and click handling for a general-purpose popup body whose layout
 * comes from XAML. The button and cancel handlers each prefer a bound command and fall back to the
 * static ClosePopup, which pops the top of the Rg.Plugins.Popup stack. CommonConfirmationPopup
 * reuses ClosePopup for its own cancel. Icon and ExtraContent default to null, and the cancel
 * label and extra content start hidden, so the starting state is a plain title, text and button.
 */
using System;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Controls
{
    /// <summary>
    /// The body of the app's information popups: icon, title, text, optional extra content, a
    /// button and a cancel label. Button and cancel run their commands; without one they close the
    /// popup on top.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InfoPopup : ContentView
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(InfoPopup), string.Empty, BindingMode.OneWay);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(InfoPopup), string.Empty, BindingMode.OneWay);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        /// <summary>
        /// A string, null by default, rather than an ImageSource.
        /// </summary>
        public static readonly BindableProperty IconProperty =
            BindableProperty.Create(nameof(Icon), typeof(string), typeof(InfoPopup), null, BindingMode.OneWay);

        public string Icon
        {
            get => (string)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public static readonly BindableProperty ButtonTitleProperty =
            BindableProperty.Create(nameof(ButtonTitle), typeof(string), typeof(InfoPopup), string.Empty, BindingMode.OneWay);

        public string ButtonTitle
        {
            get => (string)GetValue(ButtonTitleProperty);
            set => SetValue(ButtonTitleProperty, value);
        }

        public static readonly BindableProperty CancelTextProperty =
            BindableProperty.Create(nameof(CancelText), typeof(string), typeof(InfoPopup), string.Empty, BindingMode.OneWay);

        public string CancelText
        {
            get => (string)GetValue(CancelTextProperty);
            set => SetValue(CancelTextProperty, value);
        }

        public static readonly BindableProperty ButtonCommandProperty =
            BindableProperty.Create(nameof(ButtonCommand), typeof(ICommand), typeof(InfoPopup), null, BindingMode.OneWay);

        public ICommand ButtonCommand
        {
            get => (ICommand)GetValue(ButtonCommandProperty);
            set => SetValue(ButtonCommandProperty, value);
        }

        public static readonly BindableProperty CancelCommandProperty =
            BindableProperty.Create(nameof(CancelCommand), typeof(ICommand), typeof(InfoPopup), null, BindingMode.OneWay);

        public ICommand CancelCommand
        {
            get => (ICommand)GetValue(CancelCommandProperty);
            set => SetValue(CancelCommandProperty, value);
        }

        public static readonly BindableProperty IsCancelLabelVisibleProperty =
            BindableProperty.Create(nameof(IsCancelLabelVisible), typeof(bool), typeof(InfoPopup), false, BindingMode.OneWay);

        public bool IsCancelLabelVisible
        {
            get => (bool)GetValue(IsCancelLabelVisibleProperty);
            set => SetValue(IsCancelLabelVisibleProperty, value);
        }

        /// <summary>
        /// Separate from ExtraContent, so setting a view does not reveal it until this flag is
        /// true.
        /// </summary>
        public static readonly BindableProperty IsExtraContentVisibleProperty =
            BindableProperty.Create(nameof(IsExtraContentVisible), typeof(bool), typeof(InfoPopup), false, BindingMode.OneWay);

        public bool IsExtraContentVisible
        {
            get => (bool)GetValue(IsExtraContentVisibleProperty);
            set => SetValue(IsExtraContentVisibleProperty, value);
        }

        /// <summary>
        /// Typed as View, so any Xamarin.Forms view can be placed in the popup; it is null until
        /// bound.
        /// </summary>
        public static readonly BindableProperty ExtraContentProperty =
            BindableProperty.Create(nameof(ExtraContent), typeof(View), typeof(InfoPopup), null, BindingMode.OneWay);

        public View ExtraContent
        {
            get => (View)GetValue(ExtraContentProperty);
            set => SetValue(ExtraContentProperty, value);
        }

        public InfoPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A bound command takes over entirely. It runs with a null parameter, CanExecute is not
        /// consulted here, and the popup stays open unless the command closes it.
        /// </summary>
        private async void OnButtonClicked(object sender, EventArgs e)
        {
            if (ButtonCommand != null)
                ButtonCommand.Execute(null);
            else
                await ClosePopup();
        }

        /// <summary>
        /// Same rule as the button: a bound CancelCommand replaces closing, and only a null command
        /// pops the popup.
        /// </summary>
        private async void OnCancelTapped(object sender, EventArgs e)
        {
            if (CancelCommand != null)
                CancelCommand.Execute(null);
            else
                await ClosePopup();
        }

        /// <summary>
        /// Pops whichever popup is on top, which need not be the one holding this view. With an
        /// empty stack it returns without doing anything, so calling it again after the popup has
        /// closed does nothing.
        /// </summary>
        internal static async System.Threading.Tasks.Task ClosePopup()
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                await PopupNavigation.Instance.PopAsync();
        }
    }
}
