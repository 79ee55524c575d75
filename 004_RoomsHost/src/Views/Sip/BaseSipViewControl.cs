/*
 * Base for the SIP video layouts: it keeps the layout kind and view type passed to its
 * constructor, hands both to the shared view model during initialization, and on first load
 * reports the view type to the rooms state service as the current meeting view.
 */
using DranoNex;
using RoomsHost.Common.Services;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using RoomsHost.ViewModels.Sip;
using RoomsHost.Utils.Render.RenderElements;

namespace RoomsHost.Views.Sip
{
    public abstract class BaseSipViewControl : RoomsViewLifecycle<SipActivePortViewModel>
    {
        protected BaseSipViewControl(
            ESipVideoViewType sipVideoViewType, ViewType viewType)
        {
            ViewName = viewType;
            SipVideoViewType = sipVideoViewType;
        }

        public ViewType ViewName { get; }

        public ESipVideoViewType SipVideoViewType { get; }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);

            if (ViewModel == null)
            {
                LogInfo("ViewModel is null", logTransInfo);
                // Without a view model the view infos are not pushed, but the first-load report of
                // the meeting view still runs.
                return;
            }

            ViewModel.UpdateViewInfos(logTransInfo, ViewName, SipVideoViewType);
        }

        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);

            CommonServiceCenter.RoomsStateService.ChangeRoomsMeetingView(
                logTransInfo, IsPrimaryWindow, ViewName);
        }
    }
}
