using System.Globalization;
using RoomsHost.Common.Services;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// The host's LAN address under the pairing, select-room and home screens; read again when the
    /// network comes or goes and when the language changes.
    /// </summary>
    public partial class IpAdressInfo : RoomsUserControl
    {
        public IpAdressInfo()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            RoomsEventManager.AddHandler<bool>(this, RoomsEventType.NetworkAvailabilityChanged, OnNetworkAvailabilityChanged);
            I18NManager.Culture.CultureChanged += Culture_CultureChanged;
            UpdateIpAddress(logTransInfo);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            I18NManager.Culture.CultureChanged -= Culture_CultureChanged;
            RoomsEventManager.RemoveHandler(this, RoomsEventType.NetworkAvailabilityChanged);
            base.OnClean(logTransInfo);
        }

        private void OnNetworkAvailabilityChanged(object sender, RoomsEventMessage<bool> roomsEventMessage)
        {
            // The native core reports network changes off the UI thread.
            Dispatcher.InvokeAsync(() => UpdateIpAddress(new LogTransInfo()));
        }

        private void Culture_CultureChanged(object sender, CultureInfo e)
        {
            Dispatcher.InvokeAsync(() => UpdateIpAddress(new LogTransInfo()));
        }

        /// <summary>
        /// Without an address the line stays empty.
        /// </summary>
        private void UpdateIpAddress(LogTransInfo logTransInfo)
        {
            string ipAddress = CommonServiceCenter.ApplicationService.GetIPAddress();
            ipAddressText.Text = string.IsNullOrEmpty(ipAddress)
                ? string.Empty
                : $"{I18NKeys.HostIP.GetLocalizationString()}: {ipAddress}";
            LogInfo($"IsEmpty={string.IsNullOrEmpty(ipAddress)}", logTransInfo);
        }
    }
}
