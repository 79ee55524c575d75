using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls;

/// <summary>
/// Counts of the in-meeting reactions (raised hands, speed up, slow down), as the meeting's
/// reaction summary reports them; the indicator shows only while one of them is above zero.
/// </summary>
public class ReactionSummaryIndicatorBase : UserControl
{
    public static readonly DependencyProperty RaiseHandCountProperty =
        DependencyProperty.Register(nameof(RaiseHandCount), typeof(int), typeof(ReactionSummaryIndicatorBase),
            new PropertyMetadata(0, OnCountChanged));

    public static readonly DependencyProperty SpeedUpCountProperty =
        DependencyProperty.Register(nameof(SpeedUpCount), typeof(int), typeof(ReactionSummaryIndicatorBase),
            new PropertyMetadata(0, OnCountChanged));

    public static readonly DependencyProperty SlowDownCountProperty =
        DependencyProperty.Register(nameof(SlowDownCount), typeof(int), typeof(ReactionSummaryIndicatorBase),
            new PropertyMetadata(0, OnCountChanged));

    public ReactionSummaryIndicatorBase()
    {
        // Starts collapsed because all counts default to zero and defaults raise no change
        // callback.
        Visibility = Visibility.Collapsed;
    }

    public int RaiseHandCount
    {
        get => (int)GetValue(RaiseHandCountProperty);
        set => SetValue(RaiseHandCountProperty, value);
    }

    public int SpeedUpCount
    {
        get => (int)GetValue(SpeedUpCountProperty);
        set => SetValue(SpeedUpCountProperty, value);
    }

    public int SlowDownCount
    {
        get => (int)GetValue(SlowDownCountProperty);
        set => SetValue(SlowDownCountProperty, value);
    }

    private static void OnCountChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
        if (sender is ReactionSummaryIndicatorBase indicator)
        {
            // All three counts are read whichever one changed. With 0 raised hands, SpeedUp 2 and
            // SlowDown 0 it shows; when SpeedUp goes back to 0 it collapses. A negative count
            // counts as zero.
            bool any = indicator.RaiseHandCount > 0 || indicator.SpeedUpCount > 0 || indicator.SlowDownCount > 0;
            indicator.Visibility = any ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
