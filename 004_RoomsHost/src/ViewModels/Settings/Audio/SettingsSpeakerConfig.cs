/*
 * Settings entry for choosing the speaker device and testing playback; its VerifyMode is
 * NetworkAndPasscode. OnInit resets the test texts to idle, records a preferred-device-unavailable
 * error naming TestDevice2 and fills SourceList with four devices, the second one disabled.
 * OnLoadDefaultValues then selects the first device. The button and message texts are bound to
 * localized keys through BindingExpression, so changing the test state rebinds them to other keys
 * instead of assigning strings.
 */
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Models;
using RoomsHost.I18N;
using RoomsHost.UserControls.Settings.Entity;
using RoomsHost.Utils.Logger;

namespace RoomsHost.ViewModels.Settings.Audio;

public class SettingsSpeakerConfig : RoomsSettingsDeviceConfigEntity<MediaDeviceEntity>
{
    private double _sliderValue;

    private string _sliderText = "99%";

    private string _buttonText = string.Empty;

    private string _deviceTestMessage = string.Empty;

    /// <summary>
    /// 设置项提示国际化Key
    /// </summary>
    public override I18NKeys TipsI18NKey => I18NKeys.TouchSettingsTabAudioItemSpeakerDeviceTitle;

    /// <summary>
    /// 设置项弹窗国际化Key
    /// </summary>
    public override I18NKeys PopupI18NKey => I18NKeys.TouchSettingsTabAudioItemSpeakerDevicePopup;

    public override I18NKeys? DisableItemDescI18NKey => I18NKeys.TouchSettingsTabDeviceUnavailable;

    /// <summary>
    /// AutomationKey
    /// </summary>
    public override string AutomationKey => "SettingsCameraConfig";

    /// <summary>
    /// 设置项内容类型
    /// </summary>
    public override SettingsTabItemContentType Type => SettingsTabItemContentType.SpeakerDeviceConfig;

    /// <summary>
    /// 验证模式
    /// </summary>
    public override VerifyAuthorityMode VerifyMode => VerifyAuthorityMode.NetworkAndPasscode;

    public double SliderValue
    {
        get => _sliderValue;
        // SliderValue is the only property here with a public setter; the text properties change
        // only inside this class.
        set => OnPropertyChanged(ref _sliderValue, value, null);
    }

    public string SliderText
    {
        get => _sliderText;
        private set => OnPropertyChanged(ref _sliderText, value, null);
    }

    public string ButtonText
    {
        get => _buttonText;
        private set => OnPropertyChanged(ref _buttonText, value, null);
    }

    public string DeviceTestMessage
    {
        get => _deviceTestMessage;
        private set => OnPropertyChanged(ref _deviceTestMessage, value, null);
    }

    #region 重写父类方法

    protected override void OnInit(LogTransInfo logTransInfo)
    {
        base.OnInit(logTransInfo);
        // Puts the button and message into their idle texts so a freshly opened item never shows
        // the playing state.
        ChangeDeviceTestState(false);
        // The second argument equals the name of the disabled entry added below.
        SetErrorMessage(I18NKeys.TouchSettingsTabAudioItemSpeakerDevicePreferredNotAvailable, "TestDevice2");
        SourceList.Add(new MediaDeviceEntity
        {
            DisplayName = "TestDevice1"
        });
        SourceList.Add(new MediaDeviceEntity
        {
            DisplayName = "TestDevice2",
            IsEnabled = false
        });
        SourceList.Add(new MediaDeviceEntity
        {
            DisplayName = "TestDevice3"
        });
        SourceList.Add(new MediaDeviceEntity
        {
            DisplayName = "TestDevice4"
        });
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        base.OnClean(logTransInfo);
    }

    protected override void OnLoadDefaultValues(LogTransInfo logTransInfo)
    {
        base.OnLoadDefaultValues(logTransInfo);
        // Takes the first entry as the default, so SourceList must not be empty here; with the
        // entries OnInit adds, this is TestDevice1.
        var item = SourceList[0];
        SetDefaultValue(item);
    }

    protected override void OnUserChangedState(MediaDeviceEntity deviceEntity)
    {
    }

    #endregion

    /// <summary>
    /// 测试设备
    /// </summary>
    public void TestSpeaker()
    {
        // Only switches the texts to the playing state; ChangeDeviceTestState(false) is what
        // brings back the idle texts.
        ChangeDeviceTestState(true);
    }

    /// <summary>
    /// 设置设备测试提示内容
    /// </summary>
    /// <param name="deviceTestMessage"></param>
    public void SetDeviceTestMessage(I18NKeys deviceTestMessage)
    {
        // Binds the localized text to DeviceTestMessage.
        deviceTestMessage.BindingExpression(this, x => x.DeviceTestMessage);
    }

    /// <summary>
    /// 改变播放状态
    /// </summary>
    /// <param name="isPlaying"></param>
    public void ChangeDeviceTestState(bool isPlaying)
    {
        // The early return stops the idle bindings below from replacing the playing ones. For
        // example, true binds the playing button text and description, and false binds the plain
        // test button text and description.
        if (isPlaying)
        {
            I18NKeys.TouchSettingsTabAudioItemSpeakerDeviceTestButtonPlaying
                .BindingExpression(this, x => x.ButtonText);
            I18NKeys.TouchSettingsTabAudioItemSpeakerDeviceTestPlayingDesc
                .BindingExpression(this, x => x.DeviceTestMessage);
            return;
        }

        I18NKeys.TouchSettingsTabAudioItemSpeakerDeviceTestButton.BindingExpression(this, x => x.ButtonText);
        I18NKeys.TouchSettingsTabAudioItemSpeakerDeviceTestDesc
            .BindingExpression(this, x => x.DeviceTestMessage);
    }
}
