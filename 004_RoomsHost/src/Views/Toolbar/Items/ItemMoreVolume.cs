/*
 * Speaker volume control whose value follows ViewModel.SpeakerVolume through ValueBindingName.
 * While the value is still changing, only the icon is updated. When a change completes, the volume
 * is sent back to the view model. Any change to Value also copies it into VolumeSliderValue and
 * picks one of four level icons from iconImageSources.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Event;
using RoomsHost.ViewModels.Toolbar;
using System.Runtime.CompilerServices;
using System.Windows;

namespace RoomsHost.Views.Toolbar.Items;

/// <summary>
/// 音量
/// </summary>
public class ItemMoreVolume : ItemAbstractIconValue<TemplateMoreItemIconValue, ToolbarViewModel>
{
    /// <summary>
    /// Volume in slider, 0 -1.0
    /// 这里增加音量控制，与非touch 模式保持一致。
    /// </summary>
    public double VolumeSliderValue
    {
        get => (double)GetValue(VolumeSliderValueProperty);
        set => SetValue(VolumeSliderValueProperty, value);
    }

    /// <summary>
    /// Defaults to 0 until the first Value change copies the bound volume in.
    /// </summary>
    public static readonly DependencyProperty VolumeSliderValueProperty = DependencyProperty.Register(nameof(VolumeSliderValue), typeof(double), typeof(ItemMoreVolume), new PropertyMetadata(0d));

    /// <summary>
    /// 声音提示图标
    /// </summary>
    private int iconImageSourceIndex = 0;

    /// <summary>
    /// Ordered from mute to high, because UpdateIconImageSourceIndex returns positions 0 to 3 in
    /// this order.
    /// </summary>
    private DrawingImageResourceKey[] iconImageSources = new DrawingImageResourceKey[]{
        DrawingImageResourceKey.VolumeMute,
        DrawingImageResourceKey.VolumeLow,
        DrawingImageResourceKey.VolumeMedium,
        DrawingImageResourceKey.VolumeHigh
    };

    public override DrawingImageResourceKey IconImageSource => iconImageSources[iconImageSourceIndex];

    public override string ValueBindingName => nameof(ViewModel.SpeakerVolume);

    public ItemMoreVolume(int index) : base(index)
    {
    }

    protected override void OnViewModelChanged()
    {
        base.OnViewModelChanged();
        // Refreshes the icon from the current Value after a view-model swap, so it matches the new
        // volume at once.
        ValueChanging(Value);
    }

    protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == nameof(Value))
        {
            // Keeps the slider and the icon in step with a Value that came from the binding rather
            // than from a drag.
            VolumeSliderValue = Value;
            UpdateIconImageSourceIndex(Value);
        }
    }

    public override void ValueChanging(double value)
    {
        UpdateIconImageSourceIndex(value);
    }

    public override void ValueChanged(double value)
    {
        // Only the completed value reaches the view model, which avoids sending a volume for every
        // intermediate drag step.
        ViewModel?.setSpeakerVolume(value);
    }

    private void UpdateIconImageSourceIndex(double value, bool triggerUiUpdate = true)
    {
        // For example, 0 or below gives 0 (mute), 0.4 gives 1, 0.5 gives 2 and 0.81 gives 3. NaN
        // fails every comparison and falls through to the discard, giving 0.
        iconImageSourceIndex = value switch
        {
            <= 0 => 0,
            > 0 and <= 0.4 => 1,
            > 0.4 and <= 0.8 => 2,
            > 0.8 => 3,
            _ => 0
        };

        // Every caller in this class uses the default, so the icon binding is always notified.
        if (triggerUiUpdate)
        {
            OnPropertyChanged(nameof(IconImageSource));
        }
    }
}
