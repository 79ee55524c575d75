/*
 * Runs the attendee side of a webinar by reacting to events from the controller. A pre-join resets
 * the view state, subscribes to the leave and status events, and turns on the welcome and
 * join-after-host audio. Each status update calls PublishJoinMeeting once per session and
 * remembers the previous distinct status. It then shows a text mask, brand lobby, loading mask or
 * HLS playback for the new status. A leave publishes the leave event and unsubscribes. The public
 * methods log their caller and pass through to the controller, some converting the result into a
 * cached model or a UTC DateTime.
 */
using System;
using Microsoft.Web.WebView2.Core;
using Ixvalin;
using RoomsHost.Common;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.Utils;
using RoomsHost.UIController;
using RoomsHost.Models;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.WebinarAttendee;
using RoomsHost.Common.Extensions;
using System.Runtime.CompilerServices;
using Ixvalin.Controllers;

#pragma warning disable CS8603
#pragma warning disable CA1416
namespace RoomsHost.Service
{
    public class WebinarAttendeeMeetingService : Base.MeetingServiceBase<UIWebinarAttendeeController>
    {
        /// <summary>
        /// One instance for the service's lifetime: GetWebinarMeetingInfo updates it in place and
        /// returns this same object to every caller.
        /// </summary>
        private WebinarAttendeeMeetingInfo _webinarAttendeeMeetingInfo = new WebinarAttendeeMeetingInfo();

        /// <summary>
        /// Updated in place and returned by GetWebinarBrandLobbyInfo, so callers holding an earlier
        /// result share its later contents.
        /// </summary>
        private WebinarAttendeeBrandLobbyInfo _webinarAttendeeBrandLobbyInfo = new WebinarAttendeeBrandLobbyInfo();

        /// <summary>
        /// Cleared on each pre-join and set after the first status update, so PublishJoinMeeting
        /// runs at that first update rather than at pre-join.
        /// </summary>
        private bool _isPublishJoined;

        /// <summary>
        /// The status before the current one, kept only to choose the CONNECTING text; cleared
        /// whenever events are subscribed.
        /// </summary>
        private WebinarStatus? _lastWebinarStatus;

        public override RoomsEventType JoinMeetingEventType => RoomsEventType.WebinarAutendeePreJoinMeeting;

        public override RoomsEventType LeaveMeetingEventType => RoomsEventType.WebinarAutendeeMeetingLeave;

        /// <summary>
        /// Null between a pre-join and its first status update, which makes that first update
        /// always count as a change.
        /// </summary>
        public WebinarStatus? CurrentWebinarStatus { get; private set; }

        /// <summary>
        /// Only pre-join is attached here; the leave and status handlers are attached per session
        /// in SubscribeMeetingEvents.
        /// </summary>
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            Controller.OnPreJoinAttendee += OnPreJoinWebinarAttendee;
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            Controller.OnPreJoinAttendee -= OnPreJoinWebinarAttendee;
            // Detaches the per-session handlers too, so cleanup during a session stops further
            // status and leave callbacks.
            UnsubscribeMeetingEvents();
        }

