/*
 * Overlays a participant tile with a reaction feedback mask. Setting FeedbackType to a value other
 * than None shows the feedback element and plays a show-up storyboard. Setting it back to None
 * collapses both the feedback and the background grid. HasVideo decides whether the background
 * grid behind the feedback is visible, but only while a feedback is active. When the DataContext
 * switches from one ReactionsViewModel to another, the mask re-applies the new model's HasVideo
 * and FeedbackTypeForMask directly. ParticipantName and FeedbackType also feed an automation id
 * that changes with the mask state.
 */
using System;
using RoomsHost.Common.Enums;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.ViewModels.Meeting;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using RoomsHost.Common;
using RoomsHost.Common.Extensions;
using Colors = System.Windows.Media.Colors;

namespace RoomsHost.UserControls;

/// <summary>
/// ReactionsMaskControl.xaml 的交互逻辑
/// </summary>
public partial class ReactionsMaskControl
{
    /// <summary>
    /// Defaults to a transparent brush, so nothing is painted for the avatar until a brush is set.
    /// </summary>
    public static readonly DependencyProperty AvatarBackgroundProperty = DependencyProperty.Register(
        "AvatarBackground", typeof(SolidColorBrush), typeof(ReactionsMaskControl),
        new PropertyMetadata(new SolidColorBrush(Colors.Transparent)));

    public static readonly DependencyProperty BorderRadiusProperty = DependencyProperty.Register(
        "BorderRadius", typeof(CornerRadius), typeof(ReactionsMaskControl), new PropertyMetadata(new CornerRadius(0)));

    /// <summary>
    /// The new modifier hides an inherited HasVideo member so this control registers its own
    /// property. Each change re-applies background grid visibility through UpdateBackgroundGrid,
    /// which ignores it while FeedbackType is None.
    /// </summary>
    public new static readonly DependencyProperty HasVideoProperty = DependencyProperty.Register(
        "HasVideo", typeof(bool), typeof(ReactionsMaskControl),
        new PropertyMetadata(false, (oo, ee) =>
        {
            if (oo is ReactionsMaskControl { } control && ee.NewValue is bool val)
            {
                control.UpdateBackgroundGrid(val);
            }
        }));

    /// <summary>
    /// A name change only refreshes the automation id. The string pattern skips the refresh when
    /// the new value is null.
    /// </summary>
    public static readonly DependencyProperty ParticipantNameProperty = DependencyProperty.Register(
        "ParticipantName", typeof(string), typeof(ReactionsMaskControl),
        new PropertyMetadata(string.Empty, (oo, ee) =>
        {
            if (oo is ReactionsMaskControl { } control && ee.NewValue is string val)
            {
                control.UpdateAutomationId();
            }
        }));


    public static readonly DependencyProperty ViewNameProperty = DependencyProperty.Register(
        "ViewName", typeof(ViewType), typeof(ReactionsMaskControl), new PropertyMetadata(ViewType.None));

    /// <summary>
    /// A change between two non-None values, such as one reaction to another, calls ShowFeedback
    /// again and replays the animation. Only a change from non-None to None hides the mask. WPF
    /// raises this callback only when the value actually differs, so a change from None to None
    /// never arrives here.
    /// </summary>
    public static readonly DependencyProperty FeedbackTypeProperty = DependencyProperty.Register(
        "FeedbackType", typeof(EFeedbackType), typeof(ReactionsMaskControl),
        new PropertyMetadata(EFeedbackType.None, (oo, ee) =>
        {
            if (oo is ReactionsMaskControl { } control &&
                ee.NewValue is EFeedbackType newVal &&
                ee.OldValue is EFeedbackType oldVal)
            {
                if (newVal != EFeedbackType.None)
                {
                    control.ShowFeedback(newVal);
                }
                else if (newVal == EFeedbackType.None && oldVal != EFeedbackType.None)
                {
                    control.HideFeedback();
                }
            }
        }));

