using System;
using System.Reactive.Linq;

namespace QuataNia.Extensions
{
    public static class ObservablePairExtensions
    {
        /// <summary>
        /// Pairs each value with the one before it; the first value comes with default(T) as its
        /// previous one.
        /// </summary>
        public static IObservable<(T Previous, T Current)> PairWithPrevious<T>(this IObservable<T> source)
        {
            return source.Scan((Previous: default(T), Current: default(T)), (pair, value) => (pair.Current, value));
        }
    }
}
