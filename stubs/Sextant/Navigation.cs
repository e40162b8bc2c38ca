// Stand-in for the Sextant package (the early API the project uses): view-model-first navigation on Xamarin.Forms.
// The page for a view model is the Splat-registered IViewFor<TViewModel>, the view model comes from Locator.Current,
// and the INavigable hooks run on the view models arriving and leaving.
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using ReactiveUI;
using Splat;
using Xamarin.Forms;

namespace Sextant
{
    public interface INavigationParameters
    {
        bool ContainsKey(string key);
        object this[string key] { get; }
    }

    public class NavigationParameters : Dictionary<string, object>, INavigationParameters
    {
        // A missing key reads as null.
        public new object this[string key]
        {
            get => TryGetValue(key, out var value) ? value : null;
            set => base[key] = value;
        }
    }

    public interface INavigable
    {
        IObservable<Unit> WhenNavigatedFrom(INavigationParameters parameters);
        IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters);
        IObservable<Unit> WhenNavigatingTo(INavigationParameters parameters);
    }

    public interface IViewStackService
    {
        // Leaves the page on top: `steps` pages (default 1) of the stack.
        IObservable<Unit> GoBack(int? steps = null, bool animate = true);
    }

    public interface INavigationService : IViewStackService
    {
        IObservable<Unit> Navigate<TViewModel>(INavigationParameters parameters = null, string contract = null,
            bool setAsRootViewModel = false, bool modal = false, bool clearNavigation = false) where TViewModel : class;
    }

    public static class NavigationAwaiter
    {
        // Lets the call sites await a navigation without importing System.Reactive.Linq; non-generic, so it wins
        // over Rx's GetAwaiter<T> where both are imported.
        public static AsyncSubject<Unit> GetAwaiter(this IObservable<Unit> source)
        {
            var subject = new AsyncSubject<Unit>();
            source.Subscribe(subject);
            return subject;
        }
    }

    // The navigation stack is View (the app's MainPage); setting a root view model makes a new NavigationPage.
    // Every page is pushed on it (no call asks for a modal one). Work is done on the main thread; the returned
    // observable is hot and yields one Unit when it is done.
    public class NavigationService : INavigationService
    {
        private NavigationPage View { get; set; }

        public IObservable<Unit> Navigate<TViewModel>(INavigationParameters parameters = null, string contract = null,
            bool setAsRootViewModel = false, bool modal = false, bool clearNavigation = false) where TViewModel : class
        {
            parameters ??= new NavigationParameters();
            return OnMainThread(async () =>
            {
                var page = Locator.Current.GetService<IViewFor<TViewModel>>(contract) as Page
                    ?? throw new InvalidOperationException($"No page is registered as IViewFor<{typeof(TViewModel).Name}>");
                var viewModel = Locator.Current.GetService<TViewModel>()
                    ?? throw new InvalidOperationException($"No view model {typeof(TViewModel).Name} is registered");
                var leftPage = TopPage();
                if (viewModel is INavigable arriving) await arriving.WhenNavigatingTo(parameters).ToTask();
                ((IViewFor<TViewModel>)page).ViewModel = viewModel;

                if (setAsRootViewModel || clearNavigation || View == null)
                {
                    View = new NavigationPage(page);
                    // A pop, by GoBack or by the back button, tells the pages and view models as a navigation does.
                    View.Popped += (s, e) => Arrive(e.Page, new NavigationParameters());
                    Application.Current.MainPage = View;
                }
                else await View.PushAsync(page);
                await Arrive(leftPage, parameters);
            });
        }

        public IObservable<Unit> GoBack(int? steps = null, bool animate = true) => OnMainThread(async () =>
        {
            var navigation = (View ?? throw new InvalidOperationException("There is no page to go back from")).Navigation;
            var count = Math.Min(steps ?? 1, navigation.NavigationStack.Count - 1);
            for (var i = 1; i < count; i++) navigation.RemovePage(navigation.NavigationStack[navigation.NavigationStack.Count - 2]);
            if (count > 0) await navigation.PopAsync(animate);
        });

        // The page left disappears and the page now on top appears (what the platform does; a second call is a no-op),
        // then the view models' hooks run.
        private async Task Arrive(Page leftPage, INavigationParameters parameters)
        {
            var top = TopPage();
            if (top == leftPage) return;
            leftPage?.SendDisappearing();
            top?.SendAppearing();
            if (leftPage?.BindingContext is INavigable left) await left.WhenNavigatedFrom(parameters).ToTask();
            if (top?.BindingContext is INavigable arrived) await arrived.WhenNavigatedTo(parameters).ToTask();
        }

        private Page TopPage() => View?.CurrentPage;

        private static IObservable<Unit> OnMainThread(Func<Task> work)
        {
            var done = new AsyncSubject<Unit>();
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await work();
                    done.OnNext(Unit.Default);
                    done.OnCompleted();
                }
                catch (Exception e)
                {
                    done.OnError(e);
                }
            });
            return done;
        }
    }
}

namespace System.Reactive.Linq
{
    using System.Runtime.CompilerServices;
    using Splat;

    public static class SubscribeSafeExtensions
    {
        // Subscribes and logs an error (with the caller's place) instead of letting it crash the app.
        public static IDisposable SubscribeSafe<T>(this IObservable<T> observable, [CallerMemberName] string callerMemberName = null,
            [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0) =>
            observable.Subscribe(_ => { }, exception =>
                LogHost.Default.Error(exception, $"{callerMemberName} ({callerFilePath}:{callerLineNumber})"));
    }
}
