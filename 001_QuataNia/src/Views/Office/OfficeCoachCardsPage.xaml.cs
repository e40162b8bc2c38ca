using QuataNia.ViewModels;
using System;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OfficeCoachCardsPage : BaseTabPage<OfficeCoachCardsPageViewModel>
    {
        public OfficeCoachCardsPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The KPI card's icons turn light while the day has no counts.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            ViewModel?.AllKpi.Changed.Subscribe(_ => allKpiCard.AllKpiCardCard(ViewModel.AllKpi));
        }
    }
}
