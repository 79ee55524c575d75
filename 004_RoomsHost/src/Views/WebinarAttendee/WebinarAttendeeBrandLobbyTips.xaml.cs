/*
 * Code-behind for a brand lobby tips control. On initialize it binds the shared brand lobby view
 * model as the control's data context, and on clean it removes that binding. Whenever an image's
 * size changes, the control clips the image to a rectangle with rounded corners.
 */
using System.Windows.Media;
using RoomsHost.UserControls.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.WebinarAttendee;
using RoomsHost.Views.Bases;

namespace RoomsHost.Views.WebinarAttendee
{
    /// <summary>
    /// WebinarAttendeeBrandLobbyTips.xaml 的交互逻辑
    /// </summary>
    public partial class WebinarAttendeeBrandLobbyTips : RoomsUserControl
    {
        /// <summary>
        /// One geometry is reused for every resize: its radius and rect are overwritten, and then
        /// it is assigned as the clip again.
        /// </summary>
        RectangleGeometry rectangleGeometry = new RectangleGeometry();

        public WebinarAttendeeBrandLobbyTips()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);

            // base.OnInitialize runs first, and RemoveDataContext in OnClean runs before
            // base.OnClean, so the binding sits inside the base lifecycle.
            WebinarAttendeeViewModelManager.Instance.BrandLobbyViewModel.UseDataContext(logTransInfo, this);
        }
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            WebinarAttendeeViewModelManager.Instance.BrandLobbyViewModel.RemoveDataContext(logTransInfo, this);

            base.OnClean(logTransInfo);
        }

        private void Image_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            var image = sender as System.Windows.Controls.Image;
            // Senders that are not Images, and images without a source, are skipped and keep
            // whatever clip they had.
            if (null == image)
            {
                return;
            }
            if (null == image.Source)
            {
                return;
            }
            // The corner radius is 8 on both axes, the same amount taken off the width and height
            // below.
            this.rectangleGeometry.RadiusX = 8;
            this.rectangleGeometry.RadiusY = 8;

            // 不能直接设置成image.Width和image.Height，否则图片显示不全.
            this.rectangleGeometry.Rect = new System.Windows.Rect(0, 0, System.Math.Max(0, image.ActualWidth - 8), System.Math.Max(0, image.ActualHeight - 8));
            // Example: a 200x100 image gets a clip rectangle of 192x92 at the origin. A size under
            // 8 is held at zero, since Rect rejects a negative width.
            image.Clip = rectangleGeometry;
        }

    }
}
