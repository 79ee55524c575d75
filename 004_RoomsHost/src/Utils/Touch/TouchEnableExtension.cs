/*
 * Provides a XAML markup extension that yields a one-way binding whose value follows the
 * application's touch mode, either matching it or inverted. Each use creates its own data object
 * as the binding source. That object subscribes through a weak event manager to display-mode
 * changes. On each change it raises PropertyChanged for Enable, which makes the binding re-read
 * the value.
 */
using RoomsHost.Utils.MVVM;
using RoomsHost.Utils.Touch;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace RoomsHost.Utils.Touch
{
    public class TouchEnableExtension : BindingMarkupExtension<DependencyObject>
    {
        protected override object HandleProvideValue(
            IServiceProvider serviceProvider, IProvideValueTarget provideValueTarget,
            DependencyObject dependencyObject)
        {
            // A fresh source for each target keeps each binding tied to the IsEnabled value of
            // this extension instance.
            Binding bindingExpressionData=new Binding("Enable")
            {
                Source = new TouchEnableBindingExpressionData(this),
                Mode = BindingMode.OneWay
            };
            return bindingExpressionData.ProvideValue(serviceProvider);
        }

        public bool IsEnabled { get; set; } = true;


        public class TouchEnableBindingExpressionData : IWeakEventListener,INotifyPropertyChanged
        {
            private TouchEnableExtension _owner;

            /// <summary>
            /// With IsEnabled true the result equals IsTouchMode, and with false it is inverted: in
            /// touch mode, true yields true and false yields false.
            /// </summary>
            public bool Enable
            {
                get
                {
                    if (_owner.IsEnabled)
                    {
                        return RoomsApplication.Instance.IsTouchMode;
                    }

                    return !RoomsApplication.Instance.IsTouchMode;
                }
            }

            public event PropertyChangedEventHandler? PropertyChanged;

            public TouchEnableBindingExpressionData(TouchEnableExtension owner)
            {
                _owner = owner;

                // The weak manager holds the data object only weakly, so the object can be
                // collected while it is still registered; the finalizer removes the entry.
                TouchEnableChangedEventManager.AddListener(this);

                ReceiveWeakEvent();
            }
            ~TouchEnableBindingExpressionData()
            {
                TouchEnableChangedEventManager.RemoveListener(this);
            }
            private void ReceiveWeakEvent()
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Enable)));
            }

            /// <summary>
            /// Only events delivered by TouchEnableChangedEventManager are handled. Returning false
            /// for any other manager type reports that the event was not processed.
            /// </summary>
            public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
            {
                if (managerType == typeof(TouchEnableChangedEventManager))
                {
                    ReceiveWeakEvent();
                    return true;
                }

                return false;
            }

            /// <summary>
            /// 触控模式状态更改监听TouchEnableChanged事件
            /// </summary>
            private class TouchEnableChangedEventManager : WeakEventManager
            {
                /// <summary>
                /// 当前的
                /// </summary>
                private static TouchEnableChangedEventManager CurrentManager
                {
                    get
                    {
                        var manager = (TouchEnableChangedEventManager)GetCurrentManager(typeof(TouchEnableChangedEventManager));
                        if (manager == null)
                        {
                            manager = new TouchEnableChangedEventManager();// 当前没有的话就创建新的
                            SetCurrentManager(typeof(TouchEnableChangedEventManager), manager);
                        }
                        return manager;
                    }
                }

                public TouchEnableChangedEventManager()
                {
                }

                public static void AddListener(IWeakEventListener listener)
                {
                    // The source is null because display-mode changes are application-wide, so all
                    // listeners share one list under the null source.
                    CurrentManager.ProtectedAddListener(null, listener);
                }

                public static void RemoveListener(IWeakEventListener listener)
                {
                    CurrentManager.ProtectedRemoveListener(null, listener);
                }

                /// <summary>
                /// WPF calls StartListening when the first listener for a source is added; with the
                /// null source this subscribes to display-mode changes once.
                /// </summary>
                protected override void StartListening(object source)
                {
                    RoomsApplication.Instance.RegisterDisplayModeChanged(this, DisplayModeUpdated);
                }

                protected override void StopListening(object source)
                {
                    RoomsApplication.Instance.UnRegisterDisplayModeChanged(this);
                }

                /// <summary>
                /// The event payload is ignored. Every display-mode change is forwarded to
                /// listeners as an empty notification, and each listener recomputes Enable itself.
                /// </summary>
                private void DisplayModeUpdated(object sender, Event.RoomsEvent roomsEvent)
                {
                    DeliverEvent(null, EventArgs.Empty);
                }
            }
        }
    }
}
