/*
 * Event categories taken by reportEvent, numbered implicitly from UNKNOWN at 0 to Exception at 14.
 */
namespace Ixvalin;

public enum KibanaEventType : int
{
    UNKNOWN,
    MAIN_THREAD_LAG,
    FIRST_FRAME_DELAY,
    PAGE_LOADING,
    MEETING_SHARING,
    UPGRADE_EVENT,
    MEETING_VIDEO_AND_PAGE_LOADING_UE,
    WRONG_DEVICE_TIME,
    TIMER_BIAS,
    SYS_SERVER_CONNECT_FAIL,
    AIRPLAY_BT_REUSE,
    DRIVER_INFO,
    RENDER_EVENT,
    MEETING_FEATURE_FLAGS_SNAPSHOT,
    Exception,
}
