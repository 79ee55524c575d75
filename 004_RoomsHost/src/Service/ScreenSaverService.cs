/*
 * Switches two application-wide brushes, the dialog background and the attract colour, between
 * awake, dimmed, power-saving and digital-signage looks, and passes signage mode and audio changes
 * from the room view model singleton on as events. OnInit reads the themed brushes, subscribes to
 * the view model and applies the awake colours. OnClean detaches those handlers. Every colour
 * change goes through UpdateColorResourcesValue, which replaces two keys in
 * Application.Current.Resources so that DynamicResource references pick up the new brushes. While
 * CurrentConfig is enabled, dim and awake notifications leave the colours alone.
 */
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.Common.UIControllers;
using RoomsHost.Service.Base;
using RoomsHost.Utils;
using RoomsHost.Utils.Extension;
using RoomsHost.Utils.Logger;
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Application = System.Windows.Application;

namespace RoomsHost.Service
{
    public class ScreenSaverService : ServiceBase
    {
        /// <summary>
        /// Theme brushes captured by InitSource before any colour update replaces the same resource
        /// keys. A field keeps its previous value, null on first init, if its lookup throws.
        /// </summary>
        private SolidColorBrush _attractModeBrush;
        private SolidColorBrush _attractModeBrushBlack;
        /// <summary>
        /// Black with alpha 1 out of 255. It is practically invisible but is not
        /// Brushes.Transparent, and it is used as the attract colour while signage content is
        /// shown.
        /// </summary>
        private SolidColorBrush _digitalSignageBackgroundBrush = new SolidColorBrush(Color.FromArgb(1, 0, 0, 0));
        private SolidColorBrush _dialogDefaultBackgroundBrush;

        private UIRoomApplicationViewModel RoomsApplicationViewModel => UIRoomApplicationViewModel.Instance;

        /// <summary>
        /// Seeded from the view model in OnInit and kept current by OnDsAudioChanged.
        /// </summary>
        public bool IsAudioOn { get; private set; }

        /// <summary>
        /// Derived from CurrentConfig, so every replacement of CurrentConfig switches dim handling
        /// on or off.
        /// </summary>
        public bool IsDigitalSignageMode => CurrentConfig.IsEnabled;

        /// <summary>
        /// Set on a dim outside signage mode and cleared on the matching awake. It records state
        /// only and drives no colours.
        /// </summary>
        public bool IsDimScreenOpen { get; private set; }

        /// <summary>
        /// Replaced with a new entity on each signage transition rather than mutated. It starts
        /// disabled.
        /// </summary>
        public DigitalSignageEntity CurrentConfig { get; private set; } = new DigitalSignageEntity(false);


        /// <summary>
        /// Raised with the new CurrentConfig after signage is entered, left or fails, including
        /// when the value is unchanged.
        /// </summary>
        public event EventHandler<TransEntity<DigitalSignageEntity>> DigitalSignageStatusChanged;

        public event EventHandler<TransEntity<bool>> OnDigitalSignageAudioChanged;

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            CurrentConfig = new DigitalSignageEntity(false);

            // Read before the change handler is attached, so later changes arrive through
            // OnDsAudioChanged.
            IsAudioOn = RoomsApplicationViewModel.isDsAudioOn();
            RoomsApplicationViewModel.OnEnterDigtialsignageMode += OnEnterDigtialsignageMode;
            RoomsApplicationViewModel.OnLeaveDigtialsignageMode += OnLeaveDigtialsignageMode;
            RoomsApplicationViewModel.OnShowDigitalSignageError += OnShowDigitalSignageError;
            RoomsApplicationViewModel.OnDigtialSignageModeUpdate += OnDigtialSignageModeUpdate;
            RoomsApplicationViewModel.OnDS += OnDS;
            RoomsApplicationViewModel.OnEnterPowerSavingMode += OnEnterPowerSavingMode;
            RoomsApplicationViewModel.OnLeavePowerSavingMode += OnLeavePowerSavingMode;
            RoomsApplicationViewModel.OnDsAudioChanged += OnDsAudioChanged;

            // InitSource has to precede any colour update, because afterwards those resource keys
            // would return the brushes written here rather than the theme's.
            InitSource(logTransInfo);
            // The room starts awake: the theme's BrushAttractColor is the dim colour just read, so
            // the awake colours are set before the first dim.
            DoScreenAwake(logTransInfo);

