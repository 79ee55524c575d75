/*
 * Creates one file, app-runtime and localization provider and registers them with the DranoNex
 * provider center when Init is called. Calling Init again registers the same instances again.
 */
namespace RoomsHost.Provider
{
    internal static class ProviderCenter
    {
        /// <summary>
        /// The center instance is obtained once, when this static class is first used.
        /// </summary>
        private static DranoNex.IDotnetProviderCenter _dotnetProviderCenter = DranoNex.IDotnetProviderCenter.getInstance();

        private static FileUtilProvider _fleUtilProvider = new FileUtilProvider();

        private static AppRuntimeProvider _appRuntimeProvider = new AppRuntimeProvider();

        private static LocalizationProvider _localizationProvier = new LocalizationProvider();

        public static void Init()
        {
            _dotnetProviderCenter.setFileProvider(_fleUtilProvider);
            _dotnetProviderCenter.setAppRuntimeProvider(_appRuntimeProvider);
            _dotnetProviderCenter.setLocalizationProvider(_localizationProvier);
        }
    }
}
