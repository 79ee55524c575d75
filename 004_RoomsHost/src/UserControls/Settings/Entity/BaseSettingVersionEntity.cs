/*
 * Base for a settings entry that shows an application name and version text. The name is bound to
 * the subclass's AppNameI18NKey in UpdateI18NKey, which the base constructor calls, so that key is
 * read before the derived constructor body runs. VersionInfo is left for subclasses to set.
 */
using RoomsHost.I18N;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels;

namespace RoomsHost.UserControls.Settings.Entity
{
    public abstract class BaseSettingVersionEntity : BaseSettingsTabItemContentEntity
    {
        private string _appName = string.Empty;
       
        public string AppName
        {
            get { return _appName; }
            protected set
            {
                OnPropertyChanged(ref _appName, value);
            }
        }

        private string _versionInfo = string.Empty;
        public string VersionInfo
        {
            get { return _versionInfo; }
            protected set
            {
                OnPropertyChanged(ref _versionInfo, value);
            }
        }

        protected override void UpdateI18NKey()
        {
            AppNameI18NKey.BindingExpression(this, x => x.AppName);
        }
        public abstract I18NKeys AppNameI18NKey { get; }
    }
}