    public ReactionsMaskControl()
    {
        InitializeComponent();

        // Hooked at construction so every later DataContext swap reaches OnDataContextChanged.
        DataContextChanged += OnDataContextChanged;
    }

    /// <summary>
    /// Composes the type name, this control's hash code, the DataContext hash (0 when null), the
    /// view name, the participant name passed through SensitiveDesensitization, and the feedback
    /// type.
    /// </summary>
    public override string KeyWord =>
        $"{TypeName}<{HashCode}-{DataContext?.GetHashCode() ?? 0}>|{ViewName}|{ParticipantName.SensitiveDesensitization()}|{FeedbackType}";

    public EFeedbackType FeedbackType
    {
        get => (EFeedbackType)GetValue(FeedbackTypeProperty);
        set => SetValue(FeedbackTypeProperty, value);
    }

    public ViewType ViewName
    {
        get => (ViewType)GetValue(ViewNameProperty);
        set => SetValue(ViewNameProperty, value);
    }

    public string ParticipantName
    {
        get => (string)GetValue(ParticipantNameProperty);
        set => SetValue(ParticipantNameProperty, value);
    }

    public bool HasVideo
    {
        get => (bool)GetValue(HasVideoProperty);
        set => SetValue(HasVideoProperty, value);
    }

    public SolidColorBrush AvatarBackground
    {
        get => (SolidColorBrush)GetValue(AvatarBackgroundProperty);
        set => SetValue(AvatarBackgroundProperty, value);
    }

    public CornerRadius BorderRadius
    {
        get => (CornerRadius)GetValue(BorderRadiusProperty);
        set => SetValue(BorderRadiusProperty, value);
    }

    /// <summary>
    /// Despite its name, this returns the same feedbackShowupStoryboard resource that ShowFeedback
    /// begins, or null if the resource is not a Storyboard.
    /// </summary>
    private Storyboard _hideFeedbackStoryboard =>
        Resources["feedbackShowupStoryboard"] as Storyboard;


    /// <summary>
    /// Both strings are used only in log messages. When DataContext is not a ReactionsViewModel,
    /// the first is empty and the second is just "VM_HasVideo=".
    /// </summary>
    private string vmFeedbackTypeForMask => $"{(DataContext as ReactionsViewModel)?.FeedbackTypeForMask}";

    private string vmHasVideo => $"VM_HasVideo={(DataContext as ReactionsViewModel)?.HasVideo}";

    private void OnDataContextChanged(object oo, DependencyPropertyChangedEventArgs ee)
    {
        LogInfo($"dataContext changed.,DataContext={DataContext?.GetType().Name}<{DataContext?.GetHashCode() ?? 0}>");

        // Acts only when both the old and new values are ReactionsViewModel. The first assignment
        // from null, and a switch to null or to another type, change nothing here.
        if (ee.NewValue is ReactionsViewModel newViewModel &&
            ee.OldValue is ReactionsViewModel oldViewModel)
        {
            UpdateBackgroundGrid(newViewModel.HasVideo);
            // ShowFeedback returns at once when the model's FeedbackTypeForMask is None.
            // Otherwise, its background update still depends on this control's own FeedbackType,
            // which may not yet match the model.
            ShowFeedback(newViewModel.FeedbackTypeForMask);
        }
    }

    private void UpdateBackgroundGrid(bool hasVideo)
    {
        // With no feedback active, the grid is left as HideFeedback set it, so HasVideo changes
        // between reactions do not reveal it.
        if (FeedbackType == EFeedbackType.None)
        {
            return;
        }

        // Collapsed when there is video and visible when there is not. For example, HasVideo=false
        // with a reaction active makes the grid visible.
        if (hasVideo)
        {
            BackgroundGrid.Visibility = Visibility.Collapsed;
        }
        else
        {
            BackgroundGrid.Visibility = Visibility.Visible;
        }

        LogInfo($"hasVideo={hasVideo},{vmHasVideo}", nameof(UpdateBackgroundGrid));
    }

