/*
 * Camera preview for the share guide: an unmirrored image, a caption from the localized
 * CameraPreview text, and the SharingLayout_B background brush, each read by the base container.
 */
using RoomsHost.Common.Enums;
using RoomsHost.I18N;
using RoomsHost.Utils.Extension;
using System.Windows.Media;

namespace RoomsHost.UserControls
{
    public class ShareGuideCameraPreviewContainer : CameraPreviewBaseContainer
    {
        public override bool NeedFlip { get; } = false;
        public override I18NKeys? PreviewNameKey { get; } = I18NKeys.CameraPreview;
        public override SolidColorBrush BackgroundBrush  { get; } = ResourceUtil.GetSolidColorBrushResource(SolidColorBrushResourceKey.SharingLayout_B);
    }
}