            // Attached only after the brushes are read and the awake colours applied, so no dim
            // handled during init finds unset fields.
            RoomsApplicationViewModel.OnDim += OnEnterDim;        
            RoomsApplicationViewModel.OnAwake += OnLeaveDim;
        }

        /// <summary>
        /// Restores awake colours whether or not signage mode is on, unlike OnLeaveDim.
        /// </summary>
        private void OnLeavePowerSavingMode()
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            DoScreenAwake(logTransInfo);
            LogInfo("End", logTransInfo);
        }

        /// <summary>
        /// Power saving always uses the black attract brush, whatever the black-screen flag says.
        /// </summary>
        private void OnEnterPowerSavingMode()
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            UpdateColorResourcesValue(logTransInfo, Brushes.Transparent, _attractModeBrushBlack);
            LogInfo("End", logTransInfo);
        }

        /// <summary>
        /// Detaches each of the ten handlers attached in OnInit.
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            RoomsApplicationViewModel.OnEnterDigtialsignageMode -= OnEnterDigtialsignageMode;
            RoomsApplicationViewModel.OnLeaveDigtialsignageMode -= OnLeaveDigtialsignageMode;
            RoomsApplicationViewModel.OnShowDigitalSignageError -= OnShowDigitalSignageError;
            RoomsApplicationViewModel.OnDigtialSignageModeUpdate -= OnDigtialSignageModeUpdate;
            RoomsApplicationViewModel.OnDS -= OnDS;
            RoomsApplicationViewModel.OnDsAudioChanged -= OnDsAudioChanged;
            RoomsApplicationViewModel.OnDim -= OnEnterDim;
            RoomsApplicationViewModel.OnAwake -= OnLeaveDim;
            RoomsApplicationViewModel.OnEnterPowerSavingMode -= OnEnterPowerSavingMode;
            RoomsApplicationViewModel.OnLeavePowerSavingMode -= OnLeavePowerSavingMode;
        }
        
        /// <summary>
        /// Only a missing resource key is caught. The reads stop at that key, a warning is logged,
        /// and the remaining fields keep their earlier values.
        /// </summary>
        private void InitSource(LogTransInfo logTransInfo)
        {
            var transId = new LogTransInfo(logTransInfo);

            LogInfo("Start", transId);
            try
            {
                _attractModeBrush = ResourceUtil.GetSolidColorBrushResource(SolidColorBrushResourceKey.BrushAttractColor);
                _attractModeBrushBlack = ResourceUtil.GetSolidColorBrushResource(SolidColorBrushResourceKey.BrushAttractColorBlack);
                _dialogDefaultBackgroundBrush = ResourceUtil.GetSolidColorBrushResource(SolidColorBrushResourceKey.BrushDialogBackgroundColor);
            }
            catch (System.Windows.ResourceReferenceKeyNotFoundException ex)
            {
                LogWarn("init attract brush failed," + ex.Message, transId);
            }
            LogInfo("End", transId);
        }

        public void LeaveDigitalSignageErrorBanner()
        {
            RoomsApplicationViewModel.leaveDigitalSignageErrorBanner();
            LogInfo("event=DIGITAL_SIGNAGE_ERROR", nameof(LeaveDigitalSignageErrorBanner));
        }

        public void CheckDsModeNeedForceUpgrade()
        {
            RoomsApplicationViewModel.checkDsModeNeedForceUpgrade();
        }

        public void RoomsActive(string log)
        {
            LogInfo("Start," + log, nameof(RoomsActive));
            RoomsApplicationViewModel.active();
            LogInfo("End," + log, nameof(RoomsActive));
        }

        /// <summary>
        /// Signage look: transparent dialog background and the near-transparent attract colour.
        /// </summary>
        public void DoDigitalSignageDisplayed(LogTransInfo logTransInfo)
        {
            var transId = new LogTransInfo(logTransInfo);
            LogInfo("Start", transId);
            UpdateColorResourcesValue(transId, Brushes.Transparent, _digitalSignageBackgroundBrush);
            LogInfo("End", transId);
        }

        public void SetKeepAwake(LogTransInfo logTransInfo, bool isOn, bool isDsMode)
        {
            var transId = new LogTransInfo(logTransInfo);
            LogInfo($"Start,isDsMode:{isDsMode},isOn:{isOn}", transId);
           
            // Signage mode is passed to the view model before the keep-awake flag.
            RoomsApplicationViewModel.setDSMode(isDsMode);
            RoomsApplicationViewModel.setKeepAwake(isOn);
            LogInfo("End", transId);
        }

        public void SetAttractTimer(long sec)
        {
            LogInfo($"Start,set attract timer:{sec}s", nameof(SetAttractTimer));
            RoomsApplicationViewModel.setAttractModeTimer(sec);
            LogInfo("End", nameof(SetAttractTimer));
        }

        /// <summary>
        /// isShow true posts the URL-empty banner, and false posts the same named event with
        /// isDismiss true to remove it.
        /// </summary>
        private void PostDigitalSignageUrlEmptyBanner(LogTransInfo logTransInfo, bool isShow)
        {
            var transId = new LogTransInfo(logTransInfo);
            LogInfo($"Start,isShow={isShow}", transId);
            var isDismiss = !isShow;

            var roomsUiEvent = new RoomsUiEvent()
            {
                type = UiEventType.Event,
                name = CustomEventName.DigitalSignageUrlIsEmpty.ToString(),
                displayPriority = UiEventDisplayPriority.RoomsBusy,
                parameters = new Dictionary<string, string>(),
                durationMs = int.MaxValue
            };
            ServiceCenter.RoomsBannerService.PostEvent(transId, roomsUiEvent, isDismiss);

            LogInfo("End", transId);
        }

        public void SetDigtialSignageError(LogTransInfo logTransInfo, string errorMsg)
        {
            var transId = new LogTransInfo();
            LogInfo("Start,event=DIGITAL_SIGNAGE_ERROR,errorMsg=" + errorMsg, transId);
            RoomsApplicationViewModel.setDigtialSignageError(errorMsg);
            LogInfo("End", transId);
        }

        /// <summary>
        /// Awake look: themed dialog background and a transparent attract colour.
        /// </summary>
        private void DoScreenAwake(LogTransInfo logTransInfo)
        {
            var transId = new LogTransInfo(logTransInfo);
            LogInfo("Start", transId);
            UpdateColorResourcesValue(transId, _dialogDefaultBackgroundBrush, Brushes.Transparent);
            LogInfo("End", transId);
        }

        private void DoScreenDim(LogTransInfo logTransInfo)
        {
            var transId = new LogTransInfo(logTransInfo);
            LogInfo("Start", transId);

            // Black screen needs both the feature flag and power saving disabled. For example,
            // flag on with power saving enabled gives the themed attract brush, and flag off
            // always does.
            var isBlackScreenMode = CommonServiceCenter.RoomsFeatureFlagService.IsEnableBlackScreenMode.Value && !RoomsApplicationViewModel.isPowerSavingEnable();
            LogInfo($"isBlackScreenMode={isBlackScreenMode}", transId);
            UpdateColorResourcesValue(transId, Brushes.Transparent, isBlackScreenMode ? _attractModeBrushBlack : _attractModeBrush);

            LogInfo("End", transId);
        }

        /// <summary>
        /// Writes both keys, then reads them back and logs the colours actually stored.
        /// </summary>
        private void UpdateColorResourcesValue(LogTransInfo logTransInfo, SolidColorBrush dialogBackgroundBrush, SolidColorBrush attractModeBrush)
        {
            Application.Current.Resources["BrushDialogBackgroundColor"] = dialogBackgroundBrush;
            Application.Current.Resources["BrushAttractColor"] = attractModeBrush;
            SolidColorBrush currentDialogBackgroundBrush = Application.Current.Resources["BrushDialogBackgroundColor"] as SolidColorBrush;
            SolidColorBrush currentAttractModeBrush = Application.Current.Resources["BrushAttractColor"] as SolidColorBrush;
            LogInfo($"currentDialogBackgroundBrush={currentDialogBackgroundBrush.Color},currentAttractModeBrush={currentAttractModeBrush.Color}", logTransInfo);
        }
        
        /// <summary>
        /// Turns a signage URL into a new CurrentConfig and raises DigitalSignageStatusChanged
        /// every time, even for the same URL.
        /// </summary>
        private void OnEnterDigtialsignageMode(string url)
        {
            var transId = new LogTransInfo();
            LogInfo("Start,url=" + url.UrlDesensitization(), transId);

            // Whitespace-only URLs such as "  " turn signage off, just like null or empty.
            if (StringHelper.IsNullOrEmptyOrWhiteSpace(url))
            {
                LogInfo("url IsNullOrEmptyOrWhiteSpace,So Turn Off", transId);
                CurrentConfig = new DigitalSignageEntity(false);
            }
            else
            {
                CurrentConfig = new DigitalSignageEntity(true, url);
            }

            DigitalSignageStatusChanged?.Invoke(this, new TransEntity<DigitalSignageEntity>(transId, CurrentConfig));
            LogInfo("End", transId);
        }

        private void OnLeaveDigtialsignageMode()
        {
            var transId = new LogTransInfo();
            LogInfo("Start", transId);

            // Disabled before DoScreenAwake, so later dim and awake events are handled again.
            CurrentConfig = new DigitalSignageEntity(false);
            DigitalSignageStatusChanged?.Invoke(this, new TransEntity<DigitalSignageEntity>(transId, CurrentConfig));

            DoScreenAwake(transId);
            LogInfo("End", transId);
        }

        private void OnShowDigitalSignageError()
        {
            var transId = new LogTransInfo();
            LogInfo("Start", transId);

            // An error turns signage off and applies the normal dim colours, black or themed per
            // DoScreenDim.
            CurrentConfig = new DigitalSignageEntity(false);
            DigitalSignageStatusChanged?.Invoke(this, new TransEntity<DigitalSignageEntity>(transId, CurrentConfig));

            DoScreenDim(transId);
            LogInfo("End", transId);
        }

        /// <summary>
        /// Maintains the URL-empty banner for signage-only rooms. Other rooms return before the
        /// cache is touched.
        /// </summary>
        private void OnDigtialSignageModeUpdate(string url)
        {
            var transId = new LogTransInfo();
            LogInfo("Start,url=" + url.UrlDesensitization(), transId);
            if (!CommonServiceCenter.ApplicationService.IsDigitalSignageOnlyRoom)
            {
                LogInfo("Return,Not DigitalSignageOnlyRoom", transId);
                return;
            }

            // The banner is only posted when the URL differs from the cached one, so a repeated
            // URL posts nothing. A null cache and "" count as different, so the first empty URL
            // still shows the banner.
            if (!string.Equals(CacheHelper.Instance.DigitalSignageOnlyRoomsUrl, url))
            {
                CacheHelper.Instance.DigitalSignageOnlyRoomsUrl = url;
                // Only null or "" counts as empty here. A URL of "  " dismisses the banner, even
                // though OnEnterDigtialsignageMode treats it as off.
                if (string.IsNullOrEmpty(url))
                {
                    PostDigitalSignageUrlEmptyBanner(transId, true);
                }
                else
                {
                    PostDigitalSignageUrlEmptyBanner(transId, false);
                }
            }

            LogInfo("End", transId);
        }

        private void OnDS()
        {
            // Only logs the notification and changes no state.
            LogInfo("", nameof(OnDS));
        }

        private void OnDsAudioChanged(bool on)
        {
            var transId = new LogTransInfo();
            LogInfo($"Start,isDsAudioOn={on}", transId);

            // Stored before the event fires, so handlers reading IsAudioOn see the new value.
            IsAudioOn = on;
            OnDigitalSignageAudioChanged?.Invoke(this, new TransEntity<bool>(transId, IsAudioOn));
            LogInfo("End", transId);
        }

        private void OnEnterDim()
        {
            var transId = new LogTransInfo();
            LogInfo("Start", transId);

            // In signage mode dimming is ignored so the signage colours stay. Otherwise the dim
            // colours are reapplied on every dim event, even when the screen is already dim.
            if (!IsDigitalSignageMode)
            {
                DoScreenDim(transId);
                if (!IsDimScreenOpen)
                {
                    IsDimScreenOpen = true;
                }
            }
            LogInfo("End", transId);
        }

        private void OnLeaveDim()
        {
            var transId = new LogTransInfo();
            LogInfo("Start", transId);

            // Mirrors OnEnterDim: the awake colours are restored only outside signage mode.
            if (!IsDigitalSignageMode)
            {
                DoScreenAwake(transId);
                if (IsDimScreenOpen)
                {
                    IsDimScreenOpen = false;
                }
            }
            LogInfo("End", transId);
        }
    }
}
