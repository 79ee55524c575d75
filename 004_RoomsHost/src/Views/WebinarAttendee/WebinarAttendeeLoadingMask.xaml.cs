/*
 * Code-behind for a loading mask control. On initialize it binds the shared loading mask info view
 * model as this control's data context, and on clean it releases that binding.
 */
using RoomsHost.UserControls.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.WebinarAttendee;
using RoomsHost.Views.Bases;

namespace RoomsHost.Views.WebinarAttendee
{
    /// <summary>
    /// WebinarAttendeeLoadingMask.xaml 的交互逻辑
    /// </summary>
    public partial class WebinarAttendeeLoadingMask : RoomsUserControl
    {
        public WebinarAttendeeLoadingMask()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);

            // Bound only after base.OnInitialize has run.
            WebinarAttendeeViewModelManager.Instance.LoadingMaskInfoViewModel.UseDataContext(logTransInfo, this);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Released before base.OnClean, the reverse of the initialize order.
            WebinarAttendeeViewModelManager.Instance.LoadingMaskInfoViewModel.RemoveDataContext(logTransInfo, this);

            base.OnClean(logTransInfo);
        }
    }
}
