/*
 * Keeps the in-meeting view's content in step with the meeting layout the rest of the app
 * requests. OnInit subscribes to five rooms events and to the content control's
 * NavigationCompleted event, and OnClean removes both subscriptions. Each event meant for this
 * display swaps the control's content to the matching layout and reports that view type to the
 * rooms state service. OnStarted supplies the view model with a lookup for the display's device id
 * and may start ringing once if the window's cache asks for camera preview. Navigation completions
 * drive a flag that queues StopRendering once per run of non-null content.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Services;
using RoomsHost.Event;
using RoomsHost.UserControls;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Utils.Windows;
using RoomsHost.Views.Bases;
using RoomsHost.ViewModels;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.Views.Meeting
{
    public class InMeetingViewCommon : ViewModelBase
    {
        /// <summary>
        /// Set when a navigation completes with content and StopRendering has been queued. It is
        /// cleared when a navigation completes with null content, so the next non-null completion
        /// queues StopRendering again.
        /// </summary>
        private bool _navigatorNavigationCompleted;

        /// <summary>
        /// Supplies the content control, view model, device id, window role and dispatcher that
        /// every handler here works through.
        /// </summary>
        private readonly IInMeetingView _inMeetingView;

        public InMeetingViewCommon(IInMeetingView inMeetingView)
        {
            _inMeetingView = inMeetingView;
        }


        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            RoomsEventManager.AddHandler(this, new[] { RoomsEventType.ActiveSpeaker, RoomsEventType.ShareContent, RoomsEventType.Gallery, RoomsEventType.Filmstrip, RoomsEventType.HangUpConfirm }, ViewModeHandler);
            // This must be paired with the unsubscribe in OnClean, or the control's event keeps a
            // reference to this instance after cleanup.
            _inMeetingView.BeldavoContentControl.NavigationCompleted += Navigator_NavigationCompleted;
        }

        protected override void OnStarted(LogTransInfo logTransInfo)
        {
            base.OnStarted(logTransInfo);

            // The lookup runs again on each invocation, so the device id follows whichever monitor
            // holds the control at call time.
            _inMeetingView.ViewModel?.SetDisplayIdDelegate(() =>
            {
                return WindowManager.Instance.GetCurrentMonitorInfo(_inMeetingView.Control).DeviceId;
            });
            RoomsWindow rWindow = WindowManager.Instance.GetCurrentRoomsWindow(_inMeetingView.Control);
            if (rWindow != null)
            {
                // The cache entry is keyed by the window's hash code as text, so the flag belongs
                // to one window.
                CacheEntity cache = CacheHelper.Instance.GetCacheByKey(rWindow.HashCode.ToString());
                if (cache.TurnOnCameraPreview)
                {
                    // The flag is cleared before ringing starts, so a later start of this view
                    // with the same window does not ring again.
                    cache.TurnOnCameraPreview = false;
                    _inMeetingView.ViewModel?.VideoCallRinging(logTransInfo);
                }
            }

        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            RoomsEventManager.RemoveHandler(this);

            _inMeetingView.BeldavoContentControl.NavigationCompleted -= Navigator_NavigationCompleted;

            _inMeetingView.VideoContainerGrid.loadingGrid.Children.Clear();

            // Leaving the view reports VideoCall, the same state that HangUpConfirm reports.
            CommonServiceCenter.RoomsStateService.ChangeRoomsMeetingView(logTransInfo, _inMeetingView.IsPrimaryWindow, ViewType.VideoCall);

            base.OnClean(logTransInfo);
        }
        private void ViewModeHandler(object? sender, RoomsEvent e)
        {
            LogTransInfo logTransInfo = new();
            LogInfo("Start", logTransInfo);

            RoomsWindowEvent? windowEvent = e as RoomsWindowEvent;

            // An event that is not a RoomsWindowEvent has no device id and is handled by every
            // instance. A window event is handled only by the view whose DeviceId matches; for
            // example, an event for display B arriving at the view on display A returns here.
            if (windowEvent != null && windowEvent.DeviceId != _inMeetingView.DeviceId)
            {
                LogInfo("windowEvent.DeviceId != deviceId,Return");
                return;
            }

            switch (e.EventType)
            {
                case RoomsEventType.ActiveSpeaker:
                    Navigate(logTransInfo, new ActiveSpeaker());
                    CommonServiceCenter.RoomsStateService.ChangeRoomsMeetingView(logTransInfo, _inMeetingView.IsPrimaryWindow, ViewType.ActiveSpeaker);
                    break;
                case RoomsEventType.ShareContent:
                    // The touch variant of the share layout is used only in touch mode, and both
                    // branches report ShareContent.
                    if (IsTouchMode)
                    {
                        Navigate(logTransInfo, new ShareContentTouch());
                    }
                    else
                    {
                        Navigate(logTransInfo, new ShareContent());
                    }

                    CommonServiceCenter.RoomsStateService.ChangeRoomsMeetingView(logTransInfo, _inMeetingView.IsPrimaryWindow, ViewType.ShareContent);
                    break;
                case RoomsEventType.Gallery:
                    Navigate(logTransInfo, new Gallery());
                    CommonServiceCenter.RoomsStateService.ChangeRoomsMeetingView(logTransInfo, _inMeetingView.IsPrimaryWindow, ViewType.Gallery);
                    break;
                case RoomsEventType.Filmstrip:
                    Navigate(logTransInfo, new Filmstrip());
                    CommonServiceCenter.RoomsStateService.ChangeRoomsMeetingView(logTransInfo, _inMeetingView.IsPrimaryWindow, ViewType.Filmstrip);
                    break;
                case RoomsEventType.HangUpConfirm:
                    // Null content empties the control, and its completion clears the flag in
                    // Navigator_NavigationCompleted.
                    Navigate(logTransInfo, null);
                    CommonServiceCenter.RoomsStateService.ChangeRoomsMeetingView(logTransInfo, _inMeetingView.IsPrimaryWindow, ViewType.VideoCall);
                    break;
                default:
                    break;
            }

            LogInfo($"EventType={e.EventType},End", logTransInfo);
        }

        private void Navigate(LogTransInfo logTransInfo, FrameworkElement obj)
        {
            // The result of SetContentAsync is not awaited here; completion is observed through
            // NavigationCompleted.
            _inMeetingView.BeldavoContentControl.SetContentAsync(logTransInfo, obj);
        }

        private void Navigator_NavigationCompleted(object sender, BeldavoContentControl.NavigationCompletedEventArgs e)
        {
            LogTransInfo transToken = new();
            LogInfo("Start", transToken);

            if (e.ContentControl == null)
            {
                _navigatorNavigationCompleted = false;
            }
            else if (!_navigatorNavigationCompleted)
            {
                _navigatorNavigationCompleted = true;

                // StopRendering is queued on the dispatcher at Input priority instead of running
                // inside the completion event. If the view model is null when the queued call
                // runs, nothing is stopped.
                _inMeetingView.Dispatcher.InvokeAsync(() =>
                {
                    _inMeetingView.ViewModel?.StopRendering(transToken);
                }, System.Windows.Threading.DispatcherPriority.Input);
            }

            LogInfo("End", transToken);
        }
    }
}
