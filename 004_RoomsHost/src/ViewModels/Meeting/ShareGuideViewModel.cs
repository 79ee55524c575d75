/*
 * Holds the in-meeting share guide panel's state as bindable properties and fills it from a
 * ShareGuideEventArgs when the guide is shown. ShowShareGuide copies the fields from the args,
 * makes the panel visible and passes the wired and wireless pairing codes to the pairing-code
 * service. HideShareGuide clears visibility, and the Visibility setter then raises
 * OnVisibilityChanged. Smaller update methods each change one field (sharing permissions, HDMI
 * cable, HDMI audio, pair code) and log the result. An extension class converts the core's
 * guide-type enums to UIShareGuideType by explicit cases, by name, or by a plain cast.
 */
using System;
using System.Windows;
using DranoNex;
using RoomsHost.Common;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Models;
using RoomsHost.Service;
using static RoomsHost.Service.ServiceCenter;
using RoomsHost.UserControls.ShareGuide;
using RoomsHost.Utils.Logger;

namespace RoomsHost.ViewModels.Meeting
{
    /// <summary>
    /// Nothing resets fields between showings, so values from the last ShowShareGuide remain until
    /// the next one or a single-field update replaces them.
    /// </summary>
    public class ShareGuideViewModel : GuidePanelViewModel
    {
        private UIShareGuideType _shareGuideType = UIShareGuideType.None;
        private string _pairCode = string.Empty;
        private string _wirelessPairCode = string.Empty;
        private string _meetingId = string.Empty;
        private string _password = string.Empty;
        /// <summary>
        /// Both permission flags start true and can change only through UpdateShowShareGuideBanner,
        /// because their setters are private.
        /// </summary>
        private bool _isEveryoneAllowSharing = true;
        private bool _isRoomsAllowSharing = true;
        private bool _isTab;
        private string _brandDomainShareUrl = string.Empty;
        /// <summary>
        /// The tab visibilities start as Visibility.Visible, the enum's zero value, until
        /// ShowShareGuide sets them from the args.
        /// </summary>
        private Visibility showCameraTab;
        private Visibility showHDMITab;
        private Visibility showWirelesslyTab;
        private bool enableHDMIShareAudio;
        private bool _noHDMICable;

        /// <summary>
        /// Raised only with false, from the Visibility setter; it is never raised when the panel
        /// becomes visible.
        /// </summary>
        public event EventHandler<bool> OnVisibilityChanged;

        public bool IsTab
        {
            get { return _isTab; }
            set { OnPropertyChanged(ref _isTab, value); }
        }

        public UIShareGuideType ShareGuideType
        {
            get => _shareGuideType;
            set => OnPropertyChanged(ref _shareGuideType, value);
        }

        public string PairCode
        {
            get => _pairCode;
            set => OnPropertyChanged(ref _pairCode, value);
        }

        public string WirelessPairCode
        {
            get => _wirelessPairCode;
            set => OnPropertyChanged(ref _wirelessPairCode, value);
        }

        public string MeetingId
        {
            get => _meetingId;
            set => OnPropertyChanged(ref _meetingId, value);
        }

        public string Password
        {
            get => _password;
            set => OnPropertyChanged(ref _password, value);
        }

        public override bool Visibility
        {
            get => visibility;
            set
            {
                OnPropertyChanged(ref visibility, value);
                // The check runs after the assignment and does not compare with the old value.
                // Every false assignment therefore raises the event while a guide type other than
                // None is set, even if the panel was already hidden. HideShareGuide does not reset
                // ShareGuideType, so repeated hides each raise it.
                if (!Visibility && _shareGuideType != UIShareGuideType.None)
                {
                    OnVisibilityChanged?.Invoke(this, false);
                }
            }
        }

        public bool IsEveryoneAllowSharing
        {
            get => _isEveryoneAllowSharing;
            private set
            {
                _isEveryoneAllowSharing = value;
                OnPropertyChanged(nameof(IsEveryoneAllowSharing));
            }
        }

        public bool IsRoomsAllowSharing
        {
            get => _isRoomsAllowSharing;
            private set
            {
                _isRoomsAllowSharing = value;
                OnPropertyChanged(nameof(IsRoomsAllowSharing));
            }
        }

        public Visibility ShowCameraTab
        {
            get => showCameraTab;
            set => OnPropertyChanged(ref showCameraTab, value);
        }

        public Visibility ShowHDMITab
        {
            get => showHDMITab;
            set => OnPropertyChanged(ref showHDMITab, value);
        }

        public Visibility ShowWirelesslyTab
        {
            get => showWirelesslyTab;
            set => OnPropertyChanged(ref showWirelesslyTab, value);
        }

        public bool EnableHDMIShareAudio
        {
            get => enableHDMIShareAudio;
            set => OnPropertyChanged(ref enableHDMIShareAudio, value);
        }

        public string BrandDomainShareUrl
        {
            get => _brandDomainShareUrl;
            set => OnPropertyChanged(ref _brandDomainShareUrl, value);
        }

        public bool NoHDMICable
        {
            get { return _noHDMICable; }
            set { OnPropertyChanged(ref _noHDMICable, value); }
        }

        public ShareGuideViewModel()
        {
        }

