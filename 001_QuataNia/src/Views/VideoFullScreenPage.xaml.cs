using System;
using QuataNia.ViewModels;
using Xamarin.Forms;

namespace QuataNia.Views
{
    public partial class VideoFullScreenPage : BasePage<VideoFullScreenPageViewModel>
    {
        public VideoFullScreenPage() : base(Color.Black, Color.Black)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }

        /// <summary>
        /// The device's back leaves the way the close button does, so the phone turns back to portrait.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            ViewModel?.BackCommand.Execute().Subscribe();
            return true;
        }
    }
}
