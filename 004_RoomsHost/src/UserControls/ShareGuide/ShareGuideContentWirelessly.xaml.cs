/*
 * Share guide content for wireless sharing that picks a brand-specific round QR code icon for the
 * AppIcon property once, when the control is constructed. The brand check runs through the dynamic
 * brand service, and the drawing image comes from the resource utility. The base class supplies
 * the RoomName binding.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Service;
using static RoomsHost.Service.ServiceCenter;
using RoomsHost.UserControls.Base;
using RoomsHost.Utils;
using RoomsHost.Utils.Extension;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Meeting;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RoomsHost.UserControls.ShareGuide {
    /// <summary>
    /// ShareGuideContentWirelessly.xaml 的交互逻辑
    /// </summary>
    public partial class ShareGuideContentWirelessly : ShareGuideContentBaseControl {
        #region [Dependency Prpperty]
        public static readonly DependencyProperty AppIconProperty = DependencyProperty.Register(nameof(AppIcon), typeof(ImageSource), typeof(ShareGuideContentWirelessly), new PropertyMetadata(default(ImageSource)));

        #endregion [Dependency Prpperty]
        public ShareGuideContentWirelessly() {
            InitializeComponent();
            // Runs after InitializeComponent, so the icon is set once per instance and is not
            // re-evaluated if the account brand changes later.
            LoadAppIconResource();
        }

        private void LoadAppIconResource() {
            bool isRcBrand = ServiceCenter.DynamicBrandService.CheckAccountBrandIsRc();
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"isRcBrand:{isRcBrand}", logTransInfo);
            if (isRcBrand) {
                this.AppIcon = ResourceUtil.GetDrawingImageResource(DrawingImageResourceKey.qrcode_rc_round_icon);
                return;
            }

            // Any result other than the RC brand falls through to the other round QR code icon.
            this.AppIcon = ResourceUtil.GetDrawingImageResource(DrawingImageResourceKey.qrcode_zoom_round_icon);
        }

        #region [Property]
        public ImageSource AppIcon {
            get { return (ImageSource)GetValue(AppIconProperty); }
            set { SetValue(AppIconProperty, value); }
        }

        #endregion [Property]
    }
}
