using Rg.Plugins.Popup.Contracts;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// The office tab of the guided tour: a demo of the office cards. Each arrival shows the
    /// overlay pointing at the setup link (MockedCardsTabbedPageViewModel).
    /// </summary>
    public class MockedOfficeCoachCardsPageViewModel : MockedCardsTabbedPageViewModel
    {
        public MockedOfficeCoachCardsPageViewModel(IPopupNavigation popupNavigation) : base(popupNavigation)
        {
        }
    }
}
