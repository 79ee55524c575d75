using DranoNex;

namespace RoomsHost.Common.Provider
{
    /// <summary>
    /// The providers that the native core implements for the program.
    /// </summary>
    public static class NativeProviderCenter
    {
        private static readonly INativeProviderCenter _nativeProviderCenter = INativeProviderCenter.getInstance();

        public static IDeviceInfoProvider DeviceInfoProvider => _nativeProviderCenter.getDeivceInfoProvider();
    }
}
