/*
 * Base for device-related settings entries that expose a tips text and an error message, both
 * filled through I18N key bindings on this entity. The UpdateI18NKey override binds TipsI18NKey to
 * Tips. SetErrorMessage binds a given key to ErrorMessage or clears it.
 */
using RoomsHost.Common.Models;
using System.Windows.Data;
using RoomsHost.Common;
using RoomsHost.Utils.Logger;
using CommunityToolkit.Mvvm.ComponentModel;
using RoomsHost.I18N;
using System.Windows.Markup;

namespace RoomsHost.UserControls.Settings.Entity
{
    public abstract class RoomsSettingsDeviceConfigEntity<T> : BaseRoomsSettingsConfigEntity<T> where T : TouchConfigComboBoxItemEntity, new()
    {
        public abstract I18NKeys TipsI18NKey { get; }
        protected override void UpdateI18NKey()
        {
            TipsI18NKey.BindingExpression(this, x => x.Tips);
        }

        private string _tips = string.Empty;
        public string Tips
        {
            get => _tips;
            private set => OnPropertyChanged(ref _tips, value);
        }

        private string _errorMessage = string.Empty;
        public string ErrorMessage
        {
            get => _errorMessage;
            private set => OnPropertyChanged(ref _errorMessage, value);
        }

        /// <summary>
        /// A null key resets ErrorMessage to an empty string. Otherwise deviceName is passed to the
        /// binding as an extra argument, and it is an empty string when the caller omits it.
        /// </summary>
        public void SetErrorMessage(I18NKeys? errorMessage, string deviceName = "")
        {
            if(errorMessage != null)
            {
                errorMessage.Value.BindingExpression(this, x => x.ErrorMessage, deviceName);
            }
            else
            {
                ErrorMessage = string.Empty;
            }
        }
    }
}
