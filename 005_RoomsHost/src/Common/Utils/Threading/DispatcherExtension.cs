/*
 * Extension methods that run a delegate on a Dispatcher's thread: inline when the caller is
 * already on that thread, and otherwise through InvokeAsync. The three Action overloads and three
 * Func<T> overloads differ only in whether a priority and a cancellation token are passed on.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace RoomsHost.Common.Utils.Threading
{
    public static class DispatcherExtension
    {
        /// <summary>
        /// 安全的跨线程调用
        /// </summary>
        /// <param name="dispatcher"></param>
        /// <param name="action"></param>
        /// <param name="priority"></param>
        /// <param name="cancellationToken"></param>
        public static async Task SafeInvokeAsync(this Dispatcher dispatcher, Action action,
            DispatcherPriority priority, CancellationToken cancellationToken)
        {
            // On the Dispatcher's own thread the action runs at once, and priority and token are
            // ignored. Because the method is async, an exception from the action surfaces through
            // the returned Task and is not thrown at the call.
            if (dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                // From another thread the action is queued, and the Task completes after it has
                // run on the Dispatcher's thread.
                await dispatcher.InvokeAsync(action, priority, cancellationToken);
            }
        }

        public static async Task SafeInvokeAsync(this Dispatcher dispatcher, Action action, DispatcherPriority priority)
        {
            if (dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                await dispatcher.InvokeAsync(action, priority);
            }
        }

        public static async Task SafeInvokeAsync(this Dispatcher dispatcher, Action action)
        {
            if (dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                await dispatcher.InvokeAsync(action);
            }
        }

        /// <summary>
        /// Same pattern with a return value: inline on the owning thread, otherwise the awaited
        /// result of InvokeAsync.
        /// </summary>
        public static async Task<T> SafeInvokeAsync<T>(this Dispatcher dispatcher, Func<T> callback, DispatcherPriority priority, CancellationToken cancellationToken)
        {
            if (dispatcher.CheckAccess())
            {
                return callback();
            }
            return await dispatcher.InvokeAsync(callback, priority, cancellationToken);
        }

        public static async Task<T> SafeInvokeAsync<T>(this Dispatcher dispatcher, Func<T> callback, DispatcherPriority priority)
        {
            if (dispatcher.CheckAccess())
            {
                return callback();
            }
            return await dispatcher.InvokeAsync(callback, priority);
        }

        public static async Task<T> SafeInvokeAsync<T>(this Dispatcher dispatcher, Func<T> callback)
        {
            if (dispatcher.CheckAccess())
            {
                return callback();
            }
            return await dispatcher.InvokeAsync(callback);
        }
    }
}
