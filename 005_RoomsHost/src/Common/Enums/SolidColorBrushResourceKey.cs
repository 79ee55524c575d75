/*
 * Keys that select solid-color brush resources, numbered implicitly by position. None is not 0
 * here: it is 32, after VideoRenderLayerBackgroundColor at 31. So
 * default(SolidColorBrushResourceKey) is HeadshotColorTomato, and an unset field reads as that
 * key, not as None.
 */
namespace RoomsHost.Common.Enums;

public enum SolidColorBrushResourceKey
{
    /// <summary>
    /// The ten headshot colors occupy consecutive values 0 to 9.
    /// </summary>
    HeadshotColorTomato,
    HeadshotColorBlueBerry,
    HeadshotColorOasis,
    HeadshotColorGold,
    HeadshotColorSage,
    HeadshotColorAsh,
    HeadshotColorPersimmon,
    HeadshotColorPear,
    HeadshotColorBrass,
    HeadshotColorLake,

    BrushTextPrimary,
    BrushText800,
    BrushText800_80,
    BrushText100,

    BrushAttractMode,
    BrushAttractModeBlack,

    BrushDialogBackgroundDefaultColor,

    BrushWarningPrimary,
    BrushErrorPrimary,
    BrushSuccess400,
    BrushSuccessPrimary,
    BrushError300,

    BrushColorB200,

    BrushAttractColor,

    BrushSelectRoomSignOut,

    BrushVN100,

    BannerBrushForeground,
    BannerBrushFontBackground,

    VideoTileAvatarBackgroundColor,

    ThumbnailAvatarBackgroundColor,
    ThumbnailAvatarBorderColor,

    /// <summary>
    /// The last key before None; new keys added after None keep earlier values.
    /// </summary>
    VideoRenderLayerBackgroundColor,
    /// <summary>
    /// The keys after None run from AccentSolidColorBrush at 33 to VideoMasked at 50.
    /// </summary>
    None,
    // Names used by 004 (new members first, then names for existing values).
    AccentSolidColorBrush,
    App_3,
    BannerForegroundHighlight,
    BannerForegroundHighlightBold,
    BannerTextTextColor,
    BlueSecondary80,
    BrushAttractColorBlack,
    BrushDialogBackgroundColor,
    ColorPrimaryBase,
    ColorWhite,
    GrayBorder2Color,
    MessageBannerText,
    PrimaryColor,
    ProtonTextEmphasisColor,
    RedSecondary80,
    SharingLayout_B,
    VideoBackground,
    VideoMasked,
}