    private void ShowFeedback(EFeedbackType feedbackType)
    {
        if (feedbackType == EFeedbackType.None)
        {
            return;
        }

        // Stops the show-up storyboard before either animation below is begun.
        _hideFeedbackStoryboard.Stop();

        LogInfo($"Start,feedbackType={feedbackType},{vmFeedbackTypeForMask}");

        UpdateAutomationId();
        // Uses this control's HasVideo. When this is reached from the FeedbackType callback,
        // FeedbackType already holds the new value, so the early return in UpdateBackgroundGrid
        // does not apply.
        UpdateBackgroundGrid(HasVideo);

        if (feedback.Visibility != Visibility.Visible)
        {
            feedback.Visibility = Visibility.Visible;
        }

        // 当点击手势的时候使用旋转动画
        if (feedbackType == EFeedbackType.PointGestureIgnoreAnimation)
        {
            // If the resource is missing or is not a Storyboard, it is skipped and no animation
            // plays.
            if (Resources["feedbackShowupWithRotateStoryboard"] is Storyboard showFeedbackWithRotateStoryboard)
            {
                showFeedbackWithRotateStoryboard.Begin();
            }
        }
        else
        {
            if (Resources["feedbackShowupStoryboard"] is Storyboard showFeedbackStoryboard)
            {
                showFeedbackStoryboard.Begin();
            }
        }

        LogInfo($"End,feedbackType={feedbackType},{vmFeedbackTypeForMask}");
    }

    private void HideFeedback()
    {
        LogInfo($"Start,feedbackType={FeedbackType},{vmFeedbackTypeForMask}");

        // Refreshed before collapsing. When called from the property callback, FeedbackType is
        // already None, so the id becomes ReactionsMaskControl_NULL_NONE.
        UpdateAutomationId();
        feedback.Visibility = Visibility.Collapsed;
        // Collapsed regardless of HasVideo, which keeps it consistent with the early return in
        // UpdateBackgroundGrid.
        BackgroundGrid.Visibility = Visibility.Collapsed;

        LogInfo($"End,feedbackType={FeedbackType},{vmFeedbackTypeForMask}");
    }

    private void UpdateAutomationId()
    {
        // With FeedbackType None, the id is ReactionsMaskControl_NULL_NONE whatever the name.
        // Otherwise, the raw ParticipantName and the enum name are joined, as in
        // ReactionsMaskControl_{name}_{FeedbackType}.
        var automationId = $"ReactionsMaskControl_NULL_NONE";
        if (FeedbackType != EFeedbackType.None)
        {
            automationId = $"ReactionsMaskControl_{ParticipantName}_{FeedbackType}";
        }

        AutomationProperties.SetAutomationId(this, automationId);
    }

    // 没有程序调用
    private void HideFeedbackWithStoryboard()
    {
        LogInfo($"Start,feedbackType={FeedbackType},{vmFeedbackTypeForMask}");

        _hideFeedbackStoryboard.Completed -= HideStoryboard_Completed;
        _hideFeedbackStoryboard.Completed += HideStoryboard_Completed;
        _hideFeedbackStoryboard.Begin();

        LogInfo($"End,feedbackType={FeedbackType},{vmFeedbackTypeForMask}");
    }

    private void HideStoryboard_Completed(object sender, EventArgs e)
    {
        if (FeedbackType != EFeedbackType.None)
        {
            LogInfo($"Return,feedbackType={FeedbackType},{vmFeedbackTypeForMask}");
            return;
        }

        _hideFeedbackStoryboard.Completed -= HideStoryboard_Completed;

        feedback.Visibility = Visibility.Collapsed;
        BackgroundGrid.Visibility = Visibility.Collapsed;

        LogInfo($"End,feedbackType={FeedbackType},{vmFeedbackTypeForMask}");
    }
}
