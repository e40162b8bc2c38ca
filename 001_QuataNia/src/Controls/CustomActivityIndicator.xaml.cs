namespace QuataNia.Controls
{
    /// <summary>
    /// The busy overlay that BaseViewModel shows through PopUpNavigationService while a screen loads.
    /// </summary>
    public partial class CustomActivityIndicator : Rg.Plugins.Popup.Pages.PopupPage
    {
        public CustomActivityIndicator()
        {
            InitializeComponent();
        }
    }
}
