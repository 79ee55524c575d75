/*
 * Drives the standard home screen, holding an UpcomingInfoViewModel for its info area. OnStarted
 * binds the version text, initializes the upcoming info and, on the primary window, reports a
 * home-screen status to data tracking. OnClean cleans the upcoming info before the base class.
 * Card events come from ViewModelController rather than a controller of its own.
 */
using System.Net.NetworkInformation;
using RoomsHost.Common.Helpers;
using DranoNex.ViewModels;
using static RoomsHost.Tracking.DataTracking;
using RoomsHost.Tracking;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils;
using RoomsHost.I18N;
using RoomsHost.Common.Services;

namespace RoomsHost.ViewModels.Meeting
{
    public class HomeViewModel : HomeBaseViewModel
    {
        //Home Info区
        private UpcomingInfoViewModel _homeUpcomingInfoViewModel = new UpcomingInfoViewModel();
        public UpcomingInfoViewModel UpcomingInfoViewModel
        {
            get
            {
                return _homeUpcomingInfoViewModel;
            }
        }

        protected override void OnStarted(LogTransInfo logTransInfo)
        {
            LogInfo("Start", "OnStarted");
            base.OnStarted(logTransInfo);
            // The version line follows the language.
            I18NKeys.VersionInfo.BindingExpression(this, x => x.RoomsHostVersion, CommonServiceCenter.ApplicationService.GetHostAppVersion());
            // The upcoming info is initialized on start, not in OnInit, and is cleaned and dropped
            // in OnClean.
            _homeUpcomingInfoViewModel.Init();
            if (IsPrimaryWindow)
            {
                DataTracking.RoomHostStatus.HomeScreen();
            }
            LogInfo("End", "OnStarted");
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            LogInfo("Start", "OnInit");
            base.OnInit(logTransInfo);
            LogInfo("End", "OnInit");
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            _homeUpcomingInfoViewModel?.Clean();
            // After cleaning, the reference is nulled, so UpcomingInfoViewModel returns null from
            // then on.
            _homeUpcomingInfoViewModel = null!;

            base.OnClean(logTransInfo);
        }

        protected override void OnSubscribeEvents()
        {
        }
        protected override void OnUnsubscribeEvents()
        {
        }
        protected override void GetCardViewEvent()
        {
            // When ViewModelController is null the call is skipped and no card event is requested.
            ViewModelController?.getCardViewEvent();
        }


    }
}
