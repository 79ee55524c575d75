/*
 * Camera preview for the home screen: no caption, because the null key gives an empty name, a
 * mirrored image, and the App_3 background brush.
 */
using RoomsHost.Common.Enums;
using RoomsHost.I18N;
using RoomsHost.Utils.Extension;
using System.Windows.Media;

namespace RoomsHost.UserControls
{
    public class HomeCameraPreviewContainer : CameraPreviewBaseContainer
    {
        public override I18NKeys? PreviewNameKey { get; } = default;
        public override bool NeedFlip => true;
        public override SolidColorBrush BackgroundBrush { get; } = ResourceUtil.GetSolidColorBrushResource(SolidColorBrushResourceKey.App_3);
    }
}
