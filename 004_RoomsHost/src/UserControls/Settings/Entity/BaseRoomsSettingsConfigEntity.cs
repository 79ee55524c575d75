/*
 * Base view model for a settings entry that offers a list of choices in SourceList with one
 * selected item. A user selection goes through ExcuteAction, so the new value is stored only
 * inside the action passed to the controller's authority check. Once that action runs, the value
 * is saved, the change is raised, and the subclass's OnUserChangedState reacts to it. Subclasses
 * set the starting selection with SetDefaultValue, which bypasses the check. Popup and
 * disabled-item texts are bound to localized keys that the subclass supplies.
 */
using RoomsHost.Common.Models;
using RoomsHost.I18N;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels;
using System.Collections.ObjectModel;

namespace RoomsHost.UserControls.Settings.Entity
{
    public abstract class BaseRoomsSettingsConfigEntity<T> : BaseSettingsTabItemContentEntity where T : TouchConfigComboBoxItemEntity, new()
    {
        
        public ObservableCollection<T> SourceList { get; } = new ObservableCollection<T>();

          


        private string _popupTips = string.Empty;
        public string _disableItemDesc = string.Empty;
        public BaseRoomsSettingsConfigEntity()
        {
            // These bindings run after the base constructor has already called UpdateAutomationId
            // and UpdateI18NKey. The disabled description is bound only when the subclass returns
            // a key.
            PopupI18NKey.BindingExpression(this, x => x.PopupTips);
            if (DisableItemDescI18NKey!=null)
            {
                DisableItemDescI18NKey.Value.BindingExpression(this, x => x.DisableItemDesc);
            }
        }

        public abstract I18NKeys PopupI18NKey { get; }
        public abstract I18NKeys? DisableItemDescI18NKey { get; }

       
        public string PopupTips
        {
            get { return _popupTips; }
            private set
            {
                OnPropertyChanged(ref _popupTips, value);
            }
        }

        public string DisableItemDesc
        {
            get { return _disableItemDesc; }
            private set
            {
                OnPropertyChanged(ref _disableItemDesc, value);
            }
        }

        private T _selectedItem;
        public T SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                var pathValue = value;
                string log = $"Old={_selectedItem?.DisplayName},New={pathValue?.DisplayName}";
                LogTransInfo transInfo = new LogTransInfo();
                LogInfo($"Start,{log}", transInfo);
                // The backing field is not written here, so the selection and its binding stay
                // unchanged unless the controller runs the action. SettingsContoller must already
                // be set through InitSource before this setter is used.
                ExcuteAction(transInfo, nameof(_selectedItem), () => {
                    UserChangedState(pathValue);
                }, log);
                LogInfo($"End", transInfo);
            }
        }

        private void UserChangedState(T deviceEntity)
        {
            LogInfo($"MediaDeviceEntity={deviceEntity?.DisplayName},Start");
             
            // The value is stored and raised before the hook, so OnUserChangedState already sees
            // SelectedItem equal to the new entity.
            UpdateSelectedValue(deviceEntity);
            OnUserChangedState(deviceEntity);
            
            LogInfo($"End");
        }

        /// <summary>
        /// Writes the field directly and raises SelectedItem without any authority check. User
        /// changes and defaults both end here.
        /// </summary>
        protected void UpdateSelectedValue(T deviceEntity)
        {
            LogInfo($"MediaDeviceEntity={deviceEntity?.DisplayName},Start");
            _selectedItem = deviceEntity;
            OnPropertyChanged(nameof(SelectedItem));
            LogInfo($"End");
        }
        /// <summary>
        /// Applies the initial selection with no verification step.
        /// </summary>
        protected void SetDefaultValue(T deviceEntity)
        {
            LogInfo($"Start");
            UpdateSelectedValue(deviceEntity);
            LogInfo($"DefaultValue={deviceEntity.DisplayName},End");
        }

        protected abstract void OnUserChangedState(T deviceEntity);
    }
}
