/*
 * Holds the title, text and confirm command for a confirmation dialog whose layout comes from the
 * XAML loaded by InitializeComponent. The code here only handles cancelling, which pops the
 * topmost popup through InfoPopup.ClosePopup.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Controls
{
    /// <summary>
    /// A yes/no popup body: confirming runs ConfirmCommand, cancelling closes the popup.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommonConfirmationPopup : ContentView
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(CommonConfirmationPopup), string.Empty, BindingMode.OneWay);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(CommonConfirmationPopup), string.Empty, BindingMode.OneWay);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        /// <summary>
        /// One-way and null until set, so the popup reads the command from its binding and never
        /// writes it back.
        /// </summary>
        public static readonly BindableProperty ConfirmCommandProperty =
            BindableProperty.Create(nameof(ConfirmCommand), typeof(ICommand), typeof(CommonConfirmationPopup), null, BindingMode.OneWay);

        public ICommand ConfirmCommand
        {
            get => (ICommand)GetValue(ConfirmCommandProperty);
            set => SetValue(ConfirmCommandProperty, value);
        }

        public CommonConfirmationPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cancelling runs no command: it removes whichever popup is on top of the popup stack, and
        /// does nothing when that stack is empty.
        /// </summary>
        private async void OnCancelClicked(object sender, EventArgs e)
        {
            await InfoPopup.ClosePopup();
        }
    }
}
