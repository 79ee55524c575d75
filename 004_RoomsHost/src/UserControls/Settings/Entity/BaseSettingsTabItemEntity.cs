/*
 * One tab in a settings panel, holding its content entries. BaseSettingsList calls InitSource,
 * which binds Title to the subclass's I18NKey, stores the meeting flag and controller, and then
 * builds entries through InitHomeSettings or InitInMeetingSettings. Those methods register entries
 * with AddItem, which gives each entry the same controller. Init and default loading run base
 * first and then each entry, while Clean runs the entries first and base last. Changing IsSelected
 * rebuilds the automation id.
 */
using RoomsHost.I18N;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels;

namespace RoomsHost.UserControls.Settings.Entity
{
    public abstract class BaseSettingsTabItemEntity : ViewModelBase
    {
        private string _automationId = "ST_Tab";
       
        public string AutomationId
        {
            get { return _automationId; }
            private set
            {
                OnPropertyChanged(ref _automationId, value);
            }
        }
        public List<BaseSettingsTabItemContentEntity> Items { get; private set; } = new List<BaseSettingsTabItemContentEntity>();

        public bool IsInMeeting { get; private set; }

        public RoomsSettingsContoller SettingsContoller { get; private set; }

        /// <summary>
        /// The controller and flag are stored before the Init*Settings call because AddItem hands
        /// SettingsContoller to each entry, and subclasses may read IsInMeeting.
        /// </summary>
        public void InitSource(bool isInMeeting, RoomsSettingsContoller roomsSettingsContoller)
        {
            UpdateI18NKey();
            SettingsContoller = roomsSettingsContoller;
            IsInMeeting = isInMeeting;

            if (IsInMeeting)
            {
                InitInMeetingSettings();
            }
            else
            {
                InitHomeSettings();
            }
        }

        public abstract string AutomationKey { get;  }
        public string Title
        {
            get { return _title; }
            private set
            {
                OnPropertyChanged(ref _title, value);
            }
        }

        public abstract string IconImage { get; }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            // The change is raised first, then the automation id is rebuilt. For example, key
            // Audio when selected gives ST_Tab_Audio_True. Until IsSelected is first set, the id
            // stays "ST_Tab".
            set
            {
                OnPropertyChanged(ref _isSelected, value);
                UpdateAutomationId();
            }
        }

        private void UpdateAutomationId()
        {
            AutomationId = $"ST_Tab_{AutomationKey}_{IsSelected}";
        }

        private string _title = string.Empty;
        protected void UpdateI18NKey()
        {
            I18NKey.BindingExpression(this, x => x.Title);
        }

        /// <summary>
        /// Null and duplicate entries are skipped, so each entry receives the controller once.
        /// </summary>
        protected void AddItem(BaseSettingsTabItemContentEntity entity)
        {
            if (entity == null)
            {
                return;
            }
            if (Items.Contains(entity))
            {
                return;
            }
            entity.InitSource(SettingsContoller);
            Items.Add(entity);
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            foreach (var item in Items)
            {
                item.Init(logTransInfo);
            }
        }

        protected override void OnLoadDefaultValues(LogTransInfo logTransInfo)
        {
            base.OnLoadDefaultValues(logTransInfo);
            foreach (var item in Items)
            {
                item.LoadDefaultValues(logTransInfo);
            }

        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            foreach (var item in Items)
            {
                item.Clean(logTransInfo);
            }
            base.OnClean(logTransInfo);
        }

        public abstract I18NKeys I18NKey { get; }
        protected abstract void InitHomeSettings();

        protected abstract void InitInMeetingSettings();
    }
}
