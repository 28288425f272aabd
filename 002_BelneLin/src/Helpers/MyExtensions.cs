/*
 * Small sequence helpers plus debounce and throttle wrappers for delegates. Each wrapper returns a
 * new delegate that captures its own counter or flag, so the caller must keep and reuse that one
 * returned delegate for the timing to apply. The wrapped delegate is run from a Task continuation
 * rather than synchronously by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BelneLin.Helpers
{
    public static class MyExtensions
    {
        /// <summary>
        /// Prepend(seq, a, b) yields a, b, then the items of seq.
        /// </summary>
        public static IEnumerable<T> Prepend<T>(this IEnumerable<T> first, params T[] second)
        {
            return second.Concat(first);
        }

        public static bool IsIn<T>(this T @this, params T[] possibles)
        {
            // Uses the default equality comparer for T.
            return possibles.Contains(@this);
        }

        /// <summary>
        /// Each call bumps the shared counter and waits; only a call still the latest after the
        /// delay runs. Calls at 0 and 100 ms raise the counter to 2; at 300 ms the first sees 1 and
        /// is skipped, and at 400 ms the second runs with its own argument.
        /// </summary>
        public static Action<T> Debounce<T>(this Action<T> func, int milliseconds = 300)
        {
            int last = 0;
            return arg =>
            {
                var current = System.Threading.Interlocked.Increment(ref last);
                Task.Delay(milliseconds).ContinueWith(task =>
                {
                    if (current == last) func(arg);
                    task.Dispose();
                });
            };
        }

        public static EventHandler<T> Debounce<T>(this EventHandler<T> func, int milliseconds = 300)
        {
            int last = 0;
            return (sender, events) =>
            {
                var current = System.Threading.Interlocked.Increment(ref last);
                Task.Delay(milliseconds).ContinueWith(task =>
                {
                    if (current == last) func(sender, events);
                    task.Dispose();
                });
            };
        }

        public static EventHandler Debounce(this EventHandler func, int milliseconds = 300)
        {
            int last = 0;
            return (sender, events) =>
            {
                var current = System.Threading.Interlocked.Increment(ref last);
                Task.Delay(milliseconds).ContinueWith(task =>
                {
                    if (current == last) func(sender, events);
                    task.Dispose();
                });
            };
        }

        /// <summary>
        /// The first call runs at once and later calls are dropped until the delay ends. With a
        /// one-second throttle, calls at 0, 0.5 and 1.2 s run the handler at 0 and 1.2 s.
        /// </summary>
        public static EventHandler<T> CreateThrottledEventHandler<T>(
            this EventHandler<T> handler, TimeSpan throttle)
        {
            var throttling = false;
            return (s, e) =>
            {
                if (throttling)
                    return;

                handler(s, e);
                throttling = true;
                Task.Delay(throttle).ContinueWith(d => throttling = false);
            };
        }


        public static EventHandler CreateThrottledEventHandler(
            this EventHandler handler, TimeSpan throttle)
        {
            var throttling = false;
            return (s, e) =>
            {
                if (throttling)
                    return;

                handler(s, e);
                throttling = true;
                Task.Delay(throttle).ContinueWith(d => throttling = false);
            };
        }
    }
}
