/*
 * Owns one SIP video viewport for a view. The caller sets the view name and video type through
 * UpdateViewInfos before init, because CreateSipViewPort reads both and would otherwise use their
 * default values. Init asks the SIP meeting service for a viewport entity of that type and wraps
 * it in either an active-speaker or a share-content viewport model. Clean returns the entity to
 * the service and clears ViewPort. Setting ViewPort raises a change notification both times, so
 * bound views follow.
 */
using DranoNex;
using RoomsHost.Common.Models;
using RoomsHost.Service;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.ViewModels.ViewPortViewModel;

using RoomsHost.Utils.Logger;

namespace RoomsHost.ViewModels.Sip
{
    public class SipActivePortViewModel : ViewModelBase
    {

        private ViewPortViewModelBase _viewPortViewModel;
        public SipMeetingService SipMeetingService => ServiceCenter.SipMeetingService;

        public ViewType ViewName { get; private set; }
        public ESipVideoViewType SipVideoViewType { get; private set; }
        public SipViewPortEntity CurrentSipViewPortEntity { get; private set; }


        /// <summary>
        /// Only stores the two values and does not rebuild an existing viewport, so calling it
        /// after init leaves ViewPort on the old type until the next clean and init.
        /// </summary>
        public void UpdateViewInfos(LogTransInfo logTransInfo, ViewType viewName, ESipVideoViewType sipVideoViewType)
        {
            var childLogTransInfo = new LogTransInfo(logTransInfo);
            ViewName = viewName;
            SipVideoViewType = sipVideoViewType;
            LogInfo($"ViewName={viewName},SipVideoViewType={SipVideoViewType}", childLogTransInfo);
        }



        public ViewPortViewModelBase ViewPort
        {
            get => _viewPortViewModel;
            set
            {
                _viewPortViewModel = value;
                OnPropertyChanged(nameof(ViewPort));
            }
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            CreateSipViewPort(logTransInfo);
        }

        /// <summary>
        /// The viewport is released before base cleanup runs, which is the reverse of the order
        /// used in OnInit.
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            CleanSipViewPort(logTransInfo);
            base.OnClean(logTransInfo);
        }

        private void CreateSipViewPort(LogTransInfo logTransInfo)
        {
            var childLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,ViewType={ViewName},SipVideoViewType={SipVideoViewType}", childLogTransInfo);
            CurrentSipViewPortEntity = SipMeetingService.CreateSipViewPort(logTransInfo, SipVideoViewType, this);
            // Local and remote dominant-speaker types get the active viewport model, and local and
            // remote share types get the share model. For any other type ViewPort stays as it was
            // (null on first init), although the entity returned by the service is still kept in
            // CurrentSipViewPortEntity.
            switch (SipVideoViewType)
            {
                case ESipVideoViewType.LocalDominantSpeaker:
                case ESipVideoViewType.RemoteDominantSpeaker:
                    ViewPort = new SipActiveViewPortViewModel(CurrentSipViewPortEntity, ViewName);
                    break;
                case ESipVideoViewType.LocalShareContent:
                case ESipVideoViewType.RemoteShareContent:
                    ViewPort = new SipShareViewPortViewModel(CurrentSipViewPortEntity, ViewName);
                    break;
            }
            // The null-conditional covers the case where no switch branch matched and ViewPort was
            // never set.
            LogInfo($"End,update sip viewport:" + ViewPort?.KeyWord, childLogTransInfo);
        }

        private void CleanSipViewPort(LogTransInfo logTransInfo)
        {
            var childLogTransInfo = new LogTransInfo(logTransInfo);
            // Returns early when no viewport model is set, so a second clean is a no-op because
            // the first one nulls ViewPort.
            if (_viewPortViewModel == null)
            {
                LogInfo("No SipViewPortViewModel to clean", childLogTransInfo);
                return;
            }
            LogInfo($"Start", childLogTransInfo);
            // The entity is handed back to the service before ViewPort is cleared;
            // CurrentSipViewPortEntity itself still holds the reference afterwards.
            if (CurrentSipViewPortEntity != null)
            {
                SipMeetingService.CleanSipViewPort(logTransInfo, CurrentSipViewPortEntity);
            }
            ViewPort = null;
            LogInfo($"End", childLogTransInfo);
        }
    }
}
