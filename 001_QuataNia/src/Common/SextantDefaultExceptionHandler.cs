/*
 * Observes exceptions and rethrows each one on RxApp's main-thread scheduler, so it surfaces there
 * as unhandled; an attached debugger breaks first. Completion is treated as an error too and
 * raises NotImplementedException.
 */
using System;
using System.Diagnostics;
using System.Reactive.Concurrency;
using ReactiveUI;

namespace QuataNia.Common
{
    public class SextantDefaultExceptionHandler : IObserver<Exception>
    {
        public void OnNext(Exception ex)
        {
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }

            // Throwing inside the scheduled action moves the exception off the caller's thread and
            // onto the main thread.
            RxApp.MainThreadScheduler.Schedule(() => { throw ex; });
        }

        public void OnError(Exception ex)
        {
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }

            RxApp.MainThreadScheduler.Schedule(() => { throw ex; });
        }

        public void OnCompleted()
        {
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }

            RxApp.MainThreadScheduler.Schedule(() => { throw new NotImplementedException(); });
        }
    }
}