        private void OnUpdateWebinarStatus(WebinarStatus status)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"Start,status={status}", logTransInfo);
            // Placed before the duplicate check so the join is published even if later updates
            // repeat a status.
            if (!_isPublishJoined)
            {
                PublishJoinMeeting(logTransInfo);
                _isPublishJoined = true;
            }
            // Repeated statuses are dropped, so the mask is not redrawn and _lastWebinarStatus
            // keeps the earlier value: WAITING, WAITING, CONNECTING leaves last = WAITING.
            if (CurrentWebinarStatus == status)
            {
                LogInfo($"Return,CurrentWebinarStatus=status={status}", logTransInfo);
                return;
            }
            // Skipped on the first update of a session so the cleared previous status is not
            // overwritten with null.
            if (CurrentWebinarStatus != null)
            {
                _lastWebinarStatus = CurrentWebinarStatus;
            }
            CurrentWebinarStatus = status;
            switch (status)
            {
                case WebinarStatus.WAITING:
                    // Waiting states show the webinar name on the Waiting background;
                    // single-argument calls below use the default RestrictedError background
                    // without the name.
                    ShowMaskTips(I18NKeys.WebinarAttendeeMaskTipsWaitingCountDown, null, true , WebinarAttendeeMaskBgType.Waiting);
                    break;
                case WebinarStatus.WAITING_NEXT_WEBINAR:
                case WebinarStatus.WAITING_HOST_START:
                    ShowMaskTips(I18NKeys.WebinarAttendeeMaskTipsWaitingToStart, null, true , WebinarAttendeeMaskBgType.Waiting);
                    break;
                case WebinarStatus.LOCKED:
                    ShowMaskTips(I18NKeys.WebinarAttendeeMeetingLocked);
                    break;
                case WebinarStatus.RESTRICTED:
                    ShowMaskTips(I18NKeys.WebinarAttendeeMeetingRestricted);
                    break;
                case WebinarStatus.FULL:
                    ShowMaskTips(I18NKeys.WebinarAttendeeMeetingFull);
                    break;
                case WebinarStatus.ENDED:
                    ShowMaskTips(I18NKeys.WebinarAttendeeMeetingEnded);
                    break;
                case WebinarStatus.RESTRICTED_400:
                    ShowMaskTips(I18NKeys.WebinarAttendeeMeetingStateRESTRICTED400);
                    break;
                case WebinarStatus.RESTRICTED_500:
                    ShowMaskTips(I18NKeys.WebinarAttendeeMeetingStateRESTRICTED500);
                    break;
                case WebinarStatus.KICKED:
                    // Kicked, unexpected-end, mismatched-credential and thank-you states are drawn
                    // on the Welcome background instead of the error one.
                    ShowMaskTips(I18NKeys.WebinarAttendeeMeetingStateEJECTED_Main, I18NKeys.WebinarAttendeeMeetingStateEJECTED_Sub, false,WebinarAttendeeMaskBgType.Welcome);
                    break;
                case WebinarStatus.PASSWORD_VERIFICATION:
                    ShowMaskTips(I18NKeys.WebinarAttendeeMeetingStatePASSWORDVERIFICATION_Main, I18NKeys.WebinarAttendeeMeetingStatePASSWORDVERIFICATION_Sub, true);
                    break;
                case WebinarStatus.UNEXPECTEDEND:
                    ShowMaskTips(I18NKeys.WebinarAttendeeMeetingStateUNEXPECTEDEND_Main, I18NKeys.WebinarAttendeeMeetingStateUNEXPECTEDEND_Sub, false,WebinarAttendeeMaskBgType.Welcome);
                    break;
                case WebinarStatus.JOINONONEDEVICE:
                    ShowMaskTips(I18NKeys.WebinarAttendeeMeetingStateJOINONONEDEVICE);
                    break;
                case WebinarStatus.MISMATCHEDCREDENTIAL:
                    // Only a sub text is given here; the main text is null.
                    ShowMaskTips(null, I18NKeys.WebinarAttendeeMeetingStateMISMATCHEDCREDENTIAL, false, WebinarAttendeeMaskBgType.Welcome);
                    break;
                case WebinarStatus.THANKYOU:
                    ShowMaskTips(I18NKeys.WebinarAttendeeMeetingStateTHANKYOU, null, false, WebinarAttendeeMaskBgType.Welcome);
                    break;
                case WebinarStatus.ROLEPROMOTIONPANELIST:
                    ShowMaskTips(I18NKeys.WebinarAttendeeMeetingStateROLEPROMOTIONPANELIST_Main, I18NKeys.WebinarAttendeeMeetingStateROLEPROMOTIONPANELIST_Sub);
                    break;
                case WebinarStatus.UNKNOWN:
                    ShowMaskTips(I18NKeys.WebinarAttendeeMeetingStateUNKNOWN);
                    break;
                case WebinarStatus.BREAK:
                    // Break goes straight to the loading mask, so the brand lobby check in
                    // ShowMaskTips does not apply to it.
                    WebinarAttendeeViewModelManager.Instance.ShowLoadingMaskInfo(I18NKeys.WebinarAttendeeMeetingStateINWEBINARBREAK);
                    break;
                case WebinarStatus.CONNECTING:
                    I18NKeys i18NKeys = I18NKeys.WebinarAttendeeMaskTipsConneting;
                    // Trace: WAITING_HOST_START then CONNECTING shows the wait-broadcast text;
                    // LOCKED then CONNECTING shows the plain connecting text.
                    if (_lastWebinarStatus == WebinarStatus.WAITING || _lastWebinarStatus == WebinarStatus.WAITING_HOST_START || _lastWebinarStatus == WebinarStatus.WAITING_NEXT_WEBINAR)
                    {
                        i18NKeys = I18NKeys.WebinarAttendeeMaskTipsWaitBroadcast;
                    }
                    WebinarAttendeeViewModelManager.Instance.ShowLoadingMaskInfo(i18NKeys);
                    break;
                case WebinarStatus.PLAYING:
                    // The address is read at the moment the status becomes PLAYING; a repeated
                    // PLAYING is dropped above and does not fetch it again.
                    string hlsPlayAddress = GetHlsPlayAddress();
                    WebinarAttendeeMeidaPlayerManager.Instance.SetPlayerHlsPlayAddress(hlsPlayAddress);
                    break;
                default:
                    break;
            }
            LogInfo($"End,CurrentWebinarStatus={status},lastWebinarStatus={_lastWebinarStatus}", logTransInfo);
        }

        /// <summary>
        /// Handles leave from the controller: publishes the leave event, then detaches the
        /// per-session handlers so no further status updates reach this service.
        /// </summary>
        private void OnLeaveWebinarAttendee()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            PublishLeaveMeeting(logTransInfo);
            UnsubscribeMeetingEvents();
            LogInfo("End", logTransInfo);
        }

        /// <summary>
        /// Starts a session: clears the join-published flag, subscribes with fresh status state and
        /// enables the welcome and join-after-host audio; only a desensitized form of the URL is
        /// logged.
        /// </summary>
        private void OnPreJoinWebinarAttendee(string attendeeUrl)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo("Start,attendeeUrl=" + attendeeUrl.UrlDesensitization(), logTransInfo);
            _isPublishJoined = false;
            SubscribeMeetingEvents();
            AudioUtil.SetMeetingWelcomeAudio(logTransInfo, true);
            AudioUtil.SetJoinAfterHostAudio(true);
            LogInfo("End", logTransInfo);
        }

        /// <summary>
        /// The view models and both status fields are reset before the handlers are attached, so
        /// the first update after this runs against clean state.
        /// </summary>
        private void SubscribeMeetingEvents()
        {
            LogInfo("Start");
            WebinarAttendeeViewModelManager.Instance.Reset();
            _lastWebinarStatus = null;
            CurrentWebinarStatus = null;
            Controller.OnLeaveFromController += OnLeaveWebinarAttendee;
            Controller.OnWebinarStatusUpdated += OnUpdateWebinarStatus;
            LogInfo("End");
        }

        private void UnsubscribeMeetingEvents()
        {
            LogInfo("Start");
            Controller.OnLeaveFromController -= OnLeaveWebinarAttendee;
            Controller.OnWebinarStatusUpdated -= OnUpdateWebinarStatus;
            LogInfo("End");
        }

        /// <summary>
        /// Chooses the brand lobby or the regular mask for the given texts; the brand lobby path
        /// receives only the texts, not the name flag or background type.
        /// </summary>
        private void ShowMaskTips(I18NKeys? mainTips , I18NKeys? subTips = null,bool isShowWebinarName = false, WebinarAttendeeMaskBgType webinarAttendeeMaskBgType = WebinarAttendeeMaskBgType.RestrictedError)
        {
            LogInfo($"Start,mainTips={mainTips},subTips={subTips},isShowWebinarName={isShowWebinarName},WebinarAttendeeMaskBgType={webinarAttendeeMaskBgType}");
            // The lobby flag is read from the controller on every call, not from the cached
            // _webinarAttendeeBrandLobbyInfo.
            if (Controller.getWebinarBrandLobbyInfo().isBrandLobby)
            {
                WebinarAttendeeViewModelManager.Instance.ShowBrandLobby(mainTips, subTips);
            }
            else
            {
                WebinarAttendeeViewModelManager.Instance.ShowRegularMaskInfo(mainTips, subTips, isShowWebinarName , webinarAttendeeMaskBgType);
            }
            LogInfo("End");
        }

        /// <summary>
        /// The compiler fills the caller-info parameters, so the log names the calling method and
        /// file without callers passing anything; every public pass-through below follows the same
        /// pattern.
        /// </summary>
        public void SetEventDelayTime(int sec, [CallerMemberName] string callerMemberName = "Unknow",[CallerFilePath]string callerFilePath = "Unknow")
        {
            string caller = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,sec={sec},Caller={caller}");
            Controller.setEventDelayTime(sec);
            LogInfo($"End,sec={sec}");
        }

        /// <summary>
        /// Returns the controller's address unchanged; it is also used by the PLAYING case to start
        /// the player.
        /// </summary>
        public string GetHlsPlayAddress([CallerMemberName] string callerMemberName = "Unknow",[CallerFilePath]string callerFilePath = "Unknow")
        {
            string caller = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo("Start,Caller=" + caller);
            string content = Controller.getHlsPlayAddress();
            LogInfo("End,address=" + content);
            return content;
        }

        /// <summary>
        /// Logs the code with its caller, then hands it to the controller.
        /// </summary>
        public void SetWebinarErrorCode(WebinarCode code, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            string caller = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,WebinarCode={code},Caller={caller}");
            Controller.setWebinarErrorCode(code);
            LogInfo("End");
        }

        /// <summary>
        /// Logs the controller's raw fields with the title masked, copies them into the cached
        /// model and returns that same object.
        /// </summary>
        public WebinarAttendeeMeetingInfo GetWebinarMeetingInfo([CallerMemberName] string callerMemberName = "Unknow",[CallerFilePath]string callerFilePath = "Unknow")
        {
            string caller = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            WebinarMeetingInfo web = Controller.getWebinarMeetingInfo();
            LogInfo($"Source:title={web.title.SensitiveDesensitization()}," +
                    $"broadcastingStartTime={web.broadcastingStartTime}," +
                    $"scheduledStartTime={web.scheduledStartTime}," +
                    $"sessionId={web.sessionId}," +
                    $"des={web.des},Caller={caller}");
            _webinarAttendeeMeetingInfo.Update(web);
            LogInfo($"Result:{_webinarAttendeeMeetingInfo},Caller={caller}");
            return _webinarAttendeeMeetingInfo;
        }

        /// <summary>
        /// Copies the controller's lobby info into the cached model and returns it.
        /// </summary>
        public WebinarAttendeeBrandLobbyInfo GetWebinarBrandLobbyInfo([CallerMemberName] string callerMemberName = "Unknow",[CallerFilePath]string callerFilePath = "Unknow")
        {
            string caller = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo("Start,Caller=" + caller);
            IxvalinBrandLobbyInfo brandLobbyInfo = Controller.getWebinarBrandLobbyInfo();
            _webinarAttendeeBrandLobbyInfo.Update(brandLobbyInfo);
            LogInfo("End");
            return _webinarAttendeeBrandLobbyInfo;
        }

        public DateTime GetLiveStartTime([CallerMemberName] string callerMemberName = "Unknow" , [CallerFilePath] string callerFilePath = "Unknow")
        {
            string caller = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,Caller=" + caller);
            long liveStartTime = Controller.getLiveStartTime();
            // The controller value is treated as Unix milliseconds: 0 is the epoch and 60000 is
            // one minute later; values outside the range DateTimeOffset supports make
            // FromUnixTimeMilliseconds throw.
            var result = DateTimeOffset.FromUnixTimeMilliseconds(liveStartTime).UtcDateTime;
            LogInfo($"End,Source={liveStartTime}," +
                    $"Result={result}");
            return result;
        }

        /// <summary>
        /// Returns the controller's recording state as given, logging it with the caller.
        /// </summary>
        public IxvalinEWebinarRecordingState GetRecordingState([CallerMemberName] string callerMemberName = "Unknow",[CallerFilePath]string callerFilePath = "Unknow")
        {
            string caller = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo("Start,Caller=" + caller);
            IxvalinEWebinarRecordingState state = Controller.getRecordingState();
            LogInfo($"End,IxvalinEWebinarRecordingState={state}");
            return state;
        }

        /// <summary>
        /// Whether a meeting needs recovery is decided entirely by the controller; this override
        /// only logs around its answer.
        /// </summary>
        protected override bool CheckNeedRecoverMeeting(LogTransInfo logTransInfo)
        {
            LogTransInfo logTransInfo2 = new LogTransInfo(logTransInfo);
            LogInfo("Start", logTransInfo2);
            bool needRecover = Controller.getIsNeedRecover();
            LogInfo($"End,NeedRecover={needRecover}", logTransInfo2);
            return needRecover;
        }

        /// <summary>
        /// Starts the controller's background music, logging the caller.
        /// </summary>
        public void StartPlayLoadingMaskBgMusic([CallerMemberName] string callerMemberName = "Unknow" , [CallerFilePath] string callerFilePath = "Unknow")
        {
            string caller = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,Caller=" + caller);
            Controller.startPlayBgMusic();
            LogInfo("End");
        }

        /// <summary>
        /// Stops the controller's background music, logging the caller.
        /// </summary>
        public void StopPlayLoadingMaskBgMusic([CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            string caller = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,Caller=" + caller);
            Controller.stopPlayBgMusic();
            LogInfo("End");
        }

        /// <summary>
        /// Sets WAITING_HOST_START on the controller rather than on CurrentWebinarStatus, which
        /// changes only in OnUpdateWebinarStatus.
        /// </summary>
        public void SetWebinarAttendeeStatusToWaitToStart([CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            string caller = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,Caller=" + caller);
            Controller.setWebinarStatus(WebinarStatus.WAITING_HOST_START);
            LogInfo("End");
        }
        
        /// <summary>
        /// Passes the low-quality choice to the controller, logging it with the caller.
        /// </summary>
        public void UpdateVideoQuality(bool isLowQuality,[CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            string caller = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,isLowQuality={isLowQuality},Caller={caller}");
            Controller.updateVideoQuality(isLowQuality);
            LogInfo("End");
        }
    }
}
#pragma warning restore CA1416
#pragma warning restore CS8603
