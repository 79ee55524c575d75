/*
 * Lets an element that lives on another thread's Dispatcher appear inside this element's visual
 * tree. A single HostVisual is this container's only visual child. The hosted element becomes the
 * RootVisual of a VisualTargetPresentationSource, which is built on that element's own Dispatcher
 * and renders into the HostVisual. The SetChildAsync overloads create the element on a given or
 * obtained Dispatcher, then replace the current child by removing the old source before adding a
 * new one. SetAutoCreateChild ties creation and removal to an owner's Loaded and Unloaded events,
 * which are queued and worked through in arrival order by one loop. Layout calls are posted to the
 * child's Dispatcher, and the container itself reports a zero desired size.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using RoomsHost.Common.Base;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.Utils.Threading
{
    /// <summary>
    /// Marker attribute with no members, placed on the Child backing field and on optional
    /// Dispatcher parameters.
    /// </summary>
    public class CanBeNullAttribute : Attribute
    {
    }

    /// <summary>
    /// 可以跨线程托管UIElement的容器
    /// </summary>
    [ContentProperty(nameof(Child))]
    public sealed class DispatcherContainer : RoomsBaseFrameworkElement
    {
        /// <summary>
        /// VisualCollection  只支持同一个线程同域的创建
        /// 所以，如果是跨线程的话，必须将UIElement置于一个ContainerVisual容器中，
        /// 然后将ContainerVisual容器以HostVisual的形式放在指定的的VisualCollection中
        /// 最后再与UIElement的宿主Dispatcher，创建一个VisualPresentationSource来执行绘制
        /// 因此，一个HostVisual将只能绘制渲染一个UIElement
        /// </summary>
        private readonly HostVisual _hostVisual;

        /// <summary>
        /// Child所在的线程Dispatcher
        /// </summary>
        private Dispatcher _childDispatcher;
        /// <summary>
        /// Factory stored by SetAutoCreateChild and run on _childDispatcher for each queued Loaded
        /// event.
        /// </summary>
        private Func<LogTransInfo, UIElement> _createElementFunc;

        /// <summary>
        /// True while an EnqueueEvent call is draining the queue; later calls only enqueue and
        /// return, leaving their event to that running loop.
        /// </summary>
        private bool _isRuning;

        /// <summary>
        /// 逻辑环境 Logical Context
        /// 不同的Logical Context（逻辑上下文）之间是不能Attach，也就是交互的，各负其责，功能分离
        /// 包括位于VisualTree中的Element，他们也是运行在不同上下文中
        /// 只能在同一个PresentationSource内, 才可以交互
        /// 
        /// Visual Context
        /// PresentationSource，也就是Visual Context，就相当于“独生小孩”标准，
        /// 只能有一个Element当作Root，也就是RootVisual，然后之下才能有子Element，
        /// 例如：Window，每一个PresentationSource对应一个物理像素表面，默认最终的保留模式图形显示Output为 D3DImage
        /// 每一个渲染都会被分配一个Dispatcher,来执行相关操作；渲染到指定的Visual
        /// 所以一个线程多个Window，会不会不同线程执行在同一个Window Visual区域绘制呢？？？
        /// 不会，因为PresentationSource,限制了Dispatcher的执行线程只有一个，只是添加了多个Visual到Visual区域
        /// 
        /// *在实际使用中，不建议在一个PresentationSource的子RootVisual中
        /// 创建 另外相同的PresentationSource，这种操作其实是作为Host的绕过
        /// 
        /// Resource Context 资源上下文
        /// 
        /// </summary>
        private VisualTargetPresentationSource _targetSource;

        /// <summary>
        /// Owner lifecycle events that EnqueueEvent queues and replays in order.
        /// </summary>
        private enum UserControlEventType
        {
            Loaded,
            Unloaded
        }

        /// <summary>
        /// Guards SetChildAsync(value) against re-entry: a call made while an earlier one is still
        /// awaiting is dropped with a warning, not queued.
        /// </summary>
        private bool _isUpdatingChild;
        private readonly Queue<UserControlEventType> _eventTypes = new Queue<UserControlEventType>();
        /// <summary>
        /// Guards only the _isRuning flag, not the queue.
        /// </summary>
        private readonly object _lockObj = new object();

        public DispatcherContainer()
        {
            // Created once and reused for every child; each new child gets a fresh presentation
            // source that targets it.
            _hostVisual = new HostVisual();
        }


        /// <summary>
        /// Identifies the instance in logs as type, hash, host visual hash and child hash, with the
        /// child part 0 when there is no child.
        /// </summary>
        public override string KeyWord => $"{TypeName}<{HashCode}>-{_hostVisual?.GetHashCode() ?? 0}-{Child?.GetHashCode() ?? 0}";

        /// <summary>
        /// Assigned only after the presentation source exists, and cleared on removal;
        /// VisualChildrenCount follows it.
        /// </summary>
        [field: CanBeNull]
        public UIElement Child
        {
            get;
            private set;
        }

        #region SetChildAsync

        /// <summary>
        /// 设置Child，不会中断Child,这个方法会将在当前线程中被执行
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="logTransInfo"></param>
        /// <param name="dispatcher"></param>
        /// <returns></returns>
        public async Task SetChildAsync<T>(LogTransInfo logTransInfo, [CanBeNull] Dispatcher dispatcher = null)
            where T : UIElement, new()
        { 
            // Builds T with its parameterless constructor on the target Dispatcher's thread by
            // passing a factory to the general overload.
            await SetChildAsync<T>(logTransInfo, c =>Activator.CreateInstance<T>(), dispatcher);
        }

        /// <summary>
        /// 设置当Visual可见时，自动创建一个Child
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="func"></param>
        /// <param name="dispatcher"></param>
        public void SetAutoCreateChild(FrameworkElement owner,
            Func<LogTransInfo, UIElement> func,
            Dispatcher dispatcher)
        {
            // A null factory or Dispatcher makes the call a no-op, so no handlers are attached.
            if (func is null || dispatcher is null) { return; }
            _createElementFunc = func;
            _childDispatcher = dispatcher;
            // Handlers are not removed here, so each call on the same owner adds another
            // subscription and queues each event once per subscription.
            owner.Loaded += OnOwnerElementLoaded;
            owner.Unloaded += OnOwnerElementUnloaded;
        }

        /// <summary>
        /// Each event gets its own log token; End is logged once EnqueueEvent returns, either after
        /// draining or right after enqueuing if a loop was already running.
        /// </summary>
        private  async void OnOwnerElementLoaded(object sender, RoutedEventArgs e)
        {
            var transToken = new LogTransInfo();
            LogInfo("Start", transToken);
            await EnqueueEvent(transToken, UserControlEventType.Loaded);
            LogInfo("End", transToken);
        }

        private async void OnOwnerElementUnloaded(object sender, RoutedEventArgs e)
        {
            var transToken = new LogTransInfo();

            LogInfo("Start", transToken);

            await EnqueueEvent(transToken, UserControlEventType.Unloaded);

            LogInfo("End", transToken);
        }

        /// <summary>
        /// Enqueues first, then returns at once if a loop is already running. Otherwise it drains
        /// the queue, creating the child for Loaded and removing it for Unloaded, and clears the
        /// flag in finally even on an exception. Example: if Unloaded and then Loaded arrive while
        /// a first Loaded is still creating its child, that first call goes on to run remove and
        /// then create.
        /// </summary>
        private async Task EnqueueEvent(LogTransInfo logTransInfo, UserControlEventType eventType)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start, {nameof(eventType)}={eventType}", transToken);
            _eventTypes.Enqueue(eventType);
            lock (_lockObj)
            {
                if (_isRuning)
                {
                    LogInfo($"Return,{nameof(_isRuning)}={_isRuning}", transToken);
                    return;
                }
            }

            lock (_lockObj)
            {
                _isRuning = true;
            }
            try
            {
                // The queue is checked again after each awaited step, so events enqueued during
                // those awaits are handled here.
                while (_eventTypes.TryDequeue(out var type))
                {
                    LogInfo($"DO Start,{nameof(eventType)}={eventType}", transToken);
                    switch (type)
                    {
                        case UserControlEventType.Loaded:
                            if (_createElementFunc is null || _childDispatcher is null)
                            {
                                LogInfo($"Continue, func:{_createElementFunc} or dispatcher:{_childDispatcher}", transToken);
                                // A Loaded event without a factory or Dispatcher is skipped, and
                                // the loop moves to the next queued event.
                                continue;
                            }
                            await SetChildAsync<UIElement>(transToken, _createElementFunc, _childDispatcher);
                            break;
                        case UserControlEventType.Unloaded:
                            await RemoveChildAsync(transToken);
                            break;
                    }
                    LogInfo($"DO End,{nameof(eventType)}={eventType}", transToken);
                }
            }
            finally
            {
                lock (_lockObj)
                {
                    _isRuning = false;
                }
            }
            LogInfo($"End,{nameof(eventType)}={eventType}", transToken);
        }

        /// <summary>
        /// 设置Child
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="logTransInfo"></param>
        /// <param name="new">函数，必须能在指定的线程中能调用到</param>
        /// <param name="dispatcher">
        /// 如果提供的Dispatcher，new将在Dispatcher绑定线程上执行
        /// 如果为空，new 将提供一个新的线程
        /// </param>
        /// <returns></returns>
        public async Task SetChildAsync<T>(LogTransInfo logTransInfo, Func<LogTransInfo, T> @new ,
            [CanBeNull] Dispatcher dispatcher = null) where T : UIElement
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start, {nameof(SetChildAsync)}<{typeof(T).Name}>,Dispatcher={dispatcher?.Thread?.Name ?? "Null"}", transToken);

            // With no Dispatcher given, one is requested from UIDispatcher.Instance.RunNewAsync,
            // with the type name passed as its name.
            if (dispatcher is null)
            {
                dispatcher = await UIDispatcher.Instance.RunNewAsync(transToken, typeof(T).Name ?? $"");
            }
            // If no Dispatcher could be obtained, nothing is created and the current child stays.
            if (dispatcher is null)
            {
                LogWarn($"Return, {nameof(dispatcher)} is null", transToken);
                return;
            }
            // The factory runs on the Dispatcher's thread, so that thread owns the element;
            // AddChildAsync later uses value.Dispatcher to build the source on the same thread.
            var newT = await dispatcher.InvokeAsync(() => @new.Invoke(transToken));
            // A null result from the factory leaves the current child unchanged.
            if (newT != null)
            {
                LogInfo($"create new control: child<{typeof(T).Name}-{newT.GetHashCode()}>", transToken);
                await SetChildAsync(transToken, newT);
            }
            LogInfo($"End, {nameof(SetChildAsync)}<{typeof(T).Name}>,Dispatcher={dispatcher?.Thread?.Name ?? "Null"}", transToken);
        }

        /// <summary>
        /// Passing null clears the container: InnerSetChildAsync removes the old child, and
        /// AddChildAsync returns on null. Exceptions from the replacement are logged and not
        /// rethrown, and the re-entry flag is reset in finally.
        /// </summary>
        public async Task SetChildAsync(LogTransInfo logTransInfo, UIElement value)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start, UIElement={value}", transToken);
            if (_isUpdatingChild)
            {
                LogWarn("Return, Child property should not be set during Child updating.", transToken);
                return;
            }

            _isUpdatingChild = true;
            try
            {
                await InnerSetChildAsync(transToken, value);
            }
            catch (Exception e)
            {
                LogError($"{e}", transToken);
            }
            finally
            {
                _isUpdatingChild = false;
            }

            LogInfo($"End, UIElement={value},SetChildAsync", transToken);
        }

        private async Task InnerSetChildAsync(LogTransInfo logTransInfo, UIElement value)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start,{nameof(SetChildAsync)}, UIElement={value}", transToken);
            // Same instance, or both null, does nothing. Otherwise the old source is always
            // removed before the new one is added, because the one HostVisual serves one source at
            // a time.
            if (Equals(Child, value))
            {
                LogInfo($"Return, Equals(oldChild, value)", transToken);
                return;
            }
            await RemoveChildAsync(transToken);
            await AddChildAsync(transToken, value);
            // Triggers MeasureOverride again so layout is forwarded to the new child.
            InvalidateMeasure();
            LogInfo($"End, UIElement={value}", transToken);
        }

        private async Task AddChildAsync(LogTransInfo logTransInfo, UIElement value)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start", transToken);
            // With a null value the container stays empty and _targetSource stays null.
            if (value is null)
            {
                LogInfo($"Return,value is null,targetSource =null", transToken);
                return;
            }

            try
            {
                //PresentationSource 必须在Child所在的Dispatcher下创建
                LogInfo("Create TargetSource,Start", transToken);
                // The source is built on the child's own Dispatcher with the child as root, and
                // the call is awaited, so the host visual is attached only after the source
                // exists.
                await value.Dispatcher.InvokeAsync(() =>
                {
                    _targetSource = new VisualTargetPresentationSource(_hostVisual) { RootVisual = value };
                    LogInfo("Create TargetSource,End", transToken);
                });
                AddVisualChild(_hostVisual);

                // Set last, so VisualChildrenCount becomes 1 only after the host visual is
                // attached.
                Child = value;
                LogInfo("End", transToken);
            }
            catch (Exception e)
            {
                // On failure, Child is not assigned; the previous child was already removed before
                // this call.
                LogError($"{e}", transToken);
            }
        }
        private async Task RemoveChildAsync(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);

            LogInfo($"Start", transToken);

            // The field is read and nulled before any await, so a second call made during the
            // awaits finds null and does not dispose the same source again.
            var oldSource = _targetSource;
            _targetSource = null;
            if (oldSource is not null)
            {

                LogInfo($"RemoveVisualChild,Start", transToken);
                // The host visual is detached on this thread first, then this Dispatcher yields at
                // Loaded priority, and only then is the source disposed on its own Dispatcher.
                RemoveVisualChild(_hostVisual);
                Child = null;

                await Dispatcher.Yield(DispatcherPriority.Loaded);
                await oldSource.Dispatcher.InvokeAsync(oldSource.Dispose);
                LogInfo($"RemoveVisualChild,End", transToken);
            }

            // Cleared even when there was no source to remove.
            Child = null;
            LogInfo($"End", transToken);
        }

        #endregion SetChildAsync


        protected override Visual GetVisualChild(int index)
        {
            // Only index 0 is valid, and it returns the host visual; any other index is logged and
            // throws.
            if (index != 0)
            {
                var sb = $"{nameof(DispatcherContainer)} {nameof(GetVisualChild)} index = {index},must equals 0";
                LogError($"{sb}");
                throw new ArgumentOutOfRangeException(nameof(index),$"{KeyWord},{sb}");
            }
            return _hostVisual;
        }

        protected override int VisualChildrenCount
        {
            get
            {
                // The count follows Child, not _targetSource, so a failed add reports no children.
                return Child != null ? 1 : 0;
            }
        }

        /// <summary>
        /// 布局
        /// 重写Visual模式，直接布局Child,会导致Visual不相交的异常
        /// </summary>
        /// <param name="availableSize"></param>
        /// <returns></returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            // The child is measured on its own thread by a posted call at Loaded priority that is
            // not awaited; the container always returns 0x0, so its own size comes from the space
            // its parent gives it.
            UIElement child = Child;

            if (child is null)
            {
                return new Size();
            }
            _ = child.Dispatcher.InvokeAsync(() =>
            {
                child.Measure(availableSize);
            }, DispatcherPriority.Loaded);
            return new Size();
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            UIElement child = Child;
            if (child is null)
            {
                return finalSize;
            }

            // Arrange is posted the same way, with a rectangle at the origin sized to finalSize;
            // finalSize is returned whether or not a child exists.
            _ = child.Dispatcher.InvokeAsync(() =>
            {
                child.Arrange(new Rect(finalSize));
            }, DispatcherPriority.Loaded);

            return finalSize;
        }
    }
}
