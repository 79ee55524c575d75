using System.Windows;

namespace RoomsHost.UserControls.ShareGuide.Resources.ShareGuide
{
    /// <summary>
    /// Layout values of the share guide read through x:Static.
    /// </summary>
    public static class ShareGuideResources
    {
        /// <summary>
        /// Centres icon (24) and title (4 + 14) in the 64 high tab background.
        /// </summary>
        public static Thickness ShareGuideTabBackgroundMargin { get; } = new Thickness(0, 11, 0, 0);
    }
}
