namespace RoomsHost.Views.Banners
{
    /// <summary>
    /// Keys of the banner icons held by BannerItemTemplateIconColorText.xaml.
    /// </summary>
    public static class BannerIconResource
    {
        public const string BannerIconMic = nameof(BannerIconMic);
        public const string BannerIconNormal = nameof(BannerIconNormal);
        public const string BannerIconPhone = nameof(BannerIconPhone);
        public const string BannerIconRaiseHand = nameof(BannerIconRaiseHand);
        public const string BannerIconRaiseHandV2 = nameof(BannerIconRaiseHandV2);
        public const string BannerIconSpeaker = nameof(BannerIconSpeaker);
        public const string BannerIconSuccess = nameof(BannerIconSuccess);
    }
}
