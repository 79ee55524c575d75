/*
 * Opens a settings web page panel and later closes it, keeping the callbacks given at show time so
 * that closing can hand removal back to the caller. Show stores the controller and both callbacks,
 * builds a SettingPanelWebView, subscribes to its back button and passes it to the show callback.
 * The back button, or an outside call, runs Close, which undoes these steps. While a meeting is in
 * progress the panel is made unmovable for as long as the web view is up.
 */
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using RoomsHost.Views.WebView;
using System;

namespace RoomsHost.UserControls.Settings.Manager
{
    public class SettingsWebViewManager : RoomsBaseClass
    {
        private SettingPanelWebView _webView;
        private Action<LogTransInfo, RoomsUserControl> _showAction;
        private Action<LogTransInfo> _clearAction;
        private Entity.RoomsSettingsContoller _roomsSettingsController;
        /// <summary>
        /// Close does nothing until this has run, because it returns early while _webView is null;
        /// the controller and clear callback saved here are the ones Close uses.
        /// </summary>
        public void Show(LogTransInfo logTransInfo, Entity.RoomsSettingsContoller settingsController, Action<LogTransInfo, RoomsUserControl> showAction, Action<LogTransInfo> clearAction, I18N.I18NKeys i18NTitle, string url)
        {
            var tran = new LogTransInfo(logTransInfo);
            LogInfo("Start", tran);
            _roomsSettingsController = settingsController;
            _showAction = showAction;
            _clearAction = clearAction;
            _webView = new SettingPanelWebView(i18NTitle, url);
            _webView.BackButtonClicked += PrivacyPolicyWebView_BackButtonClicked;
            // Pairs with SetMoveable(true) in Close; each side checks IsInMeeting at the moment it
            // runs.
            if (_roomsSettingsController.IsInMeeting)
            {
                _roomsSettingsController.SetMoveable(false);
            }
            _showAction(tran, _webView);
            LogInfo("End", tran);
        }

        private void PrivacyPolicyWebView_BackButtonClicked(object sender, EventArgs e)
        {
            var tran = new LogTransInfo();
            LogInfo("Start", tran);
            Close(tran);
            LogInfo("End", tran);
        }

        public void Close(LogTransInfo logTransInfo)
        {
            var tran = new LogTransInfo(logTransInfo);
            LogInfo("Start", tran);
            // A repeated Close, or one before any Show, only logs and returns.
            if( _webView == null)
            {
                LogInfo("Return", tran);
                return;
            }
            if (_roomsSettingsController.IsInMeeting)
            {
                _roomsSettingsController.SetMoveable(true);
            }
            _webView.BackButtonClicked -= PrivacyPolicyWebView_BackButtonClicked;
            _clearAction(tran);
            // Clearing the field is what makes the next Close return early.
            _webView = null;
            LogInfo("End", tran);
        }
    }
}
