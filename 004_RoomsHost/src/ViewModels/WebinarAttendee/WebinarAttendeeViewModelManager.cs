/*
 * Singleton that owns one instance of each attendee screen view model and tracks which screen is
 * current. Each Show method follows the same order: set CurrentWebinarMeetingState, refresh the
 * matching view model, then raise the private state event. Subscribers therefore see the new state
 * with its view model already updated. A new subscriber is called at once with the current state,
 * so it catches up without waiting for the next change. Reset changes the state without notifying
 * anyone.
 */
using RoomsHost.I18N;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using System;
using System.Runtime.CompilerServices;

namespace RoomsHost.ViewModels.WebinarAttendee {
    public class WebinarAttendeeViewModelManager : RoomsBaseClass {
        public static WebinarAttendeeViewModelManager Instance { get; private set; } = new();

        /// <summary>
        /// Every screen view model is created together with the manager and reused by every later
        /// Show call, so each one keeps its data between calls.
        /// </summary>
        public WebinarAttendeeMeetingViewModel WebinarAttendeeViewModel { get; private set; } = new();
        public WebinarAttendeeMaskInfoViewModel RegularMaskInfoViewModel { get; private set;} = new();
        public WebinarAttendeeLoadingMaskViewModel LoadingMaskInfoViewModel { get; private set; } = new();
        public WebinarAttendeeBrandLobbyViewModel BrandLobbyViewModel { get; private set; } = new();
        public WebinarAttendeeInMeetingViewModel InMeetingViewModel { get; private set; } = new();
        public WebinarAttendeeMeetingBreakViewModel MeetingBreakViewModel { get; private set; } = new();

        private WebinarAttendeeViewModelManager() { 
        }

        /// <summary>
        /// This event is private, so handlers are added or removed only through
        /// SubscribeMeetingStateEvent and UnsubscribeMeetingStateEvent.
        /// </summary>
        private event EventHandler<WebinarMeetingState>? _webinarMeetingStateChanged;
        public WebinarMeetingState CurrentWebinarMeetingState { get; private set; }

