/*
 * Holds string constants used as property keys for tracking events, alongside whatever
 * MixpanelBaseProperty defines; the constructor does nothing.
 */
namespace RoomsHost.Tracking
{
    internal class MixpanelProperty : MixpanelBaseProperty
    {
        public const string EndPoint = "endPoint";
        public const string EndPointHost = "endPoint_host";
        public const string WebView2Version = "WebView2Verison";
        public const string BluetoothMode = "bluetoothMode";
        public MixpanelProperty()
        {
        }
    }
}
