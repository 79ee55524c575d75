/*
 * Drives the home screen's meeting-info area: it chooses between the upcoming-meeting grid and the
 * tap-to-start label, between the single and multiple upcoming-meeting views, and whether and how
 * large to show a join QR code. The state lives in private fields that event handlers update
 * before each one calls UpdateDisplay, which recomputes every visibility from scratch. The
 * handlers respond to feature flags, the QR controller, card-view hiding and upcoming-list
 * changes. OnInitialize subscribes, reads the initial values, builds the QR content and schedules
 * a five-minute refresh, and OnClean undoes all of that.
 */
using System;
using System.Collections.Generic;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Services;
using RoomsHost.I18N;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using System.Windows;
using System.Windows.Controls;
using RoomsHost.Common.UIControllers;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Enums;
using RoomsHost.ViewModels.Meeting;
using DranoNex.ViewModels;
using RoomsHost.Views.Bases;
using DranoNex;
using Ixvalin.Controllers;

namespace RoomsHost.UserControls.HomeContent.ContentControls
{
    /// <summary>
    /// Interaction logic for HomeMeetingInfos.xaml
    /// </summary>
    public partial class HomeMeetingInfos : RoomsManagedControl<HomeViewModel>
    {
        /// <summary>
        /// Created in OnInitialize and set to null in OnClean, so DoUpdateQrCodeContent and the
        /// controller handlers rely on running only between those two calls.
        /// </summary>
        private UIBleQrController _bleQrController;
        /// <summary>
        /// The multiple-upcoming view needs both of these to be true: FFS mirrors the feature-flag
        /// service value and FC the feature-compatibility service value.
        /// </summary>
        private bool _isSupportMultipleUpcomingMeetingsFFS;
        private bool _isSupportMultipleUpcomingMeetingsFC;

        public HomeMeetingInfos()
        {
            InitializeComponent();
        }

        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            // The exit panel receives the same log and device info as this control.
            this.ExitPanel.BindDisplayInfo(logTransInfo, deviceId);
        }

        private void ExitPanel_SignOutClick(object sender, RoutedEventArgs e)
        {
            ViewModel?.SignOut();
        }

        private void ExitPanel_ExitClick(object sender, RoutedEventArgs e)
        {
            ViewModel?.Exit();
        }

        #region Properties

        /// <summary>
        /// Replaced on every UpdateNoMeetingLabelContent call and then rebound to NoMeetingLabel.
        /// </summary>
        private I18NKeys _noMeetingLabelContent = I18NKeys.MeetingListNoMeetingLabelContent;

        #endregion Properties
        #region Methods
        /// <summary>
        /// Recomputes the whole area from current state; every handler and the scheduled refresh
        /// end up here.
        /// </summary>
        private void UpdateDisplay(LogTransInfo logTransInfo)
        {
            LogTransInfo info = new LogTransInfo(logTransInfo);

            bool isShowUpComing = this.ViewModel.UpcomingInfoViewModel.FirstUpcomingInfo != null;

            bool isHideCardView = ViewModel.ViewModelController.IsHideCardView;

            bool isRemoveHomepageTapToStart = CommonServiceCenter.RoomsFeatureFlagService.IsRemoveHomepageTapToStart.Value;

            LogInfo($"Start,isShowUpComing:{isShowUpComing}, " +
                    $"isHideCardView:{isHideCardView}," +
                    $"isRemoveHomepageTapToStart:{isRemoveHomepageTapToStart}", info);

            // If an upcoming meeting exists and cards are not hidden, the grid shows and the label
            // collapses; otherwise the grid collapses and the label shows unless the
            // remove-tap-to-start flag is on.
            if (isShowUpComing && !isHideCardView)
            {
                this.labTabToStart.Visibility = Visibility.Collapsed;

                this.upcomingInfoGrid.Visibility = Visibility.Visible;

                LogInfo($"Display upcomingInfoGrid", info);
            }
            else
            {
                this.labTabToStart.Visibility = isRemoveHomepageTapToStart ? Visibility.Collapsed : Visibility.Visible;

                this.upcomingInfoGrid.Visibility = Visibility.Collapsed;

                LogInfo($"Display labTabToStart, isRemoveHomepageTapToStart={isRemoveHomepageTapToStart}", info);
            }

            // Order matters: UpdateQrCode reads the grid visibility set above to pick large mode,
            // and UpdateNoMeetingLabelContent reads the QR visibility that UpdateQrCode sets.
            UpdateUpcomingInfo(info);
            UpdateQrCode(info);
            UpdateNoMeetingLabelContent(info);
            LogInfo($"End", info);
        }

