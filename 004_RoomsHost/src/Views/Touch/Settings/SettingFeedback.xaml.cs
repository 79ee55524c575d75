/*
 * Shows the send-feedback settings page: a feedback box, a back button and a localized legal
 * notice. Placeholder tokens in the notice are replaced by two hyperlinks that open the terms or
 * privacy page in a settings web view. The notice is rebuilt on each culture change, and the back
 * button raises BackButtonClicked for the owner. OnClean undoes the subscriptions made in
 * OnInitialize, closes the web view and hides the virtual keyboard.
 */
using RoomsHost.Common.Helpers;
using RoomsHost.I18N;
using static RoomsHost.Service.ServiceCenter;
using RoomsHost.UserControls;
using RoomsHost.UserControls.Settings.Entity;
using RoomsHost.UserControls.Settings.Manager;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.VirtualKeyboard;
using RoomsHost.ViewModels.Settings.About;
using RoomsHost.Views.Bases;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Documents;

namespace RoomsHost.Views.Touch.Settings;

/// <summary>
/// Interaction logic for SettingFeedback.xaml
/// </summary>
public partial class SettingFeedback : RoomsUserControl
{
    /// <summary>
    /// Tokens searched for in the localized legal text; each occurrence is replaced by the matching
    /// hyperlink.
    /// </summary>
    private string placeholderTermsOfService = "{syrevel_Terms_of_Service}";
    private string placeholderPrivacy = "{syrevel_Privacy_Notice}";
    /// <summary>
    /// Created once in InitHyperlinks and reused by every UpdateText call, so their Click handlers
    /// are attached only once.
    /// </summary>
    private Hyperlink termsLink;
    private Hyperlink privacyLink;

    private SettingsWebViewManager _settingsWebViewManager = new SettingsWebViewManager();
    private RoomsSettingsContoller _roomsSettingsController = null;

    public SettingFeedback(RoomsSettingsContoller settingsController)
    {
        InitializeComponent();

        _roomsSettingsController = settingsController;
    }

    public event EventHandler BackButtonClicked;

    protected override void OnInitialize(LogTransInfo logTransInfo)
    {
        base.OnInitialize(logTransInfo);

        touchContainerPanel.SetButtonText(I18NKeys.TouchSettingsBackButton);
        touchContainerPanel.CancelButtonClicked += TouchContainerPanel_CancelButtonClicked;

        I18NManager.Culture.CultureChanged += OnCultureChanged;

        // InitHyperlinks must run before UpdateText, because UpdateText adds termsLink and
        // privacyLink and would otherwise find them null.
        InitHyperlinks();
        UpdateText();
    }

    private void OnCultureChanged(object sender, CultureInfo e)
    {
        UpdateText();
    }

    protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
    {
        base.OnViewFirstLoaded(logTransInfo);

        // The feedback box gets focus and the virtual keyboard is shown so typing can start at
        // once; OnClean hides the keyboard again.
        feedbackTextbox.Focus();

        VirtualKeyboardHelper.ShowVirtualKeyboard();
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        I18NManager.Culture.CultureChanged -= OnCultureChanged;
        touchContainerPanel.CancelButtonClicked -= TouchContainerPanel_CancelButtonClicked;

        _settingsWebViewManager.Close(logTransInfo);

        VirtualKeyboardHelper.HideVirtualKeyboard();

        base.OnClean(logTransInfo);
    }

    private void TouchContainerPanel_CancelButtonClicked(object sender, EventArgs e)
    {
        LogInfo(KeyWord + ",Start");

        BackButtonClicked?.Invoke(this, null);

        LogInfo(KeyWord + ",End");
    }

    private void UpdateText()
    {
        TextBlock legalTxt = LegalTextBlock;
        string legalText = string.Empty;
        // The legal text depends on the brand: the RC key is used when
        // DynamicBrandService.CheckAccountBrandIsRc returns true, and the key for other brands
        // otherwise.
        if (DynamicBrandService.CheckAccountBrandIsRc())
        {
            legalText = I18NKeys.TouchSettingsTabAboutItemSendFeedbackLegalForRC.GetLocalizationString();
        }
        else
        {
            legalText = I18NKeys.TouchSettingsTabAboutItemSendFeedbackLegalForOthers.GetLocalizationString();
        }

        // Because the alternation is in a capturing group, Regex.Split keeps each matched token as
        // its own element. For example, "Read T and P.", with T and P the two tokens, splits into
        // "Read ", T, " and ", P, ".".
        string pattern = $"({placeholderTermsOfService}|{placeholderPrivacy})";
        string[] parts = Regex.Split(legalText, pattern);

        // Clearing first detaches the hyperlinks from the previous text so they can be added
        // again.
        legalTxt.Inlines?.Clear();
        for (int i = 0; i < parts.Length; i++)
        {
            string part = parts[i];
            if (placeholderTermsOfService.Equals(part))
            {
                termsLink.Inlines.Clear();
                termsLink.Inlines.Add(I18NKeys.TouchSettingsTabAboutItemSendFeedbackLegalTerms.GetLocalizationString());
                legalTxt.Inlines.Add(termsLink);
            }
            else if (placeholderPrivacy.Equals(part))
            {
                privacyLink.Inlines.Clear();
                privacyLink.Inlines.Add(I18NKeys.TouchSettingsTabAboutItemSendFeedbackLegalPrivacy.GetLocalizationString());
                legalTxt.Inlines.Add(privacyLink);
            }
            else
            {
                // Any part that is not a token is added as plain text, including the empty strings
                // Split yields between adjacent tokens or at the ends.
                legalTxt.Inlines.Add(part);
            }
        }
    }

    private void InitHyperlinks()
    {
        termsLink = new Hyperlink();
        termsLink.Click += TermsLink_Click;

        privacyLink = new Hyperlink();
        privacyLink.Click += PrivacyLink_Click;
    }

    private void PrivacyLink_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        LogTransInfo logTransInfo = new LogTransInfo();
        LogInfo("Start", logTransInfo);

        // The URL comes from the brand service and the page title from the privacy localization
        // key; the web view reports through the panel's main toast.
        var webViewSite = DynamicBrandService.GetPrivacyNoticeLink();

        //打开settingsWebControl
        _settingsWebViewManager.Show(logTransInfo, _roomsSettingsController
           , touchContainerPanel.ShowMainToast
           , touchContainerPanel.ClearMainToast
           , I18NKeys.TouchSettingsTabAboutItemSendFeedbackLegalPrivacy
           , webViewSite);

        LogInfo("End", logTransInfo);
    }

    private void TermsLink_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        LogTransInfo logTransInfo = new LogTransInfo();
        LogInfo("Start", logTransInfo);

        var webViewSite = DynamicBrandService.GetTermOfServiceLink();

        //打开settingsWebControl
        _settingsWebViewManager.Show(logTransInfo, _roomsSettingsController
            , touchContainerPanel.ShowMainToast
            , touchContainerPanel.ClearMainToast
            , I18NKeys.TouchSettingsTabAboutItemSendFeedbackLegalTerms
            , webViewSite);

        LogInfo("End", logTransInfo);
    }

    private void Button_InputDeviceClick(object sender, InputDeviceEventArgs e)
    {
        // Feedback is sent only when DataContext is a SettingsSeedFeedback; any other DataContext
        // is only logged.
        if (DataContext is SettingsSeedFeedback viewModel)
        {
            viewModel.SendFeedback();
        }
        else
        {
            LogInfo("Error,DataContext Type Error");
        }
    }
}
