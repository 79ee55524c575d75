/*
 * Decides which non-SDK banners in a cached list are visible, based on the current Rooms business
 * mode, main view and sub view, and turns certain banner and alert entities into Rooms events.
 * UpdateLogic reads the state service and rebuilds a black or white list of banner names and the
 * matching log text. RefreshCacheBanners then applies whichever list is active to the cache by
 * setting IsVisibleByCalculated. The lists and the mode flag are shared state, so UpdateLogic must
 * run after each state change and before the refresh that should reflect it.
 * HandleBannerEventsUpdate and HandleAlertEventsUpdate do not touch this filter state.
 */
namespace RoomsHost.Service.Banner
{
    using System.Collections.Generic;
    using DranoNex;
    using RoomsHost.Common.Enums;
    using RoomsHost.Common.Models;
    using RoomsHost.Common.Services;
    using RoomsHost.Event;
    using RoomsHost.Utils;
    using RoomsHost.Utils.Base;
    using RoomsHost.Utils.Logger;


    internal class BannerInterceptor : RoomsBaseClass
    {
        /// <summary>
        /// Banner names hidden in black-list mode; cleared and refilled by every UpdateLogic call.
        /// </summary>
        private readonly List<string> blackList = new List<string>();
        /// <summary>
        /// Banner names that stay visible in white-list mode; every other non-SDK banner is hidden
        /// while that mode is active.
        /// </summary>
        private readonly List<string> whiteList = new List<string>();
        /// <summary>
        /// Pipe-joined names of the active list, or "None" when it is empty; used only in log
        /// lines.
        /// </summary>
        private string filterLog = string.Empty;
        /// <summary>
        /// Set to "BlackList" or "WhiteList" by UpdateLogic and used only in log lines.
        /// </summary>
        private string filterMode = string.Empty;
        /// <summary>
        /// Selects which list RefreshCacheBanners applies. It starts true with both lists empty, so
        /// a refresh before any UpdateLogic call marks every non-SDK banner visible.
        /// </summary>
        private bool useBlackListMode = true;

        /// <summary>
        /// These properties read the state service on every access, so the values logged at the
        /// start and end of a method can differ if the state changes in between.
        /// </summary>
        private RoomsInteractiveMode currentRoomsInteractiveMode => CommonServiceCenter.RoomsStateService.CurrentRoomsInteractiveMode;
        private RoomsBusinessMode currentRoomsBusinessMode => CommonServiceCenter.RoomsStateService.CurrentRoomsBusinessMode;
        private RoomsMainView currentRoomsMainView => CommonServiceCenter.RoomsStateService.RoomsStatePrimaryWindow.CurrentRoomsMainView;
        private RoomsSubView currentRoomsSubView => CommonServiceCenter.RoomsStateService.RoomsStatePrimaryWindow.CurrentRoomsSubView;

