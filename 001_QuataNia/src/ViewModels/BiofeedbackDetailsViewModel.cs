/*
 * Supports a details page whose only behaviour is on navigation: when the incoming parameters
 * carry a MessageExpire key, it forces the current infrastructure message to expire and publishes
 * the message with id 0 through the clip service's coach message stream, and then the base
 * navigation goes on.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using QuataNia.Common.Constants;
using QuataNia.Common.Enums;
using QuataNia.Enums.Cards;
using QuataNia.Model;
using QuataNia.Services.Interfaces;
using ReactiveUI;
using Sextant;
using Xamarin.Forms;

namespace QuataNia.ViewModels
{
    public class BiofeedbackDetailsViewModel : BaseViewModel
    {
        private readonly IInfrastructureMessageService _infrastructureMessageService;
        private readonly IClipService _clipService;

        public BiofeedbackDetailsViewModel(IClipService clipService, IInfrastructureMessageService infrastructureMessageService)
        {
            _clipService = clipService;
            _infrastructureMessageService = infrastructureMessageService;
        }

        public override IObservable<Unit> WhenNavigatingTo(INavigationParameters parameters)
        {
            // The null check is needed because navigation can arrive without parameters.
            if (parameters != null && parameters.ContainsKey("MessageExpire"))
            {
                _infrastructureMessageService.ForceMessageExpiration();
                _clipService.CoachMessageChanged.OnNext(_infrastructureMessageService.GetCurrentMessageById(0));
            }

            return base.WhenNavigatingTo(parameters);
        }
    }
}
