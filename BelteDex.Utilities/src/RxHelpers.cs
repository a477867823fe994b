using System.Diagnostics;
using System.Reactive.Linq;

namespace BelteDex
{
    /// <summary>
    /// Subscriptions that never let a failure escape into the source: an exception from the
    /// stream or from the handler is written to the trace and the subscription goes on.
    /// </summary>
    public static class RxHelpers
    {
        public static IDisposable SubscribeEx<T>(this IObservable<T> source)
        {
            return source.Subscribe(_ => { }, Report);
        }

        public static IDisposable SubscribeEx<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(t =>
            {
                try
                {
                    onNext(t);
                }
                catch (Exception e)
                {
                    Report(e);
                }
            }, Report);
        }

        /// <summary>
        /// The same subscription, called on the object that owns it (owner.SubscribeEx(source,
        /// onNext)); the owner only names where the subscription is made.
        /// </summary>
        public static IDisposable SubscribeEx<TOwner, T>(this TOwner owner, IObservable<T> source, Action<T> onNext) where TOwner : class
        {
            return source.SubscribeEx(onNext);
        }

        /// <summary>
        /// Runs the asynchronous handler for each value, one after the other in arrival order.
        /// </summary>
        public static IDisposable SubscribeAsync<T>(this IObservable<T> source, Func<T, Task> onNext)
        {
            return source.Select(t => Observable.FromAsync(async () =>
            {
                try
                {
                    await onNext(t);
                }
                catch (Exception e)
                {
                    Report(e);
                }
            })).Concat().SubscribeEx();
        }

        /// <summary>
        /// Runs the selector on every item at once and joins the results in the items' order.
        /// </summary>
        public static async Task<IEnumerable<TResult>> SelectManyAsync<TSource, TResult>(IEnumerable<TSource> source, Func<TSource, Task<IEnumerable<TResult>>> selector)
        {
            var results = await Task.WhenAll(source.Select(selector));
            return results.SelectMany(t => t).ToList();
        }

        private static void Report(Exception e)
        {
            Trace.TraceError(e.ToString());
        }
    }
}
