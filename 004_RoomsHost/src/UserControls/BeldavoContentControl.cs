/*
 * Hosts one swappable FrameworkElement inside a grid and runs lifecycle hooks around each swap. A
 * swap first removes the old element, calling Clean on each IRoomsViewLifecycle in its visual
 * tree. It then records the new element, calls Initialize on each lifecycle node in the new tree,
 * adds the element to Children and raises NavigationCompleted. SetContentAsync sends the swap
 * through the main dispatcher and a queue that one loop at a time drains, guarded by an idle flag,
 * so queued swaps run in arrival order. SetContentSync runs the swap directly on the caller's
 * thread. The ContentControl property and Children are separate state, and the methods here set
 * both together.
 */
using RoomsHost.Common.Base;
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Managers;
using RoomsHost.Utils;
using RoomsHost.Views.Bases;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Logger = RoomsHost.Utils.Logger;

namespace RoomsHost.UserControls
{
    public class BeldavoContentControl : RoomsBaseGrid
    {
        /// <summary>
        /// No change callback is registered, so assigning ContentControl from outside does not
        /// touch Children; the methods below keep the two in step.
        /// </summary>
        public static readonly DependencyProperty ContentControlProperty =
            DependencyProperty.Register(nameof(ContentControl), typeof(FrameworkElement), typeof(BeldavoContentControl), new PropertyMetadata(null));

        /// <summary>
        /// A WeakEventManager on the private event source holds the handlers, so subscribing does
        /// not keep the subscriber alive. SetContentControl raises the event after each swap;
        /// RemoveContent on its own does not.
        /// </summary>
        public event EventHandler<NavigationCompletedEventArgs> NavigationCompleted
        {
            add => WeakEventManager<NavigationEventSource, NavigationCompletedEventArgs>.AddHandler(_eventSource, nameof(NavigationCompleted), value!);
            remove => WeakEventManager<NavigationEventSource, NavigationCompletedEventArgs>.RemoveHandler(_eventSource, nameof(NavigationCompleted), value!);
        }

        public FrameworkElement? ContentControl
        {
            get => (FrameworkElement?)GetValue(ContentControlProperty);
            set => SetValue(ContentControlProperty, value);
        }

        /// <summary>
        /// True while the grid holds any child, for example after a swap to a non-null element;
        /// RemoveContent clears Children, so it becomes false afterwards.
        /// </summary>
        public bool HasContent
        {
            get => Children.Count > 0;
        }

        /// <summary>
        /// Hands the host's display on to the current content.
        /// </summary>
        public void BindDisplayInfo(Logger.LogTransInfo logTransInfo, string deviceId)
        {
            // Only the top-level content gets the call. Unlike Clean and Initialize, lifecycle
            // descendants are not walked, and nothing is forwarded when the content is null or not
            // a lifecycle view.
            LogInfo($"deviceId={deviceId},Content={ContentControl}", logTransInfo);
            (ContentControl as IRoomsViewLifecycle)?.BindDisplayInfo(logTransInfo, deviceId);
        }

        /// <summary>
        /// Clean and beforeNavigateAction run only when the current content implements
        /// IRoomsViewLifecycle, so for null or plain content the action is skipped entirely. In
        /// every case the property is set to null and Children is cleared.
        /// </summary>
        public void RemoveContent(
            Logger.LogTransInfo logTransInfo,
            Action? beforeNavigateAction = null,
            [CallerMemberName] string callerMemberName = "Unknow",
            [CallerFilePath] string callerFilePath = "Unknow")
        {
            var transToken = new Logger.LogTransInfo(logTransInfo);
            string logKey = $"Caller={Logger.Log.GetCallerMethodName(callerFilePath, callerMemberName)},Hash={GetHashCode()}";
            LogInfo($"{logKey},Start", nameof(RemoveContent));

            if (ContentControl is IRoomsViewLifecycle)
            {
                LogInfo($"{logKey},Step1-1", transToken, nameof(RemoveContent));
                VisualTreeUtil.ExecuteVisualChildRecursive(ContentControl, async (dp) =>
                {
                    if (dp is IRoomsViewLifecycle lifecycle)
                    {
                        LogInfo($"{logKey},Clean {lifecycle.KeyWord},Start", transToken, nameof(RemoveContent));
                        lifecycle.Clean(transToken);
                        LogInfo($"{logKey},Clean {lifecycle.KeyWord},End", transToken, nameof(RemoveContent));
                    }
                });
                LogInfo($"{logKey},Step1-2", transToken, nameof(RemoveContent));

                // Runs after every lifecycle node has been cleaned but before the grid is emptied,
                // so the action still sees the old element in Children.
                beforeNavigateAction?.Invoke();
                LogInfo($"{logKey},Step1-3", transToken, nameof(RemoveContent));
            }
            LogInfo($"{logKey},Step2", transToken, nameof(RemoveContent));
            ContentControl = null;
            Children.Clear();
            LogInfo($"{logKey},End", transToken, nameof(RemoveContent));
        }

