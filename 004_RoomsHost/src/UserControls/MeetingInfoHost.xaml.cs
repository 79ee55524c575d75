/*
 * Shows at most one meeting info indicator inside IndicatorContent, chosen from the Mode and
 * IsMeetingActive properties. Changes to either property and the Loaded event all lead into
 * UpdateIndicator. It does nothing until the control is loaded, clears the content when the
 * meeting is inactive or the mode is Hidden, and otherwise reuses, retargets or builds an
 * indicator. The audio state feature flag is read once per active meeting into a snapshot, so the
 * chosen indicator family stays fixed until the meeting ends even if the service value changes.
 * _loadedMode records which mode the current content was built for and is reset whenever the
 * content is cleared.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using RoomsHost.Views.Bases;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Common.Services;

// ReSharper disable once CheckNamespace
namespace RoomsHost.UserControls;

public partial class MeetingInfoHost : RoomsUserControl
{
    public static readonly DependencyProperty ModeProperty = DependencyProperty.Register(
        nameof(Mode),
        typeof(MeetingInfoMode),
        typeof(MeetingInfoHost),
        new PropertyMetadata(MeetingInfoMode.Hidden, OnModeChanged));

    public static readonly DependencyProperty IsMeetingActiveProperty = DependencyProperty.Register(
        nameof(IsMeetingActive),
        typeof(bool),
        typeof(MeetingInfoHost),
        new PropertyMetadata(false, OnMeetingActiveChanged));

    /// <summary>
    /// Registered read-only with a private key, so only this class can set the snapshot value while
    /// outside code and bindings can still read it.
    /// </summary>
    private static readonly DependencyPropertyKey IsAudioStateImprovementEnabledPropertyKey =
        DependencyProperty.RegisterReadOnly(
            nameof(IsAudioStateImprovementEnabled),
            typeof(bool),
            typeof(MeetingInfoHost),
            new PropertyMetadata(false));

    public static readonly DependencyProperty IsAudioStateImprovementEnabledProperty =
        IsAudioStateImprovementEnabledPropertyKey.DependencyProperty;

    private MeetingInfoMode _loadedMode = MeetingInfoMode.Hidden;

    /// <summary>
    /// Stays true across Unloaded and a Hidden mode; only a meeting turning inactive clears it,
    /// which forces a fresh flag read for the next meeting.
    /// </summary>
    private bool _hasFeatureFlagSnapshot;

    public MeetingInfoHost()
    {
        InitializeComponent();
        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
    }

    public MeetingInfoMode Mode
    {
        get => (MeetingInfoMode)GetValue(ModeProperty);
        set => SetValue(ModeProperty, value);
    }

    public bool IsAudioStateImprovementEnabled
    {
        get => (bool)GetValue(IsAudioStateImprovementEnabledProperty);
        private set => SetValue(IsAudioStateImprovementEnabledPropertyKey, value);
    }

    public bool IsMeetingActive
    {
        get => (bool)GetValue(IsMeetingActiveProperty);
        set => SetValue(IsMeetingActiveProperty, value);
    }

    private static void OnModeChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
    {
        if (dependencyObject is MeetingInfoHost host)
        {
            host.LogInfo($"ModeChanged,OldMode={e.OldValue},NewMode={e.NewValue},IsMeetingActive={host.IsMeetingActive},IsLoaded={host.IsLoaded}");
            host.UpdateIndicator();
        }
    }

    private static void OnMeetingActiveChanged(DependencyObject dependencyObject,
        DependencyPropertyChangedEventArgs e)
    {
        if (dependencyObject is MeetingInfoHost host)
        {
            host.LogInfo($"MeetingActiveChanged,OldValue={e.OldValue},NewValue={e.NewValue},Mode={host.Mode},IsLoaded={host.IsLoaded}");
            host.UpdateIndicator();
        }
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        LogDebug($"Loaded,Mode={Mode},IsMeetingActive={IsMeetingActive},HasFeatureFlagSnapshot={_hasFeatureFlagSnapshot}");
        UpdateIndicator();
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        ReleaseIndicator(resetFeatureFlagSnapshot: false, reason: "Unloaded");
    }

    private void UpdateIndicator()
    {
        // Property callbacks can fire before the control is in the tree; the work is deferred here
        // and OnLoaded runs it again.
        if (!IsLoaded)
        {
            LogDebug($"SkipNotLoaded,Mode={Mode},IsMeetingActive={IsMeetingActive}");
            return;
        }

        if (!IsMeetingActive)
        {
            ReleaseIndicator(resetFeatureFlagSnapshot: true, reason: "MeetingInactive");
            return;
        }

        // Taken before the Hidden check, so a meeting that starts in Hidden mode still fixes its
        // flag value for later modes.
        EnsureFeatureFlagSnapshot();

        if (Mode == MeetingInfoMode.Hidden)
        {
            ReleaseIndicator(resetFeatureFlagSnapshot: false, reason: "ModeHidden");
            return;
        }

        // _loadedMode is reset to Hidden whenever the content is cleared, so a match here with
        // non-null content means the right indicator is already shown.
        if (_loadedMode == Mode && IndicatorContent.Content != null)
        {
            LogDebug($"SkipExisting,Mode={Mode},IsAudioStateImprovementEnabled={IsAudioStateImprovementEnabled},Indicator={IndicatorContent.Content.GetType().Name}");
            return;
        }

        // Switching between the three room modes while the flag is on keeps the V2 instance and
        // only changes its Mode, for example MainRoom to BreakoutRoom; with the flag off the old
        // indicator is replaced instead.
        if (IndicatorContent.Content is MeetingInfoIndicatorV2 existingIndicator && ShouldUseV2(Mode, IsAudioStateImprovementEnabled))
        {
            var oldMode = existingIndicator.Mode;
            existingIndicator.Mode = Mode;
            _loadedMode = Mode;
            LogInfo($"UpdatedV2Mode,OldMode={oldMode},NewMode={Mode},Indicator={existingIndicator.GetType().Name}");
            return;
        }

        // A failed construction clears the content instead of leaving the previous mode's
        // indicator on screen.
        FrameworkElement newIndicator;
        try
        {
            newIndicator = CreateIndicator(Mode, IsAudioStateImprovementEnabled);
        }
        catch (Exception ex)
        {
            LogError($"CreateException,Mode={Mode},IsAudioStateImprovementEnabled={IsAudioStateImprovementEnabled},Exception={ex}");
            ReleaseIndicator(resetFeatureFlagSnapshot: false, reason: "CreateException");
            return;
        }

        // Null comes back for any mode that CreateIndicator does not list.
        if (newIndicator == null)
        {
            LogError($"CreateFailed,UnsupportedMode={Mode},IsAudioStateImprovementEnabled={IsAudioStateImprovementEnabled}");
            ReleaseIndicator(resetFeatureFlagSnapshot: false, reason: "UnsupportedMode");
            return;
        }

        IndicatorContent.Content = newIndicator;
        _loadedMode = Mode;
        LogInfo($"Created,Mode={Mode},IsAudioStateImprovementEnabled={IsAudioStateImprovementEnabled},Indicator={newIndicator.GetType().Name}");
    }

    private void EnsureFeatureFlagSnapshot()
    {
        if (_hasFeatureFlagSnapshot)
        {
            return;
        }

        IsAudioStateImprovementEnabled = CommonServiceCenter.RoomsFeatureFlagService.IsEnableAudioStateImprovement.Value;
        _hasFeatureFlagSnapshot = true;
        LogInfo($"FeatureFlagSnapshot,IsAudioStateImprovementEnabled={IsAudioStateImprovementEnabled}");
    }

    private static FrameworkElement? CreateIndicator(MeetingInfoMode mode, bool useV2)
    {
        if (ShouldUseV2(mode, useV2))
        {
            return new MeetingInfoIndicatorV2 { Mode = mode };
        }

        return mode switch
        {
            MeetingInfoMode.MainRoom when !useV2 => new MainRoomMeetingInfoIndicator(),
            MeetingInfoMode.BreakoutRoom when !useV2 => new BreakoutRoomMeetingInfoIndicator(),
            MeetingInfoMode.WebinarPanelist when !useV2 => new WebinarPanelistMeetingInfoIndicator(),
            _ => null
        };
    }

    /// <summary>
    /// Worked cases: UiTest gives true whatever the flag is. BreakoutRoom gives true with the flag
    /// on and false with it off, in which case CreateIndicator builds
    /// BreakoutRoomMeetingInfoIndicator. Hidden always gives false.
    /// </summary>
    private static bool ShouldUseV2(MeetingInfoMode mode, bool useV2)
    {
        return mode == MeetingInfoMode.UiTest || (useV2 && mode is MeetingInfoMode.MainRoom or MeetingInfoMode.BreakoutRoom or MeetingInfoMode.WebinarPanelist);
    }

    /// <summary>
    /// Always clears the content and _loadedMode. The flag snapshot and its exposed value are
    /// dropped only when resetFeatureFlagSnapshot is true, which only the inactive-meeting path
    /// passes.
    /// </summary>
    private void ReleaseIndicator(bool resetFeatureFlagSnapshot, string reason)
    {
        if (IndicatorContent.Content != null)
        {
            LogInfo($"Released,Reason={reason},Mode={_loadedMode},Indicator={IndicatorContent.Content.GetType().Name},ResetFeatureFlagSnapshot={resetFeatureFlagSnapshot}");
        }
        else
        {
            LogDebug($"SkipReleaseNoIndicator,Reason={reason},Mode={Mode},ResetFeatureFlagSnapshot={resetFeatureFlagSnapshot}");
        }

        IndicatorContent.Content = null;
        _loadedMode = MeetingInfoMode.Hidden;

        if (resetFeatureFlagSnapshot)
        {
            if (_hasFeatureFlagSnapshot)
            {
                LogInfo($"FeatureFlagSnapshotCleared,Reason={reason},IsAudioStateImprovementEnabled={IsAudioStateImprovementEnabled}");
            }

            _hasFeatureFlagSnapshot = false;
            IsAudioStateImprovementEnabled = false;
        }
    }
}