        public void UpdateShowShareGuideBanner(bool isEveryoneAllowSharing, bool isRoomsAllowSharing)
        {
            IsEveryoneAllowSharing = isEveryoneAllowSharing;
            IsRoomsAllowSharing = isRoomsAllowSharing;
            LogInfo(
                $"set {nameof(IsEveryoneAllowSharing)}:{IsEveryoneAllowSharing}, {nameof(IsRoomsAllowSharing)}:{IsRoomsAllowSharing}");
        }
        public void ShowShareGuide(ShareGuideEventArgs args, LogTransInfo logTransInfo)
        {
            logTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Enter! ShareGuide {nameof(args)}:{args}", logTransInfo);

            // With null args every field keeps its value, the service is not called, and only the
            // log lines are written.
            if (args != null)
            {
                MeetingId = args.MeetingId;
                PairCode = args.PairCode;
                IsTab = args.IsTab;
                ShareGuideType = args.ShareGuideType;
                // Setting true never raises OnVisibilityChanged; ShareGuideType is assigned before
                // this, so a later hide checks the new type.
                Visibility = true;
                Password = args.MeetingPassword;
                ShowCameraTab = args.ShowCameraTab ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                ShowHDMITab = args.ShowHdmiTab ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                ShowWirelesslyTab = args.ShowWirelesslyTab ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                BrandDomainShareUrl = args.BrandShareUrl;
                EnableHDMIShareAudio = args.EnableHdmiShareAudio;
                WirelessPairCode = args.WirelessShareCode;
                // Runs after both codes are assigned, so the service receives the values just
                // copied from args. UpdatePairingCode does not make this call.
                ServiceCenter.RoomHostPairingCodeService.UpdatePairingCodeManaully(PairCode, WirelessPairCode, logTransInfo);
            }

            // The password is logged only in desensitized form, under the label P.
            LogInfo($"End! {nameof(MeetingId)}:{MeetingId},{nameof(PairCode)}:{PairCode},{nameof(IsTab)}:{IsTab},{nameof(ShareGuideType)}:{ShareGuideType},{nameof(Visibility)}:{Visibility},P:{Password.SensitiveDesensitization()},{nameof(ShowCameraTab)}:{ShowCameraTab},{nameof(ShowHDMITab)}:{ShowHDMITab},{nameof(ShowWirelesslyTab)}:{ShowWirelesslyTab},{nameof(BrandDomainShareUrl)}:{BrandDomainShareUrl},{nameof(EnableHDMIShareAudio)}:{EnableHDMIShareAudio}, {nameof(WirelessPairCode)}:{WirelessPairCode}", logTransInfo);
        }

        public void HideShareGuide(LogTransInfo logTransInfo)
        {
            logTransInfo = new LogTransInfo(logTransInfo);
            Visibility = false;
            LogInfo($"set {nameof(Visibility)}: {Visibility}", logTransInfo);
        }

        public void ONoHdmiCable(bool isNoHdmiCable)
        {
            NoHDMICable = isNoHdmiCable;
            LogInfo($"set {nameof(NoHDMICable)}: {NoHDMICable}");
        }

        public void OnEnableShareHDMIAudioUpdated(bool? isEnable)
        {
            // A null value keeps the current setting, but the state is still logged.
            if (isEnable.HasValue)
            {
                EnableHDMIShareAudio = isEnable.Value;
            }

            LogInfo($"set {nameof(EnableHDMIShareAudio)}: {EnableHDMIShareAudio}");
        }

        public void UpdatePairingCode(string pairCode, ExternalSharingType externalSharingType)
        {
            // Only PairCode changes; WirelessPairCode is left as it was and the pairing-code
            // service is not called.
            PairCode = pairCode;
            LogInfo("set PairCode: " + PairCode);
        }
    }

    internal static class ShareGuideExtension
    {
        /// <summary>
        /// Camera and Slide both map to CameraOrSlide. ShareGuideType.None maps to Default, not
        /// None; the core's kinds (HDMISHARING, DESKTOPWITHPAIRCODE, ...) map by name, and any
        /// other value falls through to UIShareGuideType.None.
        /// </summary>
        public static UIShareGuideType ToUIShareGuideType(this ShareGuideType guideType)
        {
            switch (guideType)
            {
                case ShareGuideType.None: return UIShareGuideType.Default;
                case ShareGuideType.Camera:
                case ShareGuideType.Slide: return UIShareGuideType.CameraOrSlide;
                case ShareGuideType.Custom: return UIShareGuideType.Custom;
                case ShareGuideType.Browser: return UIShareGuideType.Browser;
                case ShareGuideType.Emoji: return UIShareGuideType.Emoji;
                case ShareGuideType.AudioShareOrWhiteboard: return UIShareGuideType.AudioShareOrWhiteboard;
                case ShareGuideType.CustomBrandDomain: return UIShareGuideType.CustomBrandDomain;
            }
            // Enum.TryParse also accepts numeric text. An unnamed value such as 99 becomes the
            // string "99" and parses to (UIShareGuideType)99; IsDefined then rejects it and
            // returns None, unless a UI member has that number. A named value parses only if
            // UIShareGuideType has a member with exactly that name, because this overload is
            // case-sensitive.
            return Enum.TryParse(guideType.ToString(), out UIShareGuideType uiGuideType) && Enum.IsDefined(uiGuideType) ? uiGuideType : UIShareGuideType.None;
        }

        /// <summary>
        /// Converts by underlying number, not by name, and checks neither range nor IsDefined.
        /// Members of the two enums correspond only when their numbers match, and an unmatched
        /// number passes through as an undefined UIShareGuideType.
        /// </summary>
        public static UIShareGuideType ToUIShareGuideType(this InmeetingShareGuideType guideType)
        {
            return (UIShareGuideType)guideType;
        }
    }
}