        private void UpdateNoMeetingLabelContent(LogTransInfo logTransInfo)
        {
            LogTransInfo info = new LogTransInfo(logTransInfo);
            LogInfo($"Start,JoinMeetingQrCode.Visibility:{this.JoinMeetingQrCode.Visibility}", info);
            // The scan-QR wording is used only while the QR code is visible.
            if (this.JoinMeetingQrCode.Visibility == Visibility.Visible) {
                _noMeetingLabelContent = I18NKeys.MeetingListNoMeetingLabelContentScanQr;
            } else {
                _noMeetingLabelContent = I18NKeys.MeetingListNoMeetingLabelContent;
            }
            // Rebinds NoMeetingLabel.Text to the chosen key.
            _noMeetingLabelContent.BindingExpression(this.NoMeetingLabel, x => x.Text);
            LogInfo($"End,_noMeetingLabelContent:{_noMeetingLabelContent}", info);
        }

        private void UpdateUpcomingInfo(LogTransInfo logTransInfo)
        {
            LogTransInfo info = new LogTransInfo(logTransInfo);
            LogInfo($"Start,_isSupportMultipleUpcomingMeetingsFFS:{_isSupportMultipleUpcomingMeetingsFFS}," +
                $" _isSupportMultipleUpcomingMeetingsFC:{_isSupportMultipleUpcomingMeetingsFC}", info);
            // For example, the flag on but compatibility off gives the single view.
            if (_isSupportMultipleUpcomingMeetingsFFS && _isSupportMultipleUpcomingMeetingsFC)
            {
                this.multipleUpcomingInfo.Visibility = Visibility.Visible;
                this.singleUpcomingInfo.Visibility = Visibility.Collapsed;
                LogInfo("End,use multipleUpcomingInfo", info);
            }
            else
            {
                this.multipleUpcomingInfo.Visibility = Visibility.Collapsed;
                this.singleUpcomingInfo.Visibility = Visibility.Visible;
                LogInfo("End,use singleUpcomingInfo", info);
            }
        }

