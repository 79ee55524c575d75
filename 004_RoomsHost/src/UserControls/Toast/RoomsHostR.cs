namespace RoomsHost
{
    /// <summary>
    /// Keys of the toast icons held by Resources/UserControls.xaml.
    /// </summary>
    public static class RoomsHostR
    {
        public const string IconToastError = nameof(IconToastError);
        public const string IconToastSuccess = nameof(IconToastSuccess);
        public const string IconToastWarning = nameof(IconToastWarning);
        public const string IconToastThumbsup = nameof(IconToastThumbsup);
    }
}
