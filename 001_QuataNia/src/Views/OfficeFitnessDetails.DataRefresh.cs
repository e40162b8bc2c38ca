/*
 * Finishes a statistics sync on this page and prepares the page once it gets a binding context.
 * FinishSyncStatisticData arms a three-second timer whose callback, on the main thread, refreshes
 * the day and week averages from the view model, clears IsDataSynchronizing and stops the timer,
 * so each arming refreshes once. OnBindingContextChanged sets the carousel's template selector and
 * shows the current week and today.
 */
using QuataNia.Common;
using QuataNia.Services.Impl;
using QuataNia.Services.Impl.Statistic;
using QuataNia.Services.Impl.Statistic.BL;
using QuataNia.Services.Impl.Statistic.BL.Serializer;
using QuataNia.Services.Impl.Statistic.Serializer;
using QuataNia.ViewModels;
using System;
using Acr.UserDialogs;
using QuataNia.Services.Extension;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    public partial class OfficeFitnessDetails : BasePage<OfficeFitnessDetailsViewModel>
    {
        #region Sync data

        private void FinishSyncStatisticData()
        {
            // An armed timer is kept, so repeated calls before it fires do not stack refreshes.
            if (_finishSyncStatisticDataTimer == null)
            {
                _finishSyncStatisticDataTimer = new RepeatableTimer(TimeSpan.FromSeconds(3), TimeSpan.FromSeconds(3),
                    () =>
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            var cur = ViewModel?.GetStatisticOfDay(CurrentStatisticDay);
                            UpdateAverageData(cur);

                            // The week is looked up by its start day plus six days, its last day.
                            var curWeekStatistic = ViewModel?.GetStatisticOfWeek(CurrentWeekStatisticStartDay.AddDays(6));
                            UpdateWeekAverageData(curWeekStatistic);
                            
                            IsDataSynchronizing = false;
                            // Stopping and nulling here keeps the repeating timer from firing
                            // twice and lets the next call arm a fresh one.
                            StopFinishSyncStatisticDataTimer();
                        });
                    });
            }
        }

        private void StopFinishSyncStatisticDataTimer()
        {
            _finishSyncStatisticDataTimer?.StopTimer();
            _finishSyncStatisticDataTimer = null;
        }
        #endregion

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext != null)
            {
                var templateSelector = new OfficeFitnessDetailsTemplateSelector {ParentContext = BindingContext };
                Carousel.ItemTemplate = templateSelector;
                
                InitRepresentedWeek(CurrentWeekStatisticStartDay);
                InitRepresentedDay(DateTime.Today, true);
            }
        }
    }
}
