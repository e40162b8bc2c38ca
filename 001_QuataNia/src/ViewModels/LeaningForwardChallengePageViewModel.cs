/*
 * Supplies the forward-bend specifics to the inherited stretching challenge: model name, title,
 * analytics parameter, hints, and the clip's forward-bend position stream, which the base
 * subscribes to and leaves through the two position overrides.
 */
using System.Collections.Generic;
using QuataNia.Common.Enums;
using QuataNia.Model;
using QuataNia.Resx;
using QuataNia.Services.Interfaces;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// Guided forward bend, run as StretchingChallengePageViewModel runs the lateral stretch: a 5 second calibration
    /// countdown, then 30 seconds of the clip's forward-bend position.
    /// </summary>
    public class LeaningForwardChallengePageViewModel : StretchingChallengePageViewModel
    {
        /// <summary>
        /// The same service that is passed to the base, kept here for the forward-bend calls.
        /// </summary>
        private readonly IClipService _clipService;

        public LeaningForwardChallengePageViewModel(
            IClipService clipService,
            IDataService dataService,
            IInfrastructureMessageService infrastructureMessageService)
            : base(clipService, dataService, infrastructureMessageService)
        {
            _clipService = clipService;
            // Set after the base constructor has run, replacing whatever hint list the base set;
            // the hints are numbered in display order.
            HintsList = new List<ChallengeHint>
            {
                new ChallengeHint() { Number = "1", Text = AppResources.LeaningForwardChallengeHint1 },
                new ChallengeHint() { Number = "2", Text = AppResources.LeaningForwardChallengeHint2 },
            };
        }

        protected override string ModelName => "leaningForwardChallenge";

        protected override string ExerciseTitle => AppResources.StretchingLowerBack;

        protected override string AnalyticsExerciseParam => AnalyticsEventId.Exercise.SensorExcerciseParam.Forwardbend;

        /// <summary>
        /// The seconds value from the base is passed on to the clip service unchanged.
        /// </summary>
        protected override void SubscribePosition(int seconds) => _clipService?.SubscribeForwardbendPosition(seconds);

        protected override void UnsubscribePosition() => _clipService.UnsubscribeForwardbendPosition();
    }
}
