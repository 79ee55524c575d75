using Ixvalin;
using RoomsHost.Common.Enums;
using RoomsHost.I18N;

namespace RoomsHost.UserControls;

public static class LayoutModeExtensions
{
    // Extension method for getting meeting title i18n key based on mode
    public static I18NKeys GetMeetingTitleI18NKey(this LayoutModeEnum mode)
    {
        // Any mode outside the three meeting layouts, including the sharing modes, falls back to
        // the Gallery title.
        return mode switch
        {
            LayoutModeEnum.ActiveSpeaker => I18NKeys.LayoutModeMeetingActiveSpeaker,
            LayoutModeEnum.Gallery => I18NKeys.LayoutModeMeetingGallery,
            LayoutModeEnum.Filmstrip => I18NKeys.LayoutModeMeetingFilmstrip,
            _ => I18NKeys.LayoutModeMeetingGallery // default to Gallery
        };
    }

    // Extension method for getting sharing title i18n key based on mode
    public static I18NKeys GetSharingTitleI18NKey(this LayoutModeEnum mode)
    {
        // Meeting modes map to the meeting titles here as well, so a sharing view in a meeting
        // layout is titled like that meeting layout. Unknown values fall back to SharingContent.
        return mode switch
        {
            LayoutModeEnum.ActiveSpeaker => I18NKeys.LayoutModeMeetingActiveSpeaker,
            LayoutModeEnum.Gallery => I18NKeys.LayoutModeMeetingGallery,
            LayoutModeEnum.Filmstrip => I18NKeys.LayoutModeMeetingFilmstrip,
            LayoutModeEnum.SharingContent => I18NKeys.LayoutModeSharingContent,
            LayoutModeEnum.SharingSpeaker => I18NKeys.LayoutModeSharingSpeaker,
            LayoutModeEnum.SharingFilmstrip => I18NKeys.LayoutModeSharingFilmstrip,
            _ => I18NKeys.LayoutModeSharingContent // default to SharingContent
        };
    }
    
    // Extension method for getting log content of LayoutModeInfo
    public static string GetLogContent(this LayoutModeInfo layoutModeInfo)
    {
        // Returns text instead of throwing, so it can be called inside a log message even when the
        // info is null.
        if (layoutModeInfo == null)
        {
            return "LayoutModeInfo is null";
        }
        
        return $"Mode: {layoutModeInfo.mode}, ThumbnailEnabled: {layoutModeInfo.thumbnailEnabled}, ThumbnailVisible: {layoutModeInfo.thumbnailVisible}, ThumbnailPosition: {layoutModeInfo.thumbnailPosition}, ThumbnailSize: {layoutModeInfo.thumbnailSize}";
    }

    /// <summary>
    /// The native layout mode as the UI's layout mode; the values stand in the same order.
    /// </summary>
    public static LayoutModeEnum FromIxvalinEnum(this ELayoutMode mode)
    {
        return mode switch
        {
            ELayoutMode.ACTIVE_SPEAKER => LayoutModeEnum.ActiveSpeaker,
            ELayoutMode.GALLERY => LayoutModeEnum.Gallery,
            ELayoutMode.FILM_STRIP => LayoutModeEnum.Filmstrip,
            ELayoutMode.CONTENT_ONLY => LayoutModeEnum.ContentOnly,
            ELayoutMode.CONTENT_WITH_SPEAKER => LayoutModeEnum.ContentWithSpeaker,
            ELayoutMode.CONTENT_WITH_FILMSTRIP => LayoutModeEnum.ContentWithFilmstrip,
            _ => LayoutModeEnum.Gallery
        };
    }
}
