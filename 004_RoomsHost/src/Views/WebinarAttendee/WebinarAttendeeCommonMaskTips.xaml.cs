/*
 * Code-behind for a mask tips control. On initialize it attaches the shared regular mask info view
 * model as this control's data context, and on clean it detaches it.
 */
using RoomsHost.UserControls.Base;
using RoomsHost.ViewModels.WebinarAttendee;
using RoomsHost.Views.Bases;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Views.WebinarAttendee
{
    /// <summary>
    /// WebinarAttendeeCommonMaskTips.xaml 的交互逻辑
    /// </summary>
    public partial class WebinarAttendeeCommonMaskTips : RoomsUserControl
    {
        public WebinarAttendeeCommonMaskTips()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);

            // Attached only after base.OnInitialize has run.
            WebinarAttendeeViewModelManager.Instance.RegularMaskInfoViewModel.UseDataContext(logTransInfo, this);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Detached before base.OnClean, the reverse of the order used in OnInitialize.
            WebinarAttendeeViewModelManager.Instance.RegularMaskInfoViewModel.RemoveDataContext(logTransInfo, this);
            
            base.OnClean(logTransInfo);
        }
    }
}
