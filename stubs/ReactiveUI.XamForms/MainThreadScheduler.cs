// Stand-in for the ReactiveUI.XamForms package's main-thread scheduler: RxApp.MainThreadScheduler runs work through
// Device.BeginInvokeOnMainThread (and Device.StartTimer when delayed). It is installed when this assembly is first
// used and again whenever Splat's locator changes; App may also set it itself.
using System;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Runtime.CompilerServices;
using Splat;
using Xamarin.Forms;

namespace ReactiveUI.XamForms
{
    public class XamarinFormsScheduler : LocalScheduler
    {
        // ReactiveUI sets its defaults again (the thread pool as main-thread scheduler) whenever Splat's locator changes,
        // as when App's container becomes the locator; set first, RxApp's own callback runs before the one that
        // installs this scheduler again.
        [ModuleInitializer]
        internal static void Install()
        {
            RxApp.MainThreadScheduler = new XamarinFormsScheduler();
            Locator.RegisterResolverCallbackChanged(() => RxApp.MainThreadScheduler = new XamarinFormsScheduler());
        }

        public override IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            var work = new SerialDisposable();
            void Run()
            {
                if (!work.IsDisposed) work.Disposable = action(this, state);
            }
            if (dueTime <= TimeSpan.Zero) Device.BeginInvokeOnMainThread(Run);
            else Device.StartTimer(dueTime, () => { Run(); return false; });
            return work;
        }
    }
}
