/*
 * Root of a settings panel that owns one RoomsSettingsContoller, built from the container panel
 * and the meeting flag, plus the list of tab entities. The constructor chooses the tab set by
 * calling InitHomeSettings or InitInMeetingSettings. Subclasses register each tab through
 * AddSettingsItem, which hands the tab the same flag and controller. Init, default loading and
 * cleanup fan out to every tab and then to the controller.
 */
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels;

namespace RoomsHost.UserControls.Settings.Entity
{
    public abstract class BaseSettingsList : ViewModelBase
    {
        public bool IsInMeeting { get; private set; }
        public RoomsSettingsContoller SettingsController { get;private set; }
        public List<BaseSettingsTabItemEntity> Settings { get; } = new List<BaseSettingsTabItemEntity>();

        /// <summary>
        /// The controller is created before the Init*Settings call because AddSettingsItem passes
        /// it to each tab. These abstract calls run from the base constructor, so subclass
        /// constructor bodies have not yet executed.
        /// </summary>
        public BaseSettingsList(bool isInMeeting, TouchContainerPanel touchContainerPanel)
        {
            IsInMeeting = isInMeeting;
            SettingsController = new RoomsSettingsContoller(touchContainerPanel,IsInMeeting);
            if (IsInMeeting)
            {
                InitInMeetingSettings();
            }
            else
            {
                InitHomeSettings();
            }
        }

        /// <summary>
        /// Null and already-added entries are ignored, so each tab is sourced and listed once.
        /// </summary>
        protected void AddSettingsItem(BaseSettingsTabItemEntity entity)
        {
            if (entity == null)
            {
                return;
            }
            if (Settings.Contains(entity))
            {
                return;
            }

            entity.InitSource(IsInMeeting, SettingsController);
            Settings.Add(entity);
        }

        /// <summary>
        /// Init ends by loading defaults, so defaults are applied only after both the tabs and the
        /// controller are initialized.
        /// </summary>
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            foreach (var settingsItem in Settings)
            {
                settingsItem.Init(logTransInfo);
            }

            SettingsController.Init(logTransInfo);

            LoadDefaultValues(logTransInfo);
        }

        protected override void OnLoadDefaultValues(LogTransInfo logTransInfo)
        {
            base.OnLoadDefaultValues(logTransInfo);
            foreach (var settingsItem in Settings)
            {
                settingsItem.LoadDefaultValues(logTransInfo);
            }

            SettingsController.LoadDefaultValues(logTransInfo);
        }

        /// <summary>
        /// Cleanup runs the tabs, then the controller, then base, which reverses the base-first
        /// order of Init.
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            foreach (var settingsItem in Settings)
            {
                settingsItem.Clean(logTransInfo);
            }

            SettingsController.Clean(logTransInfo);
            base.OnClean(logTransInfo);
        }

        protected abstract void InitHomeSettings();

        protected abstract void InitInMeetingSettings();
    }
}