        /// <summary>
        /// Returns as soon as the swap is handed to the main dispatcher at Send priority; the swap
        /// itself runs later on that thread through the queue. The logKey is built here, so its
        /// last= part names the content at request time, which may have changed by the time a
        /// queued swap runs.
        /// </summary>
        public void SetContentAsync(
            Logger.LogTransInfo logTransInfo,
            FrameworkElement? element,
            Action? beforeNavigateAction = null,
            Action? afterNavigateAction = null,
            [CallerMemberName] string callerMemberName = "Unknow",
            [CallerFilePath] string callerFilePath = "Unknow")
        {
            var transToken = new Logger.LogTransInfo(logTransInfo);

            string originalTypeName = ContentControl?.ToString() ?? "null";
            string currentTypeName = element?.ToString() ?? "null";
            string logKey = $"BeldavoContentControl.SetContent,Caller={Logger.Log.GetCallerMethodName(callerFilePath, callerMemberName)},Hash={GetHashCode()},last={originalTypeName},new:{currentTypeName}";
            LogInfo($"Start,{logKey}", transToken, nameof(SetContentAsync));

            RoomsDispatcherManager.MainDispatcher.DispatchToInvokeAsync(() =>
            {
                // The returned Task is discarded, so the dispatched callback does not wait for the
                // drain loop.
                _ = SetContentControlAsync(
                    transToken,
                    logKey,
                    element,
                    beforeNavigateAction,
                    afterNavigateAction
                   );
            }, DispatcherPriority.Send);

            LogInfo($"End,{logKey}", transToken, nameof(SetContentAsync));
        }

        /// <summary>
        /// Swaps on the calling thread without the dispatcher or the queue, so it is not ordered
        /// with swaps queued by SetContentAsync. Since it changes a dependency property and
        /// Children, it has to be called on the UI thread.
        /// </summary>
        public void SetContentSync(
            Logger.LogTransInfo logTransInfo,
            FrameworkElement? element,
            Action? beforeNavigateAction = null,
            Action? afterNavigateAction = null,
            [CallerMemberName] string callerMemberName = "Unknow",
            [CallerFilePath] string callerFilePath = "Unknow")
        {
            var transToken = new Logger.LogTransInfo(logTransInfo);

            string originalTypeName = ContentControl?.ToString() ?? "null";
            string currentTypeName = element?.ToString() ?? "null";
            string logKey = $"BeldavoContentControl.SetContent,Caller={Logger.Log.GetCallerMethodName(callerFilePath, callerMemberName)},Hash={GetHashCode()},last={originalTypeName},new:{currentTypeName}";
            SetContentControl(
                transToken,
                logKey,
                element,
                beforeNavigateAction,
                afterNavigateAction
                );
        }

        /// <summary>
        /// The old content is cleaned and removed before the new one is recorded, so Clean never
        /// reaches the new tree. Initialize then runs on the new element's tree before the element
        /// is added to Children. afterNavigateAction runs after Initialize, and only when the new
        /// element is a lifecycle view.
        /// </summary>
        private void SetContentControl(
            Logger.LogTransInfo logTransInfo,
            string logKey,
            FrameworkElement? element,
            Action? beforeNavigateAction = null,
            Action? afterNavigateAction = null)
        {
            var transToken = new Logger.LogTransInfo(logTransInfo);
            LogInfo($"Start,{logKey}", transToken, nameof(SetContentControl));

            LogInfo($"{logKey},Children.Count={Children.Count},Step1,RemoveContent,Start", transToken, nameof(SetContentControl));
            RemoveContent(transToken, beforeNavigateAction, nameof(SetContentControl));
            LogInfo($"{logKey},Children.Count={Children.Count},Step1,RemoveContent,End", transToken, nameof(SetContentControl));

            // A null element leaves the control empty like a plain removal, but
            // NavigationCompleted is still raised below.
            if (element != null)
            {
                LogInfo($"{logKey},Children.Count={Children.Count},Step2,AddChildren,Start", transToken, nameof(SetContentControl));

                ContentControl = element;

                if (ContentControl is IRoomsViewLifecycle)
                {
                    VisualTreeUtil.ExecuteVisualChildRecursive(ContentControl, (dp) =>
                    {
                        if (dp is IRoomsViewLifecycle lifecycle)
                        {
                            LogInfo($"{logKey},Initialize {lifecycle.KeyWord},Start", transToken, nameof(SetContentControl));
                            lifecycle.Initialize(transToken);
                            LogInfo($"{logKey},Initialize {lifecycle.KeyWord},End", transToken, nameof(SetContentControl));
                        }
                    });
                    LogInfo($"{logKey},Step2-3,ExecuteVisualChildRecursive complete", transToken, nameof(SetContentControl));

                    afterNavigateAction?.Invoke();
                    LogInfo($"{logKey},Step2-4,afterNavigateAction complete", transToken, nameof(SetContentControl));
                }
                else
                {
                    LogInfo($"{logKey},Step2-3,ContentControl is not IRoomsViewLifecycle", transToken, nameof(SetContentControl));
                }

                // Plain elements are added as well; for them only the lifecycle hooks and
                // afterNavigateAction are skipped.
                Children.Add(element);

                LogInfo($"{logKey},Children.Count={Children.Count},Step2,AddChildren,End", transToken, nameof(SetContentControl));
            }
            else
            {
                LogInfo($"{logKey},Children.Count={Children.Count},Step2,element=null", transToken, nameof(SetContentControl));
            }
            _eventSource.Publish(element!);
            LogInfo($"End,{logKey}", transToken, nameof(SetContentControl));
        }

