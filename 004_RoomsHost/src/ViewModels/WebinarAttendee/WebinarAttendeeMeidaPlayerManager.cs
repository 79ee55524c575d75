/*
 * Runs the media player used by webinar attendees through one shared helper. InitMediaPlayer
 * attaches the state and error handlers, initializes the helper and sets its user agent.
 * SetPlayerHlsPlayAddress then gives the helper a source and starts playback. CleanMediaPlayer
 * detaches the handlers and cleans the helper. Player events are turned into webinar error codes
 * on the attendee meeting service, or into a switch to the in-meeting mask. Each InitMediaPlayer
 * call attaches the handlers again, so each one should be paired with CleanMediaPlayer.
 */
using RoomsHost.Common.Helper;
using RoomsHost.Common.Services;
using static RoomsHost.Service.ServiceCenter;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using Ixvalin;
using System.Runtime.CompilerServices;

namespace RoomsHost.ViewModels.WebinarAttendee {
    public class WebinarAttendeeMeidaPlayerManager : RoomsBaseClass {

        /// <summary>
        /// One instance is created when the type is first used. The private constructor stops any
        /// other instance from being created.
        /// </summary>
        public static WebinarAttendeeMeidaPlayerManager Instance { get; } = new();

        /// <summary>
        /// The same helper lives as long as the manager, so Init and Clean act on it again on every
        /// cycle.
        /// </summary>
        public ValleFenHelper MediaPlayerHelper { get;} = new ValleFenHelper();

        private WebinarAttendeeMeidaPlayerManager() { }
        public void InitMediaPlayer([CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow") {
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,Caller={callerMethodName}");

            // The handlers are attached before Init, so any state or error the helper raises
            // during Init is already handled.
            MediaPlayerHelper.OnMediaPlayerStateChanged += OnMediaPlayerStateChanged;
            MediaPlayerHelper.OnMediaPlayerErrorChanged += OnMediaPlayerErrorChanged;
            MediaPlayerHelper.Init();

            // The user agent is set only after Init has prepared the helper.
            string userAgent = CommonServiceCenter.ApplicationService.GetUserAgent();
            MediaPlayerHelper.SetMediaUserAgent(userAgent);

            LogInfo($"End");
        }

        /// <summary>
        /// Only two errors have an effect here. PLAYER_401 becomes the generic PLAYEROTHERERROR
        /// code rather than its own code, and PLAYER_403 becomes PLAYER403. Any other error is only
        /// logged, with action "Null".
        /// </summary>
        private void OnMediaPlayerErrorChanged(object? sender, ValleFenError e) {
            LogInfo($"Start,{nameof(ValleFenError)}={e}");
            string action = string.Empty;
            if(e == ValleFenError.PLAYER_401) {
                WebinarAttendeeMeetingService.SetWebinarErrorCode(WebinarCode.PLAYEROTHERERROR);
                action = $"SetWebinarErrorCode({WebinarCode.PLAYEROTHERERROR})";
            }else if(e == ValleFenError.PLAYER_403) {
                WebinarAttendeeMeetingService.SetWebinarErrorCode(WebinarCode.PLAYER403);
                action = $"SetWebinarErrorCode({WebinarCode.PLAYER403})";
            } else {
                action = "Null";
            }
            LogInfo($"End,action={action}");
        }

        private void OnMediaPlayerStateChanged(object? sender, ValleFenState e) {
            LogInfo($"Start,{nameof(ValleFenState)}={e}");
            string action = string.Empty;
            // Ready means playback can be shown, so the attendee UI moves to the Playing state
            // through the view-model manager.
            if(e == ValleFenState.HTML_PLAYER_IS_READY) {
                WebinarAttendeeViewModelManager.Instance.ShowInMeetingMask();
                action = nameof(WebinarAttendeeViewModelManager.ShowInMeetingMask) + "()";
            } else if(e == ValleFenState.HTML_PLAYER_STREAMERROR) {
                WebinarAttendeeMeetingService.SetWebinarErrorCode(WebinarCode.STREAMERROR);
                action = $"SetWebinarErrorCode({WebinarCode.STREAMERROR})";
            }else if(e == ValleFenState.HTML_PLAYER_STREAMRECOVER) {
                WebinarAttendeeMeetingService.SetWebinarErrorCode(WebinarCode.STREAMRECOVER);
                action = $"SetWebinarErrorCode({WebinarCode.STREAMRECOVER})";
            }else {
                action = "Null";
            }
            LogInfo($"End,action={action}");
        }

        public void CleanMediaPlayer([CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow") {
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,Caller={callerMethodName}");

            // The handlers are detached before Clean, so events raised while the helper shuts down
            // no longer reach this manager.
            MediaPlayerHelper.OnMediaPlayerStateChanged -= OnMediaPlayerStateChanged;
            MediaPlayerHelper.OnMediaPlayerErrorChanged -= OnMediaPlayerErrorChanged;

            MediaPlayerHelper.Clean();

            LogInfo($"End");
        }

        public void SetPlayerHlsPlayAddress(string playerAddress ,[CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow") {
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,Caller={callerMethodName}");

            // The source must be set before Play, because Play starts whatever source the helper
            // currently holds.
            MediaPlayerHelper.SetMediaSource(playerAddress);
            MediaPlayerHelper.Play();

            LogInfo($"End,HlsPlayAddress={playerAddress}");
        }
    }
}
