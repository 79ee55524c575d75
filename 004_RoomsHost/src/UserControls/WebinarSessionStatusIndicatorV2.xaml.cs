/*
 * Stores a webinar session type and a live-time string as dependency properties of an indicator
 * control, with no change callbacks or code-side logic; LiveTime defaults to an empty string and
 * SessionType to None.
 */
using System.Windows;
using System.Windows.Controls;

using RoomsHost.ViewModels.Meeting;

namespace RoomsHost.UserControls;

/// <summary>
/// Interaction logic for WebinarSessionStatusIndicatorV2.xaml
/// </summary>
public partial class WebinarSessionStatusIndicatorV2 : UserControl
{
    /// <summary>
    /// Unlike PracticeSessionIndicator's LiveTime, the default here is empty rather than "00:00".
    /// </summary>
    public static readonly DependencyProperty LiveTimeProperty =
        DependencyProperty.Register(nameof(LiveTime), typeof(string), typeof(WebinarSessionStatusIndicatorV2),
            new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty SessionTypeProperty =
        DependencyProperty.Register(nameof(SessionType), typeof(WebinarSessionType),
            typeof(WebinarSessionStatusIndicatorV2), new PropertyMetadata(WebinarSessionType.None));

    public WebinarSessionStatusIndicatorV2()
    {
        InitializeComponent();
    }

    public string LiveTime
    {
        get => (string)GetValue(LiveTimeProperty);
        set => SetValue(LiveTimeProperty, value);
    }

    public WebinarSessionType SessionType
    {
        get => (WebinarSessionType)GetValue(SessionTypeProperty);
        set => SetValue(SessionTypeProperty, value);
    }
}
