/*
 * Pairs a meeting-type enum with explicit values 0 to 8 and a localization provider. The provider
 * builds meeting titles from an organizer and a localization type, and supplies a webinar
 * organizer string.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin;

public enum UpcomingInfoMeetingType : int
{
    UNKNOWN = 0,
    ZOOM = 1,
    BELDAVO = 2,
    TEAMS = 3,
    WEBEX = 4,
    GOTO = 5,
    RCW = 6,
    RCM = 7,
    GOOGLE = 8,
}

public interface IUpcomingLocalizationProvider
{
    string meetingTitleLocalization(string organizer, EUpcomingLocalizationType type);
    string meetingOrganizerWebinarLocalization();
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IUpcomingLocalizationProviderCsCppImpl
{
    private long nativeHandle;
}