        /// <summary>
        /// Maps the four E2EE status banners to an OnE2EEStatusChanged event carrying the matching
        /// switch status. Banners hidden by their source return before anything is logged or
        /// published, and any other name is only logged.
        /// </summary>
        public void HandleBannerEventsUpdate(LogTransInfo logTransInfo, BannerEntity bannerEntity)
        {
            if (bannerEntity.IsHiddenBySource)
            {
                return;
            }
            LogTransInfo jointransInfo = new LogTransInfo(logTransInfo);
            this.LogInfo($"Start,BannerEntity={bannerEntity}", jointransInfo);

            // The E2EE banner names are matched against the enum member names through ToString().
            // Renaming an BeldavoEventName member would silently stop these status events.
            if (bannerEntity.Name.Equals(DranoNex.BeldavoEventName.kE2EEEncrypted.ToString()))
            {
                RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.Meeting_BeldavoEventListener_OnE2EEStatusChanged, EE2eeSwitchStatus.kE2EEStatus_ENCRYPTED));
            }
            else if (bannerEntity.Name.Equals(DranoNex.BeldavoEventName.kE2EEDecrypted.ToString()))
            {
                RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.Meeting_BeldavoEventListener_OnE2EEStatusChanged, EE2eeSwitchStatus.kE2EEStatus_DECRYPTED));
            }
            else if (bannerEntity.Name.Equals(DranoNex.BeldavoEventName.kE2EEDecrypting.ToString()))
            {
                RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.Meeting_BeldavoEventListener_OnE2EEStatusChanged, EE2eeSwitchStatus.kE2EEStatus_DECRYPTING));
            }
            else if (bannerEntity.Name.Equals(DranoNex.BeldavoEventName.kE2EEEncrypting.ToString()))
            {
                RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.Meeting_BeldavoEventListener_OnE2EEStatusChanged, EE2eeSwitchStatus.kE2EEStatus_ENCRYPTING));
            }

            this.LogInfo("End", jointransInfo);
        }

        /// <summary>
        /// Reacts only to the DENIEDFROMWAITINGROOM alert; every other name returns without
        /// logging. The alert's hidden state picks the waiting-room event: hidden publishes
        /// OnAdmittedAbort, and shown publishes OnAdmittedSucceed.
        /// </summary>
        public void HandleAlertEventsUpdate(LogTransInfo logTransInfo, BannerEntity bannerEntity)
        {
            if (!"DENIEDFROMWAITINGROOM".Equals(bannerEntity.Name))
            {
                return;
            }

            LogTransInfo jointransInfo = new LogTransInfo(logTransInfo);
            this.LogInfo($"Start,BannerEntity={bannerEntity}", jointransInfo);
            if (bannerEntity.IsHiddenBySource)
            {
                RoomsEventManager.Publish(RoomsEventType.Meeting_BannerListener_WaitingRoom_OnAdmittedAbort);
            }
            else
            {
                RoomsEventManager.Publish(RoomsEventType.Meeting_BannerListener_WaitingRoom_OnAdmittedSucceed);
            }

            this.LogInfo("End", jointransInfo);
        }

        /// <summary>
        /// Rebuilds the filter from the current business mode, main view and sub view. Both lists
        /// are cleared first so names from the previous state never carry over, and black-list mode
        /// is the default. A business mode other than DigitalSignage or Meeting, or a Meeting view
        /// with no rule below, leaves black-list mode with an empty list, so every non-SDK banner
        /// is shown.
        /// </summary>
        public void UpdateLogic(LogTransInfo logTransInfo)
        {
            LogTransInfo jointransInfo = new LogTransInfo(logTransInfo);
            this.LogInfo($"Start,{this.currentRoomsInteractiveMode},{this.currentRoomsBusinessMode},{this.currentRoomsMainView},{this.currentRoomsSubView}", jointransInfo);
            this.whiteList.Clear();
            this.blackList.Clear();

            this.useBlackListMode = true;
            // Digital signage switches to white-list mode with one name, so every other non-SDK
            // banner is hidden.
            if (RoomsBusinessMode.DigitalSignage == this.currentRoomsBusinessMode)
            {
                this.useBlackListMode = false;
                this.whiteList.Add("DIGITAL_SIGNAGE_URL_IS_EMPTY");
            }
            else if (RoomsBusinessMode.Meeting == this.currentRoomsBusinessMode)
            {
                if (RoomsMainView.Login == this.currentRoomsMainView)
                {
                    this.blackList.Add("FORCE_UPGRADE_COUNT_DOWN");
                    // On these two sign-in sub views the no-pair-code banner is hidden as well as
                    // the upgrade countdown.
                    if (RoomsSubView.AccountSignInOrPairAccount == this.currentRoomsSubView ||
                        RoomsSubView.AccountSignInOrPairPin == this.currentRoomsSubView)
                    {
                        this.blackList.Add("PAIR_SIGN_IN_NO_PAIR_CODE");
                    }
                }
                else if (RoomsMainView.CalendarList == this.currentRoomsMainView)
                {
                    this.blackList.Add("FORCE_UPGRADE_COUNT_DOWN");
                }
                else if (RoomsMainView.HostControl == this.currentRoomsMainView)
                {
                    if (RoomsSubView.HostController_ForceUpgrade == this.currentRoomsSubView ||
                        RoomsSubView.HostController_ForceUpgrade_Finished == this.currentRoomsSubView)
                    {
                        this.blackList.Add("HOSTCONTROL_FORCE_UPGRADE_BLOCK");
                        this.blackList.Add("FORCE_UPGRADE_COUNT_DOWN");
                    }

                    // The reboot sub view switches to white-list mode, so only these five names
                    // stay visible. None of the other sub-view checks in this branch match here,
                    // so the black list stays empty.
                    if (RoomsSubView.HostController_RebootRoomsSystem == this.currentRoomsSubView)
                    {
                        this.useBlackListMode = false;
                        this.whiteList.Add("ENTER_PAIRING_CODE_ON_CONTROLLER");
                        this.whiteList.Add("REBOOT_HOST_SYSTEM");
                        this.whiteList.Add("REMOTE_REBOOT");
                        this.whiteList.Add("WEEKLY_AUTO_REBOOT");
                        this.whiteList.Add("OS_VERSION_TOO_OLD");
                    }

                    if (RoomsSubView.HostController_JoinMeetingForSip == this.currentRoomsSubView)
                    {
                        this.blackList.Add("SIP_GOOGLE_MEET_JOINING");
                    }

                    if (RoomsSubView.NativeUrlScan_ShowWebViewContent == this.currentRoomsSubView)
                    {
                        this.blackList.Add("CALENDAR_ERR_KNOWN_ISSUE");
                        this.blackList.Add("CALENDAR_ERR_NOT_CONNECTED");
                        this.blackList.Add("CALENDAR_UNAVALIBLE");
                    }
                }
                else if (RoomsMainView.MeetingPreview == this.currentRoomsMainView ||
                    RoomsMainView.MeetingMedia == this.currentRoomsMainView ||
                    RoomsMainView.MeetingNonMedia == this.currentRoomsMainView)
                {
                    // Any of the three meeting views hides these three names; the joining sub view
                    // adds three more.
                    this.blackList.Add("HOST_LC_ALERT_DISCONNECTED_OUT_OF_MEETING");
                    this.blackList.Add("FORCE_UPGRADE_COUNT_DOWN");
                    this.blackList.Add("HOSTCONTROL_FORCE_UPGRADE_BLOCK");

                    // For example, MeetingMedia with sub view MtgPrevNonMtg_JoiningMeeting yields
                    // a six-name black list, logged as
                    // HOST_LC_ALERT_DISCONNECTED_OUT_OF_MEETING|FORCE_UPGRADE_COUNT_DOWN|HOSTCONTROL_FORCE_UPGRADE_BLOCK|WAIT_FOR_HOST|TAP_LOCKED_CONFERENCE|CURRENT_USER_START_OR_JOIN_MEETING.
                    if (RoomsSubView.MtgPrevNonMtg_JoiningMeeting == this.currentRoomsSubView)
                    {
                        this.blackList.Add("WAIT_FOR_HOST");
                        this.blackList.Add("TAP_LOCKED_CONFERENCE");
                        this.blackList.Add("CURRENT_USER_START_OR_JOIN_MEETING");
                    }
                }
            }

            // Only the active list is joined for the log. An empty list, such as Meeting mode in a
            // view with no rule, is logged as None.
            this.filterMode = this.useBlackListMode ? "BlackList" : "WhiteList";
            if (this.useBlackListMode)
            {
                this.filterLog = string.Join("|", this.blackList);
            }
            else
            {
                this.filterLog = string.Join("|", this.whiteList);
            }

            if (StringHelper.IsNullOrEmptyOrWhiteSpace(this.filterLog))
            {
                this.filterLog = "None";
            }

            this.LogInfo("End," + this.filterMode + "," + this.filterLog, jointransInfo);
        }

        /// <summary>
        /// Applies the list chosen by the last UpdateLogic call to the cached banners in place. It
        /// does not re-read the state, so the result follows whatever state UpdateLogic last saw.
        /// </summary>
        public void RefreshCacheBanners(LogTransInfo logTransInfo, List<BannerEntity> bannerEventsCache)
        {
            LogTransInfo jointransInfo = new LogTransInfo(logTransInfo);
            this.LogInfo("Start", jointransInfo);
            if (this.useBlackListMode)
            {
                this.DoBlackListMode(bannerEventsCache);
            }
            else
            {
                this.DoWhiteListMode(bannerEventsCache);
            }

            this.LogInfo($"End,{this.filterMode},{this.filterLog},{this.currentRoomsInteractiveMode},{this.currentRoomsBusinessMode},{this.currentRoomsMainView},{this.currentRoomsSubView}", jointransInfo);
        }

        private void DoWhiteListMode(List<BannerEntity> bannerEventsCache)
        {
            for (int i = 0; i < bannerEventsCache.Count; i++)
            {
                BannerEntity bannerEntity = bannerEventsCache[i];
                // Banners sent by the SDK are skipped and keep whatever IsVisibleByCalculated
                // value they already had.
                if (bannerEntity.BannerSender == BannerSenderType.Sdk)
                {
                    continue;
                }

                // List.Contains compares strings with case-sensitive ordinal equality, so a banner
                // name must match exactly to be shown.
                if (this.whiteList.Contains(bannerEntity.Name))
                {
                    // if exist in whitelist, set IsVisibleByCalculated = true to display.
                    bannerEntity.IsVisibleByCalculated = true;
                }
                else
                {
                    // if not exist in whitelist, set IsVisibleByCalculated = false to hide.
                    bannerEntity.IsVisibleByCalculated = false;
                }

                // Storing the entity back keeps the change when BannerEntity is a value type; for
                // a reference type it writes back the same reference.
                bannerEventsCache[i] = bannerEntity;
            }
        }

        private void DoBlackListMode(List<BannerEntity> bannerEventsCache)
        {
            for (int i = 0; i < bannerEventsCache.Count; i++)
            {
                BannerEntity bannerEntity = bannerEventsCache[i];
                // SDK banners are left untouched here too, so this mode can never hide them.
                if (bannerEntity.BannerSender == BannerSenderType.Sdk)
                {
                    continue;
                }

                // A name that appears in the list is hidden; any name not listed, including
                // unknown ones, is shown.
                if (this.blackList.Contains(bannerEntity.Name))
                {
                    // if exist in blacklist, set IsVisibleByCalculated = false to hide.
                    bannerEntity.IsVisibleByCalculated = false;
                }
                else
                {
                    // if not exist in blacklist, set IsVisibleByCalculated = true to display.
                    bannerEntity.IsVisibleByCalculated = true;
                }

                bannerEventsCache[i] = bannerEntity;
            }
        }
    }
}