        /// <summary>
        /// Each call enqueues its swap, but only one drain loop runs at a time. If a loop is
        /// already draining, the call returns and that loop picks the swap up. Example: B and C
        /// arrive while A's loop runs; they wait in the queue, the loop runs B then C, finds the
        /// queue empty, breaks and marks the control idle.
        /// </summary>
        private async Task SetContentControlAsync(
            Logger.LogTransInfo logTransInfo,
            string logKey,
            FrameworkElement? element,
            Action? beforeNavigateAction = null,
            Action? afterNavigateAction = null
            )
        {
            var transToken = new Logger.LogTransInfo(logTransInfo);
            LogInfo($"Start,{logKey}", transToken, nameof(SetContentControlAsync));

            LogInfo($"{logKey},Enqueue", transToken, nameof(SetContentControlAsync));
            // The wrapped swap is synchronous, so awaiting it in the loop completes once
            // SetContentControl returns.
            _funcQueue.Enqueue(async () =>
            {
                SetContentControl(
                    transToken,
                    logKey,
                    element,
                    beforeNavigateAction,
                    afterNavigateAction
                    );
            });

            if (!_setContentIdel)
            {
                LogInfo($"Return,{logKey},setContent not Idel", transToken, nameof(SetContentControlAsync));
                return;
            }
            _setContentIdel = false;

            try
            {
                while (true)
                {
                    // Queue<T> is not thread-safe. Here it is touched only by
                    // SetContentControlAsync, which runs inside the main dispatcher callback.
                    if (_funcQueue.TryDequeue(out var dequeueTask))
                    {
                        LogInfo($"{logKey},Dequeue success.", transToken, nameof(SetContentControlAsync));
                        await dequeueTask();
                    }
                    else
                    {
                        LogInfo($"{logKey},Queue is emtpy, break", transToken, nameof(SetContentControlAsync));
                        break;
                    }
                }
            }
            finally
            {
                // The flag is restored once the queue is seen empty or a swap throws. The next
                // request then starts a new drain instead of waiting behind a finished one.
                _setContentIdel = true;
            }
            LogInfo($"End,{logKey}", transToken, nameof(SetContentControlAsync));
        }

        /// <summary>
        /// Holds the new content weakly so the args do not keep it alive; ContentControl returns
        /// null once the element has been collected.
        /// </summary>
        public class NavigationCompletedEventArgs : EventArgs
        {
            private readonly WeakReference<FrameworkElement> _contentControlWeakReference;

            public NavigationCompletedEventArgs(FrameworkElement contentControl)
            {
                _contentControlWeakReference = new WeakReference<FrameworkElement>(contentControl);
            }

            public FrameworkElement? ContentControl => _contentControlWeakReference.TryGetTarget(out var contentControl) ? contentControl : null;
        }

        /// <summary>
        /// Serves as the WeakEventManager source. The manager finds its NavigationCompleted event
        /// by name, so this event's name must match the string passed in the outer add and remove
        /// accessors.
        /// </summary>
        private class NavigationEventSource
        {
            public event EventHandler<NavigationCompletedEventArgs>? NavigationCompleted;

            public void Publish(FrameworkElement contentControl)
            {
                NavigationCompleted?.Invoke(this, new NavigationCompletedEventArgs(contentControl));
            }
        }

        private readonly NavigationEventSource _eventSource = new NavigationEventSource();
        private readonly Queue<Func<Task>> _funcQueue = new Queue<Func<Task>>();
        /// <summary>
        /// True while no drain loop is running; SetContentControlAsync clears it when it starts
        /// draining, and its finally block sets it again.
        /// </summary>
        private bool _setContentIdel = true;
    }
}
