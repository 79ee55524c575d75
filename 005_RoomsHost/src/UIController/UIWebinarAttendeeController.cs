/*
 * Adds test entry points to the webinar attendee controller. Each calls one of the base's
 * state-changing members directly and is wrapped between Warn-level "[Mock]" Start and End log
 * lines. A caller can drive status, joining, leaving, error screens and recording availability
 * without any network result.
 */
using Ixvalin;
using Ixvalin.Controllers;
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Logger;
namespace RoomsHost.UIController
{
    public class UIWebinarAttendeeController : WebinarAttendeeController, IUIController
    {
        public WebinarStatus[] MockWebinarAttendeeStatus;
        public WebinarCode[] MockWebinarAttendeeErrors;

        /// <summary>
        /// Passes the status straight to setWebinarStatus, so the controller reacts as it would to
        /// a real status change.
        /// </summary>
        public void MockSetWebinarStatus(WebinarStatus webinarStatus)
        {
            Log.Instance.Warn("[Mock],Start");
            setWebinarStatus(webinarStatus);
            Log.Instance.Warn("[Mock],End");
        }

        /// <summary>
        /// 忽略联网实际结果，测试时手动调用，根据输入的webinar加入webinar
        /// </summary>
        public void MockJoinWebinarByUrl(string url)
        {
            Log.Instance.Warn($"[Mock],url={url},Start");
            joinWebinarByUrl(url);
            Log.Instance.Warn("[Mock],End");
        }

        /// <summary>
        /// 忽略联网实际结果，测试时手动调用，直接离开webinar
        /// </summary>
        public void MockLeaveWebinar()
        {
            Log.Instance.Warn("[Mock],Start");
            leaveWebinar();
            Log.Instance.Warn("[Mock],End");
        }
        
        /// <summary>
        /// 忽略联网实际结果，测试时手动调用，根据输入的WebinarCode进入不同UI界面
        /// </summary>
        public void MockSetWebinarErrorCode(WebinarCode code)
        {
            Log.Instance.Warn($"[Mock],{nameof(WebinarCode)}={code},Start");
            setWebinarErrorCode(code);
            Log.Instance.Warn("[Mock],End");
        }
        
        /// <summary>
        /// 忽略联网实际结果，测试时手动调用，根据输入的Recording可用性
        /// </summary>
        public void MocSetRecordingAvailable(bool isAvailable)
        {
            Log.Instance.Warn($"[Mock],{nameof(isAvailable)}={isAvailable},Start");
            // Unlike the other mocks, this one raises the recording-availability event directly
            // instead of calling a setter.
            raise_OnRecordingAvailableUpdated(isAvailable);
            Log.Instance.Warn("[Mock],End");
        }
    }
}