        /// <summary>
        /// No event is raised here, so subscribers keep the last state they saw until the next Show
        /// call.
        /// </summary>
        public void Reset([CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow"){
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            CurrentWebinarMeetingState = WebinarMeetingState.None;
            LogInfo($"Caller={callerMethodName}");
        }

        /// <summary>
        /// The handler is added and then called straight away with the current state. For example,
        /// a view that subscribes after ShowBrandLobby receives BrandLobbyTips at once. Subscribing
        /// the same handler twice registers it twice, so it is then called twice per change.
        /// </summary>
        public void SubscribeMeetingStateEvent(EventHandler<WebinarMeetingState> eventHandler, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow") {
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,Caller={callerMethodName}");
            _webinarMeetingStateChanged += eventHandler;
            eventHandler?.Invoke(this,CurrentWebinarMeetingState);
            LogInfo($"End");
        }

        public void UnsubscribeMeetingStateEvent(EventHandler<WebinarMeetingState> eventHandler, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow") {
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,Caller={callerMethodName}");
            // Removing a handler that was never added does nothing.
            _webinarMeetingStateChanged -= eventHandler;
            LogInfo($"End");
        }

        public void ShowBrandLobby(I18NKeys? mainTips, I18NKeys? subTips, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow") {
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,Caller={callerMethodName}");
            // The state is set before the view model refresh and the event, so handlers read the
            // new state.
            CurrentWebinarMeetingState = WebinarMeetingState.BrandLobbyTips;
            WebinarAttendeeBrandLobbyViewModel brandLobbyViewModel = BrandLobbyViewModel;
            brandLobbyViewModel.UpdateWebinarInfo();
            brandLobbyViewModel.UpdateBrandLobbyInfo();
            // The tip keys may be null and are stored before UpdateTips is called.
            brandLobbyViewModel.UpdateTipsL18NKey(mainTips, subTips);
            brandLobbyViewModel.UpdateTips();
            // The null check covers the case where no one has subscribed.
            _webinarMeetingStateChanged?.Invoke(this,CurrentWebinarMeetingState);
            LogInfo($"End,CurrentWebinarMeetingState={CurrentWebinarMeetingState}");
        }

        /// <summary>
        /// The regular mask is the only screen that also takes a background type and a flag for
        /// showing the webinar name. Both are applied before UpdateTips.
        /// </summary>
        public void ShowRegularMaskInfo(
            I18NKeys? mainTips,
            I18NKeys? subTips,
            bool isShowWebinarName,
            WebinarAttendeeMaskBgType webinarAttendeeMaskBgType,
            [CallerMemberName] string callerMemberName = "Unknow",
            [CallerFilePath] string callerFilePath = "Unknow") {
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,Caller={callerMethodName}");
            CurrentWebinarMeetingState = WebinarMeetingState.RegularMaskTips;
            WebinarAttendeeMaskInfoViewModel regularMaskInfoViewModel = RegularMaskInfoViewModel;
            regularMaskInfoViewModel.UpdateWebinarInfo();
            regularMaskInfoViewModel.UpdateTipsL18NKey(mainTips, subTips);
            regularMaskInfoViewModel.UpdateBackgroundImage(webinarAttendeeMaskBgType);
            regularMaskInfoViewModel.IsShowWebinarName = isShowWebinarName;
            regularMaskInfoViewModel.UpdateTips();
            _webinarMeetingStateChanged?.Invoke(this, CurrentWebinarMeetingState);
            LogInfo($"End,CurrentWebinarMeetingState={CurrentWebinarMeetingState}");
        }

        public void ShowLoadingMaskInfo(
            I18NKeys tips,
            [CallerMemberName] string callerMemberName = "Unknow",
            [CallerFilePath] string callerFilePath = "Unknow") {
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,Caller={callerMethodName}");
            CurrentWebinarMeetingState = WebinarMeetingState.LoadingMaskTips;
            WebinarAttendeeLoadingMaskViewModel loadingMaskInfoViewModel = LoadingMaskInfoViewModel;

            loadingMaskInfoViewModel.UpdateWebinarInfo();
            // Only the main tip is passed, so the sub tip comes from the parameter default of
            // UpdateTipsL18NKey.
            loadingMaskInfoViewModel.UpdateTipsL18NKey(mainTips: tips);
            loadingMaskInfoViewModel.UpdateTips();
            _webinarMeetingStateChanged?.Invoke(this, CurrentWebinarMeetingState);
            LogInfo($"End,CurrentWebinarMeetingState={CurrentWebinarMeetingState}");
        }

        /// <summary>
        /// Same order as the loading mask, applied to the break screen.
        /// </summary>
        public void ShowMeetingBreak(I18NKeys tips,[CallerMemberName] string callerMemberName = "Unknow",[CallerFilePath] string callerFilePath = "Unknow") {
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,Caller={callerMethodName}");
            CurrentWebinarMeetingState = WebinarMeetingState.MeetingBreak;
            WebinarAttendeeMeetingBreakViewModel meetingBreakViewModel = MeetingBreakViewModel;
            meetingBreakViewModel.UpdateWebinarInfo();
            meetingBreakViewModel.UpdateTipsL18NKey(mainTips: tips);
            meetingBreakViewModel.UpdateTips();
            _webinarMeetingStateChanged?.Invoke(this, CurrentWebinarMeetingState);
            LogInfo($"End,CurrentWebinarMeetingState={CurrentWebinarMeetingState}");
        }

        /// <summary>
        /// The media player manager calls this when the HTML player reports it is ready. Only
        /// InMeetingViewModel is refreshed, and no tip keys are passed.
        /// </summary>
        public void ShowInMeetingMask([CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow") {
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,Caller={callerMethodName}");
            CurrentWebinarMeetingState = WebinarMeetingState.Playing;
            InMeetingViewModel.UpdateInfos();
            _webinarMeetingStateChanged?.Invoke(this, CurrentWebinarMeetingState);
            LogInfo($"End,CurrentWebinarMeetingState={CurrentWebinarMeetingState}");
        }

    }
}
