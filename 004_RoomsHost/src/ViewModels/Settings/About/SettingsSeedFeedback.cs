/*
 * Lets the user write and send general feedback from the About tab. A click opens a
 * SettingFeedback view whose data context is this item, which holds FeedbackContent. SendFeedback
 * hands the text to the feedback view model and sends it, while the back button cancels; both
 * paths close the view through RemoveSettingFeedback. OnClean disposes and drops the feedback view
 * model, and OnInit creates it again.
 */
using System;
using RoomsHost.Common.UIControllers;
using RoomsHost.I18N;
using RoomsHost.UserControls.Settings.Entity;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Touch.Settings;

namespace RoomsHost.ViewModels.Settings.About;

public class SettingsSeedFeedback : RoomsSettingsTouchButtonEntity
{
    private string _feedbackContent = string.Empty;

    private SettingFeedback? _settingFeedback;

    private UITouchFeedBackViewModel _uiTouchFeedBackViewModel = new();

    public override I18NKeys ButtonTextI18NKey => I18NKeysSelector.TouchSettingsTabAboutItemSendFeedback();

    public override string AutomationKey => "SettingsSeedFeedback";

    public override VerifyAuthorityMode VerifyMode => VerifyAuthorityMode.None;

    protected override void OnInit(LogTransInfo logTransInfo)
    {
        base.OnInit(logTransInfo);
        // OnClean sets the view model to null, so a later OnInit builds a new one instead of
        // reusing a disposed instance.
        if (_uiTouchFeedBackViewModel == null)
        {
            _uiTouchFeedBackViewModel = new UITouchFeedBackViewModel();
        }

        _uiTouchFeedBackViewModel.initialize();
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        _uiTouchFeedBackViewModel.Clean();
        _uiTouchFeedBackViewModel.Dispose();
        _uiTouchFeedBackViewModel = null;
        base.OnClean(logTransInfo);
    }

    protected override void OnClicked()
    {
        var logTransInfo = new LogTransInfo();
        LogInfo("Start", logTransInfo);
        // Clearing the text first means each newly opened view starts empty instead of showing the
        // last draft.
        FeedbackContent = string.Empty;
        _settingFeedback = new SettingFeedback(SettingsContoller);
        _settingFeedback.DataContext = this;
        _settingFeedback.BackButtonClicked += SettingFeedback_BackButtonClicked;
        SettingsContoller.ShowMainToast(logTransInfo, _settingFeedback);
        LogInfo("End", logTransInfo);
    }

    private void SettingFeedback_BackButtonClicked(object sender, EventArgs e)
    {
        var logTransInfo = new LogTransInfo();

        LogInfo("Start", logTransInfo);
        _uiTouchFeedBackViewModel.endWithCancel();
        RemoveSettingFeedback(logTransInfo);
        LogInfo("End", logTransInfo);
    }

    private void RemoveSettingFeedback(LogTransInfo logTransInfo)
    {
        // Makes repeated closes harmless: after the first call the field is null and the rest is
        // skipped.
        if (_settingFeedback is null)
        {
            return;
        }

        // Detaching the handler stops the closed view from holding a reference to this item.
        _settingFeedback.BackButtonClicked -= SettingFeedback_BackButtonClicked;
        SettingsContoller.ClearMainToast(logTransInfo);
        _settingFeedback = null;
    }

    public string FeedbackContent
    {
        get => _feedbackContent;
        set
        {
            _feedbackContent = value;
            OnPropertyChanged(nameof(FeedbackContent));
        }
    }

    public void SendFeedback()
    {
        var logTransInfo = new LogTransInfo();

        LogInfo("Start", logTransInfo);
        // The text is set before the send call, which takes no content argument of its own.
        _uiTouchFeedBackViewModel.setFeedbackContext(FeedbackContent);
        _uiTouchFeedBackViewModel.sendGenearlFeedback();
        RemoveSettingFeedback(logTransInfo);
        SettingsContoller.ShowThumbsUpToast(logTransInfo);

        LogInfo("End", logTransInfo);
    }
}
