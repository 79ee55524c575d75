/*
 * Lists banner levels: info, success, warning and error.
 */
namespace RoomsHost.Views.Banners.Items
{
    public enum BannerLevelEnum
    {
        Info,
        Success,
        Warning,
        Error,
    }
}
