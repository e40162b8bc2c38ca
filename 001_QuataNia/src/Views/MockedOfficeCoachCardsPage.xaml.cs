using QuataNia.ViewModels;
using ReactiveUI;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    /// <summary>
    /// The office tab of the guided tour: a demo of the office cards. It is a
    /// BaseTabPage&lt;BaseViewModel&gt;, the tab type MockedTabbedPageRenderer reads, and the view
    /// of MockedOfficeCoachCardsPageViewModel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MockedOfficeCoachCardsPage : BaseTabPage<BaseViewModel>, IViewFor<MockedOfficeCoachCardsPageViewModel>
    {
        public MockedOfficeCoachCardsPage()
        {
            InitializeComponent();
        }

        MockedOfficeCoachCardsPageViewModel IViewFor<MockedOfficeCoachCardsPageViewModel>.ViewModel
        {
            get => ViewModel as MockedOfficeCoachCardsPageViewModel;
            set => ViewModel = value;
        }
    }
}