        /// <summary>
        /// The defaults are overwritten from the controller in OnInitialize before the first
        /// UpdateDisplay; the content stays empty until a non-empty rid arrives.
        /// </summary>
        private bool _isSmartQrJoinFeatureEnabled = true;
        private bool _isSmartQrJoinEnabled = true;
        private string _qrCodeContent = string.Empty;
        private void UpdateQrCode(LogTransInfo logTransInfo)
        {
            LogTransInfo info = new LogTransInfo(logTransInfo);
            // The content is passed through UrlDesensitization before logging instead of being
            // logged as is.
            LogInfo($"Start,isSmartQrJoinFeatureEnabled:{_isSmartQrJoinFeatureEnabled}," +
                $" isSmartQrJoinEnabled:{_isSmartQrJoinEnabled}," +
                $"_qrCodeContent:{_qrCodeContent.UrlDesensitization()}", info);
            // If either switch is off, the QR code hides whatever content exists.
            if (_isSmartQrJoinFeatureEnabled == false || _isSmartQrJoinEnabled == false)
            {
                this.JoinMeetingQrCode.Visibility = Visibility.Collapsed;
                LogInfo("Return,JoinMeetingQrCode disabled", info);
                return;
            }
            // Whitespace-only content counts as empty and also hides the code.
            if (StringHelper.IsNullOrEmptyOrWhiteSpace(_qrCodeContent))
            {
                this.JoinMeetingQrCode.Visibility = Visibility.Collapsed;
                LogInfo("Return,_qrCodeContent is empty", info);
                return;
            }
            this.JoinMeetingQrCode.Visibility = Visibility.Visible;
            // The QR code is drawn small beside the visible upcoming grid and large when the grid
            // is collapsed.
            if (this.upcomingInfoGrid.Visibility == Visibility.Visible)
            {
                this.JoinMeetingQrCode.IsLargeMode = false;
            }
            else
            {
                this.JoinMeetingQrCode.IsLargeMode = true;
            }
            this.JoinMeetingQrCode.QrCodeContent = _qrCodeContent;
            LogInfo("End", info);
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            // A new controller is created on each initialize.
            _bleQrController = new UIBleQrController();
            this.singleUpcomingInfo.DataContext = this.ViewModel.UpcomingInfoViewModel;
            this.multipleUpcomingInfo.DataContext = this.ViewModel.UpcomingInfoViewModel;
            // Handlers are attached before _bleQrController.initialize(), so any event the
            // controller raises from initialize() already reaches them.
            ViewModel.ViewModelController.OnIsHideCardView += OnIsHideCardView;
            this.ViewModel.UpcomingInfoViewModel.OnUpcomingInfoList += OnUpcomingInfoList;
            _bleQrController.OnBleQrRidReady += OnBleQrRidReady;
            _bleQrController.OnSmartQrJoinEnabledChanged += OnSmartQrJoinEnabledChanged;
            _bleQrController.OnSmartQrJoinFeatureEnabledChanged += OnSmartQrJoinFeatureEnabledChanged;
            CommonServiceCenter.RoomsFeatureFlagService.IsRemoveHomepageTapToStart.OnValueChanged += OnIsRemoveHomepageTapToStartChanged;
            CommonServiceCenter.RoomsFeatureFlagService.IsSupportMultipleUpcomingMeetings.OnValueChanged += OnIsSupportMultipleUpcomingMeetingsFfsChanged;
            CommonServiceCenter.FeatureCompatibleService.IsSupportMultipleUpcoming.OnValueChanged += OnIsSupportMultipleUpcomingFeatureCodeChanged;
            _bleQrController.initialize();
            // Initial values are read after subscribing and feed the single UpdateDisplay call
            // below.
            _isSupportMultipleUpcomingMeetingsFFS = CommonServiceCenter.RoomsFeatureFlagService.IsSupportMultipleUpcomingMeetings.Value;
            _isSupportMultipleUpcomingMeetingsFC = CommonServiceCenter.FeatureCompatibleService.IsSupportMultipleUpcoming.Value;
            _isSmartQrJoinFeatureEnabled = _bleQrController.isSmartQrJoinFeatureEnabled();
            _isSmartQrJoinEnabled = _bleQrController.isSmartQrJoinEnabled();
            UpdateQrCodeContent(_bleQrController.getBleQrRid());
            UpdateDisplay(logTransInfo);
            // Runs DoUpdateQrCodeContent on the main dispatcher every five minutes, which rebuilds
            // the content with a fresh timestamp.
            CommonServiceCenter.TaskScheduleService.AddAction(
                logTransInfo,
                RoomsDispatcherManager.MainDispatcher,
                DoUpdateQrCodeContent,
                TaskScheduleInterval.FiveMinutes,
                false);
        }
        /// <summary>
        /// Mirrors OnInitialize. The scheduled action and the controller handlers are removed
        /// before the controller is nulled, because DoUpdateQrCodeContent and the handlers
        /// dereference it.
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            this.singleUpcomingInfo.DataContext = null;
            this.multipleUpcomingInfo.DataContext = null;
            ViewModel.ViewModelController.OnIsHideCardView -= OnIsHideCardView;
            this.ViewModel.UpcomingInfoViewModel.OnUpcomingInfoList -= OnUpcomingInfoList;
            _bleQrController.OnBleQrRidReady -= OnBleQrRidReady;
            _bleQrController.OnSmartQrJoinEnabledChanged -= OnSmartQrJoinEnabledChanged;
            _bleQrController.OnSmartQrJoinFeatureEnabledChanged -= OnSmartQrJoinFeatureEnabledChanged;
            CommonServiceCenter.RoomsFeatureFlagService.IsRemoveHomepageTapToStart.OnValueChanged -= OnIsRemoveHomepageTapToStartChanged;
            CommonServiceCenter.RoomsFeatureFlagService.IsSupportMultipleUpcomingMeetings.OnValueChanged -= OnIsSupportMultipleUpcomingMeetingsFfsChanged;
            CommonServiceCenter.FeatureCompatibleService.IsSupportMultipleUpcoming.OnValueChanged -= OnIsSupportMultipleUpcomingFeatureCodeChanged;
            CommonServiceCenter.TaskScheduleService.RemoveAction(logTransInfo, DoUpdateQrCodeContent);
            _bleQrController.clean();
            _bleQrController = null;
            base.OnClean(logTransInfo);
        }

        /// <summary>
        /// Like each flag handler below, this one stores the new value in its field and then
        /// recomputes everything through UpdateDisplay.
        /// </summary>
        private void OnIsSupportMultipleUpcomingMeetingsFfsChanged(object sender, bool enabled)
        {
            LogTransInfo info = new LogTransInfo();

            LogInfo($"Start,enabled:{enabled}", info);

            _isSupportMultipleUpcomingMeetingsFFS = enabled;
            UpdateDisplay(info);

            LogInfo($"End,enabled:{enabled}", info);
        }

        private void OnIsSupportMultipleUpcomingFeatureCodeChanged(object sender, bool enabled)
        {
            LogTransInfo info = new LogTransInfo();

            LogInfo($"Start,enabled:{enabled}", info);

            _isSupportMultipleUpcomingMeetingsFC = enabled;
            UpdateDisplay(info);

            LogInfo($"End,enabled:{enabled}", info);
        }

        /// <summary>
        /// The periodic refresh: it re-reads the current rid so the URL's timestamp advances, then
        /// redraws.
        /// </summary>
        private void DoUpdateQrCodeContent(LogTransInfo info)
        {
            LogTransInfo logInfo = new LogTransInfo(info);
            LogInfo("Start", logInfo);
            UpdateQrCodeContent(_bleQrController.getBleQrRid());
            UpdateDisplay(logInfo);
            LogInfo("End", logInfo);
        }

        private void OnSmartQrJoinEnabledChanged(bool enabled)
        {
            LogTransInfo info = new LogTransInfo();
            LogInfo($"Start,enabled:{enabled}", info);
            _isSmartQrJoinEnabled = enabled;
            UpdateDisplay(info);
            LogInfo($"End,enabled:{enabled}", info);
        }

        private void OnSmartQrJoinFeatureEnabledChanged(bool enabled)
        {
            LogTransInfo info = new LogTransInfo();
            LogInfo($"Start,enabled:{enabled}", info);
            _isSmartQrJoinFeatureEnabled = enabled;
            UpdateDisplay(info);
            LogInfo($"End,enabled:{enabled}", info);
        }

        /// <summary>
        /// A null or empty rid clears the content, and UpdateQrCode then hides the code.
        /// </summary>
        private void OnBleQrRidReady(string rid)
        {
            LogTransInfo info = new LogTransInfo();
            LogInfo("Start,hasRid:" + !string.IsNullOrEmpty(rid), info);
            UpdateQrCodeContent(rid);
            UpdateDisplay(info);
            LogInfo("End,hasRid:" + !string.IsNullOrEmpty(rid), info);
        }

        /// <summary>
        /// Example: rid "a b" gives "&lt;scheme&gt;?rid=a%20b&amp;ts=&lt;current Unix
        /// milliseconds&gt;". On an empty rid the method returns early, so CacheHelper keeps its
        /// previous URL.
        /// </summary>
        private void UpdateQrCodeContent(string rid)
        {
             if (string.IsNullOrEmpty(rid)) {
                _qrCodeContent = string.Empty;
                return;
            }
            
            var scheme = "https://app.meetingrooms.example/rooms/scan";
            // Non-production builds use a different scan address.
            if (!Global.IsProductionBuild) {
                scheme = "https://app.ops.meetingrooms.example/rooms/scan";
            }
            // Because the timestamp changes on every call, the five-minute refresh yields a new
            // URL even when the rid is unchanged.
            long timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            _qrCodeContent = $"{scheme}?rid={Uri.EscapeDataString(rid)}&ts={timestamp}";
            // Stored in CacheHelper.Instance.QrCodeUrl, which other code can read.
            CacheHelper.Instance.QrCodeUrl = _qrCodeContent;
        }

        #endregion Methods

        /// <summary>
        /// No field is kept here; UpdateDisplay reads the flag's Value directly.
        /// </summary>
        private void OnIsRemoveHomepageTapToStartChanged(object sender, bool e)
        {
            LogTransInfo info = new LogTransInfo();
            LogInfo($"Start,Value:{e}", info);
            UpdateDisplay(info);
            LogInfo($"End,Value:{e}", info);
        }


        /// <summary>
        /// isHide is only logged; UpdateDisplay reads IsHideCardView from the view-model
        /// controller.
        /// </summary>
        public void OnIsHideCardView(bool isHide)
        {
            LogTransInfo info = new LogTransInfo();
            LogInfo($"Start,isHide:{isHide}", info);
            UpdateDisplay(info);
            LogInfo($"End,isHide:{isHide}", info);
        }
       

        /// <summary>
        /// The list is used only for its count in the logs; UpdateDisplay decides from
        /// FirstUpcomingInfo.
        /// </summary>
        private void OnUpcomingInfoList(List<RoomUpcomingInfoSource> upcomingInfoList)
        {
            int count = upcomingInfoList.Count;
            LogTransInfo info = new LogTransInfo();
            LogInfo($"Start,count:{count}", info);
            UpdateDisplay(info);
            LogInfo($"End,count:{count}", info);
        }
    }
}
