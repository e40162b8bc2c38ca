/*
 * Lets a card view take its button command from a page view model instead of binding it directly.
 * When ParentContext is set to an OfficeCoachCardsPageViewModel, the view subscribes to that
 * model's CoachButtonAction and copies each value into ButtonCommand. Setting a different context
 * disposes the old subscription before a new one starts, and setting null disposes it without
 * starting another.
 */
using QuataNia.ViewModels;
using ReactiveUI;
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace QuataNia.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CoachCardView : ContentView
    {
        /// <summary>
        /// Holds the subscription to the page's CoachButtonAction from a non-null ParentContext
        /// until it is set to null or replaced by another context.
        /// </summary>
        private CompositeDisposable disposables;

        /// <summary>
        /// Filled by OnButtonChanged from the parent's CoachButtonAction rather than only by a
        /// binding, so it changes whenever the page swaps its command.
        /// </summary>
        public static readonly BindableProperty ButtonCommandProperty =
            BindableProperty.Create("ButtonCommand", typeof(ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit>), typeof(CoachCardView), default(ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit>), BindingMode.OneWay, null, null);

        public static readonly BindableProperty IsCardAttachedProperty =
            BindableProperty.Create("IsCardAttached", typeof(bool), typeof(CoachCardView), null, BindingMode.OneWay, null, null);

        public static readonly BindableProperty AttachedCardMessageProperty =
            BindableProperty.Create("AttachedCardMessage", typeof(string), typeof(CoachCardView), null, BindingMode.OneWay, null, null);

        /// <summary>
        /// Registers OnParentContextChanged, the only place the subscription in disposables is
        /// created or ended.
        /// </summary>
        public static readonly BindableProperty ParentContextProperty =
            BindableProperty.Create("ParentContext", typeof(object), typeof(CoachCardView), null, BindingMode.OneWay, null, OnParentContextChanged);

        public object ParentContext
        {
            get { return GetValue(ParentContextProperty); }
            set { SetValue(ParentContextProperty, value); }
        }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> ButtonCommand
        {
            get { return (ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit>)GetValue(ButtonCommandProperty); }
            set { SetValue(ButtonCommandProperty, value); }
        }

        public bool IsCardAttached
        {
            get => (bool)GetValue(IsCardAttachedProperty);
            set => SetValue(IsCardAttachedProperty, value);
        }

        public string AttachedCardMessage
        {
            get => (string)GetValue(AttachedCardMessageProperty);
            set => SetValue(AttachedCardMessageProperty, value);
        }

        public CoachCardView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs each time ParentContext changes. For example, if it moves from model A to model B,
        /// A's subscription is disposed and B's is created.
        /// </summary>
        private static void OnParentContextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var contentViewObject = bindable as CoachCardView;

            // This is a reference comparison. Anything that is not null, including a non-page
            // object, disposes the previous subscription.
            if (newValue != oldValue && newValue != null)
            {
                contentViewObject.disposables?.Dispose();
                // A context that is not an OfficeCoachCardsPageViewModel leaves this set empty.
                // ButtonCommand then keeps whatever command it last received.
                contentViewObject.disposables = new CompositeDisposable();

                contentViewObject.ParentContext = newValue;

                if (contentViewObject.ParentContext is OfficeCoachCardsPageViewModel parent)
                {
                    // WhenAnyValue emits the current CoachButtonAction as soon as it is subscribed
                    // and again after each change. Because of this, ButtonCommand is filled right
                    // away.
                    parent.WhenAnyValue(x => x.CoachButtonAction)
                          .Subscribe(contentViewObject.OnButtonChanged)
                          .DisposeWith(contentViewObject.disposables);


                }
            }

            // Clearing ParentContext to null, or replacing it, ends the subscription to the page's
            // CoachButtonAction.
            if (newValue == null)
            {
                try
                {
                    contentViewObject?.disposables?.Dispose();
                }
                catch (Exception)
                {
                }
                finally
                {
                    contentViewObject.disposables = null;
                }

            }
        }


        /// <summary>
        /// Receives each command emitted by the subscription and stores it in the bindable
        /// ButtonCommand property.
        /// </summary>
        private void OnButtonChanged(ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> command)
        {
            ButtonCommand = command;
        }

    }
}
